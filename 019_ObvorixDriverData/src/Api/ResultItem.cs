/*
 * Holds one item's result: its timing, review mark, comment, rating, saved state and scoring
 * points.
 */
namespace Obvorix.Driver.Data.Api
{
    using System.Collections.Generic;

    public class ResultItem
    {
        public string ItemID { get; set; }
        public int TimeInvolved { get; set; }
        public bool MarkedForReview { get; set; }
        public string Comments { get; set; }
        public int Rating { get; set; }

        public string ItemState { get; set; }

        public int TotalTime { get; set; }
        /// <summary>
        /// Null unless assigned; the class creates no list itself.
        /// </summary>
        public List<ScoringPoint> ScoringPoints { get; set; }
        public string ItemUri { get; set; }
    }
}
