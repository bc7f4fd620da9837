/*
 * Holds the voucher, exam group, in-progress exam and user license arrays for a candidate exam;
 * each array is null until assigned.
 */
namespace Obvorix.Data.CandidateExam
{
    public class CandidateExamAssocation
    {
        public Voucher[] Vouchers { get; set; }
        public ExamGroup[] ExamGroups { get; set; }
        public ExamInProgress[] ExamsInProgress { get; set; }
        public UserLicense[] UserLicenses { get; set; }
    }
}
