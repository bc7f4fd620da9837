/*
 * Holds a window's screen, last post-move X and Y position, and window state.
 */
using System.Windows.Forms;

namespace Obvorix.Common
{
	public class WindowConfigurationSettings
	{
		public Screen CurrentScreen { get; set; }
		public int LastXPositionAfterMove { get; set; }
		public int LastYPositionAfterMove { get; set; }
		public FormWindowState CurrentUserWindowState { get; set; }
	}
}
