/*
 * Exam level codes starting at 1; Testing is the same value as Certify (2).
 */
namespace Obvorix.Data.Enums
{
    public enum ExamLevel
    {
        PracticeAssessment = 1,
        Certify = 2,
        Testing = Certify
    }
}
