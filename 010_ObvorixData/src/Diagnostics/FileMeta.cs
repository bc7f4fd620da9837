/*
 * Records a file's name, its size in bytes and its version string, all read from disk in the
 * constructor; FileVersion parses that string on demand and is left out of JSON.
 */
using System;
using System.Diagnostics;
using System.IO;
using Newtonsoft.Json;

namespace Obvorix.Data.Diagnostics
{
    public class FileMeta
    {
        public FileMeta(string path)
        {
            FileName = Path.GetFileName(path);
            var info = new FileInfo(path);
            Size = info.Length;
            var v = FileVersionInfo.GetVersionInfo(path);
            Version = string.IsNullOrEmpty(v.FileVersion) ? v.ProductVersion : v.FileVersion;
        }

        public FileMeta()
        {
        }

        public string FileName { get; set; }
        public string Version { get; set; }

        [JsonIgnore]
        public Version FileVersion
        {
            get
            {
                if (!string.IsNullOrEmpty(Version))
                    return new Version(Version);
                return null;
            }
        }

        public long Size { get; set; }
    }
}
