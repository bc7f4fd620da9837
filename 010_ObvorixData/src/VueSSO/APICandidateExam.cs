/*
 * Holds a single session string for candidate exam calls.
 */
using Newtonsoft.Json;

namespace Obvorix.Data.VueSSO
{
    public class APICandidateExam
    {
        public string Session { get; set; }
    }
}
