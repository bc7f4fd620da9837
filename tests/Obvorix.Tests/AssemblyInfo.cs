using System.Reflection;
using System.Windows.Forms;
using Xunit;
using Xunit.Sdk;

// Many jobs share process-wide state (the emulated registry, fixed ports, singletons, open forms), so
// the test classes run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
[assembly: Obvorix.Tests.PendingMessagesFirst]

namespace Obvorix.Tests
{
    /// <summary>
    /// Before each test, the messages that earlier tests left in this thread's WinForms queue are
    /// handled: a quit message that a program's Application.Exit posted would otherwise end the
    /// test's first dialog at once.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Assembly)]
    internal sealed class PendingMessagesFirstAttribute : BeforeAfterTestAttribute
    {
        public override void Before(MethodInfo methodUnderTest) => Application.DoEvents();
    }
}
