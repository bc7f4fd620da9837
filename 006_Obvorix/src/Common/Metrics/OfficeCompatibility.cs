/*
 * Office compatibility flags and a warning; CheckOfficeCompatibility returns one, marked
 * 2016-compatible only, when Office data can't be read.
 */
namespace Common.Metrics
{
    public class OfficeCompatibility
    {
        public bool Office2019Compatible { get; set; }
        public bool Office2016Compatible { get; set; }
        public string CompatibilityWarningMessage { get; set; }
        public string UpdateChannel { get; set; }
        public string ProductBuild { get; set; }
    }
}
