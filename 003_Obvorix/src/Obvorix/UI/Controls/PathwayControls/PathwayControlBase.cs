/*
 * Base control that records a pathway mode at construction, which derived controls can read or
 * change through a protected property.
 */
using System.Windows.Forms;
using Obvorix.Common;
using static Obvorix.Common.ObvorixTestCenterFrameworkDefines;
using Obvorix.UI.Controls;
using EllaRen.UI;
using System.Windows.Forms.Design;
using log4net;

namespace Obvorix.UI.Controls.PathwayControls
{
    public class PathwayControlBase:TELBEZOFrameworkBaseControl
    {
        protected PathwayModes _PathwayMode { get; set; }

        public PathwayControlBase(PathwayModes PathwayMode) : base()
        {
            this._PathwayMode = PathwayMode;
        }

        /// <summary>
        /// Without an argument the mode falls back to PathwayModes.Default.
        /// </summary>
        public PathwayControlBase()
        {
            this._PathwayMode = PathwayModes.Default;
        }
    }
}
