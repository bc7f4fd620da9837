/*
 * Sends requests to a remote exam service and turns each JSON reply into an APIResult. The calls
 * share static settings: Server, the two credential sets and Proxy. Set these before any call,
 * because every request reads them at send time. Most methods build a request object and pass it
 * to PostIt, which serializes it to JSON with RestSharp. PostForm and compassPostForm send form
 * data through Client, and GetIt issues a GET. Every one of these catches any exception, logs it
 * and returns null, so callers must check for null rather than catch errors. The two offline
 * methods take the server as an argument and return untyped parsed JSON.
 */
using System;
using System.Linq;
using System.Text;
using System.Net.Http;
using System.Net.Http.Headers;
using System.IO;
using RestSharp;
using Obvorix.Data;
using Newtonsoft.Json;
using Obvorix.Data.Request;
using Candidate = Obvorix.Data.Request.Candidate;
using System.Net;
using log4net;

namespace Obvorix.Common.Web.Services
{
    /// <summary>
    /// Static, so the settings and the upload counter are shared by every caller in the process.
    /// </summary>
    static public class ConsoleAPI
    {

        #region Generic Methods

        /// <summary>
        /// Path prefixes joined after Server; the specific method's name then becomes the last path
        /// segment.
        /// </summary>
        const string RouteConsole = "/services/console/";
        const string RouteCompass = "/services/compass/";

        /// <summary>
        /// Counts UploadExam calls; nothing in this class resets it.
        /// </summary>
        public static int UploadedExams;

        /// <summary>
        /// Basic-auth credentials for the console route; PostIt, PostForm and GetIt read them on
        /// every call.
        /// </summary>
        public static ServiceAuthorization Authorization { get; set; }

        /// <summary>
        /// Credentials used only by compassPostForm.
        /// </summary>
        public static CompassAuthorization AuthorizationCompass { get; set; }

        public static string Server { get; set; }
        public static string PathwayServerAndPort { get; set; }
        public static string CandidateUIPathwaysUrl { get; set; }

        /// <summary>
        /// Handed to Client; PostIt builds its RestClient without it.
        /// </summary>
        public static DSFWebProxy Proxy { get; set; }

        static readonly ILog Log = LogManager.GetLogger(typeof(ConsoleAPI));

        /// <summary>
        /// Serializes data to JSON and posts it to Server + RouteConsole + path. The reply body is
        /// parsed as an APIResult whatever the HTTP status code.
        /// </summary>
        public static APIResult PostIt<T>(string path, T data)
        {
            // If Authorization is null, reading UserName throws inside this try, and the method
            // returns null instead of sending.
            try
            {

            // A new client per call, so a change to Server takes effect on the next request.
            var client = new RestClient(Server);
            var request = new RestRequest(RouteConsole + path, Method.POST);
            // Starts the new request from an empty parameter list before the header and body are
            // added.
            request.Parameters.Clear();

            // add Content-Type appication/json
            request.AddHeader("Content-Type", "application/json");
            // add Console Wrapper Credentials
            request.AddHeader("Authorization", new AuthenticationHeaderValue
                ("Basic", Convert.ToBase64String(
                    System.Text.Encoding.ASCII.GetBytes(
                        Authorization.UserName + ":" + Authorization.Password)))
                .ToString());
            // add json data
            request.AddParameter("application/json", JsonConvert.SerializeObject(data), ParameterType.RequestBody);

            // execute request
            IRestResponse response = client.Execute(request);

            // If the body is empty or not valid JSON and the parse below throws, the catch turns
            // that into null.
            var content = response.Content;

            return (APIResult)JSONMethods.DeserializeObject(typeof(APIResult), content);

             
            }
            catch (Exception ex) {

                // Logs the full route and path so the failed endpoint can be found in the error
                // log.
                Log.Error("Portal response from " + Server + RouteConsole + path + ": " + ex.Message, ex);
                // Only the payload type name is logged, not bridator contents, so posted credentials
                // and exam results stay out of the debug log.
                Log.Debug(Server + RouteConsole + path + "\r\nData in WebRequest that errored: " + typeof(T).Name);
                return null;
            }

        }

        /// <summary>
        /// Sends multipart form data, such as an attached file, to the console route through Client
        /// with the console credentials and the proxy.
        /// </summary>
        public static APIResult PostForm(string path, FormData formData)
        {
            try
            {

                Client client = new Client(Server, RouteConsole + path, Authorization, Proxy);

                var result = client.Post(formData);

                // Logs the raw reply text at debug level before parsing it.
                Log.Debug("Portal response from " + Server + RouteConsole + path + ":\r\n" + result);

                return (APIResult)JSONMethods.DeserializeObject(typeof(APIResult), result);
            }
            catch (Exception ex)
            { 
                // The error line names only the route; the debug line below adds the path and the
                // serialized form data.
                Log.Error("Portal response from " + Server + "/services/console/: " + ex.Message, ex);
                Log.Debug(Server + RouteConsole + path + "\r\nData in WebRequest that errored: " + JsonConvert.SerializeObject(formData, Formatting.Indented));
                return null;
            }

        }

        /// <summary>
        /// Same flow as PostForm, but it targets the compass route and authenticates with
        /// AuthorizationCompass.
        /// </summary>
        public static APIResult compassPostForm(string path, FormData formData)
        {
            try
            {

                Client client = new Client(Server, RouteCompass + path, AuthorizationCompass, Proxy);

                var result = client.Post(formData);

                Log.Debug("Portal response from " + Server + RouteCompass + path + ":\r\n" + result);

                return (APIResult)JSONMethods.DeserializeObject(typeof(APIResult), result);
            }
            catch (Exception ex)
            {
                Log.Error("Portal response from " + Server + "/services/compass/: " + ex.Message, ex);
                Log.Debug(Server + RouteCompass + path + "\r\nData in WebRequest that errored: " + JsonConvert.SerializeObject(formData, Formatting.Indented));
                return null;
            }

        }
        /// <summary>
        /// Plain GET on the console route; any failure, including a failed parse, gives null.
        /// </summary>
        public static APIResult GetIt(string path)
        {
            try
            {
                Client client = new Client(Server, RouteConsole + path, Authorization, Proxy);

                // The true flag is passed through to Client.Get unchanged; GetOfflineStatus lets
                // its caller choose this value.
                var result = client.Get(true);

                return (APIResult)JSONMethods.DeserializeObject(typeof(APIResult), result);

            }
            catch (Exception ex) {

                Log.Error("Portal response from " + Server + RouteConsole + path + ": " + ex.Message, ex);
                Log.Debug(Server + RouteConsole + path);
                return null;
            }
        }

        /// <summary>
        /// Reads an offline-mode status from a LAN server or the update service, parsed from JSON;
        /// null when the server does not answer.
        /// </summary>
        public static dynamic GetOfflineStatus(string server, string route, bool json)
        {
            try
            {
                // Client is built with only server and route, without the console credentials or
                // proxy. JsonConvert returns a JSON token that callers read dynamically.
                return JsonConvert.DeserializeObject(new Client(server, route).Get(json));
            }
            catch (Exception ex)
            {
                Log.Error("Offline status from " + server + route + ": " + ex.Message, ex);
                return null;
            }
        }

        /// <summary>
        /// Posts data as JSON to server + route + path of the offline service; null on failure.
        /// </summary>
        public static dynamic PostToOffline<T>(string server, string path, T data, string route)
        {
            try
            {
                // The URL is route followed by path, although the parameters list path first. The
                // data is serialized here and posted as a string.
                return JsonConvert.DeserializeObject(new Client(server, route + path).Post(JsonConvert.SerializeObject(data)));
            }
            catch (Exception ex)
            {
                Log.Error("Offline post to " + server + route + path + ": " + ex.Message, ex);
                return null;
            }
        }

        #endregion Generic Methods

        #region Specific Methods

        /// <summary>
        /// Wraps the credentials and language into a UserCredentials object and posts it to the
        /// Authenticate endpoint.
        /// </summary>
        public static APIResult Authenticate(ProtectedCredentials Credentials, string language)
        { 

            UserCredentials credentials = new UserCredentials(Credentials, language);

            return PostIt("Authenticate", credentials);
        
        }

        public static APIResult GetAvailableExamVersions(string LanguageCode, int ProgramID, int DeliveryMethod)
        {

            AvailableExamVersions data =
                new AvailableExamVersions(LanguageCode, ProgramID, DeliveryMethod);

            return PostIt<AvailableExamVersions>("GetAvailableExamVersions", data);

        }

        public static APIResult GetCandidateExamInfoByCandidateID(int candidateid, int customerid, int programid, int licensetype, string language)
        {

            Candidate data = new Candidate(candidateid, customerid, programid, licensetype, language);

            return PostIt<Candidate>("GetCandidateExamInfoByCandidateID", data);

        }

        public static APIResult GetCandidateTestRequirements(int candidateid, int programid, string language)
        {

            Candidate data = new Candidate(candidateid, programid, language);

            return PostIt<Candidate>("GetCandidateTestRequirements", data);

        }

        /// <summary>
        /// Copies all launch arguments, the proctor username and password among them, into one
        /// ExamLaunch object and posts it as JSON.
        /// </summary>
        public static APIResult LaunchExam(string username, string password, int ProgramID, int CustomerID, int CandidateID,
            int examVersionID, int classRoomID, string Station, string VoucherNumber, int LaunchMode, int LicenseType,
            int DeliveryMethod, string LanguageCode, LaunchSupplemental launchSupplemental)
        {

            ExamLaunch data = new ExamLaunch(username, password, ProgramID, CustomerID, CandidateID, examVersionID,
                classRoomID, Station, VoucherNumber, LaunchMode, LicenseType, DeliveryMethod, LanguageCode, launchSupplemental);

            return PostIt<ExamLaunch>("LaunchExam", data);

        }


        public static APIResult LaunchExamByRegID(int regID)
        {

            // The language is a fixed literal, not supplied by the caller.
            RegExamLaunch regExamLaunch = new RegExamLaunch(regID, "ENU");

            return PostIt<RegExamLaunch>("LaunchExamByRegID", regExamLaunch);

        }


        public static APIResult UploadExam(string result) {
            // Incremented before posting, so the count includes uploads that fail and return null.
            ConsoleAPI.UploadedExams += 1;

            // The string is serialized as a JSON string literal, so quotes inside it are escaped
            // in the body.
            return PostIt<string>("UploadExam", result);
        }

        public static APIResult UploadExamSupplemental(string result)
        {
          return  PostIt<string>("UploadExamSupplemental", result);
        }

        /// <summary>
        /// The server receives only the file's name without bridator directory; the full path is used
        /// just to read the file content.
        /// </summary>
        public static APIResult UploadFile(string filename, int candidateExamID, string LanguageCode)
        {

            FormData data = new FormData();

            // Path.GetFileName strips the directory: a filename of data\exam\log.txt sends
            // log.txt.
            data.Add("filename", Path.GetFileName(filename));
            data.Add("candidateExamID", candidateExamID.ToString());
            data.Add("LanguageCode", LanguageCode);
            data.AddFile("file", filename);

            return PostForm("UploadFile", data);
        }

        /// <summary>
        /// Same as the int overload; only the id type differs, and both send the id as decimal
        /// text.
        /// </summary>
        public static APIResult UploadFile(string filename, long candidateExamID, string LanguageCode)
        {

            FormData data = new FormData();

            data.Add("filename", Path.GetFileName(filename));
            data.Add("candidateExamID", candidateExamID.ToString());
            data.Add("LanguageCode", LanguageCode);
            data.AddFile("file", filename);

            return PostForm("UploadFile", data);
        }

        public static APIResult UploadLaunchErrorFiles(string fileName, long candidateExamID, string LanguageCode)
        {
            FormData data = new FormData();

            // This form uses the key fileName with a capital N, unlike UploadFile. It goes through
            // compassPostForm, so it uses the compass route and credentials.
            data.Add("fileName", Path.GetFileName(fileName));
            data.Add("candidateExamID", candidateExamID.ToString());
            data.Add("LanguageCode", LanguageCode);
            data.AddFile("file", fileName);

            return compassPostForm("UploadLaunchErrorFile", data);
        }

        public static APIResult ValidateExam(int programID, int candidateID, int orgID, int examVersionID, int LaunchMode,
            int classroomID, string voucherNumber, string language, int LicenseType) {

            ValidateExam request = new ValidateExam(programID, candidateID, orgID, examVersionID, LaunchMode,
                classroomID, voucherNumber, language, LicenseType);

            return PostIt<ValidateExam>("ValidateExam", request);
        }

        public static APIResult ValidateExamGroup(int orgID, int examGroupID, int examVersionID, string language) {

            var request = new ValidateExamGroup(orgID, examGroupID, examVersionID, language);

            return PostIt<ValidateExamGroup>("ValidateExamGroup", request);
        }

        public static APIResult ValidateProctor(string username, string password, string customerid, int candidateid, int classroomid, string language) {

            ValidateProctor request = new ValidateProctor(username, password, customerid, candidateid, classroomid, language);

            return PostIt<ValidateProctor>("ValidateProctor", request);
        }


        public static APIResult ValidateUserLicense(int userID, int examVersionID, string voucher, string language) {

            ValidateUserLicense request = new ValidateUserLicense(userID, examVersionID, voucher, language);

            return PostIt<ValidateUserLicense>("ValidateUserLicense", request);

        }

        public static APIResult ValidateVoucher(int userID, int orgID, int examVersionID, string voucher, string language)
        {

            ValidateVoucher request = new ValidateVoucher(userID, orgID, examVersionID, voucher, language);

            return PostIt<ValidateVoucher>("ValidateVoucher", request);

        }

        public static APIResult GetExamsForTestCenter(string customerID, string LanguageCode, int DeliveryMethod)
        {

            // The final true is a fixed flag passed to the request constructor; callers cannot
            // change it.
            GetExamsForTestCenter request = new GetExamsForTestCenter(customerID, LanguageCode, DeliveryMethod, true);

            return PostIt<GetExamsForTestCenter>("GetExamsForTestCenter", request);

        }

        public static APIResult GetCompassCloudLaunchExamInfo(int candidateExamId)
        {
            // Wraps the id in a ValueRequest and posts it to GetLaunchExamInfo on the console
            // route with the console credentials, not the compass ones.
            return PostIt<ValueRequest<int>>("GetLaunchExamInfo", new ValueRequest<int>(candidateExamId));
        }

        #endregion Specific Methods

    }
}
