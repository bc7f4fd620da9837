using System.Collections.Generic;
using System.ComponentModel;

namespace Obvorix.Data
{
    /// <summary>
    /// Represents data used in describing an exam form.
    /// </summary>
    public class ExamForm
    {
        /// <summary>
        /// The identifier of the exam form.
        /// </summary>
        [Description("ExamFormID")]
        public long ExamFormID { get; set; }

        /// <summary>
        /// The desciptrion of the exam form.
        /// </summary>
        [Description("ExamFormDesc")]
        public string ExamFormDesc { get; set; }

        /// <summary>
        /// The maximum amount of involved time allowed.
        /// </summary>
        [Description("MaxAllowedInvolvedTime")]
        public int MaxAllowedInvolvedTime { get; set; }

        /// <summary>
        /// An object encapsulating a group of <see cref="ExamFormScale"/> objects used by the exam form
        /// </summary>
        public List<ExamFormScale> ExamFormScaleData { get; set; }

        /// <summary>
        /// The BRIDATOR content folder name used by the exam form
        /// </summary>
        [Description("ExamFormFileName")]
        public string ExamFormFileName { get; set; }

        /// <summary>
        /// The content content key.
        /// </summary>
        [Description("ContentKey")]
        public string BRIDATORContentKey { get; set; }
    }
}
