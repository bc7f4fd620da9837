/*
 * Request body with a plain-text username and password, a language and a flag for including
 * in-progress exams, built either from loose strings or from a ProtectedCredentials.
 */
using Newtonsoft.Json;

namespace Obvorix.Data.Request
{
    public class UserCredentials
    {
        public string Username { get; set; }
        public string Password { get; set; }
        public string LanguageCode { get; set; }
        /// <summary>
        /// Both constructors leave this false when the argument is not passed.
        /// </summary>
        public bool IncludeInProgressExams { get; set; }

        /// <summary>
        /// credentials must be non-null. Bridator plain-text username and password are read out here.
        /// </summary>
        public UserCredentials(ProtectedCredentials credentials, string language, bool includeinprogress = false)
        {
            // Only Username and Password are read from credentials; its Domain is not carried into
            // this body.
            Username = credentials.Username;
            Password = credentials.Password;
            LanguageCode = language;
            IncludeInProgressExams = includeinprogress;
        }

        public UserCredentials(string username, string password, string language, bool includeinprogress = false)
        {
            Username = username;
            Password = password;
            LanguageCode = language;
            IncludeInProgressExams = includeinprogress;
        }
    }
}
