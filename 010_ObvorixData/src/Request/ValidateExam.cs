/*
 * Packs the values of one exam validation request, all set once through the constructor.
 */
namespace Obvorix.Data.Request
{
    public class ValidateExam
    {
        public int ProgramID { get; set; }
        public int CandidateID { get; set; }
        public int CustomerID { get; set; }
        public int ExamVersionID { get; set; }
        public int LaunchMode { get; set; }
        public int ClassroomID { get; set; }
        public int LicenseType { get; set; }
        public string VoucherNumber { get; set; }   
        public string LanguageCode { get; set; }


        /// <summary>
        /// Stores orgID as CustomerID and maps the other arguments to the properties with matching
        /// names. The argument order differs from the property order: the voucher number and
        /// language come before LicenseType, which is last.
        /// </summary>
        public ValidateExam(int programID, int candidateID, int orgID, int examVersionID, int LaunchMode,int classroomID,string voucherNumber,string language,int LicenseType )
        {
            ProgramID = programID;
            CandidateID = candidateID;
            CustomerID = orgID;
            ExamVersionID = examVersionID;
            this.LaunchMode = LaunchMode;
            this.ClassroomID = classroomID;
            this.LicenseType = LicenseType;
            this.VoucherNumber = voucherNumber;
            LanguageCode = language;
        }
    }
}
