namespace Common.Logging
{
	using System;
	using System.IO;
	using log4net;
	using log4net.Appender;
	using log4net.Core;
	using log4net.Repository.Hierarchy;
	using Obvorix.Common;

	/// <summary>
	/// Keeps every error (and worse) in Results\Logs\ObvorixErrors.log under the console's install
	/// location, so errors can be uploaded apart from the full log.
	/// </summary>
	public class ErrorLogAppender : IAppender
	{
		private static readonly object LockObject = new object();

		public string Name { get; set; } = "ErrorLogAppender";

		public void DoAppend(LoggingEvent loggingEvent)
		{
			var location = RegistryUtilities.ConsoleUninstallLocation;
			if (loggingEvent.Level < Level.Error || location == null)
			{
				return;
			}
			var logDir = Path.Combine(location, "Results", "Logs");
			lock (LockObject)
			{
				try
				{
					InputOutputOperations.VerifyDirectoryExists(logDir);
					File.AppendAllText(Path.Combine(logDir, "ObvorixErrors.log"),
						$"{loggingEvent.TimeStamp:O} {loggingEvent.Level} {loggingEvent.LoggerName} - {loggingEvent.RenderedMessage}{Environment.NewLine}"
						+ (loggingEvent.ExceptionObject == null ? string.Empty : loggingEvent.ExceptionObject + Environment.NewLine));
				}
				catch (IOException)
				{
					// A busy file loses this entry; the main log still has it.
				}
			}
		}

		public void Close()
		{
			try
			{
				((Hierarchy)LogManager.GetRepository()).Root.RemoveAppender(this);
			}
			catch { }
		}
	}
}
