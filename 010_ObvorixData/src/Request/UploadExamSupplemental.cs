/*
 * Request body wrapping one result string, serialized under the lowercase name result.
 */
using Newtonsoft.Json;

namespace Obvorix.Data.Request
{
    public class UploadExamSupplemental
    {
        public string result { get; set; }

        public UploadExamSupplemental(string result)
        {
            this.result = result;
        }
    }
}
