/*
 * Serves exam content files over Nancy for three route prefixes by mapping the request to a file
 * under Directories.ExamContentPath. GetExamContent derives a content key from the path, or for
 * testcache requests from the Referer header and the file query value. It refuses anything that
 * resolves outside the content root and falls back to an .xml or .json extension when the exact
 * file is missing. XML and JS files are decrypted with the current exam's IV, and config.js is
 * further rewritten by CorrectConfig; other files are streamed unchanged.
 */
using log4net;
using Nancy;
using System;
using System.IO;
using System.Linq;
using log4net.Core;
using Obvorix.Driver.Common;

namespace Obvorix.Driver.BusinessLogic
{
    public class FileHandler : NancyModule
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(FileHandler));

        public FileHandler()
        {
            // All three prefixes share one handler, which tells them apart by inspecting
            // Request.Path itself.
            Get["SCO/ExamContent/{*}"] = GetExamContent;
            Get["testcache/{*}"] = GetExamContent;
            Get["/Tutorials/{*}"] = GetExamContent;
        }

        public dynamic GetExamContent(dynamic parameters)
        {
            var contentKey = Request.Path;

            if (Request.Path.StartsWith("/SCO/ExamContent", StringComparison.OrdinalIgnoreCase))
            {
                contentKey = Request.Path.Substring("/SCO/ExamContent".Length);
            }
            else if (Request.Path.StartsWith("/testcache", StringComparison.OrdinalIgnoreCase))
            {
                var splitHeader = Request.Headers.Referrer.Split('/');
                if (splitHeader.Length > 5)
                {
                    contentKey = $"{splitHeader[5]}/{Request.Query["file"]}";
                }
            }
            
            // Each segment is combined onto the content root in turn; the empty first segment
            // leaves the root unchanged, so /a/b.xml becomes root\a\b.xml. /Tutorials paths keep
            // their prefix and land in the root's Tutorials folder.
            var filePath = contentKey.Split('/').Aggregate(Directories.ExamContentPath, Path.Combine);

            // The trailing separator makes the prefix test match whole directory names only, so a
            // sibling folder whose name merely starts with the root's name fails; paths that climb
            // out through .. are reported as not found.
            var contentRoot = Path.GetFullPath(Directories.ExamContentPath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            if (!Path.GetFullPath(filePath).StartsWith(contentRoot, StringComparison.OrdinalIgnoreCase))
            {
                throw new FileNotFoundException("The file you are looking for could not be found.");
            }

            if (!File.Exists(filePath))
            {
                // A missing file is retried with .xml when the first Accept media range mentions
                // xml, otherwise with .json, e.g. item1 with Accept application/xml becomes
                // item1.xml.
                filePath += Context.Request.Headers.Accept.First().Item1.IndexOf("xml", StringComparison.InvariantCultureIgnoreCase) >
                            -1
                    ? ".xml"
                    : ".json";
            }

            var ext = Path.GetExtension(filePath);

            // .swz gets a Flash MIME type explicitly; every other extension goes through the
            // MimeTypes lookup.
            var mimeType = ext != null && ext.Equals(".swz", StringComparison.InvariantCultureIgnoreCase)
                ? "application/x-shockwave-flash"
                : MimeTypes.GetMimeType(filePath);

            if (File.Exists(filePath))
            {
                if (ext != null && (ext.Equals(".xml", StringComparison.InvariantCultureIgnoreCase) || ext.Equals(".js", StringComparison.InvariantCultureIgnoreCase)))
                {
                    // XML and JS files are stored encrypted and returned as decrypted UTF-8 text;
                    // any path containing config.js is also adjusted for QA mode.
                    var contentText = DecryptFile(filePath);

                    if (filePath.Contains("config.js"))
                    {
                        contentText = CorrectConfig(contentText);
                    }
                
                    var fileBytes = System.Text.Encoding.UTF8.GetBytes(contentText);
               
                    return new Response
                    {
                        ContentType  = mimeType,
                        Contents =  s => 
                        {
                            s.Write(fileBytes, 0, fileBytes.Length);
                            return;
                        }
                    };
                }

                // Other files are streamed as-is, and the file is opened only when Nancy writes
                // the response.
                return new Nancy.Responses.StreamResponse(() =>
                    File.OpenRead(filePath), mimeType);

            }

            Log.Error($" - - !GetExamContent! !404!: \t{contentKey} \r\n - - {contentKey} was not found.\r\n");
            throw new FileNotFoundException("The file you are looking for could not be found.");
        }

        private string CorrectConfig(string clearConfigJs)
        {
            // Outside QA mode, including when no exam data is loaded, native mouse support and the
            // context menu are switched off. In QA mode secure is switched off and debug on, with
            // both spaced and unspaced spellings covered. Matches are exact text, so any other
            // formatting is left untouched.
            if (ExamProcessor.StartExamData?.QAMode != true)
            {
                return clearConfigJs.Replace("enableNativeMouseSupport: true,", "enableNativeMouseSupport: false,").Replace("'enableContextMenu', true","'enableContextMenu', false");
            }

            return (ExamProcessor.StartExamData?.QAMode ?? false)
                ? clearConfigJs.Replace("secure: true", "secure: false").Replace("secure:true", "secure:false").Replace(
                    "debug: false", "debug: true").Replace("debug:false", "debug:true")
                : clearConfigJs;
        }

        private string DecryptFile(string fileName)
        {
            // Reads the whole file as text and decrypts it with the current exam's IV, so
            // StartExamData must be loaded before any XML or JS content is requested.
            return File.ReadAllText(fileName, System.Text.Encoding.UTF8).DecryptFile(ExamProcessor.StartExamData.IV);
        }
    }
}
