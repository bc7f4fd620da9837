/*
 * Unlock result, with success kept as a string alongside the candidate exam and result ids.
 */
using Newtonsoft.Json;

namespace Obvorix.Data.VueSSO
{
    public class APIUnlockExam
    {
        public string Success { get; set; }
        public int CandidateExamID { get; set; }
        public int ResultID { get; set; }
    }
}
