/*
 * Points to an objective through the value of the linkrefid attribute.
 */
namespace Obvorix.Driver.Data.QTI_Data_Model
{
    using System.Xml.Serialization;

    public class ObjectiveRef
    {
        [XmlAttribute("linkrefid")]
        public string Id { get; set; }
    }
}
