using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Dynamic;
using System.IO;
using System.Linq;
using System.Reflection;
using BRIDATOR;
using BRIDATOR.BrowsersInterface;
using Microsoft.CSharp.RuntimeBinder;
using WebSocketSharp;
using Xunit;

namespace Obvorix.Tests.Bridator
{
    /// <summary>
    /// The browser loads the plug-in from Plugins\ once; the test plays the Adobe application on
    /// the other end of its socket.
    /// </summary>
    public sealed class AdobeApplication : IDisposable
    {
        /// <summary>
        /// NewPublicFolder also points the process-wide "public" variable at this folder. Field
        /// initialisers run before the constructor body, so this folder exists before
        /// PristineFolder is made inside it.
        /// </summary>
        public readonly string PublicFolder = LoopbackServer.NewPublicFolder();
        public readonly string PristineFolder;
        public readonly BrowserHelper Browser;
        public readonly List<SBrowserPluginInterface> Plugins;
        /// <summary>
        /// Created here but connected only at the end of the constructor, after the plug-in list
        /// has been obtained.
        /// </summary>
        private readonly WebSocket _socket = new WebSocket("ws://127.0.0.1:8433/");
        /// <summary>
        /// Messages arrive on the socket's thread, and this queue lets the test thread wait for
        /// them with a timeout.
        /// </summary>
        private readonly BlockingCollection<string> _received = new BlockingCollection<string>();

        public AdobeApplication()
        {
            // Passed to the browser as PristineFilePath. HELO and FINDIDPATH echo it back, so the
            // tests build their expected strings from it.
            PristineFolder = Directory.CreateDirectory(Path.Combine(PublicFolder, "pristine")).FullName;
            // Beside BRIDATOR.BrowsersInterface.dll as loaded (the runner may shadow-copy it).
            string plugins = Directory.CreateDirectory(Path.Combine(Path.GetDirectoryName(typeof(BrowserHelper).Assembly.Location), "Plugins")).FullName;
            // The last argument allows overwriting, so a copy left by an earlier run does not make
            // Copy throw.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BRIDATOR.Plugin.dll"), Path.Combine(plugins, "BRIDATOR.Plugin.dll"), true);
            try
            {
                // ProgramID 7 and language "en" are the values the first test expects back in the
                // HELO reply.
                Browser = new BrowserHelper("http://127.0.0.1:1/GetConfiguration.aspx") { PristineFilePath = PristineFolder, ProgramID = 7, LanguageCode = "en" };
                Plugins = Browser.GetPlugins();
                // The plug-in's Init fails while port 8433 is still held by a beldezo.exe an earlier
                // test started; it is left out of the list then, so ask again until the port is free.
                for (int i = 0; i < 40 && Plugins.Count == 0; i++)
                {
                    System.Threading.Thread.Sleep(500);
                    Plugins = Browser.GetPlugins();
                }
            }
            finally
            {
                // Runs in finally so the folder is removed even when construction fails. The tests
                // use the list kept in Plugins, not the folder.
                Directory.Delete(plugins, true);
            }
            // The handler is attached before Connect so a message arriving right after connecting
            // is not missed.
            _socket.OnMessage += (sender, e) => _received.Add(e.Data);
            _socket.Connect();
        }

        /// <summary>
        /// Returns whatever message is next in the queue, waiting up to 10 s. An earlier unread
        /// message would be taken as this answer, so every reply must be consumed in order.
        /// </summary>
        public string Ask(string message)
        {
            Send(message);
            string answer;
            Assert.True(_received.TryTake(out answer, 10000), "no answer to " + message);
            return answer;
        }

        public void Send(string message) => _socket.Send(message);

        /// <summary>
        /// Like Ask without sending, but returns null after 10 s instead of failing, leaving the
        /// verdict to the caller.
        /// </summary>
        public string Receive()
        {
            string answer;
            return _received.TryTake(out answer, 10000) ? answer : null;
        }

        public void Dispose() => _socket.Close();
    }

    /// <summary>
    /// The "Bridator" collection keeps these tests from running alongside the other Bridator
    /// classes. The class fixture builds one AdobeApplication before the first test and disposes it
    /// after the last.
    /// </summary>
    [Collection("Bridator")]
    public class AdobePluginTests : IClassFixture<AdobeApplication>
    {
        private readonly AdobeApplication _adobe;

        public AdobePluginTests(AdobeApplication adobe)
        {
            _adobe = adobe;
        }

        /// <summary>
        /// Polls up to 100 times 100 ms apart, about 10 s. It returns the first non-null value, and
        /// the class constraint lets null mean "not yet".
        /// </summary>
        private static T WaitFor<T>(Func<T> read) where T : class
        {
            for (int i = 0; i < 100; i++)
            {
                T value = read();
                if (value != null) return value;
                System.Threading.Thread.Sleep(100);
            }
            throw new TimeoutException();
        }

        [Fact]
        public void ThePluginFromPluginsAnswersHeloFindIdPathAndItsScriptRoute()
        {
            // Exactly one plug-in must have loaded, and its code "IAA" is the prefix of the route
            // name used below.
            Assert.Equal("IAA", Assert.Single(_adobe.Plugins).GetCode);
            // Gives FINDIDPATH an id that exists (F100) under form, while F200 has no folder.
            Directory.CreateDirectory(Path.Combine(_adobe.PristineFolder, "form", "F100"));

            Assert.Equal("{\"command\":\"HELO\",\"data\":[[{\"name\":\"PristinePath\",\"value\":\"" + _adobe.PristineFolder + "\"},{\"name\":\"ProgramID\",\"value\":\"7\"},{\"name\":\"Language\",\"value\":\"en\"}]]}", _adobe.Ask("HELO"));
            // A found id answers status "0" with the path of the folder containing it plus a
            // trailing slash. The next line shows a missing id answering status "1" with an empty
            // path.
            Assert.Equal("{\"command\":\"FINDIDPATH\",\"data\":[{\"status\":\"0\",\"path\":\"" + _adobe.PristineFolder + "/form/\"}]}", _adobe.Ask("FINDIDPATH$F100"));
            Assert.Equal("{\"command\":\"FINDIDPATH\",\"data\":[{\"status\":\"1\",\"path\":\"\"}]}", _adobe.Ask("FINDIDPATH$F200"));

            // The page reaches the plug-in's Send as IAA$Send.
            var router = (DynamicObject)typeof(BrowserHelper).GetField("_dynamicPluginRouter", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(_adobe.Browser);
            // Builds the binder the C# runtime would create for a dynamic call router.IAA$Send(x)
            // whose result is discarded. The first argument info stands for the receiver, the
            // second for the single argument.
            var binder = (InvokeMemberBinder)Microsoft.CSharp.RuntimeBinder.Binder.InvokeMember(CSharpBinderFlags.ResultDiscarded, "IAA$Send", null, GetType(), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) });
            object result;
            // True means the router found the route. The plug-in passes the text unchanged to the
            // socket, where Receive picks it up.
            Assert.True(router.TryInvokeMember(binder, new object[] { "OPEN F100" }, out result));
            Assert.Equal("OPEN F100", _adobe.Receive());
        }

        [Fact]
        public void BackupsOfWorkingFilesAreRestoredUntilTheyAreTooOld()
        {
            // The working folder lives under the public folder so it is removed with it.
            string work = Directory.CreateDirectory(Path.Combine(_adobe.PublicFolder, "work")).FullName;
            string pristine = Path.Combine(_adobe.PristineFolder, "F100.psd");
            string working = Path.Combine(work, "F100.psd");
            // The pristine and working copies differ, while same.psd matches the pristine text and
            // so counts as unchanged.
            File.WriteAllText(pristine, "pristine");
            File.WriteAllText(working, "edited");
            File.WriteAllText(Path.Combine(work, "same.psd"), "pristine");
            // "public" is a process-wide variable. It is set again here so the backups land under
            // this fixture's folder whatever ran before.
            Environment.SetEnvironmentVariable("public", _adobe.PublicFolder);
            // Each request id gets its own folder here, such as .backup/R2.
            string backups = Path.Combine(_adobe.PublicFolder, "BRIDATOR", ".backup");
            // A backup is complete once its manifest (written after the file's zip) is there.
            Func<string, string> zip = result => File.Exists(Path.Combine(backups, result, ".bak-info.itsdata")) ? Directory.GetFiles(Path.Combine(backups, result), "*.zip").FirstOrDefault() : null;

            // An unchanged file is not kept; a changed one is, in a password zip.
            _adobe.Send("SHABAK::R1::" + pristine + "::" + work + "/same.psd::" + work + "/");
            _adobe.Send("SHABAK::R2::" + pristine + "::" + working + "::" + work + "/");
            Assert.Equal("F100.psd.zip", Path.GetFileName(WaitFor(() => zip("R2"))));
            Assert.Null(zip("R1"));

            // Overwrites the working file so the restore's effect is visible.
            File.WriteAllText(working, "lost");
            // REST reports into this file in the target folder, so the test waits for it to
            // appear.
            string manifest = Path.Combine(work, "_.bak-manifest");
            _adobe.Send("REST::R2::" + work);
            // The manifest names the restored file, and the working file holds "edited" again,
            // taken from R2's zip.
            Assert.Equal("F100.psd", WaitFor(() => File.Exists(manifest) ? File.ReadAllText(manifest) : null));
            Assert.Equal("edited", File.ReadAllText(working));

            // Each REST is preceded by deleting the manifest, so WaitFor sees only the next
            // result.
            File.Delete(manifest);
            _adobe.Send("REST::R3::" + work);
            // R3 has no backup folder, and the manifest then holds ";$NE".
            Assert.Equal(";$NE", WaitFor(() => File.Exists(manifest) ? File.ReadAllText(manifest) : null));

            File.Delete(manifest);
            _adobe.Send("BAK::R4::" + pristine + "::" + working);
            WaitFor(() => zip("R4"));
            // Backdating the folder by 9 days makes REST answer ";$EE" and remove the folder, as
            // the next assertions check.
            Directory.SetLastWriteTime(Path.Combine(backups, "R4"), DateTime.Now.AddDays(-9));
            _adobe.Send("REST::R4::" + work);
            Assert.Equal(";$EE", WaitFor(() => File.Exists(manifest) ? File.ReadAllText(manifest) : null));
            Assert.False(Directory.Exists(Path.Combine(backups, "R4")));

            // A changed file sent without a base path is kept under its file name.
            _adobe.Send("SHABAK::R5::" + pristine + "::" + working);
            Assert.Equal("F100.psd.zip", Path.GetFileName(WaitFor(() => zip("R5"))));
        }
    }
}
