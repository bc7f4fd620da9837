/*
 * Carries the data for an exam launch request: plain-text username and password, program,
 * customer, candidate, exam version, classroom, station, voucher, mode, license, delivery and
 * language, plus machine details in SupplementalData. The full constructor assigns most properties
 * from its arguments, and the parameterless one serves deserialization.
 */
namespace Obvorix.Data.Request
{
    public class ExamLaunch
    {
        /// <summary>
        /// Held as plain strings, unlike ProtectedCredentials, so both appear as readable text
        /// wherever this object is serialized.
        /// </summary>
        public string Username { get; set; }
        public string Password { get; set; }
        public int ProgramID { get; set; }
        public int CustomerID { get; set; }
        public int CandidateID { get; set; }
        public int ExamVersionID { get; set; }
        public int ClassroomID { get; set; }
        public string Station { get; set; }
        public string VoucherNumber { get; set; }
        public int LaunchMode { get; set; }
        public string PaymentType { get; set; }
        public int LicenseType { get; set; }
        public int DeliveryMethod { get; set; }
        public string LanguageCode { get; set; }
        public bool IsNDAAccepted { get; set; }
        public string ExternalExamNumber { get; set; }
        public string ExamGroupID { get; set; }
        public string OfficeBuildVersion { get; set; }
        public bool IsGetDeliveryUrl { get; set; }
        /// <summary>
        /// Nullable so an incoming body can carry null, yet the initializer and the full
        /// constructor both leave it a concrete bool.
        /// </summary>
        public bool? IsQAMode { get; set; } = false;
        public LaunchSupplemental SupplementalData { get; set; }
        public int DeliverySystemID { get; set; }
        public int ExamEngineID { get; set; }

        /// <summary>
        /// PaymentType, ExternalExamNumber, ExamGroupID and IsGetDeliveryUrl get no argument here,
        /// so they stay null or false until set afterwards. Omitted optional arguments mean no
        /// Office version, NDA not accepted, QA off and ids of 0.
        /// </summary>
        public ExamLaunch(string username, string password, int programID, int customerID, int candidateID, int examVersionID,
            int classRoomID, string station, string voucherNumber, int launchMode, int licenseType, int deliveryMethod, string languageCode, LaunchSupplemental supplementalData, string officeVersion = null,
            bool ndaaccepted = false, bool isQAMode = false, int deliverySystemID = 0, int examEngineID = 0)
        {
            Username = username;
            Password = password;
            ProgramID = programID;
            CustomerID = customerID;
            CandidateID = candidateID;
            ExamVersionID = examVersionID;
            ClassroomID = classRoomID;
            Station = station;
            VoucherNumber = voucherNumber;
            LaunchMode = launchMode;
            LicenseType = licenseType;
            DeliveryMethod = deliveryMethod;
            LanguageCode = languageCode;
            SupplementalData = supplementalData;
            IsNDAAccepted = ndaaccepted;
            OfficeBuildVersion = officeVersion;
            IsQAMode = isQAMode;
            DeliverySystemID = deliverySystemID;
            ExamEngineID = examEngineID;
        }

        /// <summary>
        /// For deserialization. Every field but IsQAMode (false) keeps bridator type default.
        /// </summary>
        public ExamLaunch()
        { }
    }
}
