/*
 * Describes a started exam by its candidate exam, version and language IDs, registration, station,
 * launch mode, first and last start times, customer and name. ClassroomID is the only nullable
 * member.
 */
using System;

namespace Obvorix.Data.Exams
{
    public class InProgressExam
    {
        public long CandidateExamID { get; set; }
        public int ExamVersionID { get; set; }
        public int DeliveryMethodID { get; set; }
        public string LanguageCode { get; set; }
        public string RegistrationID { get; set; }
        public int ExamLanguageID { get; set; }
        public string Station { get; set; }
        public int LaunchModeID { get; set; }
        public DateTime DateStarted { get; set; }
        public DateTime DateLastStarted { get; set; }
        public int CustomerID { get; set; }
        public string ObvorixID { get; set; }
        public int? ClassroomID { get; set; }
        public string Name { get; set; }
    }
}
