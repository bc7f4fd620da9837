namespace Obvorix.Lockdown.Common
{
    /// <summary>
    /// A text value held both in clear and in encrypted form.
    /// </summary>
    internal interface EncryptInt
    {
        /// <summary>
        /// Holds the same value in clear and in encrypted form.
        /// </summary>
        string ClearText { get; set; }
        string EncryptedText { get; set; }
    }
}
