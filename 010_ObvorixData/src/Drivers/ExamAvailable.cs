/*
 * Maps string keys to bool flags in a dictionary that starts empty, with a data path that defaults
 * to an empty string.
 */
using System.Collections.Generic;

namespace Obvorix.Data.Drivers
{
    public class ExamAvailable
    {
        public Dictionary<string, bool> Exams { get; set; } = new Dictionary<string, bool>();
        public string DataPath { get; set; } = "";
    }
}
