/*
 * Writes registry entries to a text file in the Registry Editor 5.00 format, and imports such a
 * file by running regedit silently. CreateRegFile checks the file name, the key list and the
 * overwrite flag, and has ValidateKeys check every entry. It then groups the entries by key path,
 * so each path gets one bracketed header followed by its name=value lines, each value encoded
 * according to its RegistryValueKind. Names and string values pass through EscapeRegString. Both
 * public methods report their outcome through the returned OperationResult, and the errors raised
 * while writing or launching regedit are caught and recorded there.
 */
using Obvorix.Data;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;

namespace Obvorix.Common.Windows
{
    public class RegFileHelper
    {
        /// <summary>
        /// The reg key structure
        /// </summary>
        public struct RegKeyHelper
        {
            /// <summary>
            /// The full path to the key
            /// </summary>
            public string Key;

            /// <summary>
            /// If the item has just been deleted
            /// </summary>
            public bool KeyDeleted;

            /// <summary>
            /// The name of the key
            /// </summary>
            public string Name;

            /// <summary>
            /// The value to store in the reg key
            /// </summary>
            public object Value;

            /// <summary>
            /// The type of value stored in this reg key
            /// </summary>
            public RegistryValueKind ValueKind;
        }

        /// <summary>
        /// Creates a reg file with the given keys
        /// </summary>
        public static OperationResult CreateRegFile(string fileName, bool overwrite, IEnumerable<RegKeyHelper> keys)
        {
            var result = new OperationResult();

            if (!fileName.IsNullOrEmptyTrim())
            {
                if (keys != null)
                {
                    // CreateNew is used when the file is absent, so an existing file is never
                    // replaced in this mode. Truncate is chosen only when the file exists and
                    // overwrite is true.
                    FileMode mode = FileMode.CreateNew;

                    bool fileExists = File.Exists(fileName);

                    if (fileExists && !overwrite)
                    {
                        result.SetFailed("File already exists.");
                    }
                    else
                    {
                        if (fileExists)
                        {
                            mode = FileMode.Truncate;
                        }

                        // The result built so far is replaced by the validation result, so a
                        // failed check skips writing. GroupBy below enumerates keys a second time,
                        // so the sequence must yield the same entries both times.
                        result = ValidateKeys(keys);

                        if (result.Succeeded)
                        {
                            try
                            {
                                using (var fs = new FileStream(fileName, mode, FileAccess.ReadWrite))
                                {
                                    using (var writer = new StreamWriter(fs))
                                    {
                                        // The version header must be the first line for regedit to
                                        // accept the file; the embedded newline adds a blank line
                                        // after it.
                                        writer.WriteLine("Windows Registry Editor Version 5.00\n");

                                        // GroupBy keeps the order in which each path first appears
                                        // and merges entries with the same path even when they are
                                        // not adjacent. For example, paths A, B, A give header A
                                        // with two values, then header B.
                                        foreach (var keyGroup in keys.GroupBy(k => k.Key))
                                        {
                                            bool registryKeyWritten = false;

                                            foreach (var key in keyGroup)
                                            {
                                                if (!registryKeyWritten)
                                                {
                                                    // Only the first entry of a group decides whether
                                                    // the header carries the leading minus, which in
                                                    // .reg syntax removes the whole key.
                                                    writer.WriteLine(string.Format("[{0}{1}]", key.KeyDeleted ? "-" : string.Empty, key.Key));
                                                    registryKeyWritten = true;
                                                }

                                                // A deleted key gets no value lines, so any names or
                                                // values in bridator entries are ignored.
                                                if (!key.KeyDeleted)
                                                {
                                                    // A null name passes through EscapeRegString
                                                    // unchanged and String.Format renders it as empty,
                                                    // giving "\"\"=".
                                                    string valueLine = string.Format("\"{0}\"=", EscapeRegString(key.Name));

                                                    if (key.Value != null)
                                                    {
                                                        // A String value is written quoted after escaping
                                                        // its ToString() text, so a value of C:\x becomes
                                                        // "C:\\x".
                                                        if (key.ValueKind == RegistryValueKind.String)
                                                        {
                                                            valueLine += string.Format("\"{0}\"", EscapeRegString(key.Value.ToString()));
                                                        }
                                                        else if (key.ValueKind == RegistryValueKind.MultiString)
                                                        {
                                                            // The as cast yields null for anything that is not a
                                                            // string array, which sends this branch to the "-"
                                                            // output below.
                                                            var stringTypeArray = key.Value as string[];

                                                            var byteAsStringArrays = stringTypeArray.ExecuteForEach(v => Encoding.Unicode.GetBytes(v));

                                                            if (stringTypeArray != null)
                                                            {
                                                                // hex(7) is the .reg prefix for a multi-string value
                                                                // stored as UTF-16 bytes.
                                                                valueLine += "hex(7):";

                                                                string[] byteDataString =
                                                                    byteAsStringArrays.ExecuteForEach(
                                                                        b =>
                                                                            StringExtensions.JoinIgnoreNullOrEmpty(string.Empty, ",",
                                                                                b.ExecuteForEach(c => c.ToString("X2"))
                                                                                    .ToArray()))
                                                                        .ToArray();

                                                                // Each string ends with a two-byte UTF-16 null and the
                                                                // list ends with one more. For example, {"A","B"} gives
                                                                // "41,00,00,00,42,00,00,00,00,00".
                                                                valueLine += string.Join(",", Encoding.Unicode.GetBytes(string.Join("\0", stringTypeArray) + "\0\0").Select(b => b.ToString("X2")));
                                                            }
                                                            else
                                                            {
                                                                valueLine += "-";
                                                            }
                                                        }
                                                        else if (key.ValueKind == RegistryValueKind.ExpandString)
                                                        {
                                                            // ExpandString is stored as the UTF-16 bytes of the
                                                            // text with no terminator appended, so "A" gives
                                                            // "hex(2):41,00".
                                                            var byteData = Encoding.Unicode.GetBytes(key.Value.ToString());

                                                            var hexString = StringExtensions.JoinIgnoreNullOrEmpty(string.Empty, ",", byteData.ExecuteForEach(b => b.ToString("X2")).ToArray());

                                                            valueLine += String.Format("hex(2):{0}", hexString);
                                                        }
                                                        else if (key.ValueKind == RegistryValueKind.DWord)
                                                        {
                                                            // Masking to the low 32 bits makes negative numbers
                                                            // print as their two's-complement form. For example,
                                                            // -1 gives "dword:ffffffff" and 255 gives
                                                            // "dword:000000ff".
                                                            valueLine += string.Format("dword:{0:x8}", Convert.ToInt64(key.Value) & 0xFFFFFFFF);
                                                        }
                                                        else if (key.ValueKind == RegistryValueKind.QWord)
                                                        {
                                                            // BitConverter uses the machine's byte order, which
                                                            // on little-endian systems puts the lowest byte
                                                            // first. For example, 1 gives
                                                            // "hex(b):01,00,00,00,00,00,00,00".
                                                            valueLine += "hex(b):" + string.Join(",", BitConverter.GetBytes(Convert.ToInt64(key.Value)).Select(b => b.ToString("x2")));
                                                        }
                                                        else if (key.ValueKind == RegistryValueKind.Binary)
                                                        {
                                                            // The cast requires the value to be a byte array.
                                                            // Any other type throws here, and the surrounding
                                                            // catch reports it as a save error.
                                                            valueLine += "hex:" + string.Join(",", ((byte[])key.Value).Select(b => b.ToString("x2")));
                                                        }
                                                        else
                                                        {
                                                            // Other kinds use the lower-cased enum name as the
                                                            // prefix, followed by the value's ToString(). For
                                                            // example, Unknown with 5 gives "unknown:5".
                                                            valueLine += string.Format("{0}:{1}", key.ValueKind.ToString().ToLower(), key.Value);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // A null value writes "-", which in .reg syntax
                                                        // deletes the named value.
                                                        valueLine += "-";
                                                    }

                                                    writer.WriteLine(valueLine);
                                                }
                                            }

                                            // A blank line closes each key block before the next
                                            // header.
                                            writer.WriteLine(string.Empty);
                                        }
                                    }
                                }

                                // This is reached only after both using blocks have disposed the
                                // writer and stream, so the buffered text has been flushed to
                                // disk.
                                result.SetSucceeded();
                            }
                            catch (Exception e)
                            {
                                result.SetFailed("Error saving reg file.", e);
                            }
                        }
                    }
                }
                else
                {
                    result.SetFailed("Reg file keys were null");
                }
            }
            else
            {
                result.SetFailed("No reg file name was given.");
            }

            return result;
        }

        /// <summary>
        /// Restores a reg file
        /// </summary>
        public static OperationResult RestoreRegFile(string fileName)
        {
            // Without this check, a missing file would still start regedit, and the method would
            // have no failure message to report.
            var result = new OperationResult();

            if (File.Exists(fileName))
            {
                try
                {
                    // The /s switch makes regedit import without prompting. The full path is
                    // resolved against this process's current directory, so a relative name points
                    // at the intended file.
                    Process regedit = Process.Start(new ProcessStartInfo
                    {
                        Arguments = string.Format(@"/s ""{0}""", Path.GetFullPath(fileName)),
                        FileName = "regedit.exe"
                    });
                    // The call blocks until regedit exits, and success is recorded without reading
                    // the process's exit code.
                    regedit.WaitForExit();
                    result.SetSucceeded();
                }
                catch (Exception e)
                {
                    result.SetFailed("Unable to run regedit command", e);
                }
            }
            else
            {
                result.SetFailed("File does not exist");
            }

            return result;
        }

        /// <summary>
        /// Used to validate the keys
        /// </summary>
        private static OperationResult ValidateKeys(IEnumerable<RegKeyHelper> keys)
        {
            // The result starts as succeeded, so an empty key sequence passes validation, and
            // CreateRegFile then writes only the header.
            var result = new OperationResult();

            result.SetSucceeded();

            // The loop stops at the first entry whose Key fails the IsNullOrEmptyTrim check, and
            // only that one failure is recorded.
            foreach (var key in keys)
            {
                if (key.Key.IsNullOrEmptyTrim())
                {
                    result.SetFailed("A key was null");
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Escapes backslashes and quotes for a quoted reg file string
        /// </summary>
        private static string EscapeRegString(string value)
        {
            // Backslashes are doubled before quotes are escaped, so the backslashes added for
            // quotes are not doubled again. For example, a"b\c becomes a\"b\\c. A null input is
            // returned as null.
            return value == null ? value : value.Replace(@"\", @"\\").Replace("\"", "\\\"");
        }
    }
}
