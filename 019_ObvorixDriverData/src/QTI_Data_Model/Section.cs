/*
 * Maps a QTI section, which can nest further sections and reference items by ident, with its own
 * duration, ordering and metadata. The constructor sets defaults that deserialization keeps when
 * the matching attribute or element is missing.
 */
namespace Obvorix.Driver.Data.QTI_Data_Model
{
    using System.Collections.Generic;
    using System.Xml.Serialization;

    public class Section
    {   
        [XmlElement("section")]
        public List<Section> Sections { get; set; } = new List<Section>();

        /// <summary>
        /// References to items by linkrefid; the list stays empty when none appear.
        /// </summary>
        [XmlElement("itemref")]
        public List<ItemRef> Items { get; set; } = new List<ItemRef>();

        public Section()
        {
            // keepTogether defaults to true when the attribute is absent.
            this.KeepTogether = true;

            // A section with no selection_ordering of bridator own is ordered at random, unlike a form,
            // which defaults to sequential.
            this.Order = new SelectionOrder
            {
                Order = new Order { Type = "random" }
            };
        }

        [XmlAttribute("ident")]
        public string Identity { get; set; }

        [XmlAttribute("keepTogether")]
        public bool KeepTogether { get; set; }

        [XmlElement("duration")]
        public string Duration { get; set; }

        [XmlElement("selection_ordering")]
        public SelectionOrder Order { get; set; }

        [XmlElement("qtimetadata")]
        public QtiMetaData MetaData { get; set; }
    }
}
