using System;

namespace Obvorix.Data
{
    /// <summary>
    /// Score for one question. Objective and SkillGroupNumber tie the item to ExamResultObjective
    /// and ExamResultSkillGroup entries.
    /// </summary>
    public class ExamResultItem
    {
        /// <summary>
        /// Gets or sets item description.
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// Gets or sets total ammount of time elapsed while answering the question.
        /// </summary>
        public TimeSpan ElapsedTime { get; set; }
        /// <summary>
        /// Gets or sets maximum possable score.
        /// </summary>
        public decimal MaxScore { get; set; }
        /// <summary>
        /// Gets or sets result item name.
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Gets or sets objective associated with the result.
        /// </summary>
        public string Objective{get; set;}
        /// <summary>
        /// Stored as decimal so fractional points add up exactly.
        /// </summary>
        public decimal Score { get; set; }
        /// <summary>
        /// Matches ExamResultSkillGroup.SkillGroupNum.
        /// </summary>
        public int SkillGroupNumber { get; set; }
        /// <summary>
        /// Weight is carried along; nothing here applies it to Score.
        /// </summary>
        public decimal Weight { get; set; }

    }
}
