/*
 * Scores the .jud fixtures in the Drivers data folder with DriverScoringManager.ExtractExamData,
 * one test per section-analysis code, and checks the items, skill group numbers, weights,
 * responses and times in the returned ExamResultData. Score asserts success and that the language
 * passed in, ENU, comes back as ConsoleBuildLang. The last test expects failure for an unsupported
 * code and for a file read with the wrong code.
 */
using System.IO;
using System.Linq;
using Obvorix.Data;
using Obvorix.Data.ExamResults;
using Obvorix.Drivers;
using Xunit;
using Codes = Obvorix.Drivers.DriverScoringManager.SectionAnalysisCodeIDs;

namespace Obvorix.Tests.Drivers
{
    /// <summary>
    /// Judgment (.jud) files as the engines leave them, scored into the result the console uploads.
    /// </summary>
    public class DriverScoringTests
    {
        /// <summary>
        /// The code picks the parser, while the level Certify and language ENU are fixed; on
        /// failure, result.ToString() becomes the assertion message.
        /// </summary>
        private static ExamResultData Score(string file, Codes code)
        {
            var result = DriverScoringManager.Instance.ExtractExamData(Path.Combine(TestPaths.DataDir, "Drivers", file), code, ExamLevels.Certify, "ENU", null);
            Assert.True(result.Succeeded, result.ToString());
            var data = (ExamResultData)result.ResultValue;
            Assert.Equal("ENU", data.SupplementalData.ConsoleBuildLang);
            return data;
        }

        [Fact]
        public void XPRowSplitsIntoOneItemPerScoreDigitWithItsSkillGroupAndShareOfTheTime()
        {
            var data = Score("xp.jud", Codes.XP_Method);

            var items = data.EssentialData.Items;
            // The XP row gives items in the order of its score digits, Task2 then Task1, each with
            // one scoring point of weight 2.
            Assert.Equal(new[] { "Task2", "Task1" }, items.Select(i => i.ItemID));
            Assert.Equal(new[] { 1.0, 0.0 }, items.Select(i => i.ScoringPoints.Single().RawScore));
            Assert.Equal(new[] { 3, 2 }, items.Select(i => i.ScoringPoints.Single().SkillGroupNum));
            Assert.All(items, i => Assert.Equal(2, i.ScoringPoints.Single().Weight));
            Assert.Equal(new[] { "Task2", "Task1" }, data.SupplementalData.Items.Select(i => i.ItemID));
            Assert.Equal(4, data.EssentialData.TimeInvolved);
        }

        [Fact]
        public void LegacyRowsGiveOneItemEachWithTheirTimeInSeconds()
        {
            var data = Score("legacy.jud", Codes.Legacy_Method);

            Assert.Equal(new[] { "Q1", "Q2" }, data.EssentialData.Items.Select(i => i.ItemID));
            Assert.Equal(new[] { 4, 5 }, data.EssentialData.Items.Select(i => i.ScoringPoints.Single().SkillGroupNum));
            Assert.Equal(new[] { 2, 1 }, data.EssentialData.Items.Select(i => i.ScoringPoints.Single().Weight));
            // The item times of 90 and 30 seconds add up to the exam's 120.
            Assert.Equal(new[] { 90, 30 }, data.SupplementalData.Items.Select(i => i.TimeInvolved));
            Assert.Equal(120, data.EssentialData.TimeInvolved);
        }

        [Fact]
        public void GestaltFileGivesOneItemPerScoringPointWithoutDuplicates()
        {
            var data = Score("gestalt.jud", Codes.Gestalt);

            Assert.Equal(2001, data.EssentialData.CandidateID);
            Assert.Equal("F1", data.EssentialData.ExamFormID);
            Assert.Equal(1800, data.EssentialData.TimeInvolved);
            // Two items, each with exactly one scoring point, show that no scoring point produced
            // a duplicate item.
            Assert.Equal(new[] { "L1-A7", "L1-B2" }, data.EssentialData.Items.Select(i => i.ItemID));
            Assert.Equal(new[] { 5.0, 0.0 }, data.EssentialData.Items.Select(i => i.ScoringPoints.Single().RawScore));
            Assert.Equal(new[] { 3, 2 }, data.EssentialData.Items.Select(i => i.ScoringPoints.Single().SkillGroupNum));
            Assert.Equal(new[] { "Objective A", "Objective B" }, data.SupplementalData.Items.Select(i => i.ScoringPoints.Single().CandidateResponse));
        }

        [Fact]
        public void UnsupportedMethodAndUnreadableFileFail()
        {
            // Summit fails even for a path that does not exist, and legacy.jud read with the
            // Gestalt code fails, so the code must match the file's format.
            Assert.True(DriverScoringManager.Instance.ExtractExamData("x.jud", Codes.Summit, ExamLevels.Certify, "ENU", null).Failed);
            Assert.True(DriverScoringManager.Instance.ExtractExamData(Path.Combine(TestPaths.DataDir, "Drivers", "legacy.jud"), Codes.Gestalt, ExamLevels.Certify, "ENU", null).Failed);
        }
    }
}
