/*
 * Turns an XML assessment string into an Exam by converting the XML to a dynamic JSON tree,
 * narrowing it to questestinterop.form and passing it to ParseExamData. The fields set at the
 * start of each call hold per-call settings for that parse.
 */
using System;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Xml;

namespace Obvorix.Driver.Data
{
    public partial class AssessmentV1Parser
    {
        private Random _randomGen;
        private string _formName;
        private bool _randomize;

        public Exam ParseAssessment(string input, string formName, bool randomize, int seed)
        {
            _formName = formName?.Replace('_', ' ');
            _randomize = randomize;
            // A positive seed gives a repeatable shuffle. Zero or a negative seed uses a
            // clock-seeded generator.
            _randomGen = (seed > 0) ? new Random(seed) : new Random();
            // The fields are already updated even when this returns null for blank input.
            if (String.IsNullOrWhiteSpace(input))
            {
                return null;
            }

            var xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(input);
            string json = Newtonsoft.Json.JsonConvert.SerializeXmlNode(xmlDoc); //this is to strip out the xml namespace. it's all we need from it.
            dynamic data = Newtonsoft.Json.JsonConvert.DeserializeObject(json);

            // Fails at runtime if either element is absent.
            data = data.questestinterop.form;

            Exam exam = ParseExamData(data, randomize, seed);
            exam.RandomizationSeed = seed;
            return exam;
        }
    }
}
