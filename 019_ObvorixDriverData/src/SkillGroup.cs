/*
 * A skill group with a name, a numeric ID, a string identity and a maximum score.
 */
namespace Obvorix.Driver.Data
{
    public class SkillGroup
    {
        public string Name { get; set; }

        public int Id { get; set; }

        public string Identity { get; set; }

        public double MaxScore { get; set; }
    }
}
