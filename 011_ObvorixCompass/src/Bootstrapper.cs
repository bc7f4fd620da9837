/*
 * Sets up the Nancy host with a diagnostics password and two hooks attached afresh for every
 * request: one logs unhandled errors and returns a plain 500, and the other adds CORS and security
 * headers to each response.
 */
using System;
using Nancy;
using Nancy.Bootstrapper;
using Nancy.Diagnostics;
using Nancy.TinyIoc;
using Nancy.Security;
using log4net;
using Polly;
using System.Net;

namespace Obvorix.Compass
{
  public class Bootstrapper : DefaultNancyBootstrapper
  {
    public static bool OverrideRootPath { get; set; } = true;

    private static readonly ILog Log = LogManager.GetLogger(typeof(Bootstrapper));

    protected override DiagnosticsConfiguration DiagnosticsConfiguration {
      get { return new DiagnosticsConfiguration { Password = "<diagnostics-password>" }; }
    }

    /// <summary>
    /// Because the hooks are added per request, the error handler captures this request's context
    /// and logs its URL.
    /// </summary>
    protected override void RequestStartup(TinyIoCContainer container, IPipelines pipelines, NancyContext context)
    {
      //Called for each request
      pipelines.OnError += (z, a) =>
      {
        Log.Error("Unhandled error on request: " + context.Request.Url + " : " + a.Message, a);
        // A generic message becomes the response body through Nancy's implicit
        // string-to-Response conversion; the error text stays in the log.
        var response = (Response)"Internal Server Error";
        response.StatusCode = Nancy.HttpStatusCode.InternalServerError;
        return response;
      };
      // Allows any origin to call with POST or GET, restricts content to the same origin, forbids
      // framing and asks browsers to use HTTPS for a year.
      pipelines.AfterRequest += ctx => {
        ctx.Response
        .WithHeader("Access-Control-Allow-Origin", "*")
        .WithHeader("Access-Control-Allow-Methods", "POST,GET")
        .WithHeader("Access-Control-Allow-Headers", "Accept, Origin, Content-type")
        .WithHeader("Content-Security-Policy", "default-src 'self'")
        .WithHeader("X-Content-Type-Options", "nosniff")
        .WithHeader("X-XSS-Protection", "0")
        .WithHeader("X-Frame-Options", "deny")
        .WithHeader("Strict-Transport-Security", "max-age=31536000; includeSubDomains");
            };
    }

  }
}
