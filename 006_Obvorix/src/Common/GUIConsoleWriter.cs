using System;
using System.IO;
using System.Runtime.InteropServices;

namespace Common
{
    /// <summary>
    /// Since WinForm Application does not create a console, we write to console thru win32.
    /// </summary>
    public class GUIConsoleWriter
    {
        private const int ATTACH_PARENT_PROCESS = -1;
        [DllImport("kernel32.dll")]
        private static extern bool AttachConsole(int dwProcessId);

        private StreamWriter _stdOutWriter;

        /// <summary>
        /// The writer is opened before attaching to the parent console, so it is bound to whatever
        /// standard output the process had at start.
        /// </summary>
        public GUIConsoleWriter()
        {
            // Initialize Console Standard Output
            var stdout = Console.OpenStandardOutput();
            this._stdOutWriter = new StreamWriter(stdout);
            this._stdOutWriter.AutoFlush = true;

            AttachConsole(ATTACH_PARENT_PROCESS); // Writes to the parent process's console (if one exists) 
        }

        public void WriteLine(string line)
        {
            // Each line goes to both the raw writer and Console, so output can show up twice when
            // both reach the same console.
            line += "\r\n";
            // The appended CRLF leaves one extra empty element after the split, which writes a
            // blank line; the pieces keep their trailing '\r'.
            string[] data = line.Split('\n');

            foreach (var send in data)
            {
                _stdOutWriter.WriteLine(send);
                Console.WriteLine(send);
            }
        }
    }
}
