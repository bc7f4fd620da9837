/*
 * Holds selection_number parsed as an int, which is zero if the element is absent.
 */
namespace Obvorix.Driver.Data.QTI_Data_Model
{
    using System.Xml.Serialization;

    public class Selection
    {
        [XmlElement("selection_number")]
        public int SelectionNumber { get; set; }
    }
}
