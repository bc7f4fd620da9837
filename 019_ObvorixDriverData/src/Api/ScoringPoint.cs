/*
 * One scoring point of an item: its skill group number, raw score, weight, scored flag and
 * candidate response.
 */
namespace Obvorix.Driver.Data.Api
{
    public class ScoringPoint
    {
        public int SkillGroupNum { get; set; }
        public double RawScore { get; set; }
        public double Weight { get; set; }
        public bool IsScored { get; set; }
        public string CandidateResponse { get; set; }
    }
}
