using Obvorix.Data.Enums;

namespace Obvorix.Data.ExamResults
{
    /// <summary>
    /// Names one result file and bridator type.
    /// </summary>
    public class ExamResultFileData
    {
        public ExamResultFileTypes ExamResultFileType { get; set; }
        public string ExamResultFileName { get; set; }
    }
}
