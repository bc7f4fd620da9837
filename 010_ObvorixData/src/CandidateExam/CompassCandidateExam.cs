/*
 * Holds one candidate exam record as listed in a CompassRegistration, keyed by long IDs, with
 * start, last-start, completion and remote-start times and a start count. Members such as
 * VoucherID, ClassroomID, DateCompleted and ResultID are nullable and stay null when absent.
 * Indicator members such as CandIsADAInd and CandIsESLInd are strings rather than bools.
 */
using System;
using Obvorix.Data.Enums;

namespace Obvorix.Data.CandidateExam
{
    public class CompassCandidateExam
    {
        /// <summary>
        /// This is a long here, while CandidateExam.CandidateExamID is a string and
        /// EssentialScoringData.CandidateExamID is an int, so copying between them needs conversion
        /// and the int cannot hold values above 2,147,483,647.
        /// </summary>
        public long CandidateExamID { get; set; }
        public long? InventoryTransactionID { get; set; }
        public long? VoucherID { get; set; }
        public string Station { get; set; }
        public long CandidateID { get; set; }
        public int TestingCenterID { get; set; }
        public long ExamVersionID { get; set; }
        public long? ClassroomID { get; set; }
        public DateTime DateStarted { get; set; }
        public DateTime DateLastStarted { get; set; }
        public int TimesStarted { get; set; }
        public DateTime? DateCompleted { get; set; }
        public long? ResultID { get; set; }
        public long ProctorID { get; set; }
        public int DeliveryMethodID { get; set; }
        public DateTime? DateStartedRemote { get; set; }
        public int LaunchModeID { get; set; }
        public long? LicenseUserID { get; set; }
        public int? ITDProgramID { get; set; }
        public string EncExamID { get; set; }
        public long ExamFormID { get; set; }
        public string ExamFormDesc { get; set; }
        public int ExamLevelID { get; set; }
        public string ItemLevelCommentsInd { get; set; }
        public Languages LanguageCode { get; set; }
        public string CandIsADAInd { get; set; }
        public string CandIsESLInd { get; set; }
    }
}
