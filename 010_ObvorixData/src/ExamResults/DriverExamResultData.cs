/*
 * Pairs exam result data with a list of result files. The constructor leaves the data null but
 * starts the list empty, so files can be added without a null check.
 */
using System.Collections.Generic;

namespace Obvorix.Data.ExamResults
{
    public class DriverExamResultData
    {
        public ExamResultData ExamResultData { get; set; }
        public List<ExamResultFileData> ExamResultFiles { get; set; }

        public DriverExamResultData()
        {
            ExamResultData = null;
            ExamResultFiles = new List<ExamResultFileData>();
        }
    }
}
