/*
 * Builds a multipart/form-data body from named text fields and file paths, for
 * Client.Post(FormData), which picks the boundary and sends the bytes. Every field is written
 * before any file, each part opens with a boundary line, and the body ends with the boundary
 * followed by two hyphens.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Obvorix.Common.Web
{
    /// <summary>
    /// Named fields and files for a multipart form post. Files are read when the form is sent.
    /// </summary>
    public class FormData
    {
        public Dictionary<string, string> Fields { get; } = new Dictionary<string, string>();
        public Dictionary<string, string> Files { get; } = new Dictionary<string, string>();

        /// <summary>
        /// Setting a name again replaces its earlier value, so each name yields one part.
        /// </summary>
        public void Add(string name, string value) => Fields[name] = value;

        public void AddFile(string name, string path) => Files[name] = path;

        public byte[] ToMultipart(string boundary)
        {
            using (var body = new MemoryStream())
            {
                // Headers and field values are UTF-8 encoded; file contents are copied in as raw
                // bytes.
                void Write(string text)
                {
                    var bytes = Encoding.UTF8.GetBytes(text);
                    body.Write(bytes, 0, bytes.Length);
                }
                foreach (var field in Fields)
                {
                    Write($"--{boundary}\r\nContent-Disposition: form-data; name=\"{field.Key}\"\r\n\r\n{field.Value}\r\n");
                }
                foreach (var file in Files)
                {
                    Write($"--{boundary}\r\nContent-Disposition: form-data; name=\"{file.Key}\"; filename=\"{Path.GetFileName(file.Value)}\"\r\nContent-Type: application/octet-stream\r\n\r\n");
                    var content = File.ReadAllBytes(file.Value);
                    body.Write(content, 0, content.Length);
                    Write("\r\n");
                }
                Write($"--{boundary}--\r\n");
                return body.ToArray();
            }
        }
    }
}
