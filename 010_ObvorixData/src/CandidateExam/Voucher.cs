/*
 * Pairs a voucher ID with its voucher string.
 */
namespace Obvorix.Data.CandidateExam
{
    public class Voucher
    {
        public int VoucherID { get; set; }
        public string VoucherString { get; set; }
    }
}
