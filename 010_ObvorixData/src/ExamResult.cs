using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;

namespace Obvorix.Data
{
    /// <summary>
    /// Scored outcome of one exam. The lists are not created here and stay null until assigned.
    /// </summary>
    public class ExamResult
    {
        /// <summary>
        /// Gets or sets result comments.
        /// </summary>
        public string Comment { get; set; }
        /// <summary>
        /// Gets or sets exam completion time.
        /// </summary>
        public DateTime ExamTime { get; set; }
        /// <summary>
        /// Gets or sets language detected used for the exam.
        /// </summary>
        public string Language { get; set; }
        /// <summary>
        /// Gets or sets maximum possable score.
        /// </summary>
        public decimal MaxScore { get; set; }
        /// <summary>
        /// Gets or sets objectives associated with the result.
        /// </summary>
        public List<ExamResultObjective> Objectives { get; set; }
        /// <summary>
        /// Gets or sets result list of result items.
        /// </summary>
        public List<ExamResultItem> ResultItems { get; set; }
        /// <summary>
        /// Gets or sets skill groups associated with the result.
        /// </summary>
        public List<ExamResultSkillGroup> SkillGroups { get; set; }
        
    }
}
