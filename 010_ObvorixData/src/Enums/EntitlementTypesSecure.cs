namespace Obvorix.Data.Enums
{
    /// <summary>
    /// Role IDs that unlock secured parts of the screens, as User.IsInRole takes them.
    /// </summary>
    public static class EntitlementTypesSecure
    {
        public const int UI_QA = (int)ObvorixRoles.QA;
    }
}
