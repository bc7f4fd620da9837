/*
 * Holds one item's timing, review mark, comments, rating, state text and candidate responses.
 * ScoringPoints is null until assigned, so readers must check it before use.
 */
using System.Collections.Generic;

namespace Obvorix.Data.ExamResults
{
    public class SupplementalItem
    {
        public string ItemID { get; set; }
        public int TimeInvolved { get; set; }
        public bool MarkedForReview { get; set; }
        public string Comments { get; set; }
        public int Rating { get; set; }
        public string ItemState { get; set; }
        public int TotalTime { get; set; }
        public List<SupplementalScoringPoint> ScoringPoints { get; set; }
    }
}
