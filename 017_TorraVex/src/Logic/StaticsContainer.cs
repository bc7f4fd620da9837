using Obvorix.Common;
using TorraVex.DataModel;
using TorraVex.Logic;
using Newtonsoft.Json;

namespace TorraVex.Logic
{
    public static class StaticsContainer
    {
        public static HostDriver DriverModule { get; set; }
        public static DriverFunction CurrentDriverFunction { get; set; }
    }
}
