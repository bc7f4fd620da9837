/*
 * Builds an Exam from dynamic assessment input whose attribute values are read under "@"-prefixed
 * keys. It parses the flags and form count, takes the duration from the form returned by GetForm,
 * and passes each section to ParseSkillGroup. It then optionally shuffles the instance list
 * _selectables and copies it, _skillGroups, _sections and _formNames into the result.
 */
using System;
using System.Linq;
using System.Xml;

namespace Obvorix.Driver.Data
{
    public partial class AssessmentV1Parser
    {
        private Exam ParseExamData(dynamic input, bool randomize, int seed)
        {
            bool shouldRandomize;
            // bool.Parse and int.Parse throw a FormatException on values they cannot parse, so
            // malformed attributes abort the whole parse.
            var data = new Exam()
            {
                AssessmentVersion = input["@assessmentVersion"],
                EnableExamForms = bool.Parse(input["@EnableExamForms"].Value),
                FlashTutorial = bool.Parse(input["@useFlashTutorial"].Value),
                FormCount = int.Parse(input["@ExamFormCount"].Value),
                NavType = input["@navType"],
                ProductName = input["@examProductName"],
                ProgramTitle = input["@examProgramTitle"],
                QuestionCount = input["@examQuestionCount"],
                Reviewable = bool.Parse(input["@reviewable"].Value),
                SecureBrowserVersion = GetSecureBrowserVersion(input),
                SingleContentDirectory = bool.Parse(input["@singleContentDirectory"].Value),
                TutorialDirectory = input["@tutorialFolder"],
                UseLockdown = bool.Parse(input["@useLockdown"].Value),
                Version = input["@examVersion"]
            };

            var assessment = GetForm(input.assessment);
            // The duration is an XML schema duration, so "PT1H30M" gives 5400; fractional seconds
            // are truncated, and the timer starts full.
            data.TimeRemaining = data.Duration = (int)XmlConvert.ToTimeSpan((string)assessment.duration).TotalSeconds;

            var sections = assessment.section;
            foreach (var item in sections.section)
            {
                ParseSkillGroup(item);
            }
            shouldRandomize = false;
            if (randomize)
            {
                // Shuffling needs both the caller's request and a section ordering of "random",
                // compared case-insensitively.
                shouldRandomize = sections.selection_ordering.order["@order_type"].Value.ToString().Equals("random", StringComparison.InvariantCultureIgnoreCase);
            }
            // With a positive seed, Next(seed) yields sort keys in [0, seed). With seed 1 every
            // key is 0, and the stable OrderBy keeps the original order.
            _selectables = shouldRandomize ?
                            (seed > 0 ?
                                _selectables.OrderBy(item => _randomGen.Next(seed)).ToList() :
                                _selectables.OrderBy(item => _randomGen.Next()).ToList())
                            : _selectables;

            // Items are flattened in the final selectable order.
            data.Items = (_selectables.Select(item => item.GetItems()).SelectMany(x => x)).ToArray();
            data.SkillGroups = _skillGroups.ToArray();
            data.Sections = _sections.ToArray();
            data.ExamForms = _formNames?.ToArray();
            // An empty FormName falls back to the first form name, or null when there are no
            // forms.
            data.FormName = string.IsNullOrEmpty(data.FormName) ? (data.ExamForms?.FirstOrDefault()) : data.FormName;

            return data;
        }
    }
}
