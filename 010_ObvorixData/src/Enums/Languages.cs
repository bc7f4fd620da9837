namespace Obvorix.Data.Enums
{
    public enum Languages
    {
        /// <summary>
        /// Values are explicit and stored by number, so a code must never be renumbered or reused.
        /// </summary>
        CHT = 1, 	        // Chinese (traditional) - Taiwan
        CSY = 2, 	        // Czech
        DAN = 3, 	        // Danish
        NLD = 4,          // Dutch
        ENU = 5,            // English (United States)
        FRA = 6,            // French - France
        DEU = 7,            // German - Germany
        ELL = 8,            // Greek
        HUN = 9,            // Hungarian
        ITA = 10,           // Italian
        JPN = 11,           // Japanese
        KOR = 12,           // Korean
        NOR = 13,           // Norwegian
        PLK = 14,           // Polish
        PTB = 15,           // Portuguese - Brazil
        RUS = 16,           // Russian
        ESN = 17,           // Spanish - Modern Sort
        SVE = 18,           // Swedish
        PTG = 19,           // Portuguese
        ARA = 20,           // Arabic
        THA = 21,           // Thai
        TRK = 22,           // Turkish
        CHS = 23,           // Chinese - Simplified PRC
        ESM = 24,           // Spanish - Mexico
        MSL = 25,           // Malaysian
        VIE = 26,           // Vietnamese
        ZUL = 27,           // Zulu
        FIN = 28,           // Finnish
        IND = 29,           // Indonesian
        ENC = 30,           // English (Canada)
        /// <summary>
        /// Number 31 is never used, so ROM is 32 and ENC is 30 and a cast of 31 matches no named
        /// member.
        /// </summary>
        ROM = 32,           // Romanian
        ISL = 33,           // Icelandic
        HEB = 34,           // Hebrew
        BGR = 35,           // Bulgarian
        ESX = 36,           // Spanish - International Sort
        UKR = 37,           // Ukrainian
        AZE = 38,           // Azerbaijani
        HIN = 39,           // Hindi
        URD = 40,           // Urdu
        SWK = 41,           // Swahili
        /// <summary>
        /// FPO is Filipino (the Windows three-letter name); values run on to 43 for AMH.
        /// </summary>
        FPO = 42,           // Filipino
        AMH = 43,           // Amharic
        MRI = 44            // Maori
    }
}
