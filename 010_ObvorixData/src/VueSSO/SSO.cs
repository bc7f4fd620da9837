namespace Obvorix.Data.VueSSO
{
    /// <summary>
    /// Sign-on parameters for launching an exam with the external provider.
    /// </summary>
    public class SSO
    {
        /// <summary>
        /// Fills only null or empty fields, so values set earlier are kept; call it after
        /// populating. Every URL is serverUrl plus a fixed suffix with no separator handling. For
        /// example, "S" gives "S/CPWeb", and a trailing slash yields "//CPWeb". Pass-through
        /// becomes "" only when null. ClientCode, Action, SSO_Path and the identifiers never get
        /// defaults here.
        /// </summary>
        public void SetDefaults(string serverUrl)
        {
            //Language in which the client application displays messages, e.g. "en_US". Defaults to "en_US".
            Locale_Code = string.IsNullOrEmpty(Locale_Code) ? "en_US" : Locale_Code;

            //3-character language code of the exam. Defaults to "ENU" for English.
            ExamLanguage = string.IsNullOrEmpty(ExamLanguage) ? "ENU" : ExamLanguage;

            //External webpage in case of any errors, timeouts…etc.
            External_Error_Url = string.IsNullOrEmpty(External_Error_Url) ? serverUrl + "/CPWeb/Candidate/LaunchExamError" : External_Error_Url;

            //External webpage in case of a logout attempted from it’s application. 
            External_Logout_Url = string.IsNullOrEmpty(External_Logout_Url) ? serverUrl + "/CPWeb" : External_Logout_Url;

            //External webpage in case of a session timeout.
            External_Timeout_Url = string.IsNullOrEmpty(External_Timeout_Url) ? serverUrl + "/CPWeb" : External_Timeout_Url;

            //External webpage that a Test taker/candidate will be redirected to after closing their exam features page. 
            External_Return_Url = string.IsNullOrEmpty(External_Return_Url) ? serverUrl + "/CPWeb" : External_Return_Url;

            //Parameter for passing ExamGroupID to control which section should be launched when launching CompassXLSO, such as Guided vs Unguided
            Obvorix_Exam_Group = string.IsNullOrEmpty(Obvorix_Exam_Group) ? "0" : Obvorix_Exam_Group;

            //Additional parameters will be passed along with the logon request and will be available to the called application
            Obvorix_Pass_Through = (Obvorix_Pass_Through ?? "");
        }

        /// <summary>
        /// SSO Client Code.
        /// </summary>
        public string ClientCode { get; set; }

        /// <summary>
        /// Has no default.
        /// </summary>
        public string Private_Access_Code { get; set; }

        /// <summary>
        /// Unique Registration ID for each Candidate schedule.
        /// </summary>
        public string Registration_Id { get; set; }

        /// <summary>
        /// GMT date/time of when the page was rendered and the data sent, in the format "yyyyMMddHHmmss".
        /// </summary>
        public string External_Page_Timestamp { get; set; }

        public string External_Session_Timeout { get; set; }

        /// <summary>
        /// Not computed here; whoever builds the request must supply it.
        /// </summary>
        public string External_Auth_Hash { get; set; }

        /// <summary>
        /// ‘logon’ for the initial secure sign on.Default value = logon.
        /// </summary>
        public string Action { get; set; }

        /// <summary>
        /// SSO Service URL.
        /// </summary>
        public string SSO_Path { get; set; }

        /// <summary>
        /// Exam Pool Code of the exam to be delivered to the candidate.
        /// </summary>
        public string Exam_Series_Code { get; set; }

        /// <summary>
        /// A string here, though it is an int in the launch requests.
        /// </summary>
        public string CustomerID { get; set; }

        public int CandidateID { get; set; }

        /// <summary>
        /// Language in which the client application displays messages.
        /// </summary>
        public string Locale_Code { get; set; }

        /// <summary>
        /// 3-character language code of the exam, e.g. "ENU" for English.
        /// </summary>
        public string ExamLanguage { get; set; }

        /// <summary>
        /// External webpage in case of any errors, timeouts…etc.
        /// </summary>
        public string External_Error_Url { get; set; }

        /// <summary>
        /// External webpage in case of a logout attempted from it’s application.
        /// </summary>
        public string External_Logout_Url { get; set; }

        /// <summary>
        /// External webpage in case of a session timeout.
        /// </summary>
        public string External_Timeout_Url { get; set; }

        /// <summary>
        /// External webpage that a Test taker/candidate will be redirected to after closing their exam features page.
        /// </summary>
        public string External_Return_Url { get; set; }

        /// <summary>
        /// Parameter for passing ExamGroupID to control which section should be launched when launching CompassXLSO, such as Guided vs Unguided
        /// </summary>
        public string Obvorix_Exam_Group { get; set; }

        /// <summary>
        /// Additional parameters will be passed along with the logon request and will be available to the called application.
        /// </summary>
        public string Obvorix_Pass_Through { get; set; }

        public string Obvorix_Session_ID { get; set; }

        /// <summary>
        /// A long, unlike CandidateID, which is an int.
        /// </summary>
        public long Obvorix_Proctor_ID { get; set; }
    }
}
