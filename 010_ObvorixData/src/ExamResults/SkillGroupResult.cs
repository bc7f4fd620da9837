/*
 * Gives one skill group's number and name, with its percentage kept as text.
 */
namespace Obvorix.Data.ExamResults
{
    public class SkillGroupResult
    {
        public int SkillGroupNum { get; set; }
        public string SkillGroupName { get; set; }
        public string Percentage { get; set; }
    }
}
