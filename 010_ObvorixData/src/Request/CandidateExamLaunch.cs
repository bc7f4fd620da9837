/*
 * Request body naming a candidate exam by id, with a language code that defaults to ENU when
 * omitted.
 */
using Newtonsoft.Json;

namespace Obvorix.Data.Request
{
    public class CandidateExamLaunch
    {
        public int CandidateExamId { get; set; }
        public string LanguageCode { get; set; }

        public CandidateExamLaunch(int candId, string languageCode = "ENU")
        {
            CandidateExamId = candId;
            LanguageCode = languageCode;
        }
    }
}
