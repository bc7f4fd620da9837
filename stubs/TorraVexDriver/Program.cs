// Stands in for WTD.Driver.exe, the exam driver that TorraVex (017) starts to recover an unfinished
// exam; that program is not part of this repository. Started as TorraVex starts it
// ("WTD.Driver.exe <url> [/ada]"), it plays the driver's side of the conversation with
// <url>v1/Driver/WTD.Driver.exe: it posts Init, then does the function that each answer names in its
// NextDriverFunction header, for the exam whose id the answer's body carries, until told to close.
// The exam's files sit in the "working" folder beside the exe: <id>.json its results (GetResults),
// <id>.log its activity log (GetActivityLog), <id>.zip its binary results (GetResultBinFile);
// CleanupExam deletes them. A missing file is reported as an error (ErrorObj, CompletedSuccessfully
// false). GetDriverLog sends what the stand-in did as its log, and the errors met so far.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Stubs.TorraVexDriver
{
    internal static class Program
    {
        private static readonly List<string> Log = new List<string>();
        private static readonly List<string> Errors = new List<string>();
        private static readonly string Working = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "working");
        private static string _callback;
        private static string _exam = "";

        private static int Main(string[] args)
        {
            _callback = args[0].TrimEnd('/') + "/v1/Driver/WTD.Driver.exe/";
            Note("Started with " + string.Join(" ", args));
            try
            {
                var next = Post("Init", null, null);
                while (true)
                {
                    Note($"{next} for exam {_exam}");
                    switch (next)
                    {
                        case "HealthCheck": next = Post("HealthCheck", new { IsRunnable = true }, null); break;
                        case "GetResults": next = PostFile("CurrentExam/Results", ".json", path => JToken.Parse(File.ReadAllText(path))); break;
                        case "GetActivityLog": next = PostFile("CurrentExam/ActivityLog", ".log", path => path); break;
                        case "GetResultBinFile": next = PostFile("CurrentExam/ResultBinFile", ".zip", path => path); break;
                        case "GetDriverLog": next = Post("DriverLog", string.Join(Environment.NewLine, Log), Errors.Count == 0 ? null : Errors.ToArray()); break;
                        case "CleanupExam":
                            var files = ExamFiles().ToList();
                            files.ForEach(File.Delete);
                            next = Post("CurrentExam/CleanUp", files, Errors.ToArray());
                            break;
                        case "CleanupLog":
                            Log.Clear();
                            next = Post("", new { status = "Ok" }, null);
                            break;
                        default:
                            Note("Closing");
                            return 0;
                    }
                }
            }
            catch (WebException e)
            {
                Note("Closing on " + e.Message);
                return 1;
            }
        }

        private static void Note(string line)
        {
            Log.Add(line);
            Console.WriteLine(line);
        }

        private static IEnumerable<string> ExamFiles()
        {
            return Directory.Exists(Working) ? Directory.GetFiles(Working, _exam + ".*") : new string[0];
        }

        /// <summary>Posts what read gives for working\&lt;exam&gt;&lt;extension&gt;, or an error when it is missing.</summary>
        private static string PostFile(string route, string extension, Func<string, object> read)
        {
            var path = Path.Combine(Working, _exam + extension);
            if (File.Exists(path))
            {
                return Post(route, read(path), null);
            }
            var error = $"No {extension} file for exam {_exam} in {Working}";
            Errors.Add(error);
            return Post(route, null, error);
        }

        /// <summary>Posts a driver request and gives the next function; the answer's body, when given, is the exam id.</summary>
        private static string Post(string route, object result, object error)
        {
            using (var web = new WebClient())
            {
                web.Headers[HttpRequestHeader.ContentType] = "application/json";
                var request = new { ResultObj = result, ErrorObj = error, CompletedSuccessfully = error == null || error is string[] e && e.Length == 0 };
                var body = JsonConvert.DeserializeObject<JToken>(web.UploadString(_callback + route, JsonConvert.SerializeObject(request)));
                if (body != null && body.Type != JTokenType.Null)
                {
                    _exam = body.ToString();
                }
                return web.ResponseHeaders["NextDriverFunction"];
            }
        }
    }
}
