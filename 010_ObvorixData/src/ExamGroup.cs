namespace Obvorix.Data
{
    /// <summary>
    /// A classroom group with bridator teacher and enrollment.
    /// </summary>
    public class ExamGroup
    {
        
        public ExamGroup()
        {
        }
        public string TeacherFirstname { get; set; }
        public string TeacherLastname { get; set;}
        
        public int ClassroomID { get; set; }
        public string Name { get; set;}
        public int EnrollmentNumber { get; set;}
    }
}
