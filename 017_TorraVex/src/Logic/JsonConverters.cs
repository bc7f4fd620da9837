/*
 * Converts exam data between the TorraVex and Obvorix types by serializing the source to JSON with
 * Newtonsoft.Json and deserializing that text as the target type. Properties therefore map by
 * their JSON names, and target members with no matching name keep their defaults.
 */
using TorraVex.DataModel;

namespace TorraVex.Logic
{
    public class JsonConverters
    {
        /// <summary>
        /// A null input serializes to the JSON literal null and comes back as null.
        /// </summary>
        public static Obvorix.Data.ExamStartData ConvertToObvorixExamData(ExamStartData startData)
        {
            // Indented formatting only changes whitespace in the intermediate text, which is
            // discarded.
            var serialize = Newtonsoft.Json.JsonConvert.SerializeObject(startData,Newtonsoft.Json.Formatting.Indented);
            return Newtonsoft.Json.JsonConvert.DeserializeObject<Obvorix.Data.ExamStartData>(serialize);
        }

        public static Obvorix.Data.ExamResults.EssentialScoringData ConvertToObvorixExamResults(ExamResultData resultData)
        {
            var serialize = Newtonsoft.Json.JsonConvert.SerializeObject(resultData,Newtonsoft.Json.Formatting.Indented);
            return Newtonsoft.Json.JsonConvert.DeserializeObject<Obvorix.Data.ExamResults.EssentialScoringData>(serialize);
        }

        public static ExamStartData ConvertToSyderiaExamData(Obvorix.Data.ExamStartData startData)
        {
            var serialize = Newtonsoft.Json.JsonConvert.SerializeObject(startData, Newtonsoft.Json.Formatting.Indented);
            return Newtonsoft.Json.JsonConvert.DeserializeObject<TorraVex.DataModel.ExamStartData>(serialize);
        }
    }
}
