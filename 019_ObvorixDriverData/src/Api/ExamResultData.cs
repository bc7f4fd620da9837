/*
 * Holds the results of one exam run, identified by exam version and candidate exam ID, with
 * per-item results kept in Items.
 */
namespace Obvorix.Driver.Data.Api
{
    using System;
    using System.Collections.Generic;

    public class ExamResultData
    {
        public int ExamVersionID { get; set; }
        public string ExamFormName { get; set; }
        public long CandidateExamID { get; set; }
        public int TimeInvolved { get; set; }
        public int TutorialTime { get; set; }
        public bool IsADA { get; set; }
        public DateTime ExamDateTime { get; set; }
        public int NumTestStarts { get; set; }
        public string AnswerFile { get; set; }
        /// <summary>
        /// Per-item results; null until assigned, since the class sets no default list.
        /// </summary>
        public List<ResultItem> Items { get; set; }
        public string Comment { get; set; }
    }
}
