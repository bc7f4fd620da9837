/*
 * Kinds of exam result file; ExamResult and ExamArtifact equal Result and Artifact.
 */
namespace Obvorix.Data.Enums
{
    public enum ExamResultFileTypes
    {
        Result,
        Artifact,
        Zip,
        Log,
        ExamLog,
        ExamResult = Result,
        ExamArtifact = Artifact
    }
}
