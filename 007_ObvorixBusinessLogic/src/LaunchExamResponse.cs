using Obvorix.Data;
using Newtonsoft.Json;

namespace Obvorix.BusinessLogic
{
    /// <summary>
    /// Request object returned by the initialize launch exam process.
    /// This is used by the Test Center on the client's machine.
    /// This should have been a private class defined in the server, but for time
    /// constraints cannot be defined there. 
    /// Notify the team if you are working on this class and make changes in a timely
    /// manner. 
    /// </summary>
    public class LaunchExamResponse
    {
        /// <summary>
        /// Filled from the launch exam response and read by the Test Center on the client machine.
        /// </summary>
        public string ResultUrl { get; set; }

        /// <summary>
        /// The page to show once the exam has ended.
        /// </summary>
        public string LaunchUrl { get; set; }

        public string UseExamHubInd { get; set; }

    }
}
