using log4net;
using Nancy;
using Nancy.Conventions;
using System;
using System.IO;

namespace Obvorix.Common
{
    /// <summary>
    /// Builds Nancy static-content conventions whose responses are never cached by clients.
    /// </summary>
    public static class StaticContentConventionBuilderAddOn
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(StaticContentConventionBuilderAddOn));

        /// <summary>
        /// Adds the directory with expires header.
        /// </summary>
        /// <param name="requestedPath">The requested path.</param>
        /// <param name="expiresTimeSpan">The expires time span.</param>
        /// <param name="contentPath">The content path.</param>
        /// <param name="allowedExtensions">The allowed extensions.</param>
        public static Func<NancyContext, string, Response> AddDirectoryWithExpiresHeader(string requestedPath, TimeSpan expiresTimeSpan, string contentPath = null, params string[] allowedExtensions)
        {
            var contentPathForView = GetViewsDirectory;

            // When the folder is missing, every request under this convention gets the 404 below
            // instead of a file.
            if (Directory.Exists(contentPathForView))
            {
                // Always serves the views folder under the "ui" route; the requestedPath,
                // contentPath and allowedExtensions arguments are not used here.
                var responseBuilder = StaticContentConventionBuilder.AddDirectory("ui", contentPathForView);

                Func<NancyContext, string, Response> returnResponse = (context, root) =>
                {
                    var response = responseBuilder(context, root);

                    // The builder yields null when no file matches, so headers are added only to
                    // real responses and null still reaches Nancy.
                    response?.Headers.Add("Cache-Control", "no-cache, no-store, must-revalidate");
                    response?.Headers.Add("Pragma", "no-cache");
                    // RFC 1123 form, e.g. a one-minute span at 10:00:00 gives 10:01:00; the local
                    // clock is used, not UTC.
                    response?.Headers.Add("Expires", DateTime.Now.Add(expiresTimeSpan).ToString("R"));

                    return response;
                };

                return returnResponse;
            }

            //Required to bypass use of views directory. 
            StaticContentConventionBuilder.AddDirectory("");

            Log.Info(@"Views directory does not exist. Returning a 404.");

            // Any path at all is answered with a 404 text body carrying the same no-cache headers.
            Func<NancyContext, string, Response> returnNothing = (context, root) =>
            {
                Response response = "Directory and file not found";
                response.StatusCode = HttpStatusCode.NotFound;

                response?.Headers.Add("Cache-Control", "no-cache, no-store, must-revalidate");
                response?.Headers.Add("Pragma", "no-cache");
                response?.Headers.Add("Expires", DateTime.Now.Add(expiresTimeSpan).ToString("R"));

                return response;
            };

            return returnNothing;
        }

        /// <summary>
        /// Gets the views directory.
        /// </summary>
        /// <value>
        /// The views directory.
        /// </value>
        private static string GetViewsDirectory
        {
            get
            {
                // Any failure reading the install location or building the path yields null, so
                // no folder is served.
                try
                {
                    //We might not have a plain-old-windows-install, so let's use the
                    //uninstall directory.  
                    return Path.GetFullPath(
                        Path.Combine(RegistryUtilities.ConsoleUninstallLocation, "Views"));
                }
                catch (Exception ex)
                {
                    Log.Info(
                        @"Unable to determine the location of the Views directory. Console Administration functions may not be supported in the current state. Try installing to a different directory.",
                        ex);
                    return null;
                }
            }
        }
    }

}
