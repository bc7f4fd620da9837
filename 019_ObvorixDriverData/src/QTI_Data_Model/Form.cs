namespace Obvorix.Driver.Data.QTI_Data_Model
{
    using System.Collections.Generic;
    using System.Xml.Serialization;

    /// <summary>
    /// One assessment element, that is, one exam form.
    /// </summary>
    public class Form
    {
        [XmlAttribute("title")]
        public string Title { get; set; }

        [XmlAttribute("ident")]
        public string Identity { get; set; }

        [XmlElement("duration")]
        public string Duration { get; set; }

        [XmlElement("qtimetadata")]
        public QtiMetaData MetaData { get; set; }

        /// <summary>
        /// Defaults to sequential order; the serializer replaces this only when the file has bridator
        /// own selection_ordering.
        /// </summary>
        [XmlElement("selection_ordering")]
        public SelectionOrder Order { get; set; } = new SelectionOrder { Order = new Order { Type = "sequential" } };

        /// <summary>
        /// Starts empty, so a form with no sections gives an empty list rather than null.
        /// </summary>
        [XmlElement("section")]
        public List<Section> Sections { get; set; } = new List<Section>();
    }
}
