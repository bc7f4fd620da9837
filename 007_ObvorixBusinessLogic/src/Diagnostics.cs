using System.Collections;
using System.Collections.Generic;

namespace Obvorix.BusinessLogic
{
    using System;
    using Data;
    using Newtonsoft.Json;
    using Data.Exams;
    using Version = System.Version;

    /// <summary>
    /// Diagnostics data reported to the web, grouped as versions, processes and checks; every
    /// collection starts empty rather than null.
    /// </summary>
    public class Diagnostics
    {

        #region Properties

        public ICollection<Version> Versions { get; set; } = new List<Version>();

        public ICollection<Process> Processes { get; set; } = new List<Process>();

        public ICollection<Check> Checks { get; set; } = new List<Check>();

        #endregion

        #region Public Structures

        public class Version
        {
            public string Name { get; set; }

            public ApplicationRegistry RegistryData { get; set; }
        }

        public class Process
        {
            public string Name { get; set; }

            public string FriendlyName { get; set; }
        }
        
        public class Check
        {
            /// <summary>
            /// Code for all checks performed/used to be referenced in the web
            /// </summary>
            public string Code { get; set; }

            /// <summary>
            /// Serialized by name rather than number, so the web receives "Basic" or "Alert".
            /// </summary>
            [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
            public CheckType Type { get; set; }

            /// <remarks>Used to define whether the check was successful or failed</remarks>
            public bool Status { get; set; }

            /// <summary>
            /// Used to set unique Json String for each check
            /// </summary>
            /// <remarks>
            /// Used for future as well as return Json string for successful and fail scenario
            /// So in case of fail, the error code comes in this check
            /// </remarks>
            public string Metadata { get; set; }

            /// <summary>
            /// Defaults to true, so a check that never sets this is reported as successful.
            /// </summary>
            public bool Successful { get; set; } = true;

            public enum CheckType
            {
                Basic, Alert
            }
        }

        #endregion
    }
}
