/*
 * Builds a tree that describes a folder on disk. The constructor keeps the folder's last name
 * segment, wraps each file in a FileMeta and, unless the path contains "ExamContent", recursively
 * builds a DirectoryMeta for each subfolder.
 */
using System;
using System.IO;
using System.Linq;

namespace Obvorix.Data.Diagnostics
{
    public class DirectoryMeta
    {

        public DirectoryMeta(string path, string directoryFilter="")
        {
         
            Path = new DirectoryInfo(path).Name;

            // Any path containing "ExamContent", in any case, lists only bridator files. Directories
            // then stays null.
            if (path.IndexOf("ExamContent", StringComparison.InvariantCultureIgnoreCase) < 0)
            {
                // The filter drops immediate subfolders whose path ends with it, ignoring case, so
                // "temp" skips both "Temp" and "AppTemp". The recursive calls pass no filter, so
                // deeper levels are never filtered.
                if (string.IsNullOrEmpty(directoryFilter))
                    Directories = Directory.GetDirectories(path).Select(dir => new DirectoryMeta(dir)).ToArray();
                else
                    Directories = Directory.GetDirectories(path).Where(dir => !dir.EndsWith(directoryFilter, StringComparison.InvariantCultureIgnoreCase)).Select(dir => new DirectoryMeta(dir)).ToArray();
            }

            Files = Directory.GetFiles(path).Select(file => new FileMeta(file)).ToArray();
        }

        public DirectoryMeta()
        {
        }

        public string Path { get; set; }
        public DirectoryMeta[] Directories { get; set; }
        public FileMeta[] Files { get; set; }
    }
}
