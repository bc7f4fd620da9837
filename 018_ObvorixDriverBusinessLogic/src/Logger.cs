using System;
using System.IO;
using log4net;
using log4net.Core;
using Obvorix.Driver.Common;

namespace Obvorix.Driver.BusinessLogic
{
    public class Logger
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(Logger));
        private static readonly object FileLock = new object();

        private static string _logFileName;
        private static Level _logLevel;


        /// <summary>
        /// The purpose of this method is to ensure that we're not swapping log names after the start of
        /// an exam, which would cause us to lose logs. With this method we ensure that if there's already
        /// content in the log object, that we won't swap the log a second time.
        ///
        /// Since this is handled at the exam processor boundary, it's possible that we may not want stuff
        /// that is above that boundary to be logged, so at that point logs need to be handled carefully.
        /// </summary>
        /// <param name="candidateExamID"></param>
        /// <param name="logLevel"></param>
        public static void SetCandidateExamId(long candidateExamID, Level logLevel = null)
        {
            // Only ids of 0 or more move logging to a per-exam file, and negative ids reset the
            // logger with an empty name.
            _logLevel = logLevel;
            if (candidateExamID > -1)
            {
                // Appenders are shut down first so the default log file is released before it is
                // moved.
                LogManager.Shutdown();
                try
                {
                    _logFileName = LogFileNameForCandidateExamId(candidateExamID);
                    if(File.Exists(Utilities.DefaultLogFileName))
                    {
                        MoveFile(Utilities.DefaultLogFileName, _logFileName);
                    }
                    
                    Utilities.ConfigureLogger(_logFileName, logLevel);
                    Log.Info($"Moved the log file from {Utilities.DefaultLogFileName} (now Deleted) to {_logFileName}");
                }
                catch (Exception e)
                {
                    // If the move fails, logging continues in the default file so nothing is lost.
                    Utilities.ConfigureLogger(Utilities.DefaultLogFileName, logLevel);
                    Log.Error(string.Format("Unable to move the log file to the candidate exam directory: {0}", e),e);
                }
            }
            else
            {
                Utilities.ConfigureLogger("");
            }
        }


        /// <summary>
        /// Moves the source file to the destination; when the destination already exists,
        /// the source content is appended to it and the source is deleted.
        /// </summary>
        /// <param name="sourceFileName"></param>
        /// <param name="destinationFileName"></param>
        public static void MoveFile(string sourceFileName, string destinationFileName)
        {
            // Appending keeps the earlier lines when the same exam id was logged before, for
            // example in a restarted exam.
            if (File.Exists(destinationFileName))
            {
                File.AppendAllText(destinationFileName, System.IO.File.ReadAllText(sourceFileName));
                File.Delete(sourceFileName);
            }
            else
            {
                File.Move(sourceFileName, destinationFileName);
            }         
            
            
        }

        public static string LogFileNameForCandidateExamId(long candidateExamId)
        {
            // Example: id 123 gives <AppDataDir>\123\123.log, and the folder is created when
            // missing.
            string dirName = System.IO.Path.Combine(Utilities.AppDataDir, candidateExamId.ToString());

            if (!System.IO.Directory.Exists(dirName))
            {
                System.IO.Directory.CreateDirectory(dirName);
            }

            // get the file
            return System.IO.Path.Combine(dirName, candidateExamId + ".log");
        }

        public static string GetLog(string logFile)
        {
            try
            {
                // Logging is shut down so the file can be read without an appender holding it
                // open, and set up again afterwards.
                LogManager.Shutdown();

                // The argument is either an existing path or a numeric exam id, and a non-numeric
                // value throws, which the catch handles.
                var file = (System.IO.File.Exists(logFile) ? logFile : LogFileNameForCandidateExamId(long.Parse(logFile)));
                file = (string.IsNullOrEmpty(file)) ? Utilities.DefaultLogFileName : file;
                lock(FileLock)
                {
                    if (System.IO.File.Exists(file))
                    {
                        return System.IO.File.ReadAllText(file);
                    }
                }
            }
            catch(Exception ex)
            {
                Log.Error(ex);
            }
            finally
            {
                // Logging goes on in the current file once the read is done.
                Utilities.ConfigureLogger(_logFileName, _logLevel);
            }
            // This fallback reads the current exam log and throws if no exam id has been set yet.
            return System.IO.File.ReadAllText(_logFileName);
        }

        public static void DeleteCurrentLog()
        {
            LogManager.Shutdown();
            lock (FileLock)
            {
                if (System.IO.File.Exists(_logFileName))
                {
                    System.IO.File.Delete(_logFileName);
                }
            }
            // Later lines go to the default log, so the deleted exam log is not written again.
            _logFileName = null;
            Utilities.ConfigureLogger(_logFileName, _logLevel);
        }
    

    }
}
