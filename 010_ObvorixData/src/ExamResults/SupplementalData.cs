/*
 * Holds the supplemental details of a result: times, the ADA flag, the start count, a comment,
 * console build info, error and activity logs, per-item details, an error code and surveys.
 * Surveys starts as an empty list, while Items starts null.
 */
using System.Collections.Generic;


namespace Obvorix.Data.ExamResults
{
    public class SupplementalData
    {
        public int ResultID { get; set; }
        public int TotalTime { get; set; }
        public int TutorialTime { get; set; }
        public bool IsADA { get; set; }
        public int NumTestStarts { get; set; }
        public string Comment { get; set; }
        public string ConsoleBuildVer { get; set; }
        public string ConsoleBuildLang { get; set; }
        public string ErrorLog { get; set; }
        public string ActivityLog { get; set; }
        public List<SupplementalItem> Items { get; set; }
        public string ErrorCode { get; set; }
        public List<Survey> Surveys { get; set; } = new List<Survey>();
        public bool SupplementalUploaded { get; set; }
        public int DeliveryMethodID { get; set; }
    }
}
