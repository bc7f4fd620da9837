namespace Obvorix.Data
{
    /// <summary>
    /// An objective referenced by name from result items.
    /// </summary>
    public class ExamResultObjective
    {
        // Objective name.
        public string ObjectiveName { get; set; }
        // Objective number, if one is associated with the objective of the result item.
        public int ObjectiveNumber { get; set; }
    }
}
