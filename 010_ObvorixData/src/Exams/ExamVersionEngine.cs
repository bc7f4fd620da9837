/*
 * Links an exam version to an engine for one delivery method, along with that engine's version
 * string.
 */
namespace Obvorix.Data.Exams
{
    public class ExamVersionEngine
    {
        public int ExamVersionEngineID { get; set; }
        public int ExamVersionID { get; set; }
        public int ExamEngineID { get; set; }
        public int DeliveryMethodID { get; set; }
        public string EngineVer { get; set; }
    }
}
