/*
 * Pairs a license user ID with its license string.
 */
namespace Obvorix.Data.CandidateExam
{
    public class UserLicense
    {
        public int LicenseUserID { get; set; }
        public string LicenseString { get; set; }
    }
}
