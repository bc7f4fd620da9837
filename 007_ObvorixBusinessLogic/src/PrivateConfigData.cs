/*
 * Holds one flag per server environment saying whether that server should be pinged, filled from
 * the private JSON config. PingServer maps a server type to its flag.
 */
using Obvorix.Common;
using static Obvorix.Common.ObvorixTestCenterFrameworkDefines;

namespace Obvorix.BusinessLogic
{
    public class PrivateConfigData
    {
        /// <summary>
        /// should we ping production
        /// </summary>
        public bool PingProduction
        {
            get;
            set;
        }

        /// <summary>
        /// should we ping stage
        /// </summary>
        public bool PingStage
        {
            get;
            set;
        }

        /// <summary>
        /// should we ping test
        /// </summary>
        public bool PingTest
        {
            get;
            set;
        }

        /// <summary>
        /// should we ping sandbox
        /// </summary>
        public bool PingSandbox
        {
            get;
            set;
        }

        /// <summary>
        /// should we ping dev
        /// </summary>
        public bool PingDev
        {
            get;
            set;
        }

        /// <summary>
        /// All flags start true, so any property the JSON omits stays enabled, because Json.NET
        /// builds the object first and then sets only the properties it finds.
        /// </summary>
        public PrivateConfigData()
        {
            PingProduction = true;
            PingStage = true;
            PingTest = true;
            PingSandbox = true;
            PingDev = true;
        }

        /// <summary>
        /// For example, with PingStage false in the file, Stage returns false while Production
        /// still returns true.
        /// </summary>
        public bool PingServer(ObvorixServerTypes serverType)
        {
            // A server type that no case matches skips them all and reaches the final return true,
            // so it is pinged.
            switch(serverType)
            {
                case ObvorixServerTypes.Production:
                    return PingProduction;

                case ObvorixServerTypes.Stage:
                    return PingStage;

                case ObvorixServerTypes.Test:
                    return PingTest;

                case ObvorixServerTypes.Sandbox:
                    return PingSandbox;

                case ObvorixServerTypes.Dev:
                    return PingDev;
            }

            // Ping by default
            return true;
        }

    }
}
