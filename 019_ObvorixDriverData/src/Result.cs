/*
 * Plain record with no behavior, whose raw and weighted scores and maxima are all integers.
 * UserResp is typed object, so any response value fits.
 */
namespace Obvorix.Driver.Data
{
    /// <summary>
    /// Scoring record for one question, including bridator skill group totals.
    /// </summary>
    public class Result
    {
        public string QuestionName { get; set; }
        public string QuestionTopic { get; set; }
        public bool IsCorrect { get; set; }
        public int RawScore { get; set; }
        public int RawMaxScore { get; set; }
        public int ItemWeight { get; set; }
        public int WeightedScore { get; set; }
        public int WeightedMaxScore { get; set; }
        public int SkillGroupNum { get; set; }
        public string SkillGroupName { get; set; }
        public int SkillGroupMaxScore { get; set; }
        public int SkillGroupScore { get; set; }
        public int Time { get; set; }
        public object UserResp { get; set; }
        public string Comment { get; set; }
    }
}
