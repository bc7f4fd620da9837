/*
 * Request body identifying a candidate, program and language, with a flag for Compass exams and an
 * optional candidate exam id. Two constructors fill it; the Compass flag defaults to false and the
 * exam id to 0.
 */
using Newtonsoft.Json;

namespace Obvorix.Data.Request
{
    public class Candidate
    {
        public int CandidateId { get; set; }
        public int CustomerId { get; set; }
        public int ProgramId { get; set; }
        public int Licensetype { get; set; }
        public string LanguageCode { get; set; }
        public bool IncludeCompassExams { get; set; }
        public int CandidateExamID { get; set; }

        /// <summary>
        /// Every property is set from an argument, and omitted optional arguments leave false and
        /// 0.
        /// </summary>
        public Candidate(int candidateid, int customerid, int programid, int licensetype, string language, bool includeCompassExams = false, int candidateexamid = 0)
        {
            this.CandidateId = candidateid;
            this.CustomerId = customerid;
            this.ProgramId = programid;
            this.Licensetype = licensetype;
            this.LanguageCode = language;
            this.IncludeCompassExams = includeCompassExams;
            this.CandidateExamID = candidateexamid;
        }

        /// <summary>
        /// This overload takes no customer or license type, so CustomerId and Licensetype stay 0 in
        /// the serialized body.
        /// </summary>
        public Candidate(int candidateid, int programid, string language, bool includeCompassExams = false, int candidateexamid = 0)
        {
            this.CandidateId = candidateid;
            this.ProgramId = programid;
            this.LanguageCode = language;
            this.IncludeCompassExams = includeCompassExams;
            this.CandidateExamID = candidateexamid;
        }
    }
}
