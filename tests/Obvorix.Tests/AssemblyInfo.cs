using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using Xunit.Sdk;

// Many jobs share process-wide state (the emulated registry, fixed ports, singletons, open forms), so
// the test classes run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
[assembly: Obvorix.Tests.PendingMessagesFirst]
[assembly: Obvorix.Tests.NativeLibrariesBesideShadowCopies]
[assembly: Obvorix.Tests.DriversLetGoAfterEachTest]

namespace Obvorix.Tests
{
    /// <summary>
    /// Before each test, the messages that earlier tests left in this thread's WinForms queue are
    /// handled: a quit message that a program's Application.Exit posted would otherwise end the
    /// test's first dialog at once. A splash that an earlier test's window left open is closed: its
    /// own loop on Mono's one X connection can take the X events that the test's thread waits for.
    /// The close is tried again while the splash is still making its window (Mono's Invoke fails then).
    /// A close that comes just as the window is made runs on the caller's thread (Mono's Invoke sees the
    /// handle before it records the window's thread), and the splash's loop then runs on with no form
    /// left to end it: the threads that programs started with a loop of their own and left running are
    /// ended.
    /// Mono's WindowsFormsSynchronizationContext posts to one control, made on the first thread that
    /// touches the type: it is made here, on a test's thread, not on a thread that a program starts and
    /// ends (a splash's, the secure browser's), whose queue nothing would read.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Assembly)]
    internal sealed class PendingMessagesFirstAttribute : BeforeAfterTestAttribute
    {
        private static readonly FieldInfo SplashInstance = typeof(global::Splash.Splash).GetField("_instance", BindingFlags.Static | BindingFlags.NonPublic);
        private static readonly FieldInfo LoopThreads = typeof(Form).Assembly.GetType("System.Windows.Forms.XplatUIX11").GetField("MessageQueues", BindingFlags.Static | BindingFlags.NonPublic);

        public override void Before(MethodInfo methodUnderTest)
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(WindowsFormsSynchronizationContext).TypeHandle);
            Application.DoEvents();
            CloseSplashes();
        }

        internal static void CloseSplashes()
        {
            for (var tries = 0; tries < 20; tries++, System.Threading.Thread.Sleep(100))
            {
                global::Splash.Splash.CloseSplashScreen();
                if (SplashInstance.GetValue(null) == null)
                {
                    break;
                }
            }
            // Two shows in quick succession start two splashes, and it keeps only the last.
            foreach (var splash in UI.UiTest.OpenForms<global::Splash.Splash>().Where(form => form.IsHandleCreated))
            {
                splash.BeginInvoke(new MethodInvoker(splash.Close));
            }
            // Left alone while a splash is still being closed: its thread's loop ends with it.
            if (SplashInstance.GetValue(null) != null)
            {
                return;
            }
            var queues = (System.Collections.Hashtable)LoopThreads.GetValue(null);
            System.Threading.Thread[] threads;
            lock (queues.SyncRoot)
            {
                threads = queues.Keys.OfType<System.Threading.Thread>().ToArray();
            }
            foreach (var thread in threads.Where(thread => thread.IsAlive && thread.IsBackground && !thread.IsThreadPoolThread && thread != System.Threading.Thread.CurrentThread))
            {
                thread.Abort();
                thread.Join(1000);
            }
        }
    }

    /// <summary>
    /// After each test, the exam drivers that its console registered are let go: the console finds a
    /// driver's host by the driver's file name, the first of that name in its list, so a later test's
    /// driver would otherwise talk to an earlier test's host.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    internal sealed class DriversLetGoAfterEachTestAttribute : BeforeAfterTestAttribute
    {
        public override void After(MethodInfo methodUnderTest) => Obvorix.Drivers.ApiServerHost.Drivers.Clear();
    }

    /// <summary>
    /// Mono looks for a DllImport's library beside the assembly as loaded, and the runner may
    /// shadow-copy the assemblies: each of the build's assemblies gets the native stand-ins
    /// (lib*.so from the build folder) beside its copy as it loads.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    internal sealed class NativeLibrariesBesideShadowCopiesAttribute : BeforeAfterTestAttribute
    {
        static NativeLibrariesBesideShadowCopiesAttribute()
        {
            AppDomain.CurrentDomain.AssemblyLoad += (sender, e) => CopyBeside(e.LoadedAssembly);
            Array.ForEach(AppDomain.CurrentDomain.GetAssemblies(), CopyBeside);
        }

        private static void CopyBeside(Assembly assembly)
        {
            var bin = AppDomain.CurrentDomain.BaseDirectory;
            var location = assembly.IsDynamic ? "" : assembly.Location;
            if (location == "" || !File.Exists(Path.Combine(bin, Path.GetFileName(location))) || Path.GetFullPath(Path.GetDirectoryName(location) + "/") == Path.GetFullPath(bin))
            {
                return;
            }
            foreach (var library in Directory.GetFiles(bin, "lib*.so"))
            {
                var copy = Path.Combine(Path.GetDirectoryName(location), Path.GetFileName(library));
                if (!File.Exists(copy))
                {
                    File.Copy(library, copy);
                }
            }
        }
    }
}
