/*
 * Renders the Tutorial view shown before an exam. Index stamps the tutorial start time on the
 * current exam and fills the ViewBag with time, question count, titles and URLs taken from
 * ExamProcessor and WebServer.WebUri.
 */
using System;
using Nancy;
using Nancy.Helpers;

namespace Obvorix.Driver.BusinessLogic
{
    public class TutorialModule : NancyModule
    {
        public TutorialModule()
        {
            // All three routes reach the same handler; the id segment is accepted but not read.
            Get["/Tutorial/"] = Index;

            Get["/Tutorial/{id:int}"] = Index;

            Get["/Tutorial/Index"] = Index;
        }

        internal dynamic Index(dynamic webParams)
        {
            ExamProcessor.ExamManager.Exam.TutorialStartTime = DateTime.Now;
            
            ViewBag.RedirectURL = WebServer.WebUri + "StartExam/";
            // Duration is divided by 60, e.g. 5400 gives 90.
            ViewBag.ExamTime = ExamProcessor.ExamManager.Exam.Duration / 60;
            ViewBag.QuestionCount = ExamProcessor.ExamManager.Exam.QuestionCount;
            // Each title falls back to the other when empty; the value is URL-path-encoded, then
            // its quotes are escaped so it can sit inside a script string literal.
            ViewBag.ProgramTitle =
                EncodeJsString(HttpUtility.UrlPathEncode(string.IsNullOrEmpty(ExamProcessor.ExamManager.Exam.ProgramTitle)
                    ? ExamProcessor.ExamManager.Exam.ProductName
                    : ExamProcessor.ExamManager.Exam.ProgramTitle));
            ViewBag.ExamTitle = ViewBag.ProductName =
                EncodeJsString(HttpUtility.UrlPathEncode(string.IsNullOrEmpty(ExamProcessor.ExamManager.Exam.ProductName)
                    ? ExamProcessor.ExamManager.Exam.ProgramTitle
                    : ExamProcessor.ExamManager.Exam.ProductName));

            // Points at the tutorial folder served by FileHandler's /Tutorials route.
            ViewBag.TutorialURL =
                EncodeJsString(HttpUtility.UrlPathEncode(WebServer.WebUri + "Tutorials/" + ExamProcessor.ExamManager.Exam.TutorialDirectory));

            ViewBag.CandidateExamID = ExamProcessor.StartExamData.CandidateExamID;

            return View["Tutorial"];
        }

        public static string EncodeJsString(string s)
        {
            // Backslash-escapes both kinds of quote, e.g. it's becomes it\'s.
            return s.Replace("\"", "\\\"").Replace("'", "\\'");
        }
    }
}
