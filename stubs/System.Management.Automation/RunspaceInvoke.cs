// Stand-in for PowerShell's RunspaceInvoke (System.Management.Automation), which no registry serves
// with this type and which cannot run scripts here. PowerShell is a whole engine, so this is a plain
// stand-in: Invoke takes the script and returns no results, letting 015's CertificateUtility run.
using System.Collections.ObjectModel;

namespace System.Management.Automation
{
    public class RunspaceInvoke : IDisposable
    {
        public Collection<object> Invoke(string script) => new Collection<object>();

        public void Dispose()
        {
        }
    }
}
