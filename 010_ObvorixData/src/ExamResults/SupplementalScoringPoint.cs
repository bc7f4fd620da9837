/*
 * Holds one candidate response as a single string.
 */
namespace Obvorix.Data.ExamResults
{
    public class SupplementalScoringPoint
    {
        public string CandidateResponse { get; set; }
    }
}
