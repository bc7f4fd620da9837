/*
 * Delegate shapes for lock and unlock notifications; unlock carries a string.
 */
using System;

namespace Obvorix.SecureBrowser
{
	public delegate void LockEventHandler(Object sender, Object e);

	public delegate void UnlockEventHandler(Object sender, String e);
}
