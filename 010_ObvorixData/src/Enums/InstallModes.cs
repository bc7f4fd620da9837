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
        Update,

        /// <summary>
        /// Installs the update service only, with no console window (command line "Service").
        /// </summary>
        Service,

        /// <summary>
        /// Installs the exam drivers only, with no console window (command line "DriversOnly").
        /// </summary>
        DriversOnly
    }
}
