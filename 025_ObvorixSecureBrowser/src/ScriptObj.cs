/*
 * Bridges COM and script callers to in-process handlers: each exe method forwards to an internal
 * event that the hosting code must subscribe to before use, and logs an error instead when nothing
 * is attached. The object keeps its own locked flag, set from the lockdown handler's result and
 * cleared only when a release succeeds, and IsLockedDown reports that flag without asking any
 * handler.
 */
using System;
using System.Runtime.InteropServices;
using Obvorix.Lockdown.API;

namespace Obvorix.SecureBrowser
{
	[ComVisible(true)]
	[ProgId("Obvorix.BrowserLockdownForm")]
	public class ScriptObj : IScriptObj
	{
		/// <summary>
		/// Cached lockdown state; starts false and changes only through exeLockDown and a
		/// successful exeReleaseLockDown.
		/// </summary>
		private bool _bLocked = false;


		public bool bLocked
		{
			get { return this._bLocked; }
		}

		#region delegate
		/// <summary>
		/// The handler events are internal, so only code in this assembly can attach the real
		/// lockdown, navigation and dialog actions.
		/// </summary>
		internal delegate bool LockEvent();

		internal event LockEvent lockDown;

		internal delegate bool ReleaseLockEvent();

		internal event ReleaseLockEvent releaseLockDown;

		internal delegate bool NavigateEvent(string URL);

		internal event NavigateEvent navigate;

		internal delegate bool SetSWFPathEvent(string path);

		internal event SetSWFPathEvent setSWFPath;


		internal delegate void ShowBrowserHostDlgEvent();

		internal event ShowBrowserHostDlgEvent showBrowserHostDlg;


		internal delegate void HideBrowserHostDlgEvent();

		internal event HideBrowserHostDlgEvent hideBrowserHostDlg;

		internal delegate void CloseBrowserHostDlgEvent();

		internal event CloseBrowserHostDlgEvent closeBrowserHostDlg;
		#endregion

		#region IScriptObj Members

		/// <summary>
		/// 确定是否支持Lockdown组件
		/// </summary>
		public bool IsLockDownAvailable()
		{
			bool bResult = false;

			// Availability means only that a lockdown handler is attached; the handler itself is
			// not called here.
			if (lockDown != null)
			{
				bResult = true;
			}
			else
			{
				LogEntry.Write("Lockdown is not available - The LockDown Browser was not initialized", LogEntry.ErrorLevel.Error);
			}

			return bResult;
		}

		/// <summary>
		/// 确定是否已经锁定
		/// </summary>
		public bool IsLockedDown()
		{
			return this.bLocked;
		}

		/// <summary>
		/// 执行锁定
		/// </summary>
		public bool exeLockDown()
		{
			if (lockDown != null)
			{
				// If several handlers are attached, the flag takes the last one's return value, as
				// with any multicast delegate.
				_bLocked = lockDown();
			}
			else
			{
				LogEntry.Write("Failed to lockdown - The LockDown Browser was not initialized", LogEntry.ErrorLevel.Error);
			}

			// With no handler the flag is left as it was, so a previously locked state is still
			// returned.
			return _bLocked;
		}

		/// <summary>
		/// 执行解锁
		/// </summary>
		public bool exeReleaseLockDown()
		{
			bool bReturn = false;

			if (releaseLockDown != null)
			{
				bReturn = releaseLockDown();

				// A failed release leaves the flag unchanged, so IsLockedDown keeps reporting the
				// earlier state.
				if (bReturn)
					_bLocked = false;
			}
			else
			{
				LogEntry.Write("Failed to release lockdown - The LockDown Browser was not initialized", LogEntry.ErrorLevel.Error);
			}

			return bReturn;
		}

		/// <summary>
		/// 执行导航动作
		/// </summary>
		public bool exeNavigate(string URL)
		{
			bool bReturn = true;

			if (navigate != null)
			{
				try
				{
					// The handler's own bool result is ignored; success here means only that it
					// ran without throwing.
					navigate(URL);
				}
				catch (System.Exception)
				{
					bReturn = false;
				}
			}
			else
			{
				LogEntry.Write("Failed to navigate - The LockDown Browser was not initialized", LogEntry.ErrorLevel.Error);
				bReturn = false;
			}

			return bReturn;
		}

		/// <summary>
		/// 显示宿主窗口
		/// </summary>
		public void exeShowBrowserHostDlg()
		{
			if (showBrowserHostDlg != null)
			{
				showBrowserHostDlg();
			}
			else
			{
				LogEntry.Write("Failed to show host dialog - The LockDown Browser was not initialized", LogEntry.ErrorLevel.Error);
			}
		}

		/// <summary>
		/// 隐藏宿主窗口
		/// </summary>
		public void exeHideBrowserHostDlg()
		{
			if (hideBrowserHostDlg != null)
			{
				hideBrowserHostDlg();
			}
			else
			{
				LogEntry.Write("Failed to hide host dialog - The LockDown Browser was not initialized", LogEntry.ErrorLevel.Error);
			}
		}

		/// <summary>
		/// 关闭宿主窗口
		/// </summary>
		public void exeCloseBrowserHostDlg()
		{
			if (closeBrowserHostDlg != null)
			{
				closeBrowserHostDlg();
			}
			else
			{
				LogEntry.Write("Failed to close host dialog - The LockDown Browser was not initialized", LogEntry.ErrorLevel.Error);
			}
		}



		#endregion
	}
}
