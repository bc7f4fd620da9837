/*
 * Holds the order_type attribute, such as "sequential" or "random" as used by the defaults.
 */
namespace Obvorix.Driver.Data.QTI_Data_Model
{
    using System.Xml.Serialization;

    public class Order
    {
        [XmlAttribute("order_type")]
        public string Type { get; set; }
    }
}
