/*
 * Holds eight values for a candidate session: client and access codes, registration and session
 * IDs, a page timestamp and hash value, a timeout and a test-taker URL, all kept as strings with
 * no parsing here.
 */
namespace Obvorix.Data.CandidateExam
{
    public class CandidateSSO
    {
        public string ClientCode { get; set; }
        public string AccessCode { get; set; }
        public string RegistrationID { get; set; }
        public string PageTimeStamp { get; set; }
        public string SessionTimeOut { get; set; }
        public string PageHashValue { get; set; }
        public string TestTakerUrl { get; set; }
        public string CandidateSessionID { get; set; }
    }
}
