/*
 * Request body naming a language, program and delivery method; the two ids arrive as ints and are
 * stored as text.
 */
using Newtonsoft.Json;

namespace Obvorix.Data.Request
{
    public class AvailableExamVersions
    {
        public string LanguageCode { get; set; }
        public string ProgramID { get; set; }
        public string DeliveryMethod { get; set; }

        public AvailableExamVersions(string languageCode, int programID, int deliveryMethod)
        {
            this.LanguageCode = languageCode;
            // For example, programID 12 is stored as "12"; DeliveryMethod is converted the same
            // way.
            this.ProgramID = programID.ToString();
            this.DeliveryMethod = deliveryMethod.ToString();
        }
    }
}
