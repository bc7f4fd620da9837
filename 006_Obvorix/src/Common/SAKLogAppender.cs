/*
 * Forwards chosen log4net events to SAKLogger: every Error-level event and any event whose "SAK"
 * property is true. The exception message is appended when the text lacks it. Close takes the
 * appender off the root logger.
 */
using System;
using System.Linq;
using log4net;
using log4net.Appender;
using log4net.Core;
using log4net.Repository.Hierarchy;

namespace Common
{
    /// <summary>
    /// Class to send SAK messages
    /// </summary>
    public class SAKLogAppender : IAppender
    {
        /// <summary>
        /// Name of the logger.  Set by Log4Net library; do not modify.
        /// </summary>
        public string Name { get; set; } = "SAKLogAppender";

        private static readonly ILog Log = LogManager.GetLogger(typeof(SAKLogAppender));

        public void DoAppend(LoggingEvent loggingEvent)
        {
            try
            {
                // Null when the property is missing or not a bool.
                var isSAK = loggingEvent.LookupProperty("SAK") as bool?;

                if (loggingEvent.Level == Level.Error || ( isSAK.HasValue && isSAK.Value ))
                {
                    string message = loggingEvent.MessageObject.ToString();

                    // E.g. "Save failed" with exception message "Disk full" is sent as "Save
                    // failed Disk full".
                    if (loggingEvent.ExceptionObject != null && !string.IsNullOrEmpty(loggingEvent.ExceptionObject.Message) && !message.Contains(loggingEvent.ExceptionObject.Message))
                    {
                        message += " " + loggingEvent.ExceptionObject.Message;
                    }

                    SAKLogger.Log($"{message}");
                }
            }
            catch (Exception ex)
            {
                // Logged at Info, which this appender does not forward unless the event is
                // flagged.
                Log.Info("Unable to report error.", ex);
            }
        }

        public void Close()
        {
            try
            {
                ((Hierarchy)LogManager.GetRepository()).Root.RemoveAppender((IAppender)this);
            }
            catch { }
        }
    }
}
