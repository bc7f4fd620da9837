// Stand-in for the portal's console and compass services (006 ConsoleAPI: /services/console/...,
// /services/compass/UploadLaunchErrorFile) and its metrics API (006 MetricsAPI, 008 UploadCalls:
// /metrics/api/...). Answers are Obvorix.Data.APIResult envelopes built from servers.json.
// Sign-in is a plain stand-in: Authenticate accepts only the users listed in servers.json. Vouchers,
// user licences and test-centre inventory are payment: none ship in servers.json, so exams and
// codes validate as unpaid until a test's own call puts one in (POST /_stub/vouchers,
// /_stub/licenses, /_stub/testCenters/0/Inventory).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Obvorix.Data;
using Obvorix.Data.Enums;

namespace Stubs.Servers
{
    static class Portal
    {
        const int BadCredentials = 1001, NotFound = 1002, Unpaid = 1003, Invalid = 1004;

        public static object Handle(Call c)
        {
            if (c.Verb == "POST" && c.Path.StartsWith("metrics/api/", StringComparison.OrdinalIgnoreCase))
                return Metric(c, c.Path.Substring(12));
            var route = c.Route.Replace("post services/console/", "").Replace("post services/compass/", "compass/");
            switch (route)
            {
                case "authenticate": return Authenticate(c);
                case "getexamsfortestcenter":
                    var center = Program.Find("testCenters", "CustomerID", c.Arg("customerid"));
                    return center == null ? Fail(NotFound, "Unknown test center.")
                        : Ok(new { ExamVersions = center["ExamVersionIDs"].Select(Exam).Where(e => e != null) });
                case "getavailableexamversions":
                    return Ok(new { ExamVersions = Program.All("examVersions").Where(e => Program.Same(e["ProgramID"], c.Arg("ProgramID"))) });
                case "getcandidatetestrequirements":
                    return Candidate(c) == null ? Fail(NotFound, "Unknown candidate.") : Ok(Candidate(c)["TestRequirements"]);
                case "getcandidateexaminfobycandidateid": return Associations(c);
                case "validateexam": return Check(c.Int("CandidateID"), c.Int("CustomerID"), c.Int("ExamVersionID"), c.Int("ClassroomID"), c.Arg("VoucherNumber"), c.Int("LicenseType") == 2) ?? Ok(true);
                case "validateexamgroup":
                    var group = Group(c.Int("customerID"), c.Int("ClassroomID"));
                    return group == null ? Fail(NotFound, "The exam group was not found at this test center.") : Ok(new { Classrooms = new[] { group } });
                case "validateproctor": return Ok(new { ProctorValid = Proctor(c.Arg("username"), c.Arg("password"), c.Arg("customerid")) != null });
                case "validatevoucher": return Paid(c.Int("candidateId"), c.Int("examVersionID"), -1, c.Arg("vouchernumber"), false) ?? Ok(Program.Find("vouchers", "VoucherString", c.Arg("vouchernumber")));
                case "validateuserlicense": return Paid(c.Int("candidateId"), c.Int("examVersionID"), -1, c.Arg("LicenseString"), true) ?? Ok(Program.Find("licenses", "LicenseString", c.Arg("LicenseString")));
                case "launchexam": return Launch(c);
                case "launchexambyregid":
                    var registration = Program.Find("registrations", "RegID", c.Arg("Pvregid"));
                    var started = registration == null ? null : Program.Find("candidateExams", "CandidateExamID", registration["CandidateExamID"]);
                    if (started == null)
                        return Fail(NotFound, "Unknown registration.");
                    started["TimesStarted"] = (int)started["TimesStarted"] + 1;
                    started["DateLastStarted"] = DateTime.UtcNow;
                    return Ok(Registration(started, "ExamVersion"));
                case "getlaunchexaminfo":
                    // The ID comes wrapped in a value request: the one number in the body.
                    var id = c.Json.Type == JTokenType.Object ? c.Json.Values().FirstOrDefault() : c.Json;
                    var exam = Program.Find("candidateExams", "CandidateExamID", id);
                    return exam == null ? Fail(NotFound, "Unknown candidate exam.") : Ok(Registration(exam, "ExamVersions"));
                case "uploadexam":
                case "uploadexamsupplemental":
                    if (c.Json.Type != JTokenType.String || ((string)c.Json).Length == 0)
                        return Fail(Invalid, "No exam result was sent.");
                    return Ok(new { Count = Program.Add("uploads", new JObject { ["Kind"] = route, ["Result"] = c.Json, ["Received"] = DateTime.UtcNow }) });
                case "uploadfile":
                case "compass/uploadlauncherrorfile":
                    var form = Form(c);
                    if (!form.TryGetValue("filename", out var name) || !long.TryParse(form.TryGetValue("candidateExamID", out var ce) ? ce : "", out _) || !form.TryGetValue("file", out var file))
                        return Fail(Invalid, "The form needs filename, candidateExamID and file.");
                    return Ok(new { Count = Program.Add("uploads", new JObject { ["Kind"] = route, ["FileName"] = name, ["CandidateExamID"] = ce, ["LanguageCode"] = form.TryGetValue("LanguageCode", out var l) ? l : null, ["Size"] = file.Length, ["Received"] = DateTime.UtcNow }) });
            }
            return null;
        }

        static APIResult Ok(object data) =>
            new APIResult { Source = ResultSource.Portal, StatusInfo = new StatusInfo { StatusCode = HttpStatusCode.OK }, Data = data };

        static APIResult Fail(int code, string message) =>
            new APIResult { Source = ResultSource.Portal, StatusInfo = new StatusInfo { StatusCode = HttpStatusCode.BadRequest, ErrorCode = code, FriendlyMessage = message, ErrorMessage = message } };

        static JObject Exam(JToken id) => Program.Find("examVersions", "ExamVersionID", id);

        static JObject Candidate(Call c) => Program.Find("candidates", "CandidateID", c.Arg("CandidateId"));

        static JObject Group(int customerId, int classroomId) =>
            Program.All("examGroups").FirstOrDefault(g => (int)g["ClassroomID"] == classroomId && Program.Same(g["CustomerID"], customerId));

        static JObject User(string username, string password) =>
            Program.All("users").FirstOrDefault(u => Program.Same(u["Username"], username) && (string)u["Password"] == password);

        /// <summary>The proctor's account, when the credentials match and it holds a centre role (23 or 76) at that centre.</summary>
        static JObject Proctor(string username, string password, object customerId) =>
            User(username, password)?["User"]["RoleInfo"].Any(r => Program.Same(r["CustomerID"], customerId) && new[] { 23, 76 }.Contains((int)r["RoleID"])) == true
                ? User(username, password) : null;

        /// <summary>The candidate's exams that were started and not completed.</summary>
        static IEnumerable<JObject> InProgress(object candidateId) =>
            Program.All("candidateExams").Where(e => Program.Same(e["CandidateID"], candidateId) && e["DateCompleted"]?.Type != JTokenType.Date);

        static APIResult Authenticate(Call c)
        {
            var account = User(c.Arg("Username"), c.Arg("Password"));
            if (account == null)
                return Fail(BadCredentials, "The user name or password is incorrect.");
            var user = (JObject)account["User"].DeepClone();
            if (c.Arg("IncludeInProgressExams") == "True")
                user["InProgressExams"] = new JArray(InProgress(user["UserInfo"][0]["CandidateID"]));
            return Ok(user);
        }

        static APIResult Associations(Call c)
        {
            var candidate = Candidate(c);
            if (candidate == null)
                return Fail(NotFound, "Unknown candidate.");
            var id = candidate["CandidateID"];
            Func<JObject, bool> own = o => o["CandidateID"] == null || Program.Same(o["CandidateID"], id);
            return Ok(new
            {
                Vouchers = Program.All("vouchers").Where(v => own(v) && v["Used"] == null),
                ExamGroups = Program.All("examGroups").Where(g => Program.Same(g["CustomerID"], c.Arg("CustomerId"))),
                ExamsInProgress = InProgress(id),
                UserLicenses = Program.All("licenses").Where(own)
            });
        }

        /// <summary>
        /// Null when the voucher, licence or (with no code) the test centre's inventory pays for the
        /// exam; else the unpaid answer.
        /// </summary>
        static APIResult Paid(int candidateId, int examVersionId, int customerId, string code, bool licence)
        {
            Func<JObject, bool> fits = o => (o["CandidateID"] == null || (int)o["CandidateID"] == candidateId)
                                            && (o["ExamVersionID"] == null || (int)o["ExamVersionID"] == examVersionId);
            if (string.IsNullOrEmpty(code) && customerId >= 0)
                return (int?)Program.Find("testCenters", "CustomerID", customerId)?["Inventory"] > 0 ? null : Fail(Unpaid, "The test center has no exam inventory left.");
            if (licence)
                return Program.All("licenses").Any(l => (string)l["LicenseString"] == code && fits(l)) ? null : Fail(Unpaid, "The user license is not valid.");
            return Program.All("vouchers").Any(v => (string)v["VoucherString"] == code && v["Used"] == null && fits(v)) ? null : Fail(Unpaid, "The voucher is not valid.");
        }

        /// <summary>Null when the candidate may take the exam at the centre, paid as given; else the failure.</summary>
        static APIResult Check(int candidateId, int customerId, int examVersionId, int classroomId, string code, bool licence)
        {
            if (Program.Find("candidates", "CandidateID", candidateId) == null)
                return Fail(NotFound, "Unknown candidate.");
            if (Program.Find("testCenters", "CustomerID", customerId)?["ExamVersionIDs"].Any(e => (int)e == examVersionId) != true)
                return Fail(NotFound, "This exam is not offered at this test center.");
            if (classroomId > 0 && Group(customerId, classroomId) == null)
                return Fail(NotFound, "The exam group was not found at this test center.");
            return Paid(candidateId, examVersionId, customerId, code, licence);
        }

        /// <summary>Validates, takes the payment and starts a new candidate exam.</summary>
        static APIResult Launch(Call c)
        {
            int candidateId = c.Int("CandidateID"), customerId = c.Int("CustomerID"), examVersionId = c.Int("ExamVersionID");
            var code = c.Arg("VoucherNumber");
            var proctor = Proctor(c.Arg("Username"), c.Arg("Password"), customerId);
            if (proctor == null)
                return Fail(BadCredentials, "The proctor is not authorized at this test center.");
            var failure = Check(candidateId, customerId, examVersionId, c.Int("ClassroomID"), code, c.Int("LicenseType") == 2);
            if (failure != null)
                return failure;
            if (string.IsNullOrEmpty(code))
                Program.Find("testCenters", "CustomerID", customerId)["Inventory"] = (int)Program.Find("testCenters", "CustomerID", customerId)["Inventory"] - 1;
            else if (c.Int("LicenseType") != 2)
                Program.Find("vouchers", "VoucherString", code)["Used"] = DateTime.UtcNow;
            var now = DateTime.UtcNow;
            var exam = new JObject
            {
                ["CandidateExamID"] = Program.All("candidateExams").Select(e => (long)e["CandidateExamID"]).DefaultIfEmpty(7000).Max() + 1,
                ["CandidateID"] = candidateId, ["TestingCenterID"] = customerId, ["ExamVersionID"] = examVersionId,
                ["ClassroomID"] = c.Int("ClassroomID") > 0 ? (JToken)c.Int("ClassroomID") : null, ["Station"] = c.Arg("Station"),
                ["ProctorID"] = (long)proctor["User"]["UserInfo"][0]["CandidateID"], ["DeliveryMethodID"] = c.Int("DeliveryMethod"),
                ["LaunchModeID"] = c.Int("LaunchMode"), ["LanguageCode"] = c.Arg("LanguageCode"),
                ["ExamFormID"] = Exam(examVersionId)["ExamFormID"], ["ExamFormDesc"] = Exam(examVersionId)["ExamFormDesc"],
                ["DateStarted"] = now, ["DateLastStarted"] = now, ["TimesStarted"] = 1, ["DateCompleted"] = null
            };
            Program.Add("candidateExams", exam);
            return Ok(Registration(exam, "ExamVersion"));
        }

        static JObject Registration(JObject candidateExam, string versionsName) =>
            new JObject { ["CandidateExam"] = new JArray(candidateExam), [versionsName] = new JArray(Exam(candidateExam["ExamVersionID"])) };

        /// <summary>The fields of a multipart form; a file's value is its content as Latin-1 text, one char a byte.</summary>
        static Dictionary<string, string> Form(Call c)
        {
            var form = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            var boundary = "--" + Regex.Match(c.Request.ContentType ?? "", "boundary=\"?([^\";]+)").Groups[1].Value;
            foreach (var part in Encoding.GetEncoding(28591).GetString(c.Raw).Split(new[] { boundary }, StringSplitOptions.None))
            {
                var name = Regex.Match(part, "name=\"([^\"]*)\"");
                var start = part.IndexOf("\r\n\r\n", StringComparison.Ordinal);
                if (name.Success && start > 0 && part.Length >= start + 6)
                    form[name.Groups[1].Value] = part.Substring(start + 4, part.Length - start - 6);
            }
            return form;
        }

        /// <summary>Keeps an upload of client metrics by kind; Office logs must come Base64-encoded.</summary>
        static object Metric(Call c, string kind)
        {
            if (c.Json.Type != JTokenType.Object)
                throw new HttpError(400, "Metrics must be a JSON object.");
            if (kind.Equals("officeMetrics", StringComparison.OrdinalIgnoreCase))
                c.Json["fileContent"] = Convert.FromBase64String(c.Arg("fileContent") ?? throw new HttpError(400, "No fileContent.")).Length;
            var metrics = (JObject)Program.Store["metrics"];
            if (metrics[kind] == null)
                metrics[kind] = new JArray();
            return new { Success = true, Count = Program.Add("metrics." + kind, c.Json) };
        }
    }
}
