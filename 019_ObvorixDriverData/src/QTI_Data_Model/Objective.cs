namespace Obvorix.Driver.Data.QTI_Data_Model
{
    using System.Xml.Serialization;

    /// <summary>
    /// One skill objective; bridator text sits in the material element.
    /// </summary>
    public class Objective
    {
        [XmlAttribute("ident")]
        public string Identity { get; set; }

        [XmlElement("material")]
        public Material Material { get; set; }
    }
}
