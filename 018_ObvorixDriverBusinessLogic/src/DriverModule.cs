/*
 * Serves the exam driver's browser UI as a Nancy module. Routes map GET and POST paths to handlers
 * that read and change the exam state held by ExamProcessor.ExamManager, then return a view or
 * JSON. The navigation handlers run in a fixed order: save the posted item JSON (or only the time
 * remaining), move CurrentItem, persist with Save(), and report the new item's URL and state. In
 * commenting mode, forward navigation walks only items flagged CommentLater, using
 * CurrentCommentingItem as a position within that filtered list. A static timestamp links the
 * TimerStoped and TimerStarted routes to log how long navigation took.
 */
using Obvorix.Driver.Common;
using Nancy;
using Nancy.Helpers;
using Nancy.Responses;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Obvorix.Driver.BusinessLogic
{
    /// <summary>
    /// State that lasts from one request to the next is kept in statics (_timerStoppedTime) and in
    /// ExamProcessor, not in instance fields.
    /// </summary>
    public class DriverModule : NancyModule
    {
        /// <summary>
        /// Fallback item state sent to the client whenever the current item's State is null or
        /// empty: one zeroed response entry and an empty RestoreState.
        /// </summary>
        internal const string DefaultJsonState = "{\"ItemID\": 0,\"ResponseData\": [{\"PointID\": 0,\"RawScore\": 0.0,\"Weight\": 0.0,\"SkillGroupID\": 0,\"IsScored\": false, \"ResponseData\": \"\"}], \"RestoreState\": \"\"\t}";

        public DriverModule()
        {
            // The {*} wildcard lets any trailing path after StartExam render the same Index page.
            Get["StartExam"] = Index;
            Get["StartExam/{*}"] = Index;
            Get["End"] = End;
            Get["Close"] = Close;
            // Home/ and Home/Index are aliases of StartExam; Home/End and Home/Close likewise
            // mirror End and Close.
            Get["Home/"] = Index;
            Get["Home/Index"] = Index;
            Get["Home/End"] = End;
            Get["Home/Close"] = Close;
            Get["Home/LoadFirstItem"] = LoadFirstItem;
            Post["Home/ItemComment"] = SaveItemComment;
            Get["Home/EndExam"] = EndExam;
            Get["Home/ExamError"] = ExamError;
            Get["Home/GetExamMode"] = GetExamMode;
            // End, EndExam and ExamError accept both GET and POST with the same handler.
            Post["End"] = End;
            Post["Home/EndExam"] = EndExam;
            Post["Home/ExamError"] = ExamError;
            Post["Home/NextItem"] = NextItem;
            Post["Home/PreviousItem"] = PreviousItem;
            Post["Home/GetResultForDebug"] = GetResultForDebug;
            Post["Home/ReturnToQuestion"] = ReturnToQuestion;
            Post["Home/MarkItemForReview"] = MarkItemForReview;
            Post["Home/CommentLater"] = CommentLater;
            Post["Home/LoadItems"] = LoadItems;
            // Enters commenting mode by jumping CurrentItem to the Index of the CommentLater item
            // at position CurrentCommentingItem. For example, with items 0 to 4 where only 1 and 3
            // are flagged, a position of 0 selects item 1. At least CurrentCommentingItem + 1
            // items must be flagged. Save is not called here, so the change stays in memory until
            // a later handler saves.
            Post["StartCommenting"] = param =>
                                          {
                                              Manager.Exam.IsCommenting = true;
                                              Manager.Exam.CurrentItem =
                                                  Manager.Exam.Items.Where(item => item.CommentLater).ToArray()[Manager.Exam.CurrentCommentingItem]
                                                      .Index;

                                              return null;
                                          };

            // Stores the moment the client's navigation timer stopped, for TimerStarted to measure
            // against.
            Get["TimerStoped"] = param => { _timerStoppedTime = DateTime.Now; return _timerStoppedTime; };
            Get["TimerStarted"] = param =>
            {
                // Logs the seconds since the last TimerStoped call, formatted with the invariant
                // culture so the decimal separator is always a dot. If TimerStoped never ran, the
                // static still holds DateTime.MinValue and the figure is very large.
                Log.Info(string.Format("* * * Total nav load time : {0} seconds * * * ", (DateTime.Now - _timerStoppedTime).TotalSeconds.ToString(CultureInfo.InvariantCulture)));
                return null;
            };

            // Returns an empty response with no view or exam state involved.
            Get["Test"] = param => { return new Response(); };
        }

        private static readonly log4net.ILog Log = log4net.LogManager.GetLogger(typeof(DriverModule));

        private static DateTime _timerStoppedTime;

        /// <summary>
        /// Read on every access, so each handler sees whatever manager ExamProcessor holds at that
        /// moment.
        /// </summary>
        private static ExamManager Manager
        {
            get { return ExamProcessor.ExamManager; }
        }

        /// <summary>
        /// Maps a three-letter language code such as ENU to a CultureInfo. The code must not be
        /// null, because Equals is called on it; Index substitutes ENU when the language is empty.
        /// </summary>
        public static CultureInfo GetCultureInfo(string threeLetterCulture)
        {
            // MAY is handled before the search and mapped straight to Malay (Malaysia).
            if (threeLetterCulture.Equals("MAY", StringComparison.InvariantCultureIgnoreCase))
            {
                return new CultureInfo("ms-MY");
            }

            // Matches the Windows three-letter name first (ENU is en-US). The tag-length filter of
            // 3 to 5 characters skips two-letter neutral cultures such as "en" and longer tags
            // that carry a script subtag. Among several matches, the first in enumeration order
            // wins.
            var culture = CultureInfo.GetCultures(CultureTypes.AllCultures)
              .FirstOrDefault(ci => string.Equals(ci.ThreeLetterWindowsLanguageName, threeLetterCulture, StringComparison.InvariantCultureIgnoreCase) && ci.IetfLanguageTag.Length > 2 && ci.IetfLanguageTag.Length < 6);
            if (culture == null)
            {
                // Falls back to the ISO 639-2 name (for example "fra"), which many regional
                // cultures share, so the first one enumerated is chosen.
                culture = CultureInfo.GetCultures(CultureTypes.AllCultures)
              .FirstOrDefault(ci => string.Equals(ci.ThreeLetterISOLanguageName, threeLetterCulture, StringComparison.InvariantCultureIgnoreCase) && ci.IetfLanguageTag.Length > 2 && ci.IetfLanguageTag.Length < 6);
            }

            if (culture == null)
            {
                // Any code that matches nothing in either search ends up as en-US.
                culture = new CultureInfo("en-us"); // default to English
            }

            return culture;
        }

        /// <summary>
        /// Renders the main driver page, filling ViewBag from the exam state and the start data.
        /// </summary>
        private object Index(dynamic parameters)
        {
            // The ?? keeps an existing TutorialEndTime, so the time is stamped only on the first
            // load and reloads do not move it.
            ExamProcessor.ExamManager.Exam.TutorialEndTime = Manager.Exam.TutorialEndTime ?? DateTime.Now;
            Console.WriteLine(System.Reflection.Assembly.GetExecutingAssembly().Location);


            var language = ExamProcessor.StartExamData.Language;
            // An empty language becomes "enu", and upper-casing lets the "ARA" comparison below
            // match any casing.
            language = (string.IsNullOrEmpty(language) ? "enu" : language).ToUpper();
            var cultureInfo = GetCultureInfo(language);
            // Sets both the formatting and UI cultures on the request thread, so culture-sensitive
            // work later in this request follows the exam language.
            System.Threading.Thread.CurrentThread.CurrentCulture = cultureInfo;
            System.Threading.Thread.CurrentThread.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentCulture;

            ViewBag.language = language;
            // Right-to-left layout is chosen only for the code ARA.
            ViewBag.leftToRight = language != "ARA";

            // HighContrast is set only when the system reports high contrast; otherwise the
            // ViewBag entry is never assigned.
            if (SystemInformation.HighContrast)
            {
                ViewBag.HighContrast = true;
            }

            // While commenting, the view gets a fixed 3600 instead of the exam's remaining time.
            ViewBag.TimeRemaining = Manager.Exam.IsCommenting ? 3600 : Manager.Exam.TimeRemaining;
            ViewBag.TotalQuestions = Manager.Exam.QuestionCount;
            // CurrentItem is zero-based; the page shows numbers starting at 1.
            ViewBag.CurrentQuestionNum = Manager.Exam.CurrentItem + 1;
            ViewBag.IsMenuReached = !Manager.Exam.IsCommenting && Manager.Exam.IsMenuReached;
            // The start-data override replaces the exam's own value only when it is greater than
            // 1.
            ViewBag.SecureBrowserVersion = ExamProcessor.StartExamData.SecureBrowserOverRide > 1 ? ExamProcessor.StartExamData.SecureBrowserOverRide : Manager.Exam.SecureBrowserVersion;
            ViewBag.DriverVersion = System.Reflection.Assembly.GetAssembly(GetType()).GetName().Version.ToString();
            ViewBag.ClientId = ExamProcessor.StartExamData.CandidateExamID;
            ViewBag.ReviewDisabled = Manager.Exam.ReviewDisabled.GetValueOrDefault(false);
            ViewBag.CommentsEnabled = Manager.Exam.IsCommentingEnabled;
            ViewBag.IsCommenting = Manager.Exam.IsCommenting;
            ViewBag.URI = CurrentItemUrl;
            // True at the last item by position or, while commenting, at the last flagged item.
            // For example, with 3 flagged items and CurrentCommentingItem 2, 2 + 1 < 3 is false,
            // so the item counts as last.
            ViewBag.IsLastItem = ((Manager.Exam.CurrentItem + 1) >= Manager.Exam.QuestionCount) ||
                                 (Manager.Exam.IsCommenting && !(Manager.Exam.CurrentCommentingItem + 1 < Manager.Exam.Items.Count(item => item.CommentLater)));
            ViewBag.Rating = Manager.CurrentItem.Rating;
            ViewBag.IsSurvey = ExamProcessor.StartExamData.IsSurvey;

            // The Athena view is used if either the start data or the exam enables it; otherwise
            // the Driver view is used.
            if (!ExamProcessor.StartExamData.IsAthenaUI && !ExamProcessor.ExamManager.Exam.IsAthenaUI)
            {
                return View["Driver"];
            }
            else
            {
                return View["Athena"];
            }
        }

        private object End(dynamic parameters)
        {
            try
            {
                int timeRemaining;
                // TryParse leaves 0 when the query value is missing or malformed, so a bad value
                // saves zero time remaining.
                int.TryParse(Request.Query["timeRemaining"].Value, NumberStyles.Any, CultureInfo.InvariantCulture, out timeRemaining);
                Manager.SaveTimeRemaining(timeRemaining);
                // Any exception from saving or closing is swallowed so the End view is always
                // returned.
                CloseChrome();
            }
            catch (Exception)
            {
            }
            return View["End"];
        }

        private object Close(dynamic parameters)
        {
            // Signals ChromeFinishedEvent before the browser is closed and the Close view is
            // returned.
            ExamProcessor.ChromeFinishedEvent.Set();
            CloseChrome();
            return View["Close"];
        }

        private void CloseChrome()
        {
            // The browser is closed only when Narrator is running during an ADA exam; otherwise
            // nothing happens here.
            if (Utilities.IsNarratorRunning && ExamProcessor.StartExamData.IsADAExam)
            {
                try
                {
                    Utilities.CloseChrome();
                }
                catch (Exception exp)
                {
                    // Failures are logged and not rethrown, so callers continue to their views.
                    Log.Info(string.Format("Exception thrown while closing Chrome browser \r\n {0}", exp));
                }
            }
        }

        /// <summary>
        /// Returns a JSON snapshot of the current item and exam counters without changing any
        /// state.
        /// </summary>
        private object LoadFirstItem(dynamic parameters)
        {
            DateTime timeStarted = DateTime.Now;
            Log.Info("-LoadFirstItem called");
            var item = Manager.CurrentItem;
            // RetainCasing keeps the PascalCase property names instead of camel-casing them.
            // SecureBrowserOverRide is always 0 here, and ExamMode carries IsAutomated rather than
            // the Debug/Default string from GetExamMode.
            var response = new JsonResponse(new
                                                 {
                                                     CurrentItemId = Manager.Exam.CurrentItem + 1,
                                                     TimeRemaining = Manager.Exam.IsCommenting ? 3600 : Manager.Exam.TimeRemaining,
                                                     Duration = Manager.Exam.Duration,
                                                     QuestionCount = Manager.Exam.QuestionCount,
                                                     TotalQuestions = Manager.Exam.QuestionCount,
                                                     MarkedForReview = item.MarkedForReview,
                                                     CommentLater = item.CommentLater,
                                                     IsCommenting = Manager.Exam.IsCommenting,
                                                     CanShowPreviousItem = Manager.PreviousNavigationAvailable,
                                                     SecureBrowserOverRide = 0,
                                                     Url = CurrentItemUrl,
                                                     IsMenuReached = !Manager.Exam.IsCommenting && Manager.Exam.IsMenuReached,
                                                     State = string.IsNullOrEmpty(item.State) ? DefaultJsonState : item.State,
                                                     ExamMode = ExamProcessor.StartExamData.IsAutomated,
                                                     Comment = Manager.CurrentItem.Comments
                                                 }, new DefaultJsonSerializer { RetainCasing = true });
            Log.Info(string.Format("-LoadFirstItem completed : {0} seconds", (DateTime.Now - timeStarted).TotalSeconds));

            return response;
        }

        /// <summary>
        /// Moves forward one item, or one flagged item while commenting, after saving the item
        /// being left.
        /// </summary>
        private object NextItem(dynamic parameters)
        {
            DateTime timeStarted = DateTime.Now;
            Log.Info("-NextItem called");

            int timeRemaining;
            // Missing or invalid timeRemaining parses as 0 and is saved as such.
            int.TryParse(Request.Query["timeRemaining"].Value, NumberStyles.Any, CultureInfo.InvariantCulture, out timeRemaining);

            string json;
            using (var reader = new StreamReader(Request.Body))
            {
                json = reader.ReadToEnd();
            }

            // The posted item JSON is saved against the item being left, before CurrentItem moves.
            // An empty body saves only the time.
            if (!string.IsNullOrEmpty(json))
            {
                Manager.Save(json, timeRemaining);
            }
            else
            {
                Manager.SaveTimeRemaining(timeRemaining);
            }

            // At the end of the sequence the position is left unchanged: the menu is marked
            // reached and only that flag is returned.
            if ((Manager.Exam.CurrentItem + 1) >= Manager.Exam.QuestionCount ||
              (Manager.Exam.IsCommenting && Manager.Exam.CurrentCommentingItem + 1 >= Manager.Exam.Items.Count(item => item.CommentLater)))
            {
                Manager.Exam.IsMenuReached = true;

                return new JsonResponse(new { IsMenuReached = true }, new DefaultJsonSerializer { RetainCasing = true });
            }

            if (Manager.Exam.IsCommenting)
            {
                // Advances within the flagged list and maps back to the real item. For example,
                // with items 1, 3 and 4 flagged, moving from position 0 to 1 sets CurrentItem to
                // 3.
                Manager.Exam.CurrentCommentingItem++;
                Manager.Exam.CurrentItem =
                    Manager.Exam.Items.Where(item => item.CommentLater).ToArray()[Manager.Exam.CurrentCommentingItem].Index;
            }
            else
            {
                Manager.Exam.CurrentItem++;
            }
            // Persists the new position so a restart resumes on the item just shown.
            Manager.Save();

            var response = new JsonResponse(new
                                                 {
                                                     IsMenuReached = (Manager.Exam.CurrentItem + 1) >= Manager.Exam.QuestionCount,
                                                     CurrentItemId = Manager.Exam.CurrentItem + 1,
                                                     MarkedForReview = Manager.CurrentItem.MarkedForReview,
                                                     CanShowPreviousItem = Manager.PreviousNavigationAvailable,
                                                     QuestionCount = Manager.Exam.QuestionCount,
                                                     Url = CurrentItemUrl,
                                                     State =
                                                   string.IsNullOrEmpty(Manager.CurrentItem.State) ? DefaultJsonState : Manager.CurrentItem.State,
                                                     Comment = Manager.CurrentItem.Comments,
                                                     IsCommenting = Manager.Exam.IsCommenting
                                                 }, new DefaultJsonSerializer { RetainCasing = true });

            Log.Info(string.Format("-NextItem completed : {0} seconds", (DateTime.Now - timeStarted).TotalSeconds));

            return response;
        }

        /// <summary>
        /// Steps back one item by position, even while commenting, after saving the item being
        /// left.
        /// </summary>
        private object PreviousItem(dynamic parameters)
        {
            DateTime timeStarted = DateTime.Now;
            Log.Info("-PreviousItem called");
            int timeRemaining;
            int.TryParse(Request.Query["timeRemaining"].Value, NumberStyles.Any, CultureInfo.InvariantCulture, out timeRemaining);

            string json;
            using (var reader = new StreamReader(Request.Body))
            {
                json = reader.ReadToEnd();
            }
            if (!string.IsNullOrEmpty(json))
            {
                Manager.Save(json, timeRemaining);
            }
            else
            {
                Manager.SaveTimeRemaining(timeRemaining);
            }

            // At the first item the position stays at 0 and the response describes item 1 again,
            // with no second Save.
            if (Manager.Exam.CurrentItem > 0)
            {
                Manager.Exam.CurrentItem--;
                Manager.Save();
            }

            var response = new JsonResponse(new
                                                 {
                                                     CurrentItemId = Manager.Exam.CurrentItem + 1,
                                                     MarkedForReview = Manager.CurrentItem.MarkedForReview,
                                                     CanShowPreviousItem = Manager.PreviousNavigationAvailable,
                                                     QuestionCount = Manager.Exam.QuestionCount,
                                                     Url = CurrentItemUrl,
                                                     State =
                                                   string.IsNullOrEmpty(Manager.CurrentItem.State) ? DefaultJsonState : Manager.CurrentItem.State,
                                                     Comment = Manager.CurrentItem.Comments
                                                 }, new DefaultJsonSerializer { RetainCasing = true });

            Log.Info(string.Format("-PreviousItem completed : {0} seconds", (DateTime.Now - timeStarted).TotalSeconds));

            return response;
        }

        /// <summary>
        /// Builds the content address from the web root, the exam ID and the item's relative Uri.
        /// </summary>
        private string CurrentItemUrl
        {
            get
            {
                string url = WebServer.WebUri + "SCO/ExamContent/" + ExamProcessor.StartExamData.ExamID + "/" + Manager.CurrentItem.Uri;
                // Path-encodes the whole address, so characters such as spaces in item paths are
                // escaped.
                return HttpUtility.UrlPathEncode(url);
            }
        }

        /// <summary>
        /// Jumps directly to an item chosen on the review list.
        /// </summary>
        private object ReturnToQuestion(dynamic parameters)
        {
            DateTime timeStarted = DateTime.Now;
            Log.Info("-ReturnToQuestion called");
            int itemId;
            int.TryParse(Request.Query["itemId"].Value, NumberStyles.Any, CultureInfo.InvariantCulture, out itemId);
            // The query carries a 1-based number; subtracting 1 gives the index, so itemId=4
            // selects index 3. A missing value parses to 0 and becomes -1, which fails the range
            // check.
            itemId--;

            int timeRemaining;
            int.TryParse(Request.Query["timeRemaining"].Value, NumberStyles.Any, CultureInfo.InvariantCulture, out timeRemaining);
            Manager.SaveTimeRemaining(timeRemaining);

            if (itemId >= 0 && itemId < Manager.Exam.Items.Count())
            {
                Manager.Exam.CurrentItem = itemId;
                // Jumping to an item clears its review mark.
                Manager.CurrentItem.MarkedForReview = false;
            }
            // Saves even when the index was out of range, so the time remaining stored earlier is
            // persisted either way.
            Manager.Save();

            var response = new JsonResponse(new
                                                 {
                                                     CurrentItemId = Manager.Exam.CurrentItem + 1,
                                                     MarkedForReview = Manager.CurrentItem.MarkedForReview,
                                                     CanShowPreviousItem = Manager.PreviousNavigationAvailable,
                                                     QuestionCount = Manager.Exam.QuestionCount,
                                                     Url = CurrentItemUrl,
                                                     State =
                                                   string.IsNullOrEmpty(Manager.CurrentItem.State) ? DefaultJsonState : Manager.CurrentItem.State,
                                                     Comment = Manager.CurrentItem.Comments
                                                 }, new DefaultJsonSerializer { RetainCasing = true });

            Log.Info(string.Format("-ReturnToQuestion completed : {0} seconds", (DateTime.Now - timeStarted).TotalSeconds));

            return response;
        }

        private object MarkItemForReview(dynamic parameters)
        {
            DateTime timeStarted = DateTime.Now;
            Log.Info("-MarkItemForReview called");

            // A toggle, so two calls restore the original mark. The response body is empty.
            Manager.CurrentItem.MarkedForReview = !Manager.CurrentItem.MarkedForReview;

            Manager.Save();

            Log.Info(string.Format("-MarkItemForReview completed : {0} seconds", (DateTime.Now - timeStarted).TotalSeconds));
            return null;
        }

        private object CommentLater(dynamic parameters)
        {
            DateTime timeStarted = DateTime.Now;
            Log.Info("-MarkItemForReview called");

            // Toggles the flag that defines the commenting list. Because CurrentCommentingItem is
            // a position in that filtered list, changing a flag shifts which item each position
            // refers to.
            Manager.CurrentItem.CommentLater = !Manager.CurrentItem.CommentLater;

            Manager.Save();

            Log.Info(string.Format("-CommentLater completed : {0} seconds", (DateTime.Now - timeStarted).TotalSeconds));
            return null;
        }

        private object SaveItemComment(dynamic parameters)
        {
            DateTime timeStarted = DateTime.Now;
            Log.Info("-MarkItemForReviewSaveItemComment called");

            using (var reader = new StreamReader(Request.Body))
            {
                // The raw request body replaces the item's comment; an empty body clears it.
                Manager.CurrentItem.Comments = reader.ReadToEnd();
            }

            Manager.Save();

            Log.Info(string.Format("-MarkItemForReview completed : {0} seconds", (DateTime.Now - timeStarted).TotalSeconds));
            return null;
        }

        /// <summary>
        /// Builds the review-page model listing every item and persists the posted state first.
        /// </summary>
        private object LoadItems(dynamic parameters)
        {
            DateTime timeStarted = DateTime.Now;
            Log.Info("-LoadItems called");

            int timeRemaining;
            int.TryParse(Request.Query["timeRemaining"].Value, NumberStyles.Any, CultureInfo.InvariantCulture, out timeRemaining);
            // Uses ProductName, or ProgramTitle when it is empty, followed by the localized
            // review-page suffix.
            string examTitle = string.IsNullOrEmpty(Manager.Exam.ProductName)
                                 ? Manager.Exam.ProgramTitle
                                 : Manager.Exam.ProductName;
            examTitle = examTitle + " " +  Resources.ReviewPage;
            string json;
            using (var reader = new StreamReader(Request.Body))
            {
                json = reader.ReadToEnd();
            }

            // Reaching the review list marks the menu as reached; Index and LoadFirstItem report
            // this except while commenting.
            Manager.Exam.IsMenuReached = true;
            if (!string.IsNullOrEmpty(json))
            {
                Manager.Save(json, timeRemaining);
            }
            else
            {
                Manager.SaveTimeRemaining(timeRemaining);
            }

            // The lambda captures count, and ToArray enumerates once, so ItemId runs 1, 2, 3… in
            // item order.
            int count = 1;

            var response = new
                             {
                                 Item =
                                     Manager.Exam.Items.Select(
                                         i =>
                                         new
                                             {
                                                 ItemId = count++,
                                                 i.MarkedForReview,
                                                 i.Status,
                                                 i.Attempts,
                                                 i.State,
                                                 i.Identity,
                                                 i.Uri,
                                                 i.CommentLater
                                             }).ToArray(),
                                 ExamTitle = examTitle,
                                 NavType =
                                     string.IsNullOrEmpty(Manager.Exam.NavType) ? "simple" : Manager.Exam.NavType,
                                 CommentLaterAvailable = Manager.Exam.Items.Any(i => i.CommentLater),
                                 IsCommenting = Manager.Exam.IsCommenting
                             };

            Log.Info(string.Format("-ReturnToQuestion completed : {0} seconds", (DateTime.Now - timeStarted).TotalSeconds));

            // Serialized with Newtonsoft as an indented string and returned as the body, instead
            // of a JsonResponse.
            return Newtonsoft.Json.JsonConvert.SerializeObject(response, Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// Records the time remaining and answers EndExam = true; no other exam state changes here.
        /// </summary>
        private object EndExam(dynamic parameters)
        {
            DateTime timeStarted = DateTime.Now;
            Log.Info("-EndExam called");

            int timeRemaining;
            int.TryParse(Request.Query["timeRemaining"].Value, NumberStyles.Any, CultureInfo.InvariantCulture, out timeRemaining);
            Manager.SaveTimeRemaining(timeRemaining);

            var response = new JsonResponse(new { EndExam = true }, new DefaultJsonSerializer { RetainCasing = true });

            Log.Info(string.Format("-ReturnToQuestion completed : {0} seconds", (DateTime.Now - timeStarted).TotalSeconds));

            return response;
        }

        private object ExamError(dynamic parameters)
        {
            DateTime timeStarted = DateTime.Now;
            Log.Info("-ExamError called");

            // The error flag is saved at once, so it survives even if the session ends right
            // after.
            Manager.Exam.Error = true;
            Manager.Save();

            var response = new JsonResponse(new { Error = true }, new DefaultJsonSerializer { RetainCasing = true });

            Log.Info(string.Format("-ExamError completed : {0} seconds", (DateTime.Now - timeStarted).TotalSeconds));

            return response;
        }

        private object GetExamMode(dynamic parameters)
        {
            DateTime timeStarted = DateTime.Now;
            Log.Info("-GetExamMode called");

            // "Debug" when QADriverMode is set, otherwise "Default".
            var response = new JsonResponse(new { ExamMode = ExamProcessor.StartExamData.QADriverMode ? "Debug" : "Default" },
                                              new DefaultJsonSerializer { RetainCasing = true });

            Log.Info(string.Format("-GetExamMode completed : {0} seconds", (DateTime.Now - timeStarted).TotalSeconds));

            return response;
        }

        private object GetResultForDebug(dynamic parameters)
        {
            DateTime timeStarted = DateTime.Now;
            Log.Info("-GetResultForDebug called");

            string json;
            using (var reader = new StreamReader(Request.Body))
            {
                json = reader.ReadToEnd();
            }

            // Saves the posted item JSON using the stored TimeRemaining, so the clock does not
            // change.
            Manager.Save(json, Manager.Exam.TimeRemaining);

            // The current item's status, scores and state are read after the save, so they reflect
            // the JSON just posted.
            var response = new JsonResponse(new
            {
                Status = Manager.CurrentItem.Status,
                Score = Manager.CurrentItem.Score,
                MaxScore = Manager.CurrentItem.MaxScore,
                State = Manager.CurrentItem.State,
            }, new DefaultJsonSerializer { RetainCasing = true });

            Log.Info(string.Format("-GetResultForDebug completed : {0} seconds", (DateTime.Now - timeStarted).TotalSeconds));

            return response;
        }
    }
}
