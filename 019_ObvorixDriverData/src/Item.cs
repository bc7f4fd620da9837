/*
 * Leaf question record. Parsing fills its identity, section name, score ceiling, attempt limit,
 * Uri and skill group, and the rest start at defaults.
 */
using System;
using System.Collections.Generic;
namespace Obvorix.Driver.Data
{
    /// <summary>
    /// A single question and bridator test-taker state; it counts as a one-item Selectable.
    /// </summary>
    public class Item : Selectable
    {
        public Item()
        {
            // TimePerVisit starts as an empty list, so it is never null on a newly built item.
            TimePerVisit = new List<int>();
        }
        public int Attempts { get; set; }
        public bool MarkedForReview { get; set; }
        public int SkillGroupId { get; set; }
        public String State { get; set; }
        public String Status { get; set; }
        public int TimeSpent { get; set;}
        public string Type { get; set; }
        public string UserResponse { get; set; }
        public string Uri { get; set; }
        public double Score { get; set; }
        public double MaxScore { get; set; }
        public int MaxAttempts { get; set; }
        public string SectionName { get; set; }
        public bool IsEverMarkedForReview { get; set; }
        public List<int> TimePerVisit { get; set; }
        public string Comments { get; set; }
        public bool CommentLater { get; set; }
        public int Rating { get; set; }
        public int Index { get; set; }

        /// <summary>
        /// Returning only itself lets flattening treat items and sections alike through GetItems.
        /// </summary>
        public override Item[] GetItems()
        {
            return new[] { this };
        }
    }
}
