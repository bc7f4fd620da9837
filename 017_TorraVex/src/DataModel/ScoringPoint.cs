namespace TorraVex.DataModel
{
    /// <summary>
    /// One scored element of an item, with bridator skill group, raw score and weight.
    /// </summary>
    public class ScoringPoint
    {
        public int SkillGroupNum { get; set; }
        public double RawScore { get; set; }
        public double Weight { get; set; }
        public bool IsScored { get; set; }
        public string CandidateResponse { get; set; }
    }
}
