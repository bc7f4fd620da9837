namespace Obvorix.Data.Enums
{
    public enum ExamResultFileTypes
    {
        Result,
        Artifact,
        Zip,
        Log,
        ExamResult = Result,
        ExamArtifact = Artifact
    }
}
