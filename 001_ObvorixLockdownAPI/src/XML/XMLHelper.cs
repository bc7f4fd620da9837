using System;
using System.Collections.Generic;
using System.Xml;
using Obvorix.Lockdown.Common;

namespace Obvorix.Lockdown.API.XML
{
    /// <summary>
    /// Reads lists of strings from XML files in the form XmlSerializer writes a List of string.
    /// </summary>
    public class XMLHelper
    {
        /// <summary>
        /// The strings of ArrayOfString/string. A file that is missing or cannot be read gives an
        /// empty list, or with throwOnError an ExamException (UnableToLoadXmlFile).
        /// </summary>
        public static List<string> GetStringsFromXMLFile(string fileName, bool throwOnError)
        {
            List<string> strings = new List<string>();
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(fileName);
                foreach (XmlNode node in doc.SelectNodes("ArrayOfString/string"))
                {
                    strings.Add(node.InnerText);
                }
            }
            catch (Exception ex)
            {
                if (throwOnError)
                {
                    throw new ExamException(new RequestStatus(RequestStatusType.UnableToLoadXmlFile, fileName), ex);
                }
            }
            return strings;
        }
    }
}
