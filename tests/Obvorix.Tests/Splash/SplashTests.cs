/*
 * Drives the splash screen through its static show, message and close calls and through its
 * program entry point, finding the form in Application.OpenForms. WaitForSplash polls for up to
 * ten seconds until the form is either present with a handle or absent. The label is read on the
 * form's own thread through Invoke.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Obvorix.Tests.Splash
{
    public class SplashTests
    {
        private static readonly MethodInfo Main = typeof(global::Splash.Splash).Assembly.EntryPoint;

        private static global::Splash.Splash WaitForSplash(bool present)
        {
            for (int i = 0; i < 100; i++)
            {
                var form = Application.OpenForms.OfType<global::Splash.Splash>().FirstOrDefault();
                // A present form counts only once its handle exists, so that Invoke on it can
                // succeed.
                if ((form != null) == present && (form == null || form.IsHandleCreated))
                    return form;
                Thread.Sleep(100);
            }
            throw new TimeoutException("splash state not reached");
        }

        private static string LabelText(global::Splash.Splash form) => (string)form.Invoke((Func<string>)(() => form.label1.Text));

        [Fact]
        public void AnotherProgramShowsUpdatesAndClosesTheSplash()
        {
            global::Splash.Splash.ShowSplashScreen();
            var form = WaitForSplash(true);
            global::Splash.Splash.CurrentMessage = "Starting the console";
            Assert.Equal("Starting the console", LabelText(form));

            global::Splash.Splash.CloseSplashScreen();
            WaitForSplash(false);
        }

        [Fact]
        public void ACloseRightAfterTheShowClosesTheSplashOnceItIsUp()
        {
            // A close that comes before the splash's form exists still closes it once it is shown.
            global::Splash.Splash.ShowSplashScreen();
            global::Splash.Splash.CloseSplashScreen();
            // Gives the splash time to come up and close again before its absence is checked.
            Thread.Sleep(2000);
            WaitForSplash(false);
            // The static instance must be cleared as well, not just the form closed.
            Assert.Null(typeof(global::Splash.Splash).GetField("_instance", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null));
        }

        [Fact]
        public void UpdateModeShowsTheUpdateMessageAndOtherArgumentsEndTheProgram()
        {
            // A CMD= argument returns without showing any splash.
            Main.Invoke(null, new object[] { new[] { "Splash.exe", "CMD=foo" } });
            Assert.Empty(Application.OpenForms.OfType<global::Splash.Splash>());

            // Update mode runs the message loop on its own STA thread, and closing the form must
            // let Main return within ten seconds.
            var thread = new Thread(() => Main.Invoke(null, new object[] { new[] { "Splash.exe", "imode=UP" } }));
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            var form = WaitForSplash(true);
            Thread.Sleep(300);
            Assert.Equal("Updates are being installed.", LabelText(form));

            form.Invoke((Action)form.Close);
            Assert.True(thread.Join(10000));
        }
    }
}
