namespace Obvorix.BusinessLogic
{
    /// <summary>
    /// Result codes of ShouldAllowUserLogin. 3 is the literal for a null user; a failure with 4 sends
    /// the user on to choose one of the centres they administer.
    /// </summary>
    public enum OperationResultCode
    {
        Success = 0,
        Error = 1,
        RequiresCenterInfo = 2,
        LoginNotMemberOfCurrentCenter = 4,
        LoginExamAdminSuccess = 6
    }

    /// <summary>
    /// Launch options kept in CompassRegistration.CompassOptions, beside the WTDFlags.
    /// </summary>
    [System.Flags]
    public enum CompassOptionType : long
    {
        None = 0,
        AutoDesk = 1 << 1
    }

    /// <summary>
    /// Delivery methods (ExamVersion.DeliveryMethodID) that need their own checks.
    /// </summary>
    public enum ExamType
    {
        ITExam = 8
    }
}
