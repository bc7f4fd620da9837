/*
 * One metadata pair: fieldlabel becomes Name and fieldentry becomes Value, both as strings.
 */
namespace Obvorix.Driver.Data.QTI_Data_Model
{
    using System.Xml.Serialization;

    public class MetaDataField
    {
        [XmlElement("fieldlabel")]
        public string Name { get; set; }

        [XmlElement("fieldentry")]
        public string Value { get; set; }
    }
}
