/*
 * Backs up registry keys as indented XML text and restores them. saveAsXml opens each key through
 * OpenKey, writes a key element through xmlElement and xmlWriter, puts out one value element per
 * registry value with its kind, and recurses into subkeys one tab deeper. loadAsXml reads the file
 * through xmlReader and recreates keys and values, parsing each value's text by its recorded kind.
 * The writer must be opened before saving and closed afterwards, because it holds a single
 * StreamWriter between calls.
 */
using System;
using System.IO;
using System.Linq;
using System.Security;
using System.Xml;
using Microsoft.Win32;

namespace Obvorix.Common.LegacyXMLFunctionality
{
    /// <summary>
    /// Writes XML text to a file, element by element, as the legacy registry backup does.
    /// </summary>
    public class xmlWriter
    {
        /// <summary>
        /// Null until open is called, so write before open throws a NullReferenceException.
        /// </summary>
        private StreamWriter _writer;

        /// <summary>
        /// Passing false to StreamWriter replaces an existing file rather than appending to it.
        /// </summary>
        public void open(string path) => _writer = new StreamWriter(path, false);

        public void write(string text) => _writer.Write(text);

        public void close()
        {
            _writer?.Close();
            // Clearing the field means a second close does nothing, and a later open starts a new
            // file.
            _writer = null;
        }
    }

    /// <summary>
    /// One element: write puts out the opening tag at an indent level, writeClosingTag the end.
    /// </summary>
    public class xmlElement
    {
        private readonly string _name;
        private readonly string _attributes;
        /// <summary>
        /// Set by write so that writeClosingTag indents the end tag to match the opening tag.
        /// </summary>
        private int _level;

        public xmlElement(string name, params string[] attributePairs)
        {
            _name = name;
            // Arguments are read as name/value pairs, so a trailing name with no value is dropped.
            // Only the values are escaped: ("name", "A&B") gives ` name="A&amp;B"`.
            for (var i = 0; i + 1 < attributePairs.Length; i += 2)
            {
                _attributes += $" {attributePairs[i]}=\"{SecurityElement.Escape(attributePairs[i + 1])}\"";
            }
        }

        public void write(xmlWriter writer, int level)
        {
            _level = level;
            // Level 1 means no tabs, and level must be at least 1, since a negative count makes
            // the string constructor throw.
            writer.write(new string('\t', level - 1) + "<" + _name + _attributes + ">\r\n");
        }

        /// <summary>
        /// Math.Max keeps the tab count at zero when write was never called and _level is still 0.
        /// </summary>
        public void writeClosingTag(xmlWriter writer) => writer.write(new string('\t', Math.Max(_level - 1, 0)) + "</" + _name + ">\r\n");
    }

    /// <summary>
    /// Loads a file written through xmlWriter.
    /// </summary>
    public class xmlReader
    {
        public XmlDocument load(string path)
        {
            var document = new XmlDocument();
            document.Load(path);
            return document;
        }
    }

    /// <summary>
    /// Saves a registry key with its values and subkeys as &lt;key name="full path"&gt; elements
    /// holding &lt;value name kind&gt; elements, and loads such a file back into the registry.
    /// </summary>
    public class xmlRegistry : IDisposable
    {
        /// <summary>
        /// Splits at the first backslash: "HKEY_LOCAL_MACHINE\SOFTWARE\X" gives LocalMachine and
        /// "SOFTWARE\X". Any other hive name, including HKEY_CURRENT_USER, falls to CurrentUser.
        /// With no backslash the subkey is empty. The caller disposes the returned key, which is
        /// null when opening a missing key.
        /// </summary>
        private static RegistryKey OpenKey(string fullPath, bool create)
        {
            var split = fullPath.IndexOf('\\');
            var hive = split < 0 ? fullPath : fullPath.Substring(0, split);
            var subKey = split < 0 ? string.Empty : fullPath.Substring(split + 1);
            RegistryKey root;
            switch (hive.ToUpperInvariant())
            {
                case "HKEY_LOCAL_MACHINE": root = Registry.LocalMachine; break;
                case "HKEY_CLASSES_ROOT": root = Registry.ClassesRoot; break;
                case "HKEY_USERS": root = Registry.Users; break;
                default: root = Registry.CurrentUser; break;
            }
            return create ? root.CreateSubKey(subKey) : root.OpenSubKey(subKey);
        }

        public static bool keyExists(string fullPath)
        {
            using (var key = OpenKey(fullPath, false))
            {
                return key != null;
            }
        }

        /// <summary>
        /// Writes the key; unless valuesOnly, its subkeys follow inside it.
        /// </summary>
        public void saveAsXml(xmlWriter writer, bool valuesOnly, string fullPath, string indent)
        {
            using (var key = OpenKey(fullPath, false))
            {
                // A top call with indent "" gives level 2: the key tag gets one tab and its values
                // two; a subkey passed "\t" gets level 3.
                var level = indent.Length + 2;
                var element = new xmlElement("key", "name", fullPath);
                element.write(writer, level);
                // The key must exist, since a missing one leaves key null; keyExists can check
                // first.
                foreach (var name in key.GetValueNames())
                {
                    var kind = key.GetValueKind(name);
                    // Keeps %NAME% text unexpanded, so a restored expandable string stays the
                    // same.
                    var value = key.GetValue(name, null, RegistryValueOptions.DoNotExpandEnvironmentNames);
                    // Multi-strings are joined with "\n" and binary data is Base64; loadAsXml
                    // reverses both by kind.
                    var text = value is string[] lines ? string.Join("\n", lines) : value is byte[] bytes ? Convert.ToBase64String(bytes) : Convert.ToString(value);
                    writer.write(new string('\t', level) + $"<value name=\"{SecurityElement.Escape(name)}\" kind=\"{kind}\">{SecurityElement.Escape(text)}</value>\r\n");
                }
                if (!valuesOnly)
                {
                    foreach (var sub in key.GetSubKeyNames())
                    {
                        saveAsXml(writer, false, fullPath + "\\" + sub, indent + "\t");
                    }
                }
                // The end tag follows the values and subkeys, so subkeys nest inside their parent.
                element.writeClosingTag(writer);
            }
        }

        /// <summary>
        /// Recreates every saved key and value.
        /// </summary>
        public void loadAsXml(xmlReader reader, string path)
        {
            // Finds key elements at every depth in document order, so a parent is created before
            // its children; each carries its full path.
            foreach (XmlElement keyElement in reader.load(path).GetElementsByTagName("key"))
            {
                using (var key = OpenKey(keyElement.GetAttribute("name"), true))
                {
                    // Only direct value children are applied, so a nested key's values stay with
                    // that key.
                    foreach (var valueElement in keyElement.ChildNodes.OfType<XmlElement>().Where(e => e.Name == "value"))
                    {
                        // The kind text is the RegistryValueKind name that saveAsXml wrote, such
                        // as "DWord"; an unknown name throws.
                        var kind = (RegistryValueKind)Enum.Parse(typeof(RegistryValueKind), valueElement.GetAttribute("kind"));
                        var text = valueElement.InnerText;
                        object value;
                        switch (kind)
                        {
                            case RegistryValueKind.DWord: value = int.Parse(text); break;
                            case RegistryValueKind.QWord: value = long.Parse(text); break;
                            case RegistryValueKind.MultiString: value = text.Split('\n'); break;
                            case RegistryValueKind.Binary: value = Convert.FromBase64String(text); break;
                            default: value = text; break;
                        }
                        key.SetValue(valueElement.GetAttribute("name"), value, kind);
                    }
                }
            }
        }

        public void Dispose()
        {
        }
    }
}
