/*
 * Wraps the qtimetadata element found inside an item's itemmetadata.
 */
namespace Obvorix.Driver.Data.QTI_Data_Model
{
    using System.Xml.Serialization;

    public class ItemMeta
    {
        [XmlElement("qtimetadata")]
        public QtiMetaData MetaData { get; set; }
    }
}
