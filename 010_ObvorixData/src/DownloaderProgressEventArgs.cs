/*
 * Event data carrying a download's running progress, its file name and the bytes read.
 */
using System;

namespace Obvorix.Data
{
    public class DownloaderProgressEventArgs : EventArgs
    {
        public long DownloadProgress { get; set; }
        public string FileName { get; set; }
        public int BytesRead { get; set; }
    }
}
