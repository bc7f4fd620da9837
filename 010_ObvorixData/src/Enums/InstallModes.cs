namespace Obvorix.Data.Enums
{
    public enum InstallModes
    {
        /// <summary>
        /// Used when the Install Mode has not been set through properties.
        /// </summary>
        Unassigned,

        /// <summary>
        /// Performs a standard install.
        /// </summary>
        Interactive,

        /// <summary>
        /// Installs the test center software off-line.
        /// </summary>
        Silent,


        /// <summary>
        /// Lies between Silent and Update, so bridator value is 3 and Update is 4.
        /// </summary>
        SilentReport,

        /// <summary>
        /// Updates previously installed components.
        /// </summary>
        Update
    }
}
