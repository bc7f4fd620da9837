namespace Common.Logging
{
	using System;
	using System.Diagnostics;
	using System.IO;
	using System.Linq;
	using System.Threading;
	using log4net;
	using log4net.Appender;
	using log4net.Core;
	using log4net.Repository.Hierarchy;
	using Newtonsoft.Json;
	using Newtonsoft.Json.Converters;
	using Obvorix.Common;

	/// <summary>
	/// Logs to a file on the console
	/// </summary>
	public class JsonFileAppender : IAppender
	{
		/// <summary>
		/// Logger for the JsonFileAppender class
		/// </summary>
		private static readonly ILog Log = LogManager.GetLogger(typeof(JsonFileAppender));

		/// <summary>
		/// Lock object
		/// </summary>
		private static readonly object LockObject = new object();

		/// <summary>
		/// Gets or sets the name.
		/// </summary>
		/// <value>
		/// The name.
		/// </value>
		public string Name { get; set; } = "JsonFileAppender";

		/// <summary>
		/// Logs the message
		/// </summary>
		/// <param name="loggingEvent">The event to append</param>
		public void DoAppend(LoggingEvent loggingEvent)
		{
			string json = null;
			object messageObj = null;
			// An exact type check: string messages go to Message, everything else, including
			// string subclasses, goes to CustomMessage; a null message object throws here.
			if (loggingEvent.MessageObject.GetType() == typeof(string))
			{
				json = loggingEvent.MessageObject.ToString();
			}
			else
			{
				messageObj = loggingEvent.MessageObject;
			}

			var logEntry = new
			{
				Level = loggingEvent.Level.ToString(),
				Timestamp = loggingEvent.TimeStamp,
				Username = loggingEvent.UserName,
				Message = json,
				CustomMessage = messageObj,
				Exception = loggingEvent.ExceptionObject,
				ThreadName = loggingEvent.ThreadName,
				CallingMethod = loggingEvent.LocationInformation.StackFrames.Select(stackFrame => stackFrame.FullInfo)
			};

			WriteLog(logEntry);
		}

		/// <summary>
		/// Writes a log
		/// </summary>
		/// <param name="logInfo">The log info.</param>
		/// <param name="attempt">The attempt at writing.</param>
		private void WriteLog(object logInfo, int attempt = 0)
		{
			// One static lock serialises writers from every appender instance in the process.
			lock (LockObject)
			{
				try
				{
					var logDir = GetResultLogDirectory();
					if (logDir == null)
					{
						// With no console install location the entry is dropped silently.
						return;
					}
					File.AppendAllText(
						Path.Combine(logDir, "ObvorixLogs.json"),
						JsonConvert.SerializeObject(logInfo, new JavaScriptDateTimeConverter()) + "\r\n");
				}
				catch (IOException)
				{
					// file could be busy
					if ((attempt++) < 5)
					{
						Thread.Sleep(250);
						WriteLog(logInfo, attempt);
					}
					// file busy, can't do anything about it
					else
					{
						// After the retries the entry goes to the Windows Application event log
						// instead; the object is formatted with ToString, not JSON.
						using (EventLog eventLog = new EventLog("Application"))
						{
							eventLog.Source = "Application";
							eventLog.WriteEntry(string.Format("Unable to write to the Log file. Message was supposed to be '{0}'", logInfo), EventLogEntryType.Information, 101, (short)1);
						}
					}
				}
			}
		}

		/// <summary>
		/// Gets the result log directory.
		/// </summary>
		/// <returns>The log directory, or null if the console location is unknown</returns>
		private string GetResultLogDirectory()
		{
			var uninstLocation = RegistryUtilities.ConsoleUninstallLocation;
			if (uninstLocation == null)
			{
				return null;
			}

			string logDir = Path.Combine(uninstLocation, "Results", "Logs");
			// The directory is checked on every write, so a deleted folder is recreated.
			InputOutputOperations.VerifyDirectoryExists(logDir);
			return logDir;
		}

		#region IAppender
		/// <summary>
		/// Removes this appender from the root logger
		/// </summary>
		public void Close()
		{
			try
			{
				((Hierarchy)LogManager.GetRepository()).Root.RemoveAppender(this);
			}
			catch { }
		}
		#endregion
	}
}
