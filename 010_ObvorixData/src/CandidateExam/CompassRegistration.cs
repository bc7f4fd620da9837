/*
 * Groups the candidate exams, exam versions, forms, version-engine links and dialog texts of a
 * registration as lists, plus the selected app version, a long options value and an untyped
 * delivery URL object. DialogTextResponse describes one dialog text entry by attribute name and
 * value, a nullable type ID, a name, a URL and a campaign name.
 */
using System.Collections.Generic;
using Obvorix.Data.Exams;

namespace Obvorix.Data.CandidateExam
{
    public class CompassRegistration
    {
        public List<CompassCandidateExam> CandidateExam { get; set; }
        public List<ExamVersion> ExamVersion { get; set; }
        public List<ExamForm> ExamForm { get; set; }
        public List<ExamVersionEngine> ExamVersionEngine { get; set; }
        public List<DialogTextResponse> DialogText { get; set; }
        public string AppVersionSelected { get; set; }
        public long CompassOptions { get; set; }
        public object BRIDATORDeliveryUrl { get; set; }
    }

    public class DialogTextResponse
    {
        public string AttributeName { get; set; }
        public int? DialogTextTypeID { get; set; }
        public string Name { get; set; }
        public string AttributeValue { get; set; }
        public string URL { get; set; }
        public string CampaignName { get; set; }
    }
}
