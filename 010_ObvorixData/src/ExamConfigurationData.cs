/*
 * Holds the per-exam settings that DriverExamData consults, chiefly ExamLevel, which decides
 * whether lockdown can apply outside QA mode.
 */
using Obvorix.Data.Enums;

namespace Obvorix.Data
{
    public sealed class ExamConfigurationData
    {
        public ExamLevels ExamLevel { get; set; }

        public bool IsBetaExam { get; set; }

        public bool IsADAExam { get; set; }

        public bool IsConfigurationTest { get; set; }

        public int TimesStarted { get; set; }

        public object ClientExamID { get; set; }

        public string Language { get; set; }

        public object ExamID { get; set; }

        public object ExamFormID { get; set; }

        public int PoolNum { get; set; }

        /// <summary>
        /// The defaults describe a first-attempt, non-beta, non-ADA Certify exam in pool 1. ExamID
        /// and ExamFormID are typed as object, so the zeros assigned here are stored as boxed ints.
        /// </summary>
        public ExamConfigurationData()
        {
            ExamLevel = ExamLevels.Certify;
            IsBetaExam = false;
            IsADAExam = false;
            IsConfigurationTest = false;
            TimesStarted = 0;
            ClientExamID = null;
            Language = "ENU";
            ExamID = 0;
            ExamFormID = 0;
            PoolNum = 1;
        }
    }
}
