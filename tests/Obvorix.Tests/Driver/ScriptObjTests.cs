using Obvorix.SecureBrowser;
using Xunit;

namespace Obvorix.Tests.Driver
{
    /// <summary>
    /// The page's "external" object. Its handlers are bound by LockdownBrowserFormCef's constructor
    /// (ExamRunTests runs the exam with that form); here are its answers without a form.
    /// </summary>
    public class ScriptObjTests
    {
        [Fact]
        public void WithoutItsFormThePageIsToldNothingIsLockedOrNavigated()
        {
            var script = new ScriptObj();

            Assert.False(script.IsLockDownAvailable());
            Assert.False(script.exeLockDown());
            Assert.False(script.IsLockedDown());
            Assert.False(script.exeReleaseLockDown());
            Assert.False(script.exeNavigate("https://localhost:44301/StartExam/"));
        }
    }
}
