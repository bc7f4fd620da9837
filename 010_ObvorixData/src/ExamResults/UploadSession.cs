/*
 * Pairs a session ID with an exam response that starts as a new, empty ExamResponse.
 */
namespace Obvorix.Data.ExamResults
{
    public class UploadSession
    {
        public string SessionID { get; set; }
        public ExamResponse ExamResponse { get; set; } = new ExamResponse();
    }
}
