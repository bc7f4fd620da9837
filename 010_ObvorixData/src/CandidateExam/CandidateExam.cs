/*
 * Gathers what one candidate's exam session carries into a single mutable object: the candidate
 * and proctor users, the chosen program, suite, product, exam version and form, payment details
 * and, once set, the CandidateResults. It holds no logic of its own. Its boolean flags start
 * false, TimesStarted and ProctorID start at 0, ExternalProgramID starts null and ADAMultiplier
 * starts at 1.0.
 */
using System.Diagnostics;
using Obvorix.Data.Enums;
using Obvorix.Data.Exams;
using Obvorix.Data.ExamResults;

namespace Obvorix.Data.CandidateExam
{
    public sealed class CandidateExam
    {
        public User Candidate { get; set; }
        public User Proctor { get; set; }
        public ExamVersion ExamVersion { get; set; }
        public Program Program { get; set; }
        public Suite Suite { get; set; }
        public Product ExamProduct { get; set; }
        public ExamGroup ExamGroup { get; set; }
        public PathwayActivities Activity { get; set; }
        public CandidateExamAssocation CandidateExamAssociation { get; set; }
        public ExamForm ExamFormData { get; set; }
        public CandidateResults CandidateExamResult { get; set; }
        public bool IsRestart { get; set; } = false;
        public bool IsSampleExam { get; set; } = false;
        /// <summary>
        /// At the 1.0 default, ExamVersion.GetMaxTimeInMinutes given this multiplier leaves the
        /// time unscaled, while 1.5 would turn 3000 seconds into 75 minutes.
        /// </summary>
        public double ADAMultiplier { get; set; } = 1.0;
        public bool EnrollInAcademicCompetition { get; set; } = false;
        public PaymentOptions PaymentOption { get; set; }
        public string VoucherOrLicenseNumber { get; set; }
        public string CandidateExamID { get; set; }
        public int ResultID { get; set; }
        public int TimesStarted { get; set; } = 0;
        public string ExamComment { get; set; }
        public bool NDAAccepted { get; set; } = false;
        public int? ExternalProgramID { get; set; } = null;
        public long ProctorID { get; set; } = 0;
        public string AppVersionSelected { get; set; }
        public int DeliveryMethodID { get; set; }
    }
}
