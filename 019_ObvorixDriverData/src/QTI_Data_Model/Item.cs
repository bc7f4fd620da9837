/*
 * Maps a QTI item element to its ident attribute, a namespaced objective reference and item
 * metadata.
 */
namespace Obvorix.Driver.Data.QTI_Data_Model
{
    using System.Xml.Serialization;

    public class Item
    {
        [XmlAttribute("ident")]
        public string Id { get; set; }

        /// <summary>
        /// This element is matched only in the namespace given here.
        /// </summary>
        [XmlElement(ElementName = "objectivesref", Namespace = "http://wwww.vue.com/schemas")]
        public ObjectiveRef Objective { get; set; }

        [XmlElement("itemmetadata")]
        public ItemMeta MetaData { get; set; }
    }
}
