/*
 * Property bag of exam start settings with no behavior of its own: content and data paths,
 * candidate and center identity, language, logging level, ID numbers, start count, ADA multiplier,
 * and QA and beta switches.
 */
namespace TorraVex.DataModel
{
    /// <summary>
    /// Start parameters for the driver. The logic file uses the ExamStartData class from the
    /// Obvorix.Data namespace instead of this one.
    /// </summary>
    public class ExamStartData
    {
        public string ExamID { get; set; }
        public string ExamContentPath { get; set; }
        public string DataPath { get; set; }
        public string ExamFormName { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Language { get; set; }
        public string CandidateID { get; set; }
        public string CenterLocation { get; set; }
        public string ExamLevel { get; set; }
        public LoggingLevels LoggingLevel { get; set; }
        public int ExternalProgramID { get; set; }
        public int ExamVersionID { get; set; }
        public int TimesStarted { get; set; }
        public int CenterID { get; set; }
        public int QARandomizationSeed { get; set; }
        public long CandidateExamID { get; set; }
        public double ADAMultiplier { get; set; }
        public bool IsBetaExam { get; set; }
        public bool IsConfigurationTest { get; set; }
        public bool QAMode { get; set; }
        public bool QALockdownEnabled { get; set; }
        public bool QADriverMode { get; set; }
        public bool QAIsSequential { get; set; }
        public bool QADevMode { get; set; }
        public bool IsADAExam { get; set; }
        /// <summary>
        /// Stores WTDFlags bits as a long, defaulting to None (0); flags combine with bitwise OR,
        /// e.g. EnableToolbar | ThirdTestOption gives 1 + 4 = 5.
        /// </summary>
        public long CompassOptions { get; set; } = (long)WTDFlags.None;
        public bool IsItemLevelCommentingEnabled { get; set; }
        /// <summary>
        /// Typed as object so any value can be attached; readers must cast it back.
        /// </summary>
        public object CustomData { get; set; }
        public string DiagnosticsEndpoint { get; set; }
    }
}
