/*
 * Request body naming a registration by Pvregid, with a language code defaulting to ENU.
 */
using Newtonsoft.Json;

namespace Obvorix.Data.Request
{
    public class RegExamLaunch
    {
        public int Pvregid { get; set; }
        public string LanguageCode { get; set; }

        public RegExamLaunch(int regid, string languageCode = "ENU")
        {
            Pvregid = regid;
            LanguageCode = languageCode;
        }
    }
}
