namespace Obvorix.Data.Enums
{
    /// <summary>
    /// How much the portal returns about a candidate's exams (GetCandidateExamInfoByCandidateID).
    /// </summary>
    public enum ExamInformationLevelOfDetail
    {
        MinimalDetail
    }
}
