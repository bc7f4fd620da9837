using System.IO;
using System.Linq;
using System.Text;
using Ionic.Zip;
using Newtonsoft.Json;
using Obvorix.Data.ExamResults;

namespace Obvorix.Common
{
    /// <summary>
    /// Password-protected zip files (DotNetZip) as the client keeps its configuration, strings and
    /// results in them.
    /// </summary>
    public static class IonicZipUtilities
    {
        /// <summary>
        /// Reads one entry, or the first when entryName is null, into memory; null when the zip does
        /// not exist or holds no such entry. A wrong password throws.
        /// </summary>
        public static MemoryStream ReadFileFromZip(string zipFile, string entryName, string password)
        {
            if (string.IsNullOrEmpty(zipFile) || !File.Exists(zipFile))
            {
                return null;
            }
            using (var zip = ZipFile.Read(zipFile))
            {
                var entry = entryName == null ? zip.Entries.FirstOrDefault() : zip[entryName];
                if (entry == null)
                {
                    return null;
                }
                var stream = new MemoryStream();
                entry.ExtractWithPassword(stream, password);
                stream.Position = 0;
                return stream;
            }
        }

        /// <summary>
        /// Writes the text as the zip's one entry (named after the zip when entryName is null),
        /// encrypted with the password. An existing zip is replaced only when overwrite is set.
        /// </summary>
        public static bool WriteDataToZip(string zipFile, string entryName, string password, string data, bool overwrite)
        {
            if (File.Exists(zipFile) && !overwrite)
            {
                return false;
            }
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(zipFile)));
            using (var zip = new ZipFile())
            {
                zip.Password = password;
                zip.AddEntry(entryName ?? Path.GetFileNameWithoutExtension(zipFile), data ?? string.Empty, Encoding.UTF8);
                zip.Save(zipFile);
            }
            return true;
        }

        public static void ExtractZipFiles(string zipFile, string targetDirectory, string password, bool overwrite)
        {
            using (var zip = ZipFile.Read(zipFile))
            {
                zip.Password = password;
                zip.ExtractAll(targetDirectory, overwrite ? ExtractExistingFileAction.OverwriteSilently : ExtractExistingFileAction.DoNotOverwrite);
            }
        }

        /// <summary>
        /// Writes the results as &lt;CandidateExamID&gt;.cuf in the directory: a zip holding
        /// Results.json and every listed result file that exists.
        /// </summary>
        public static string WriteJsonResults(DriverExamResultData results, string resultsDirectory)
        {
            Directory.CreateDirectory(resultsDirectory);
            var id = results.ExamResultData?.EssentialData?.CandidateExamID ?? 0;
            var fileName = Path.Combine(resultsDirectory, id + ".cuf");
            using (var zip = new ZipFile())
            {
                zip.AddEntry("Results.json", JsonConvert.SerializeObject(results), Encoding.UTF8);
                foreach (var file in results.ExamResultFiles.Where(f => File.Exists(f.ExamResultFileName)))
                {
                    zip.AddFile(file.ExamResultFileName, string.Empty);
                }
                zip.Save(fileName);
            }
            return fileName;
        }
    }
}
