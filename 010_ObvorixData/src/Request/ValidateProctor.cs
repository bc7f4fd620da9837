/*
 * Packs a proctor validation request made of a username, a password, a customer ID held as a
 * string, candidate and classroom IDs, and a language code, all set by the constructor. Any
 * serializer that uses property names emits most of these in lower case.
 */
namespace Obvorix.Data.Request
{
    public class ValidateProctor
    {
        public string username { get; set; }
        public string password { get; set; }
        public string customerid { get; set; }
        public int candidateid { get; set; }
        public int classroomid { get; set; }
        public string LanguageCode { get; set; }


        public ValidateProctor(string username,string password,string customerid, int candidateid, int classroomid, string language)
        {
            this.username = username;
            this.password = password;
            this.customerid = customerid;
            this.candidateid = candidateid;
            this.classroomid = classroomid;
            LanguageCode = language;
        }
    }
}
