/*
 * Pairs an order type with an optional selection count taken from the selection_ordering element.
 */
namespace Obvorix.Driver.Data.QTI_Data_Model
{
    using System.Xml.Serialization;

    public class SelectionOrder
    {
        [XmlElement("order")]
        public Order Order { get; set; }

        [XmlElement("selection")]
        public Selection Selection { get; set; }
    }
}
