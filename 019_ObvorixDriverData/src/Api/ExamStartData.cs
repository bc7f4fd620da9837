/*
 * Holds what is needed to start an exam: where content and working files live, which form and
 * version to run, candidate and center details, QA and accessibility switches, and optional item
 * preselection and saved item state. Several flags default to false and SecureBrowserOverRide
 * defaults to zero when a sender leaves them unset. All other members take their type defaults, so
 * strings, arrays and the dictionary stay null unless supplied.
 */
namespace Obvorix.Driver.Data.Api
{
    using System.Collections.Generic;

    public class ExamStartData
    {
        public string ExamID { get; set; }
        public string ExamContentPath { get; set; }
        public string WorkingPath { get; set; }
        public string ExamFormName { get; set; }
        /// <summary>
        /// LoggingLevels numbers High as 1 and Verbose as 2, so numeric comparisons between levels
        /// don't follow the order of their names.
        /// </summary>
        public LoggingLevels LoggingLevel { get; set; }
        public long ExamVersionID { get; set; }
        public long CandidateExamID { get; set; }
        public string ExamLevel { get; set; }
        public bool IsBetaExam { get; set; }
        public bool IsConfigurationTest { get; set; } = false;
        public int TimesStarted { get; set; }
        public string Language { get; set; }
        public string CandidateID { get; set; }
        public string CenterLocation { get; set; }
        public long CenterID { get; set; }
        public bool QAMode { get; set; }
        public bool QALockdownEnabled { get; set; }
        public bool QADriverMode { get; set; }
        public bool QAIsSequential { get; set; }
        public long QARandomizationSeed { get; set; }
        public bool IsADAExam { get; set; }
        public double ADAMultiplier { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        /// <summary>
        /// Null unless supplied, because no default array is created.
        /// </summary>
        public byte[] IV { get; set; }
        public string DriverWorkingDirectory { get; set; }
        public bool ItemCommentingEnabled { get; set; } = false;
        public bool IsSurvey { get; set; } = false;
        public bool UseDefaultBrowser { get; set; } = false;
        /// <summary>
        /// Null unless supplied; no empty array is created as a default.
        /// </summary>
        public string[] SpecificItems { get; set; }
        /// <summary>
        /// Keyed by string with untyped values; null unless supplied.
        /// </summary>
        public Dictionary<string, object> ItemStateInput { get; set; }
        public int SecureBrowserOverRide { get; set; } = 0;
        public bool IsLauncherStart { get; set; } = false;
        public bool IsAutomated { get; set; }
        public bool IsAthenaUI { get; set; }
    }
}
