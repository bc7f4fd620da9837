/*
 * Carries the fields of an offline exam preparation upload, and the constructor copies its
 * arguments onto the matching properties, storing the language argument as LanguageCode.
 */
using System;

namespace Obvorix.Data.Request
{
  public class UploadOfflineExamPrep
  {
    public long ProctorID { get; set; }
    public long CandidateID { get; set; }
    public int ProgramID { get; set; }
    public long CustomerID { get; set; }
    public long ExamQueID { get; set; }
    public long ExamVersionID { get; set; }
    public DateTime OfflineExamDateUTC { get; set; }
    public string LanguageCode { get; set; }
    public long ClassroomID { get; set; }
    public string Station { get; set; }

    /// <summary>
    /// ExamQueID is not a parameter here and keeps bridator default unless set afterwards.
    /// </summary>
    public UploadOfflineExamPrep(long ProctorID, long CandidateID, int ProgramID, long CustomerID, long ExamVersionID,
            DateTime ExamDateTime, long ClassroomID, string Station, string language)
    {
      this.ProctorID = ProctorID;
      this.CandidateID = CandidateID;
      this.ProgramID = ProgramID;
      this.CustomerID = CustomerID;
      this.ExamVersionID = ExamVersionID;
      // ToUniversalTime converts values of Local and Unspecified kind as local time and returns
      // Utc values unchanged, so the stored instant depends on the Kind that is passed in.
      this.OfflineExamDateUTC = ExamDateTime.ToUniversalTime();
      this.ClassroomID = ClassroomID;
      this.Station = Station;
      this.LanguageCode = language;
    }
  }
}
