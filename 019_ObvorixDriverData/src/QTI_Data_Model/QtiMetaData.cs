/*
 * Collects repeated qtimetadatafield elements as name/value pairs; the list has no default value.
 */
namespace Obvorix.Driver.Data.QTI_Data_Model
{
    using System.Collections.Generic;
    using System.Xml.Serialization;

    public class QtiMetaData
    {
        [XmlElement("qtimetadatafield")]
        public List<MetaDataField> DataFields { get; set; }
    }
}
