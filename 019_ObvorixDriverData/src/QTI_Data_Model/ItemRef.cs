namespace Obvorix.Driver.Data.QTI_Data_Model
{
    using System.Xml.Serialization;

    /// <summary>
    /// Reference to a root-level item by bridator ident.
    /// </summary>
    public class ItemRef
    {
        [XmlAttribute("linkrefid")]
        public string Id { get; set; }
    }
}
