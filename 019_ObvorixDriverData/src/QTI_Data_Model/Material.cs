/*
 * Maps a material element, keeping only its mattext content as a string.
 */
namespace Obvorix.Driver.Data.QTI_Data_Model
{
    using System.Xml.Serialization;

    public class Material
    {
        [XmlElement("mattext")]
        public string Value { get; set; }
    }
}
