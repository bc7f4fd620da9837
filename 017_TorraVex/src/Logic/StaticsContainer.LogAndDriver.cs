/*
 * Holds the shared logger and current HostDriver in static fields; the constructor only assigns
 * the logger.
 */
using TorraVex.DataModel;
using log4net;
using System.Collections.Concurrent;

namespace TorraVex.Logic
{
    public partial class StaticsContainer
    {
        public static ILog Log;

        //DriverInfo
        public static HostDriver DriverModule;

        public StaticsContainer(ILog log)
        {
            Log = log;
        }

    }

}
