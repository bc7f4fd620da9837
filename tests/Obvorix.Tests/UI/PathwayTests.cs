using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using EllaRen.UI;
using Newtonsoft.Json.Linq;
using Obvorix.BusinessLogic;
using Obvorix.Common;
using Obvorix.Data.Enums;
using Obvorix.Data.ExamResults;
using Obvorix.UI.Controls.PathwayControls;
using Xunit;
using static Obvorix.Tests.UI.UiTest;

namespace Obvorix.Tests.UI
{
    /// <summary>
    /// The pathway wizard for a candidate at the loopback test centre, against the portal stand-in,
    /// with the test playing the exam driver.
    /// </summary>
    public class PathwayTests
    {
        private static void ClickTile(Control page, string tag) =>
            Click(page.Controls.Find("c_MainPnl", true).SelectMany(panel => panel.Controls.OfType<ModernUITile>()).Single(tile => Equals(tile.Tag, tag)));

        [Fact]
        public void WizardWalksFromActivityToResultAndConfirmValidatesThroughThePortal()
        {
            using (var console = new ConsoleLayout())
            using (var driver = new DriverPlayer())
            using (var servers = new ServersProcess(data => data["vouchers"] = JArray.Parse("[{\"VoucherID\":11,\"VoucherString\":\"ABCD-1234-EFGH-5678\",\"ExamVersionID\":5001}]")))
            using (var answerer = new MessageBoxAnswerer())
            {
                var settings = Settings(servers);
                settings.AuthenticatedUser = SignIn("candidate", "Candidate#1");
                ProgramManager.Instance.UpdateProgramFromManifest(true);
                driver.Results = new { TimeInvolved = 1200, Items = new[] { new { ItemID = "1", ScoringPoints = new[] { new { SkillGroupNum = 1, RawScore = 1.0, Weight = 1 } } } } };

                var wizard = new PathwayWizardFrm();
                Control Page() => Field<Control>(wizard, "c_TilePnl").Controls[0];
                // Under Mono the shell's Load handler throws at the update-service icon
                // (ServiceController); the console reports it through its ThreadException handler.
                // The wizard goes on in OnLoad after the Load event, so the throw is kept to the handler.
                var shellLoad = (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), wizard,
                    typeof(ModernUiFrm).GetMethod("TELBEZOFrameworkModernUIFrm_Load", BindingFlags.Instance | BindingFlags.NonPublic));
                wizard.Load -= shellLoad;
                wizard.Load += (sender, e) =>
                {
                    try
                    {
                        shellLoad(sender, e);
                    }
                    catch (NotImplementedException)
                    {
                    }
                };
                var pages = new List<string>();
                ResultPathwayControl result = null;
                string noUploadStatus = null;
                string[] noUploadMessages = null;

                // The dialogs that Confirm opens, answered as the proctor does.
                var dialogs = new Timer { Interval = 100 };
                dialogs.Tick += (sender, e) =>
                {
                    foreach (var payment in OpenForms<ConfirmPathwayPaymentControl>().Where(form => form.Visible && form.Tag == null).ToList())
                    {
                        payment.Tag = "answered";
                        Field<ComboBox>(payment, "c_PaymentMethodList").SelectedValue = 1;
                        Field<TextBox>(payment, "c_VoucherNumber").Text = "abcd1234efgh5678";
                        Click(Field<Control>(payment, "c_OKBtn"));
                    }
                    foreach (var group in OpenForms<ConfirmPathwayExamGroupControl>().Where(form => form.Visible && !"answered".Equals(form.Tag)).ToList())
                    {
                        group.Tag = "answered";
                        Click(Field<Control>(group, "c_OKBtn"));
                    }
                };
                dialogs.Start();

                var steps = new Queue<Func<bool>>(new Func<bool>[]
                {
                    () => { ClickTile(Page(), "General_Pathway_Certify"); return true; },
                    () => { ClickTile(Page(), "1"); return true; },
                    () => { ClickTile(Page(), "Office 2016"); return true; },
                    () => { ClickTile(Page(), "5001"); return true; },
                    () =>
                    {
                        var confirm = Page();
                        if (Field<ProgressBar>(confirm, "progress").Visible)
                        {
                            return false;
                        }
                        // Editing the address leaves the test requirements to be looked up again.
                        settings.AuthenticatedUser.TestRequirements = null;
                        Click(Field<Control>(confirm, "c_EditRegisterProgramPic"));
                        Click(Field<Control>(confirm, "c_EditVerifyAddressPic"));
                        Click(Field<Control>(confirm, "c_EditPaymentPic"));
                        Click(Field<Control>(confirm, "c_EditExamGroupPic"));
                        Field<CheckBox>(confirm, "c_ProctorVerifiedChk").Checked = true;
                        Field<TextBox>(confirm, "c_ProctorUsername").Text = "proctor";
                        Field<TextBox>(confirm, "c_ProctorPassword").Text = "Proctor#1";
                        Click(Field<Control>(wizard, "c_NextImg"));
                        return true;
                    },
                    () =>
                    {
                        // The wizard's Next for the Launch step: the launch on the wait-mode worker, then
                        // AfterExam brings the wizard back on the Result step. The portal's score for the
                        // upload is added to what the portal stand-in answers.
                        var page = (LaunchPathwayControl)Page();
                        Assert.True(page.ShouldMoveNext());
                        wizard.ExecuteWaitModeMethod(data =>
                        {
                            if (!page.LaunchExam())
                            {
                                return OperationResult.CreateFailedResult(false);
                            }
                            var launched = settings.CandidateExamData;
                            launched.ResultID = 9001;
                            launched.CandidateExamResult.ExamUploadResult.Data.ExamResponse = new ExamResponse
                            {
                                ResultID = 9001, ExamScore = 850, PassFail = "PASS",
                                SkillGroupScores = { new SkillGroupResult { SkillGroupName = "Formatting", Percentage = "90" }, new SkillGroupResult { SkillGroupName = "Tables", Percentage = "75" } }
                            };
                            return OperationResult.CreateSuccessResult(true);
                        });
                        return true;
                    },
                    () => (result = Page() as ResultPathwayControl) != null && wizard.Visible,
                    () =>
                    {
                        // The result page again, for a result without the portal's upload answer.
                        settings.CandidateExamData.CandidateExamResult.ExamUploadResult = null;
                        wizard.ShowPage(PathwayWizardFrm.PathwayPages.Results);
                        noUploadStatus = Field<Control>(Page(), "_statusMessageLbl").Text;
                        noUploadMessages = answerer.Messages.ToArray();
                        answerer.Messages.Clear();
                        return true;
                    }
                });
                // A step that throws, or a walk that takes over two minutes, ends the dialog and the test.
                var script = new Timer { Interval = 600 };
                var walk = System.Diagnostics.Stopwatch.StartNew();
                Exception failure = null;
                script.Tick += (sender, e) =>
                {
                    try
                    {
                        var page = Page().GetType().Name;
                        if (pages.LastOrDefault() != page)
                        {
                            pages.Add(page);
                        }
                        if (steps.Count > 0 && walk.Elapsed.TotalMinutes <= 2)
                        {
                            if (steps.Peek()())
                            {
                                steps.Dequeue();
                            }
                            return;
                        }
                    }
                    catch (Exception exception)
                    {
                        failure = exception;
                    }
                    script.Stop();
                    wizard.Close();
                };
                // Mono's WindowsFormsSynchronizationContext posts to the first thread of the process that used it,
                // which here need not be the wizard's: while the wizard runs, its workers' completions go to its
                // own thread, as in the console, whose one UI thread is Main's.
                var previous = System.Threading.SynchronizationContext.Current;
                WindowsFormsSynchronizationContext.AutoInstall = false;
                wizard.Shown += (sender, e) =>
                {
                    // A splash that the steps above left opening would share the X connection with the walk.
                    PendingMessagesFirstAttribute.CloseSplashes();
                    System.Threading.SynchronizationContext.SetSynchronizationContext(new FormContext(wizard));
                    script.Start();
                };
                // Shown as the console's Program shows it, so hiding it for the exam does not end its loop.
                wizard.Show();
                Application.Run(wizard);
                WindowsFormsSynchronizationContext.AutoInstall = true;
                System.Threading.SynchronizationContext.SetSynchronizationContext(previous);
                dialogs.Dispose();
                script.Dispose();
                Assert.Null(failure);

                Assert.Equal(new[]
                {
                    "ActivityPathwayControl", "ProgramPathwayControl", "SuitePathwayControl", "ProductPathwayControl",
                    "ConfirmPathwayControl", "LaunchPathwayControl", "ResultPathwayControl"
                }, pages);
                Assert.Empty(answerer.Messages);
                Assert.Equal(new[] { DriverFunction.AreExamsAvailable, DriverFunction.StartExam }, driver.Runs.Distinct().ToArray());

                // Confirm's choices went to the portal with the launch, and the result was uploaded.
                var exam = settings.CandidateExamData;
                Assert.Equal("ABCD-1234-EFGH-5678", exam.VoucherOrLicenseNumber);
                Assert.Equal(301, exam.ExamGroup.ClassroomID);
                Assert.Equal("proctor", exam.Proctor.UserCredentials.Username);
                Assert.Equal("2016", exam.AppVersionSelected);
                Assert.Equal(ResultProgress.Uploaded, exam.CandidateExamResult.ExamResultProgressType);
                var uploaded = JObject.Parse((string)JArray.Parse(new System.Net.WebClient().DownloadString(servers.Url("portal") + "/_stub/uploads")).Last["Result"]);
                Assert.Equal(long.Parse(exam.CandidateExamID), (long)uploaded["EssentialData"]["CandidateExamID"]);
                Assert.Equal(1200, (int)uploaded["EssentialData"]["TimeInvolved"]);

                Assert.Equal("850", Field<Control>(result, "c_ScoreLbl").Text);
                Assert.Equal(LocalizationManager.localStrings.General_Passed, Field<Control>(result, "c_PassLbl").Text);
                Assert.Equal("Formatting: 90%\r\n\r\nTables: 75%\r\n\r\n", Field<TextBox>(result, "c_ScoreSummaryTxt").Text);
                Assert.Equal(LocalizationManager.localStrings.Information_Exam_ResultsUploaded, Field<Control>(result, "c_UploadStatusLbl").Text);

                // Without the upload answer the page reports the failed scoring instead of loading on.
                Assert.Equal(new[] { LocalizationManager.localStrings.Error_Exam_FailedScoring }, noUploadMessages);
                Assert.Equal(LocalizationManager.localStrings.Error_Exam_FailedScoring, noUploadStatus);
            }
        }

        /// <summary>Posts to the thread of the given form.</summary>
        private sealed class FormContext : System.Threading.SynchronizationContext
        {
            private readonly Control _form;

            public FormContext(Control form) => _form = form;

            public override void Post(System.Threading.SendOrPostCallback callback, object state) => _form.BeginInvoke(callback, state);
        }
    }
}
