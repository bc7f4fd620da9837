/*
 * Holds an exam's settings, its flattened item list and its sections. AssessmentV2Parser fills
 * these from the document, while fields such as CurrentItem, StartTime and NumStarts are left at
 * their defaults by that parser.
 */
using System;
namespace Obvorix.Driver.Data
{
    /// <summary>
    /// The data class for the exam itself.
    /// </summary>
    public class Exam
    {
        public String ProgramTitle { get; set; }

        public String ProductName { get; set; }

        public int QuestionCount { get; set; }

        public String TutorialDirectory { get; set; }

        public bool Reviewable { get; set; }

        public bool EnableExamForms { get; set; }

        public bool FlashTutorial { get; set; }

        public int FormCount { get; set; }

        public bool UseLockdown { get; set; }

        public String Version { get; set; }

        public String AssessmentVersion { get; set; }

        public String NavType { get; set; }

        public bool SingleContentDirectory { get; set; }

        public int SecureBrowserVersion { get; set; }

        /// <summary>
        /// As the parser assigns them, ids equal array positions, and Item.SkillGroupId refers to
        /// them.
        /// </summary>
        public SkillGroup[] SkillGroups { get; set; }

        public int CurrentItem { get; set; }

        public int CurrentCommentingItem { get; set; }
        /// <summary>
        /// The parser sets this and Duration to the same number of seconds.
        /// </summary>
        public int TimeRemaining { get; set; }
        
        public bool Error { get; set; }

        public String FormName { get; set; }

        public int Duration { get; set; }
        
        public DateTime StartTime { get; set; }

        public int NumStarts { get; set; }

        public Item[] Items { get; set; }

        /// <summary>
        /// The extension entry point sets this to null after parsing.
        /// </summary>
        public Section[] Sections { get; set; }

        public bool IsMenuReached { get; set; }

        /// <summary>
        /// Holds form titles, not the identities used to pick a form.
        /// </summary>
        public String[] ExamForms { get; set; }

        public DateTime TutorialStartTime { get; set; }

        public DateTime? TutorialEndTime { get; set; }

        public int RandomizationSeed { get; set; }

        public bool? ReviewDisabled { get; set; }

        public bool IsAthenaUI { get; set; }

        public bool IsCommentingEnabled { get; set; }

        public bool IsCommenting { get; set; }
    }
}
