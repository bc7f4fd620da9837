/*
 * Builds a snapshot tree of a folder. Each Dir lists its files with name, size and version and
 * recurses into its subfolders, except that a path containing "ExamContent" lists only its files
 * and leaves Directories null.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace DriverDiagnostics
{
	public class Dir
	{
		public string Path { get; set; }
		public Dir[] Directories { get; set; }
		public FileInformation[] Files { get; set; }

		public Dir(string path)
		{
			Path = path;
			if(path.IndexOf("ExamContent", StringComparison.InvariantCultureIgnoreCase) < 0)
			{
				Directories = Directory.GetDirectories(path).Select(dir => new Dir(dir)).ToArray();
			}

			Files = Directory.GetFiles(path).Select(file => new FileInformation(file)).ToArray();
		}

		public class FileInformation
        {
            public string FileName { get; set; }
            public string Path { get; set; }
            public string Version { get; set; }
            public long Size { get; set; }

            public FileInformation(string path)
            {
                Path = path;
                FileName = System.IO.Path.GetFileName(path);
                var fileInfo = new FileInfo(path);
                Size = fileInfo.Length;
                var versionInfo = FileVersionInfo.GetVersionInfo(path);
                // FileVersion is preferred, and ProductVersion is used when it is empty; both can
                // be empty for files that carry no version resource.
                Version = string.IsNullOrEmpty(versionInfo.FileVersion) ? versionInfo.ProductVersion : versionInfo.FileVersion;
            }
        }
    }
}
