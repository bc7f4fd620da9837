/*
 * Shows the login form, the message box and a shell screen as real dialogs and acts on them from
 * their Shown handlers, so each click runs while the dialog's loop is live. MessageBoxAnswerer
 * collects the messages the forms raise, and Field reaches private controls by name. Settings
 * prepares the console settings, against a ServersProcess when the portal is needed. Each test
 * relies on its clicks closing the dialog, then asserts on the dialog result and on what was
 * recorded.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using EllaRen.UI;
using Obvorix.Common;
using Obvorix.Data;
using Xunit;
using static Obvorix.Common.ObvorixTestCenterFrameworkDefines;
using static Obvorix.Tests.UI.UiTest;

namespace Obvorix.Tests.UI
{
    /// <summary>
    /// The console's login form, message box and shell, shown under Xvfb and driven as a user does.
    /// </summary>
    public class FormsTests
    {
        [Fact]
        public void LoginRefusesEmptyFieldsAndWrongPasswordsAndSignsInThroughThePortal()
        {
            using (var servers = new ServersProcess())
            using (var answerer = new MessageBoxAnswerer())
            {
                Settings(servers);
                var login = new LoginFrm();
                var stillOpen = new List<bool>();
                // Every click happens inside ShowDialog, so the test relies on the last click
                // closing the form.
                login.Shown += (sender, e) =>
                {
                    var user = Field<TextBox>(login, "c_UsernameTxt");
                    var password = Field<TextBox>(login, "c_PasswordTxt");
                    var arrow = Field<Control>(login, "c_LoginImg");
                    // Each failed try leaves the form open and adds one message: empty username,
                    // then empty password, then the rejected password.
                    Click(arrow);
                    user.Text = "proctor";
                    Click(arrow);
                    password.Text = "wrong";
                    Click(arrow);
                    // Recorded before the last click, showing that the form stayed up after a
                    // wrong password.
                    stillOpen.Add(login.Visible);
                    password.Text = "Proctor#1";
                    Click(arrow);
                };

                Assert.Equal(DialogResult.OK, login.ShowDialog());
                var strings = LocalizationManager.localStrings;
                Assert.Equal(new[] { strings.Error_RequiredFieldUsername, strings.Error_RequiredFieldPassword, strings.Error_AuthenticationFailed }, answerer.Messages);
                Assert.Equal(new[] { true }, stillOpen);
                // The portal's answer fills in the signed-in user, whose first candidate ID is
                // checked here.
                Assert.Equal("1001", login.AuthenticatedUser.UserInfo[0].CandidateID);
                Assert.Equal("proctor", login.AuthenticatedUser.UserCredentials.Username);
            }
        }

        [Theory]
        [InlineData(EllaRen.UI.MessageBox.MessageButtonOptions.OK, "c_OkBtn", "c_OkBtn", DialogResult.OK)]
        [InlineData(EllaRen.UI.MessageBox.MessageButtonOptions.OK_CANCEL, "c_OkBtn c_CancelBtn", "c_CancelBtn", DialogResult.Cancel)]
        [InlineData(EllaRen.UI.MessageBox.MessageButtonOptions.YES_NO, "c_YesBtn c_NoBtn", "c_NoBtn", DialogResult.No)]
        public void MessageBoxShowsItsButtonSetAndAnswersWithTheButtonChosen(EllaRen.UI.MessageBox.MessageButtonOptions options, string shown, string chosen, DialogResult expected)
        {
            Settings(null);
            var box = new EllaRen.UI.MessageBox("Continue?", "Title", EllaRen.UI.MessageBox.MessageTypes.WARNING, options);
            var visible = new List<string>();
            box.Shown += (sender, e) =>
            {
                // Visibility is read before the click, in the fixed order OK, Cancel, Yes, No.
                visible.AddRange(new[] { "c_OkBtn", "c_CancelBtn", "c_YesBtn", "c_NoBtn" }.Where(name => Field<Button>(box, name).Visible));
                Field<Button>(box, chosen).PerformClick();
            };

            Assert.Equal(expected, box.ShowDialog());
            // Splitting on spaces gives the expected names in that same order.
            Assert.Equal(shown.Split(' '), visible);
            Assert.Equal("Continue?", Field<Control>(box, "c_MessageTxt").Text);
        }

        /// <summary>
        /// A screen on the shell, as the console's desktop is.
        /// </summary>
        private sealed class DesktopShell : ModernUiFrm
        {
            public DesktopShell()
            {
                Controls.Add(new Panel { Name = "c_ContentPnl" });
                Name = "ConsoleDesktopFrm";
                AllowCenterChange = true;
            }
        }

        [Fact]
        public void ShellRaisesTheFrameworkEventsForSettingsHelpCentreChangeLogoutAndClose()
        {
            var settings = Settings(null);
            // A second role to switch to, carrying the customer ID that the centre menu item is
            // picked by.
            var second = new TELBEZORole("Second Centre", "90012607", "SC02") { RoleID = 23 };
            settings.AuthenticatedUser = new User
            {
                UserCredentials = new ProtectedCredentials("proctor", "Proctor#1"),
                UserInfo = new List<Candidate> { new Candidate { CandidateID = "1001", CandFirstName = "Pat", CandLastName = "Proctor" } },
                RoleInfo = new List<TELBEZORole> { settings.TELBEZOConfigurationManager.CurrentTestCenter, second }
            };
            var raised = new List<TELBEZOFrameworkEventType>();
            // Records only the event types, in the order they are raised.
            TELBEZOFrameworkEventDelegate record = (type, data) => raised.Add(type);
            // The event is static, so the handler is removed in finally even when the test fails.
            TELBEZOFrameworkGlobalEvent += record;
            try
            {
                using (var answerer = new MessageBoxAnswerer())
                {
                    var shell = new DesktopShell();
                    shell.Shown += (sender, e) =>
                    {
                        Click(Field<Control>(shell, "c_SettingsBox"));
                        Click(Field<Control>(shell, "c_HelpImg"));
                        // Changing the centre raises one restart-and-logout message, which the
                        // answerer closes; the dialog still ends with OK.
                        MenuItem(Field<Control>(shell, "c_CenterInfoLst"), "90012607").PerformClick();
                    };
                    Assert.Equal(DialogResult.OK, shell.ShowDialog());
                    Assert.Equal(new[] { LocalizationManager.localStrings.General_ChangesRequireRestartNeedLogout }, answerer.Messages);
                }
                // After the switch, the second role is the current centre.
                Assert.Equal("90012607", settings.TELBEZOConfigurationManager.CurrentTestCenter.CustomerID);

                // A fresh shell for each user-menu item: LOGOUT closes with OK and Close Console
                // closes with Cancel.
                foreach (var item in new[] { "LOGOUT", "Close Console" })
                {
                    var shell = new DesktopShell();
                    shell.Shown += (sender, e) => MenuItem(Field<Control>(shell, "c_UserDropdown"), item).PerformClick();
                    Assert.Equal(item == "LOGOUT" ? DialogResult.OK : DialogResult.Cancel, shell.ShowDialog());
                }
            }
            finally
            {
                TELBEZOFrameworkGlobalEvent -= record;
            }
            // Five events, one per action, in the order the actions were taken.
            Assert.Equal(new[]
            {
                TELBEZOFrameworkEventType.SettingsVisible, TELBEZOFrameworkEventType.HelpVisible, TELBEZOFrameworkEventType.TestCenterChanged,
                TELBEZOFrameworkEventType.LogOutTheProctor, TELBEZOFrameworkEventType.CloseTheConsole
            }, raised.ToArray());
        }
    }
}
