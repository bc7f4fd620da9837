/*
 * Turns an assessment XML document into an Exam. The text is deserialized into a QtiExam, and
 * exam-wide settings are read from its metadata fields. One form is chosen, and that form's first
 * section is walked recursively into a tree of Sections and Items, with random ordering and subset
 * selection applied during the walk. The tree is then flattened into the exam's item list, and
 * each item is filled from its matching QTI item's metadata. _sections, _currentId and
 * _skillGroups are never reset, so a second parse on the same instance adds to them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using Obvorix.Driver.Data.QTI_Data_Model;

namespace Obvorix.Driver.Data
{
    public class AssessmentV2Parser
    {
        /// <summary>
        /// Source document, set by the constructor or by ParseAssessment and read by every later
        /// step.
        /// </summary>
        private QtiExam _qtiExam;
        /// <summary>
        /// Flat list of every visited section, each copied with empty Selectables; it is never
        /// cleared.
        /// </summary>
        private readonly List<Section> _sections = new List<Section>();
        /// <summary>
        /// Shared by every shuffle in one parse; a positive seed makes the sequence repeatable.
        /// </summary>
        private Random _randomGen;
        /// <summary>
        /// Next section id; starts at 0 and is bumped once per visited section.
        /// </summary>
        private int _currentId;
        /// <summary>
        /// Copy of exam.SkillGroups that GetItemInformation uses to map identities to ids, so it
        /// must be filled before items are processed.
        /// </summary>
        private List<SkillGroup> _skillGroups = new List<SkillGroup>();

        public AssessmentV2Parser(){}

        public AssessmentV2Parser(QtiExam qtiExam)
        {
            _qtiExam = qtiExam;
        }

        public Exam ParseAssessment(string input, string formName, bool randomize, int seed)
        {
            // The generator is created before the empty-input check; a seed of zero or less gives
            // an unseeded generator.
            _randomGen = seed > 0 ? new Random(seed) : new Random();
            if (string.IsNullOrWhiteSpace(input)) return null;
            // XmlSerializer throws when the text does not match the QtiExam shape.
            _qtiExam = input.Deserialize<QtiExam>();
            return InitializeExamFromQTI(formName, randomize, seed);
        }

        public Exam InitializeExamFromQTI(string formName, bool randomize, int seed)
        {
            var exam = RootToExam(_qtiExam);
            // Names match with underscores treated as spaces and case ignored, so 'Form_A' finds
            // identity 'form a'; a null formName never matches.
            var defaultForm = _qtiExam.Forms.FirstOrDefault(assessment => formName != null && assessment.Identity.Replace('_', ' ').Equals(formName.Replace('_', ' '), StringComparison.InvariantCultureIgnoreCase));
            // Without a match the first form is used, and an empty Forms list throws here.
            defaultForm = defaultForm ?? _qtiExam.Forms[0];
            // Duration is an xs:duration string, e.g. 'PT1H30M' gives 5400 seconds, and the clock
            // starts full.
            exam.Duration = exam.TimeRemaining = (int) XmlConvert.ToTimeSpan(defaultForm.Duration).TotalSeconds;
            // Only the form's first top-level section is walked, and it must exist.
            var sectionInfo = RecurseSectionsToItems(defaultForm.Sections[0], randomize, seed);
            var skillGroupIdIter = 0;
            // Ids are assigned 0, 1, 2 and so on in document order, so each id equals the group's
            // index in the array.
            exam.SkillGroups = _qtiExam.SkillGroups.Select(sk => new SkillGroup { Id = skillGroupIdIter++, Identity = sk.Identity, Name = sk.Material.Value }).ToArray();
            // This must come before FlushOutItemList, whose per-item lookup reads _skillGroups.
            _skillGroups = exam.SkillGroups.ToList();
            exam.Items = FlushOutItemList(sectionInfo).ToArray();
            exam.Sections = _sections.ToArray();
            // Forms are listed by Title, while the match above uses Identity.
            exam.ExamForms = _qtiExam.Forms.Select(exform => exform.Title).ToArray();
            exam.RandomizationSeed = seed;
            
            return exam;
        }

        private List<Item> FlushOutItemList(Section input)
        {
            // Each Selectable's GetItems output is concatenated in order, and then every resulting
            // item gets its metadata.
            var outputList = input.Selectables.Select(sel => sel.GetItems()).SelectMany(x => x).ToList();
            outputList.ForEach(GetItemInformation);
            return outputList;
        }

        private void GetItemInformation(Item input)
        {
            // First throws if the QTI document has no item with this id.
            var item = _qtiExam.Items.First(data => data.Id == input.Identity);
            var attemptField = item.MetaData.MetaData.DataFields.FirstOrDefault(data => data.Name == "max_attempts");
            if (attemptField != null)
            {
                int count;
                // When the field is present but unparsable, TryParse outputs 0, so MaxAttempts
                // becomes 0; without the field, MaxAttempts keeps its default.
                Int32.TryParse(attemptField.Value, NumberStyles.Any, CultureInfo.InvariantCulture, out count);
                input.MaxAttempts = count;
            }
            // The weight and uri fields are required, and First throws when either is absent.
            // Weight uses invariant culture, so '2.5' means 2.5 in every locale.
            input.MaxScore = Double.Parse(item.MetaData.MetaData.DataFields.First(data => data.Name == "weight").Value, CultureInfo.InvariantCulture);
            input.Uri = item.MetaData.MetaData.DataFields.First(data => data.Name == "uri").Value;
            var skillGroupAttribute = item.MetaData.MetaData.DataFields.FirstOrDefault(data => data.Name == "objectiverefid");
            // An objectiverefid field overrides the item's Objective reference.
            var skillGroupRef = skillGroupAttribute != null ? skillGroupAttribute.Value : item.Objective.Id;
            // Throws if the referenced skill group is not among the exam's groups.
            var skillGroup = _skillGroups.First(sk => sk.Identity == skillGroupRef);
            input.SkillGroupId = skillGroup.Id;
        }

        /// <summary>
        /// Builds a Section for one QTI section after recursing depth-first into its children.
        /// Children that are not kept together are then spliced into its own Selectables. Direct
        /// items take this section's title as SectionName.
        /// </summary>
        private Section RecurseSectionsToItems(Obvorix.Driver.Data.QTI_Data_Model.Section input, bool randomize, int seed)
        {
            // A section without a title field uses its identity as its title.
            var title = input.MetaData == null ? null : input.MetaData.DataFields.FirstOrDefault(field => field.Name == "title");
            // Post-increment, so this section gets the current id; the root gets 0.
            var output = new Section
            {
                Identity = input.Identity,
                IncludeWithParent = !input.KeepTogether,
                Selectables = new List<Selectable>(),
                SectionId = _currentId++,
                Title = title == null ? input.Identity : title.Value
            };

            // This copy reads _currentId after the increment, so its SectionId is one more than
            // output's (the root is 0 in the tree and 1 here). It is added before the children are
            // visited, giving pre-order.
            _sections.Add(new Section
            {
                Identity = input.Identity,
                IncludeWithParent = !input.KeepTogether,
                Selectables = new List<Selectable>(),
                SectionId = _currentId,
                Title = title == null ? input.Identity : title.Value
            }
                      );

            if (input.Sections != null)
                foreach (var sect in input.Sections)
                {
                    // Child sections are placed before this section's direct items.
                    output.Selectables.Add(RecurseSectionsToItems(sect, randomize, seed));
                }

            if (input.Items != null)
                output.Selectables.AddRange(input.Items.Select(item => new Item
                {
                    Identity = item.Id,
                    SectionName = output.Title
                })); 
            
            // Order rules apply only when randomize is true.
            if (input.Order != null && randomize)
            {
                if (input.Order.Order != null && 
                    input.Order.Order.Type.Equals("random", StringComparison.InvariantCultureIgnoreCase))
                {
                    output.IsRandom = true;
                    // Shuffles by sorting on random keys. With a positive seed, keys come from
                    // Next(seed), i.e. 0 to seed-1, so seed 1 makes every key 0 and the stable
                    // sort keeps document order.
                    output.Selectables = seed > 0
                        ? output.Selectables.OrderBy(item => _randomGen.Next(seed)).ToList()
                        : output.Selectables.OrderBy(item => _randomGen.Next()).ToList();
                }
                // Keeps the first N entries after any shuffle, and only when N is between 1 and
                // count-1. For example, 10 entries with N 3 keep 3 and set MaxItems to 3, while N
                // of 10 or more keeps everything and leaves MaxItems unchanged.
                if (input.Order.Selection != null && input.Order.Selection.SelectionNumber > 0 && input.Order.Selection.SelectionNumber < output.Selectables.Count())
                {
                    output.MaxItems = input.Order.Selection.SelectionNumber;
                    output.Selectables = output.Selectables.GetRange(0, input.Order.Selection.SelectionNumber).ToList();
                }
            }

            // Selection above counts a child section as one entry because it runs before this
            // splice, so a spliced child can add several items.
            var items = new List<Selectable>();
            for (int i = 0; i < output.Selectables.Count(); i++)
            {
                // A child section that is not kept together has bridator already-flattened contents
                // spliced in at bridator position.
                if (output.Selectables[i] is Section && ((Section) output.Selectables[i]).IncludeWithParent)
                {
                    items.AddRange(((Section) output.Selectables[i]).Selectables);
                }
                else
                {
                    items.Add(output.Selectables[i]);
                }
            }
            if ((input.Order?.Order != null && input.Order.Order.Type.Equals("random", StringComparison.InvariantCultureIgnoreCase)) && randomize)
            {
                output.IsRandom = true;
                output.Selectables = seed > 0
                        ? output.Selectables.OrderBy(item => _randomGen.Next(seed)).ToList()
                        : output.Selectables.OrderBy(item => _randomGen.Next()).ToList();
            }
            // The spliced list becomes the section's contents.
            output.Selectables = items;
            return output;
        }

        private Exam RootToExam(QtiExam input)
        {
            // Every setting comes from a named metadata field, and any of them may be absent.
            var tutorialDirectory = input.MetaData.DataFields.FirstOrDefault(data => data.Name == "tutorial_folder");
            var flashTutorial = input.MetaData.DataFields.FirstOrDefault(data => data.Name == "flash_tutorial");
            var useLockdown = input.MetaData.DataFields.FirstOrDefault(data => data.Name == "use_lockdown");
            var programTitle = input.MetaData.DataFields.FirstOrDefault(data => data.Name == "program_title");
            var productName = input.MetaData.DataFields.FirstOrDefault(data => data.Name == "product_name");
            var questionCount = input.MetaData.DataFields.FirstOrDefault(data => data.Name == "question_count");
            var secureBrowserVersion = input.MetaData.DataFields.FirstOrDefault(data => data.Name == "secure_browser");
            var assessmentVersion = input.MetaData.DataFields.FirstOrDefault(data => data.Name == "assessment_version");
            var navType = input.MetaData.DataFields.FirstOrDefault(data => data.Name == "nav_type");
            var reviewDisabled = input.MetaData.DataFields.FirstOrDefault(data=>data.Name=="review_disabled");
            var applicationType = input.MetaData.DataFields.FirstOrDefault(data => data.Name == "is_athena_ui");
            var commenting = input.MetaData.DataFields.FirstOrDefault(data => data.Name == "is_commenting_enabled");
            // When a field is absent, FlashTutorial and UseLockdown default to true, the other
            // three flags to false, SecureBrowserVersion to 25, QuestionCount to 0 and strings to
            // empty. Present values go through bool.Parse or Int32.Parse, which throw on text such
            // as 'yes'.
            var parsedExam = new Exam
            {
                TutorialDirectory = tutorialDirectory != null ? tutorialDirectory.Value : "",
                FlashTutorial = flashTutorial == null || bool.Parse(flashTutorial.Value),
                UseLockdown = useLockdown == null || bool.Parse(useLockdown.Value),
                ProgramTitle = programTitle != null ? programTitle.Value : "",
                ProductName = productName != null ? productName.Value : "",
                QuestionCount = questionCount != null ? Int32.Parse(questionCount.Value) : 0,
                SecureBrowserVersion = secureBrowserVersion != null ? Int32.Parse(secureBrowserVersion.Value) : 25,
                AssessmentVersion = assessmentVersion != null ? assessmentVersion.Value : "",
                NavType = navType != null ? navType.Value : "",
                ReviewDisabled = reviewDisabled!=null && bool.Parse(reviewDisabled.Value),
                IsAthenaUI = applicationType != null && bool.Parse(applicationType.Value),
                IsCommentingEnabled = commenting != null && bool.Parse(commenting.Value)
            };
            return parsedExam;
        }
    }
}
