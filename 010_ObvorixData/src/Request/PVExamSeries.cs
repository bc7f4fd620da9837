/*
 * Lists exam series, each pairing a code with its numeric ExamSeriesID.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Obvorix.Data.Request
{
    public class PVExamSeriesData
    {
        public string Code { get; set; }
        public int ExamSeriesID { get; set; }
    }

    public class PVExamSeries
    {
        /// <summary>
        /// Null until assigned or deserialized; no list is created by default.
        /// </summary>
        public List<PVExamSeriesData> ExamSeriesItems { get; set; }
    }
}
