/*
 * Fixed file names, folder names and relative URL prefixes used to locate exam content, tutorials,
 * persisted data and the driver executable.
 */
namespace Obvorix.Driver.Data
{
    public static class Constants
    {
        public const string ExamFile = "ExamData.js";
        public const string ExamContentDir = "ExamContent";
        public const string AssessmentFileName = "Assessment.xml";
        public const string LauncherAssessmentFileName = "Assessment.Launcher.xml";

        /// <summary>
        /// Each URL prefix ends in a slash so a path can be appended directly, e.g. ExamContentUrl
        /// + "a.htm" gives "ExamContent/a.htm".
        /// </summary>
        public const string SCOURL = @"SCO/";
        public const string ExamContentUrl = @"ExamContent/";
        public const string TutorialUrl = @"Tutorial/";
        public const string TutorialDir = "Tutorials";
        public const string StartExamRootURL = @"StartExam/";
        public const string PersistenceDir = @"App_Data";
        public const string DriverExeName = @"Obvorix.Driver.BusinessLogic.exe";
        public const string AthenaUrl = @"Athena/";
    }
}
