/*
 * Holds the scoring essentials of one exam: the proctor, program, classroom, version, candidate
 * and testing center IDs, the involved and total times, the consent and competition flags, and
 * per-item scoring points. EssentialScoringPoints gives one skill group's raw score and weight for
 * an item.
 */
using System;
using System.Collections.Generic;

namespace Obvorix.Data.ExamResults
{
    public class EssentialScoringData
    {
        public int ProctorID { get; set; }
        public string Station { get; set; }
        public int ProgramID { get; set; }
        public int ClassroomID { get; set; }
        public int ExamVersionID { get; set; }
        public long TimeInvolved { get; set; }
        public long TotalTime { get; set; }
        /// <summary>
        /// This is a string here, while ExamVersion.ExamFormID is an int and
        /// CompassCandidateExam.ExamFormID is a long, so values carried between them need
        /// conversion.
        /// </summary>
        public string ExamFormID { get; set; }
        public int CandidateExamID { get; set; }
        public DateTime ExamDateTime { get; set; }
        public int CandidateID { get; set; }
        public int TestingCenterID { get; set; }
        public bool NDAAccepted { get; set; }
        public bool EnrollInCompetition { get; set; }
        public bool CompassInitiatedUpload { get; set; } = false;
        public List<EssentialScoringItem> Items { get; set; }
    }

    /// <summary>
    /// One item and bridator scoring points. ScoringPoints may be null.
    /// </summary>
    public class EssentialScoringItem
    {
        public string ItemID { get; set; }
        public List<EssentialScoringPoints> ScoringPoints { get; set; }
    }

    public class EssentialScoringPoints
    {
        public int SkillGroupNum { get; set; }
        public double RawScore { get; set; }
        public int Weight { get; set; }
    }
}
