using System.Runtime.CompilerServices;

// The request and pipe classes stay internal to the lockdown parts: the client API, the service and
// their tests.
[assembly: InternalsVisibleTo("Obvorix.Lockdown.API")]
[assembly: InternalsVisibleTo("Obvorix.Lockdown.Service")]
[assembly: InternalsVisibleTo("Obvorix.Tests")]
