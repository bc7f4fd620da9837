/*
 * Payload sent with each SAK log entry: session and machine data plus a settings block, with every
 * string starting empty rather than null.
 */
using Obvorix.Data.Enums;

public class LogMessages
    {
        public string ApplicationStartupGuid { get; set; } = string.Empty;
        public string LogMessage { get; set; } = string.Empty;
        public string MachineName { get; set; }=string.Empty; 
        public string OSVersion { get; set; } = string.Empty;
        public string CompassLocalVersion { get; set; } = string.Empty;
        public string ObvorixNowVersion { get; set; } = string.Empty; 
        public string CandidateID { get; set; } = string.Empty; 
        /// <summary>
        /// Never null on a new object, since a blank settings block is created.
        /// </summary>
        public CompassSettings CompassSettings { get; set; } = new CompassSettings();
    }

    public class CompassSettings
    {
        public string TCCID { get; set; } = string.Empty;
        /// <summary>
        /// Holds the enum's default value unless set.
        /// </summary>
        public LanType LAN { get; set; }
        public bool ImpersonationEnabled { get; set; } = false;
       public string LanguageCode { get; set; } = string.Empty;
        /// <summary>
        /// No initializer, so it also starts at the enum default.
        /// </summary>
        public UpdateSettings UpdateSettings { get; set; } 

    }
