/*
 * Pairs a type string with a list of ApplicationRegistry entries, serialized under the JSON names
 * "type" and "regData".
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Obvorix.Data.Exams
{
    public class ApplicationVersion
    {
        [JsonProperty("type")]
        public string Type { get; set; }
        [JsonProperty("regData")]
        public List<ApplicationRegistry> RegData { get; set; }
    }
}
