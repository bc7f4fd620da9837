using System;
using System.Threading;
using System.IO;

namespace Obvorix.Lockdown.API
{
    /// <summary>
    /// Handles log entries relating to lockdown system and exam engines.
    /// </summary>
    public class LogEntry
    {

        #region Variables

        /// <summary>
        /// The named mutex is shared by every process on the machine that opens this name, so
        /// writers in different processes take turns on the same file.
        /// </summary>
        private static Mutex m_Mutex = new Mutex(false, "CPExamAPILog");

        private static TextWriter m_Log = null;
        private static int m_LogLevel;
        private static string m_DirectoryName;
        private static string m_LogFile;
        private static Settings m_LogSettings = new Settings();
        private static bool m_Debugging = false;

        public static bool Debugging
        {
            get { return m_Debugging; }
            set { m_Debugging = value; }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Class constructor.
        /// </summary>
        static LogEntry()
        {
            //set loglevel from config file setting.
            m_LogLevel = (new Settings()).LogLevel;

            m_DirectoryName = Common.Machine.GetLogFilePath();

            try
            {
                //Create the directory if it doesnt exist.
                DirectoryInfo dirInfo = new DirectoryInfo(m_DirectoryName);
                if (!dirInfo.Exists)
                    dirInfo.Create();
            }
            catch(Exception)
            {
            }

            // The directory is created best effort; if that fails, later opens fail and messages
            // are dropped.
            m_LogFile = (m_DirectoryName + @"\" + m_LogSettings.LogFile);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Opens the log file, appending to it unless it does not exist or has reached the maximum size.
        /// </summary>
        static private void OpenLog()
        {
            try
            {
                //Create the file if it doesnt exist.
                if (m_Log == null) {
                    // Passed as the StreamWriter append flag, so false means the file is
                    // overwritten.
                    bool overwrite = false;

                    if (File.Exists(m_LogFile))
                    {
                        FileInfo logFileInfo = new FileInfo(m_LogFile);

                        if (logFileInfo != null)
                        {
                            // Limit in bytes: 2^20 times the configured megabytes, so a setting of
                            // 5 gives 5,242,880 bytes.
                            long maxLogFileSize = Convert.ToInt64(Math.Pow(2, 20))*m_LogSettings.MaxLogFileSizeInMB;
                            // Append only while the file is under the limit; at or over it the
                            // file is truncated and logging starts again from empty.
                            if (logFileInfo.Length < maxLogFileSize)
                                overwrite = true;
                        }
                    }

                    // Any failure here is swallowed and leaves the writer null, which makes Write
                    // skip the message.
                    m_Log = new StreamWriter(m_LogFile, overwrite);
                }
            }
            catch(Exception)
            {
            }
        }


        /// <summary>
        /// Closes the log file and releases the resources. 
        /// </summary>
        static private void CloseLog()
        {
            if (m_Log == null)
                return;

            m_Log.Flush();
            m_Log.Close();
            m_Log.Dispose();
            m_Log = null;
        }

        /// <summary>
        /// Writes an information messages in the log file.  
        /// </summary>
        /// <param name="txt"></param>
        static public void Write(string txt)
        {
            Write(txt, LogEntry.ErrorLevel.INFORMATION, null);
        }

        /// <summary>
        /// Writes an information messages in the log file.  
        /// </summary>
        /// <param name="txt"></param>
        static public void Write(string txt, bool ignoreLogLevel)
        {
            // The level is lowered only for this one call and restored afterwards; other threads
            // writing meanwhile see the temporary value.
            int currentLogLevel = m_LogLevel;
            if (ignoreLogLevel)
                m_LogLevel = (int)LogEntry.ErrorLevel.INFORMATION;
            Write(txt, LogEntry.ErrorLevel.INFORMATION, null);
            if (ignoreLogLevel)
                m_LogLevel = currentLogLevel;
        }

        /// <summary>
        /// Writes an log messages in the log file at the correct log level. 
        /// </summary> 
        /// <param name="txt">log message string</param>
        /// <param name="level">Log severity level</param>
        static public void Write(string txt, LogEntry.ErrorLevel level )
        {
            Write(txt, level, null);
        }


        /// <summary>
        /// Writes an log messages in the log file at the correct log level. 
        /// </summary>
        /// <param name="txt"></param>
        /// <param name="level"></param> 
        /// <param name="ex">Exception element</param>
        static public void Write(string txt, LogEntry.ErrorLevel level, Exception ex)
        {
            // Held for the whole open, write and close so no other process can reopen or truncate
            // the file mid-write.
            m_Mutex.WaitOne();

            try
            {
                // In debugging mode every message is logged as information, so errors lose their
                // ERROR tag and exception text.
                if (m_Debugging)
                    level = ErrorLevel.INFORMATION;

                OpenLog();

                // Opening can fail silently; the message is then dropped, and the finally block
                // still releases the mutex.
                if (m_Log == null) return;

                switch (level)
                {
                    case ErrorLevel.INFORMATION:
                        if (m_Debugging || m_LogLevel >= (int)ErrorLevel.INFORMATION)
                        {
                            m_Log.WriteLine(DateTime.Now + "\tINFO\t" + txt);
                        }
                        break;

                    case ErrorLevel.WARNING:
                        if (m_LogLevel >= (int)ErrorLevel.WARNING)
                        {
                            m_Log.WriteLine(DateTime.Now + "\tWARN\t" + txt);
                        }
                        break;
                    case ErrorLevel.ERROR:
                        if (m_LogLevel >= (int)ErrorLevel.ERROR)
                        {
                            m_Log.WriteLine(DateTime.Now + "\tERROR\t" + txt);
                            
                            if (ex != null)
                                m_Log.WriteLine(ex.ToString());
                        }
                        break;
                }

                // Closing after each write flushes the text and frees the file for other processes
                // before the mutex is released.
                CloseLog();
            }
            finally
            {
                m_Mutex.ReleaseMutex();
            }
        }

        #endregion

        #region Subclasses

        /// <summary>
        /// Lower numbers are more severe; a message is written only when the configured level is at
        /// least bridator own value, so level 0 keeps only errors.
        /// </summary>
        public enum ErrorLevel
        {
            ERROR = 0,
            WARNING = 1,
            INFORMATION = 2,
            INFO = INFORMATION,
            Error = ERROR,
            // written as information, as every message is when Debugging is set.
            Debug = INFORMATION
        }

        #endregion
    }
}
