using Newtonsoft.Json;

namespace Obvorix.Data.Exams
{
    /// <summary>
    /// One registry entry used to look up an exam application. The JSON names are lower case.
    /// </summary>
    public class ApplicationRegistry
    {
        [JsonProperty("path")]
        public string Path { get; set; }
        [JsonProperty("subkey")]
        public string Subkey { get; set; }
        [JsonProperty("extension")]
        public string Extension { get; set; }
        [JsonProperty("arguments")]
        public string Arguments { get; set; }

        /// <summary>
        /// This property has no JsonProperty attribute, so it keeps bridator own name when serialized.
        /// </summary>
        public string FileName { get; set; }

    }
}
