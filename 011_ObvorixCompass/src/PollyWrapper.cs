/*
 * Builds a retry policy for RestSharp calls, driven by two app settings, that retries on any
 * thrown exception or on a response whose status code is in a fixed transient list.
 */
using System;
using log4net;
using Polly;
using RestSharp;
using System.Configuration;
using System.Linq;
using System.Net;

namespace Obvorix.Compass
{
  public class PollyWrapper
  {
    public static Polly.Policy<IRestResponse<TResult>> BuildPolicy<TResult>(ILog Log)
    {
      var httpStatusCodes = new[] { HttpStatusCode.RequestTimeout, HttpStatusCode.InternalServerError, HttpStatusCode.BadGateway, HttpStatusCode.ServiceUnavailable,
  HttpStatusCode.GatewayTimeout };

      var timesToRetry = 0;
      // A missing or non-numeric setting leaves 0, which means no retries.
      int.TryParse(ConfigurationManager.AppSettings["TimesToRetry"], out timesToRetry);

      var waitBetweenRetryTime = 0;
      int.TryParse(ConfigurationManager.AppSettings["WaitBetweenRetryTime"], out waitBetweenRetryTime);

      return Policy.Handle<System.Exception>()
          .OrResult<IRestResponse<TResult>>(r => httpStatusCodes.Contains(r.StatusCode))
          .WaitAndRetry(timesToRetry, retryAttempt =>
          {
            // Waits grow linearly: with WaitBetweenRetryTime at 2, attempts 1, 2 and 3 sleep 2, 4
            // and 6 seconds.
            TimeSpan sleepDuration = TimeSpan.FromSeconds(retryAttempt * waitBetweenRetryTime);

            Log.Info($"Retry Attempt: {retryAttempt} Waiting {sleepDuration.TotalSeconds} seconds");

            return sleepDuration;
          });
    }
  }
}
