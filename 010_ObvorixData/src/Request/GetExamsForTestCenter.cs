/*
 * Request body asking for a test center's exams by customer id, delivery method and language,
 * optionally including Compass exams.
 */
using Newtonsoft.Json;

namespace Obvorix.Data.Request
{
    public class GetExamsForTestCenter
    {
        public string customerid { get; set; }
        public string DeliveryMethod { get; set; }
        public string LanguageCode { get; set; }
        public bool IncludeCompassExams { get; set; }

        /// <summary>
        /// The parameters LanguageCode and DeliveryMethod share names with the properties, so the
        /// this. prefix is what makes each assignment reach the property.
        /// </summary>
        public GetExamsForTestCenter(string customerID, string LanguageCode, int DeliveryMethod, bool includeCompass = false)
        {
            this.customerid = customerID;
            this.DeliveryMethod = DeliveryMethod.ToString();
            this.LanguageCode = LanguageCode;
            this.IncludeCompassExams = includeCompass;
        }
    }
}
