/*
 * Records which exam version is in progress and when it last started.
 */
using System;

namespace Obvorix.Data.CandidateExam
{
    public class ExamInProgress
    {
        public int ExamVersionID { get; set; }
        public DateTime DateLastStarted { get; set; }
    }
}
