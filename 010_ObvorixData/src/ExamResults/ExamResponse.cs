/*
 * Holds a result ID, a score, pass/fail text and per-skill-group results. SkillGroupScores starts
 * as an empty list, so it is null only if set to null.
 */
using System.Collections.Generic;


namespace Obvorix.Data.ExamResults
{
    public class ExamResponse
    {
        public int ResultID { get; set; }
        public int ExamScore { get; set; }
        public string EncResultID { get; set; }
        public string PassFail { get; set; }
        public List<SkillGroupResult> SkillGroupScores { get; set; } = new List<SkillGroupResult>();
        public string UseExamHubInd { get; set; }
    }
}
