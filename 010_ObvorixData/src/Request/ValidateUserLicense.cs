/*
 * Packs a license validation request. The constructor stores userID as candidateId and the voucher
 * argument as LicenseString, alongside the exam version ID and the language code.
 */
namespace Obvorix.Data.Request
{
    public class ValidateUserLicense
    {
        public int candidateId { get; set; }
        public int examVersionID { get; set; }
        public string LicenseString { get; set; }
        public string LanguageCode { get; set; }


        public ValidateUserLicense(int userID, int examVersionID, string voucher, string language)
        {
            candidateId = userID;
            this.examVersionID = examVersionID;
            LicenseString = voucher;
            LanguageCode = language;
        }
    }
}
