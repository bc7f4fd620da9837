/*
 * Names one skill group of an exam result and its maximum score, keyed by number.
 */
namespace Obvorix.Data
{
    public sealed class ExamResultSkillGroup
    {
        public decimal SkillGroupMaxScore { get; set; }
        public string SkillGroupName { get; set; }
        public int SkillGroupNum { get; set; }
    }
}
