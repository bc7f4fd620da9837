/*
 * Packs a voucher validation request with the candidate, exam version, voucher number and language
 * code. The constructor stores userID as candidateId and voucher as vouchernumber.
 */
namespace Obvorix.Data.Request
{
    public class ValidateVoucher
    {

        public int candidateId { get; set; }
        public int examVersionID { get; set; }
        public string vouchernumber { get; set; }
        public string LanguageCode { get; set; }

        public ValidateVoucher(int userID, int orgID, int examVersionID, string voucher,string language)
        {
            candidateId = userID;
            this.examVersionID = examVersionID;
            vouchernumber = voucher;
            LanguageCode = language;
        }
    }
}
