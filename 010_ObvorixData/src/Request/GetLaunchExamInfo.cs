/*
 * Request body that names a single candidate exam by its id.
 */
using Newtonsoft.Json;

namespace Obvorix.Data.Request
{
    public class GetLaunchExamInfo
    {
        public int CandidateExamId { get; set; }
    }
}
