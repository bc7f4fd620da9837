using System.IO;
using System.Linq;
using Obvorix.Driver.Data;
using Xunit;

namespace Obvorix.Tests.DriverData
{
    public class AssessmentParserTests
    {
        private static string Read(string name) => File.ReadAllText(Path.Combine(TestPaths.DataDir, name));

        [Fact]
        public void ImsV1ManifestGivesItemsSkillGroupsAndScores()
        {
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
            Assert.Equal(1, exam.Items[2].SkillGroupId);
            Assert.Equal(new[] { "Form_A" }, exam.ExamForms);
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
            Assert.Equal(3, exam.Items[0].MaxAttempts);
            Assert.Equal(2, exam.Items[2].MaxScore);
            Assert.Equal("Root", exam.Items[0].SectionName);
        }
    }
}
