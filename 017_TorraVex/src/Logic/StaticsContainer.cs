/*
 * Adds a static, settable current driver function to the shared statics class.
 */
using Obvorix.Common;
using TorraVex.DataModel;
using TorraVex.Logic;
using Newtonsoft.Json;

namespace TorraVex.Logic
{
    public partial class StaticsContainer
    {
        public static DriverFunction CurrentDriverFunction { get; set; }
    }
}
