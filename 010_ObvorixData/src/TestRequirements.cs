/*
 * Records requirement flags tied to a sponsor id: whether extra data is required or already
 * present, privacy and NDA acceptance, the related page addresses, Compass exams and the NDA
 * language.
 */
using Obvorix.Data.Exams;
using System.Collections.Generic;

namespace Obvorix.Data
{
    public class TestRequirements
    {
        public int SponsorID { get; set; }
        public bool RequiresAdditionalData { get; set; }
        public bool HasAdditionalData { get; set; }
        public bool HasAcceptedPrivacy { get; set; }
        public bool HasAcceptedNDA { get; set; }
        public string RegistrationPage { get; set; }
        public string NDAPage { get; set; }
        public List<ActiveCompassExams> CompassExams { get; set; }
        public string NDALanguage { get; set; }
    }
}
