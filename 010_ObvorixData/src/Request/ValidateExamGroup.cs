/*
 * Packs an exam group validation request. The constructor stores orgID as customerID and
 * examGroupID as ClassroomID, and the property names keep their mixed casing.
 */
namespace Obvorix.Data.Request
{
    public class ValidateExamGroup
    {
  

        public int customerID { get; set; }
        public int ClassroomID { get; set; }
        public int examVersionID { get; set; }
        public string LanguageCode { get; set; }

        public ValidateExamGroup(int orgID, int examGroupID, int examVersionID, string language)
        {
            customerID = orgID;
            this.ClassroomID = examGroupID;
            this.examVersionID = examVersionID;
            LanguageCode = language;
        }
    }
}
