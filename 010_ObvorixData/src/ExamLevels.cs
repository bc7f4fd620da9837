namespace Obvorix.Data
{
    /// <summary>
    /// Represents the driver execution for specific exam use-cases.
    /// </summary>
    public enum ExamLevels
    {
        /// <summary>
        /// Values are explicit and out of declaration order, so Certify is 2; reordering members
        /// does not change the stored numbers.
        /// </summary>
        Study = 1,
        Professional = 3,
        Practice = 4,
        Certify = 2,
        Config = 5,
        ExamPreview = 6,
        StudentLevel = Certify,
        ConfigurationTest = Config,
        /// <summary>
        /// Computer fluency: its XP results keep the rows that were not viewed.
        /// </summary>
        CF = 7
    }
}
