/*
 * Collects a result's data, its upload response, any error text and a ResultProgress value.
 */
using Obvorix.Data.Enums;


namespace Obvorix.Data.ExamResults
{
    public class CandidateResults
    {
        public ExamResultData ExamResult { get; set; }
        public ExamUpload ExamUploadResult { get; set; }
        public string ExamResultErrorData { get; set; }
       
        public ResultProgress ExamResultProgressType { get; set; }
    }
}
