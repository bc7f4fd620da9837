/*
 * Starts the Nancy self-host on a free localhost port, with settings tied to a ServersProcess, and
 * calls the console's UI and update routes over HTTP with WebClient. Most checks compare a route's
 * JSON with the settings, localized strings or registry value it reports. The folder-picker route
 * runs on a worker task while the main thread pumps messages and a timer cancels every modal form,
 * so the request fails with a status code instead of waiting.
 */
using System;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Windows.Forms;
using Nancy.Hosting.Self;
using Newtonsoft.Json.Linq;
using Obvorix.BusinessLogic;
using Obvorix.Common;
using Obvorix.UI.Controls;
using Obvorix.UI.Controls.Forms;
using Xunit;
using static Obvorix.Tests.UI.UiTest;

namespace Obvorix.Tests.UI
{
    /// <summary>
    /// The console UI's local routes (UiModule at /Console/UI, UpdateUIModule at /Console/Update/UI),
    /// served by the Nancy host as the console serves them.
    /// </summary>
    public class ModulesTests
    {
        [Fact]
        public void UiAndUpdateUiRoutesAnswerOverHttp()
        {
            using (var servers = new ServersProcess())
            {
                var settings = Settings(servers);
                Assert.NotNull(typeof(UiModule));
                var baseUri = new Uri($"http://localhost:{ServersProcess.FreePort()}/");
                // With RewriteLocalhost off, the host listens on the URI as given instead of
                // rewriting localhost to a wildcard.
                using (var host = new NancyHost(new HostConfiguration { RewriteLocalhost = false }, baseUri))
                using (var web = new WebClient())
                {
                    host.Start();
                    // Nancy writes property names in camel case.
                    var status = JObject.Parse(web.DownloadString(new Uri(baseUri, "Console/UI/ConsoleStatus")));
                    Assert.True((bool)status["success"]);
                    Assert.Equal("90012606", (string)status["currentTc"]["customerID"]);
                    Assert.Equal(settings.TELBEZOConfigurationManager.SystemConfiguration.TELBEZOLanguageCode, (string)status["currentLanguage"]);
                    Assert.Equal("", (string)status["offlineInstalled"]);
                    Assert.Equal(LocalizationManager.localStrings.General_Logout,
                        (string)JObject.Parse(web.DownloadString(new Uri(baseUri, "Console/UI/Localizations")))["general_Logout"]);
                    // While connected, UpdateContent answers with the RemovableMedia path it was
                    // sent; the JSON's escaped backslash arrives as a single one.
                    Assert.Equal("E:\\", web.UploadString(new Uri(baseUri, "Console/UI/UpdateContent"), "{\"IsConnectedToInternet\":\"true\",\"RemovableMedia\":\"E:\\\\\"}"));
                    Assert.Equal(RegistryUtilities.UpdateServiceUrl, (string)JObject.Parse(web.DownloadString(new Uri(baseUri, "Console/Update/UI/UpdateServiceUrl")))["url"]);
                    // The list of installed exams leaves the shared program list as it was.
                    int Products() => ProgramManager.Instance.ExamMapper.Programs.SelectMany(p => p.Suites).Sum(s => s.InstalledProducts.Count);
                    // Counts the installed products over every program and suite, before and after
                    // the route is called.
                    var products = Products();
                    Assert.NotEqual(0, products);
                    Assert.Equal(JTokenType.Array, JToken.Parse(web.DownloadString(new Uri(baseUri, "Console/Update/UI/AvailableExams"))).Type);
                    Assert.Equal(products, Products());

                    // The folder pickers open on the console's web window (WebFrm.Instance, the window the
                    // console last opened); cancelling answers 406.
                    using (var window = new WebFrm())
                    {
                        // Reading Handle creates the window, so it exists before the picker opens.
                        Assert.NotEqual(IntPtr.Zero, window.Handle);
                        var timer = new Timer { Interval = 200 };
                        // Every 200 ms cancels each modal form that is open, which dismisses the
                        // folder picker.
                        timer.Tick += (sender, e) => UiTest.OpenForms<Form>().Where(form => form.Modal).ToList().ForEach(form => form.DialogResult = DialogResult.Cancel);
                        timer.Start();
                        // The request blocks until the picker is answered, so it runs on a task
                        // while this thread pumps the UI.
                        var export = Task.Run(() => Assert.Throws<WebException>(() => new WebClient().UploadString(new Uri(baseUri, "Console/Update/UI/ExportUpdates"), "")));
                        while (!export.IsCompleted)
                        {
                            Application.DoEvents();
                        }
                        timer.Dispose();
                        Assert.Equal(HttpStatusCode.NotAcceptable, ((HttpWebResponse)export.Result.Response).StatusCode);
                        // Opening the picker leaves WebFrm.Instance on this window.
                        Assert.Same(window, WebFrm.Instance);
                    }
                }
            }
        }
    }
}
