/*
 * Carries one exam sitting's results: version and form identifiers, time figures, ADA flag, start
 * count, answer file name and a comment. It also holds a list of Item records, each with its own
 * scoring points.
 */
using System;
using System.Collections.Generic;

namespace TorraVex.DataModel
{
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
        public List<Item> Items { get; set; }
        public string Comment { get; set; }
    }
}
