/*
 * Maps the root of a questestinterop document to its version, metadata, assessment forms,
 * objectives and root-level items.
 */
namespace Obvorix.Driver.Data.QTI_Data_Model
{
    using System.Collections.Generic;
    using System.Xml.Serialization;

    [XmlRoot(ElementName = "questestinterop")]
    public class QtiExam
    {
        [XmlAttribute("version")]
        public string Version { get; set; }

        [XmlElement("qtimetadata")]
        public QtiMetaData MetaData { get; set; }

        /// <summary>
        /// Each repeated assessment element becomes one Form. The lists start empty, so a document
        /// without such elements leaves them empty rather than null.
        /// </summary>
        [XmlElement("assessment")]
        public List<Form> Forms { get; set; } = new List<Form>();

        [XmlElement("objectives")]
        public List<Objective> SkillGroups { get; set; } = new List<Objective>();

        [XmlElement("item")]
        public List<Item> Items { get; set; } = new List<Item>();
    }
}
