using System;
using System.Windows.Forms;
using CefSharp;
using CefSharp.WinForms;
using Obvorix.BusinessLogic;
using Obvorix.Common.Web.Services;
using Obvorix.Data;
using Obvorix.Data.CandidateExam;
using Obvorix.UI.Controls.Forms;

namespace EllaRen.UI
{
    /// <summary>
    /// What the console's screens share: the framework message box, portal pages in the web window
    /// and the portal URL patterns they fill in.
    /// </summary>
    public static class TELBEZOCommonUIBusinessFunctionality
    {
        private const string URL_RegisterUserTarget = "https://%ServerName%/Candidate/Register.aspx";
        private const string URL_ForgotPasswordTarget = "https://%ServerName%/ForgotPassword.aspx";

        public static void OnRegisterUserRequest(Control owner)
        {
            ShowWebForm(owner, URL_RegisterUserTarget);
        }

        public static void OnForgotPasswordRequest(Control owner)
        {
            ShowWebForm(owner, URL_ForgotPasswordTarget);
        }

        /// <summary>
        /// Shows the message box over the parent's form, on the parent's thread, and returns the
        /// button chosen.
        /// </summary>
        public static DialogResult ShowMessageBox(string message, string title, MessageBox.MessageTypes messageType, MessageBox.MessageButtonOptions buttons, Control parent)
        {
            if (parent != null && parent.InvokeRequired)
            {
                return (DialogResult)parent.Invoke(new Func<DialogResult>(() => ShowMessageBox(message, title, messageType, buttons, parent)));
            }
            using (MessageBox messageBox = new MessageBox(message, title, messageType, buttons, parent) { TopMost = true })
            {
                return messageBox.ShowDialog(parent?.FindForm());
            }
        }

        /// <summary>
        /// Fills in a portal URL pattern: %ServerName% (the portal the console talks to), %roleid%,
        /// %orgid% (the current test centre), %LanguageCode%, %SessionID%, %ProgramID% and %ResultID%.
        /// </summary>
        public static string ObjectEscapeURLString(string url, User user, CandidateExam candidateExam)
        {
            var configuration = TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager;
            string language = configuration.SystemConfiguration.TELBEZOLanguageCode;
            return url.Replace("https://%ServerName%", ConsoleAPI.Server?.TrimEnd('/'))
                .Replace("%roleid%", user?.CurrentRole?.RoleID.ToString() ?? "")
                .Replace("%orgid%", configuration.CurrentTestCenter?.CustomerID ?? "")
                .Replace("%LanguageCode%", language)
                .Replace("defaultlang=", "defaultlang=" + language)
                .Replace("%SessionID%", user?.SessionID ?? "")
                .Replace("%ProgramID%", candidateExam?.Program != null && candidateExam.Program.ID != 0 ? candidateExam.Program.ID.ToString() : "")
                .Replace("%ResultID%", candidateExam?.ResultID.ToString() ?? "");
        }

        /// <summary>
        /// Opens the URL pattern, filled in for the user, in the console's web window and returns
        /// when the window closes. With uploadCookies the user's portal session goes to the browser
        /// as a cookie, so the page opens signed in.
        /// </summary>
        public static void ShowWebForm(Control owner, string url, User user = null, bool uploadCookies = true)
        {
            string link = ObjectEscapeURLString(url, user, null);
            ChromiumWebBrowser browser = new ChromiumWebBrowser(link);
            if (uploadCookies && !string.IsNullOrEmpty(user?.SessionID))
            {
                browser.GetCookieManager().SetCookie(link, new Cookie { Name = "SessionID", Value = user.SessionID });
            }
            using (WebFrm webFrm = new WebFrm { ChromeBrowser = browser })
            {
                webFrm.ShowDialog(owner?.FindForm());
            }
        }
    }
}
