/*
 * Tracks one exam package's description, status and download progress, and renders its byte size
 * as a short readable string.
 */
namespace Obvorix.Data.UpdateServices
{
    public class ExamStatus
    {
        public string MetaPackageID { get; set; }
        public string ExamDescription { get; set; }
        public string CurrentStatus { get; set; }
        public int DownloadPercent { get; set; }
        public long DownloadSize { get; set; }
        public string FormatedDownloadSize
        {
            get
            {
                return FormatDownloadSize(DownloadSize);
            }
        }

        /// <summary>
        /// Divides by 1024 while the value is at least 1024, stopping at TB. For example, 1536
        /// gives 1.5 at order 1, so "1.5 KB"; values under 1024 stay in B.
        /// </summary>
        public static string FormatDownloadSize(double downloadSize)
        {
            string[] sizes = { "B", "KB", "MB", "GB", "TB" };
            int order = 0;
            while (downloadSize >= 1024 && order < sizes.Length - 1)
            {
                order++;
                downloadSize = downloadSize / 1024;
            }

            return string.Format("{0:0.###} {1}", downloadSize, sizes[order]);
        }
    }
}
