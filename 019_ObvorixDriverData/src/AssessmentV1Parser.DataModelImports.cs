namespace Obvorix.Driver.Data
{
    using Obvorix.Driver.Data.QTI_Data_Model;
    using Newtonsoft.Json;
    using System.Xml.Serialization;

    public partial class AssessmentV1Parser
    {
    }
}
