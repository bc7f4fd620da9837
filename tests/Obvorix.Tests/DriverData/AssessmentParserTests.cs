/*
 * Tests ParseAssessment on two manifest formats from the test data folder: an IMS v1 layout with
 * nested sections and selection rules, and a QTI v2 layout with item references and several forms.
 * Each test reads a fixture, sometimes edits the XML as text with string.Replace to build a
 * variant, then parses it with a form name, a randomise flag and a seed. It then checks the
 * delivered items, skill groups, scores and forms. Each Replace must match the fixture text
 * exactly, because string.Replace returns the text unchanged when nothing matches, and the variant
 * would then be the plain manifest.
 */
using System.IO;
using System.Linq;
using Obvorix.Driver.Data;
using Xunit;

namespace Obvorix.Tests.DriverData
{
    public class AssessmentParserTests
    {
        /// <summary>
        /// Returns the whole fixture as one string so a test can rewrite parts of the XML before
        /// parsing it.
        /// </summary>
        private static string Read(string name) => File.ReadAllText(Path.Combine(TestPaths.DataDir, name));

        [Fact]
        public void ImsV1ManifestGivesItemsSkillGroupsAndScores()
        {
            // The arguments are the form name, whether to randomise and the seed; with randomising
            // off, the items come back in manifest order, I1 to I4.
            var exam = Read("ims_v1.xml").ParseAssessment("Form_A", false, 0);

            Assert.Equal("Word 2016", exam.ProductName);
            Assert.Equal(3000, exam.Duration);
            Assert.True(exam.Reviewable);
            Assert.Equal(25, exam.SecureBrowserVersion);
            Assert.Equal(new[] { "I1", "I2", "I3", "I4" }, exam.Items.Select(i => i.Identity));
            Assert.Equal(4, exam.QuestionCount);
            Assert.Equal(new[] { "Documents", "Formatting" }, exam.SkillGroups.Select(g => g.Name));
            Assert.Equal(3.5, exam.SkillGroups[0].MaxScore);
            Assert.Equal(5, exam.SkillGroups[1].MaxScore);
            // Items[2] is I3, which belongs to the second skill group, index 1.
            Assert.Equal(1, exam.Items[2].SkillGroupId);
            Assert.Equal(new[] { "Form_A" }, exam.ExamForms);
        }

        [Fact]
        public void ImsV1NestedSectionLeftOutByItsParentAddsNothingToMaxScore()
        {
            // Pool keeps 1 of [PA, PB, I7], so only PA's I5 is delivered.
            var sub = "<selection_ordering><selection><selection_number>0</selection_number></selection><order order_type=\"Sequential\" /></selection_ordering>";
            // Swaps item I4 (weight 1) for a Pool section whose selection_number becomes 1 through
            // sub.Replace, while PA and PB keep 0; as the assertion shows, PA with 0 still
            // delivers its single item.
            var xml = Read("ims_v1.xml").Replace("<item ident=\"I4\" title=\"Italic\" type=\"task\" uri=\"q-04\" weight=\"1\" />",
                "<section title=\"Pool\" ident=\"P\">" + sub.Replace(">0<", ">1<") +
                "<section title=\"A\" ident=\"PA\">" + sub + "<item ident=\"I5\" title=\"Copy\" type=\"task\" uri=\"q-05\" weight=\"2\" /></section>" +
                "<section title=\"B\" ident=\"PB\">" + sub + "<item ident=\"I6\" title=\"Paste\" type=\"task\" uri=\"q-06\" weight=\"8\" /></section>" +
                "<item ident=\"I7\" title=\"Cut\" type=\"task\" uri=\"q-07\" weight=\"16\" /></section>");

            // Randomising is on with seed 1; the expected order, I5 before I3, follows from this
            // seed.
            var exam = xml.ParseAssessment("Form_A", true, 1);

            Assert.Equal(new[] { "I5", "I3" }, exam.Items.Where(i => i.SkillGroupId == 1).Select(i => i.Identity));
            // Worked number: the group's maximum was 5 with I4 weighing 1, and delivering only I5
            // (weight 2) gives 5 − 1 + 2 = 6, so the left-out PB (I6, 8) and I7 (16) count for
            // nothing.
            Assert.Equal(6, exam.SkillGroups[1].MaxScore);
        }

        [Fact]
        public void ImsV1RandomSelectionDrawsItsSubsetFromTheSeed()
        {
            // Each skill group delivers one of its two items, chosen by the seeded shuffle.
            var xml = Read("ims_v1.xml").Replace("<selection_number>0</selection_number></selection><order order_type=\"Sequential\" />",
                "<selection_number>1</selection_number></selection><order order_type=\"Random\" />");
            // Local function that parses with the given seed and joins the delivered identities,
            // so two draws can be compared as strings.
            string Drawn(int seed) => string.Join(",", xml.ParseAssessment("Form_A", true, seed).Items.Select(i => i.Identity));

            // The same seed gives the same draw, so the shuffle depends only on the seed.
            Assert.Equal(Drawn(7), Drawn(7));
            // Across seeds 1 to 8, at least one draw differs from "I1,I3"; a single seed could
            // pick that pair by chance.
            Assert.Contains(Enumerable.Range(1, 8).Select(Drawn), drawn => drawn != "I1,I3");
        }

        [Fact]
        public void QtiV2ManifestResolvesItemMetadataAndObjectives()
        {
            var exam = Read("qti_v2.xml").ParseAssessment("Form_A", false, 0);

            Assert.Equal("Excel 2016", exam.ProductName);
            Assert.False(exam.UseLockdown);
            Assert.Equal(3600, exam.TimeRemaining);
            // Without randomisation items are ordered by the uri suffix.
            Assert.Equal(new[] { "X2", "X3", "X1" }, exam.Items.Select(i => i.Identity));
            Assert.Equal(new[] { "Cells", "Charts" }, exam.SkillGroups.Select(g => g.Name));
            Assert.Equal(new[] { 0, 0, 1 }, exam.Items.Select(i => i.SkillGroupId));
            // Items[0] is X2 after ordering, so MaxAttempts 3 and SectionName "Root" belong to X2,
            // and MaxScore 2 belongs to X1, which is last.
            Assert.Equal(3, exam.Items[0].MaxAttempts);
            Assert.Equal(2, exam.Items[2].MaxScore);
            Assert.Equal("Root", exam.Items[0].SectionName);
        }

        [Fact]
        public void QtiV2WithoutAFormNameUsesTheFirstForm()
        {
            // A second, shorter form follows Form A; no form name means Form A.
            var xml = Read("qti_v2.xml").Replace("</assessment>", "</assessment><assessment title=\"Form B\" ident=\"Form_B\"><duration>PT2H</duration>" +
                "<section ident=\"Root\"><selection_ordering><order order_type=\"sequential\" /></selection_ordering><itemref linkrefid=\"X1\" /></section></assessment>");

            var exam = xml.ParseAssessment(null, false, 0);

            // Form B declares PT2H, which is 7200 seconds, so a Duration of 3600 shows that Form A
            // was parsed.
            Assert.Equal(3600, exam.Duration);
            Assert.Equal(new[] { "X2", "X3", "X1" }, exam.Items.Select(i => i.Identity));
            // Here ExamForms lists the titles of every form in the manifest, in document order.
            Assert.Equal(new[] { "Form A", "Form B" }, exam.ExamForms);
        }
    }
}
