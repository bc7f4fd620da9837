/*
 * Pairs the essential scoring data with the supplemental data of one result.
 */
namespace Obvorix.Data.ExamResults
{
    public class ExamResultData
    {
        public EssentialScoringData EssentialData { get; set; }
        public SupplementalData SupplementalData { get; set; }
    }
}
