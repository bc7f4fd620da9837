/*
 * Chooses a parser by content and normalizes its result, and also offers generic XmlSerializer
 * helpers. Text naming an imsglobal.org xsd namespace goes to AssessmentV1Parser, and anything
 * else goes to AssessmentV2Parser. The result gets QuestionCount from its items and loses its
 * Sections. When randomize is false, its items are also sorted by Uri.
 */
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace Obvorix.Driver.Data
{
    public static class Extensions
    {
        public static Exam ParseAssessment(this string input, string formName = "", bool randomize = true, long seed = 0)
        {
            if (string.IsNullOrEmpty(input)) return null;

            // The long seed is cast to int, keeping only its low 32 bits.
            var parsed = (input.IndexOf("xmlns=\"http://www.imsglobal.org/xsd/", 0,
                System.StringComparison.InvariantCultureIgnoreCase) > -1)
                ? new AssessmentV1Parser().ParseAssessment(input, formName, randomize, (int)seed)
                : new AssessmentV2Parser().ParseAssessment(input, formName, randomize, (int)seed);
            if (parsed == null) return null;

            parsed.QuestionCount = parsed.Items.Count();
            parsed.Sections = null;
            parsed.FormName = string.IsNullOrEmpty(parsed.FormName) ? formName : parsed.FormName;
            if (randomize == false)
            {
                try{
                    // Sorts on the Uri tail from the last '-', so 'q-07' sorts by '-07'; string
                    // order puts '-10' before '-9'. A Uri without '-' makes Substring throw, and
                    // the whole list then falls back to full-Uri order.
                    parsed.Items = parsed.Items.OrderBy(item => item.Uri.Substring(item.Uri.LastIndexOf("-",System.StringComparison.Ordinal))).ToArray();
                }catch(System.Exception){
                    parsed.Items = parsed.Items.OrderBy(item => item.Uri).ToArray();
                }
            }
            return parsed;
        }

        public static string Serialize<T>(this T input)
        {
            var ns = new XmlSerializerNamespaces();
            
            ns.Add("vendor", "http://www.vendor.example/schemas");
            var xs = new XmlSerializer(typeof(T));
            using (var writer = new StringWriter())
            {
                xs.Serialize(writer, input, ns);
                return writer.ToString();
            }
        }

        public static T Deserialize<T>(this string input)
        {
            using (var reader = new StringReader(input))
            {
                var xs = new XmlSerializer(typeof(T));
                return (T)xs.Deserialize(reader);                
            }
        }
    }
}
