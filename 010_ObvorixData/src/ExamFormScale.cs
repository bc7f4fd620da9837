namespace Obvorix.Data
{
    /// <summary>
    /// Represents data used in describing an exam form scale.
    /// </summary>
    public class ExamFormScale
    {
        /// <summary>
        /// The identifier of the exam form that exhibits the scale group.
        /// </summary>
        public int ExamFormID { get; set; }
    }

}
