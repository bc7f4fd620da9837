/*
 * Status kinds for driver callbacks; ExamFinished equals ExamResult and FatalErrorOccurred equals
 * Error.
 */
namespace Obvorix.Data
{
    public enum DriverStatusTypes
    {
        None,
        ExamResult,
        Error,
        Information,
        NextQuestion,
        PreviousQuestion,
        EnteredReview,
        ExamFinished = ExamResult,
        FatalErrorOccurred = Error
    }
}
