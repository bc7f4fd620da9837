using System.Collections.Generic;

namespace TorraVex.DataModel
{
    /// <summary>
    /// A single exam item with bridator timing, review flag, comments, rating and scoring points.
    /// </summary>
    public class Item
    {
        public string ItemID { get; set; }
        public int TimeInvolved { get; set; }
        public bool MarkedForReview { get; set; }
        public string Comments { get; set; }
        public int Rating { get; set; }
        public string ItemState { get; set; }
        public int TotalTime { get; set; }
        public List<ScoringPoint> ScoringPoints { get; set; }

    }
}
