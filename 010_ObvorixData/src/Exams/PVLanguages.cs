using System.Collections.Generic;

namespace Obvorix.Data.Exams
{
   /// <summary>
   /// The language codes available for one exam series. Languages may be null.
   /// </summary>
   public class PVLanguages
    {
        public int ExamSeriesId { get; set; }
        public List<PVLanguageCodes> Languages { get; set; } 
    }

    /// <summary>
    /// One language code paired with bridator exam version id.
    /// </summary>
    public class PVLanguageCodes
    {
        public string Code { get; set; }
        public string Name { get; set; }
        public int ExamversionID { get; set; }
    }
}
