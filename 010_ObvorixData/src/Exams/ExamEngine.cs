/*
 * Describes one exam engine by its ID, delivery method, file name and path, with the pre-check
 * indicator kept as a string. Visible defaults to true, so an engine is shown unless it is set to
 * false.
 */
using System.ComponentModel;

namespace Obvorix.Data.Exams
{
    public class ExamEngine
    {
        [Description("ExamEngineID")]
        public int ExamEngineID { get; set; }

        [Description("DeliveryMethodID")]
        public int DeliveryMethodID { get; set; }

        [Description("ExamEngineFileName")]
        public string ExamEngineFileName { get; set; }

        [Description("ExamEngineFilePath")]
        public string ExamEngineFilePath { get; set; }

        [Description("ExamPreCheckInd")]
        public string ExamPreCheckInd { get; set; }

        public bool Visible { get; set; } = true;
    }
}
