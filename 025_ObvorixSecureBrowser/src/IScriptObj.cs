/*
 * Dispatch-based interface for late-bound script callers; each fixed DispId pins a method's
 * dispatch identity, so callers using these IDs depend on them staying unchanged.
 */
using System.Runtime.InteropServices;

namespace Obvorix.SecureBrowser
{
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IScriptObj
	{
		[DispId(202244097)]
		bool IsLockedDown();
		[DispId(202244098)]
		bool exeLockDown();
		[DispId(202244099)]
		bool exeReleaseLockDown();
		[DispId(202244100)]

		bool exeNavigate(string URL);
		[DispId(202244103)]
		void exeShowBrowserHostDlg();
		[DispId(202244104)]
		void exeHideBrowserHostDlg();
		[DispId(202244105)]
		void exeCloseBrowserHostDlg();
	}
}
