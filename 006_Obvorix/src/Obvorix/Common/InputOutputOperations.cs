using System;
using System.IO;
using System.Linq;

namespace Obvorix.Common
{
    /// <summary>
    /// File and folder helpers, and the hand-over files between Compass and its pre-loader.
    /// </summary>
    public static class InputOutputOperations
    {
        /// <summary>
        /// Written by Compass when a single sign-on launch arrives; the pre-loader watches for it.
        /// </summary>
        public static string CompassSsoFile => Path.Combine(Path.GetTempPath(), "CompassSso.json");

        /// <summary>
        /// Written by Compass for an exam launch; the pre-loader watches for it.
        /// </summary>
        public static string CompassExamLaunchFile => Path.Combine(Path.GetTempPath(), "CompassExamLaunch.json");

        /// <summary>
        /// Joins the parts into one path, skipping null or empty ones.
        /// </summary>
        public static string CombinePaths(params string[] parts) => Path.Combine(parts.Where(p => !string.IsNullOrEmpty(p)).ToArray());

        /// <summary>
        /// Creates the directory when missing; false when it cannot be created.
        /// </summary>
        public static bool VerifyDirectoryExists(string directory)
        {
            try
            {
                Directory.CreateDirectory(directory);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static OperationResult DeleteFile(string fileName)
        {
            try
            {
                if (File.Exists(fileName))
                {
                    File.Delete(fileName);
                }
                return OperationResult.CreateSuccessResult(true);
            }
            catch (Exception e)
            {
                return OperationResult.CreateFailedResult(e);
            }
        }

        public static OperationResult DeleteDirectory(string directory, bool recursive)
        {
            try
            {
                if (Directory.Exists(directory))
                {
                    Directory.Delete(directory, recursive);
                }
                return OperationResult.CreateSuccessResult(true);
            }
            catch (Exception e)
            {
                return OperationResult.CreateFailedResult(e);
            }
        }

        /// <summary>
        /// Copies source to destination, creating the destination folder when asked, and removes the
        /// source afterwards when moving.
        /// </summary>
        public static OperationResult PerformFileCopy(string source, string destination, bool overwrite, bool createDirectory, bool deleteSource)
        {
            try
            {
                if (createDirectory)
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(destination)));
                }
                File.Copy(source, destination, overwrite);
                if (deleteSource)
                {
                    File.Delete(source);
                }
                return OperationResult.CreateSuccessResult(destination);
            }
            catch (Exception e)
            {
                return OperationResult.CreateFailedResult(e);
            }
        }
    }
}
