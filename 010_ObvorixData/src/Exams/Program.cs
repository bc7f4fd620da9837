using System.Collections.Generic;
using System.ComponentModel;

namespace Obvorix.Data.Exams
{
    /// <summary>
    /// An exam program, holding bridator suites and exam versions.
    /// </summary>
    public class Program
    {
        public Program()
        {
        }

        public int ID { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }

        /// <summary>
        /// True only when there is exactly one suite. It is false when Suites is null or empty.
        /// </summary>
        public bool ByPassSuite
        {
            get
            {
                if (Suites?.Count == 1)
                    return true;
                return false;
            }
        }

        public bool Visible { get; set; }
        public bool HasInventory { get; set; }

        /// <summary>
        /// Subclasses may override this. The base class always returns true.
        /// </summary>
        public virtual bool DoesProgramSupportMultipleSuitesInstalled()
        {
            return true;
        }

        /// <summary>
        /// Both lists start empty. They can still be set to null, which SuiteCount guards against.
        /// </summary>
        public List<Suite> Suites { get; set; } = new List<Suite>();
        public List<ExamVersion> ExamVersions { get; set; } = new List<ExamVersion>();
        public bool Checked { get; set; }
        public bool ConfigTest { get; set; }

        /// <summary>
        /// In reference to  Online Testing Domain (MOS)
        /// Indicates whether program prefers
        /// candidates to test remotely from home or student's location.
        /// </summary>
        public bool OnlinePreferred { get; set; }

        /// <summary>
        /// The program Certprep belongs to does not require
        /// validation when launching/resuming a certprep
        /// </summary>
        public bool SkipValidation { get; set; }

        /// <summary>
        /// Returns 0 when Suites is null.
        /// </summary>
        public int SuiteCount => Suites?.Count ?? 0;

        /// <summary>
        /// The base class returns null, so callers need a fallback name when this is not
        /// overridden.
        /// </summary>
        public virtual string GetFriendlyProgramDisplayName()
        {
            //Can be overridden by a specific implementation wanting to change
            //how a program is friendly named.
            return null;
        }
    }
}
