using System;
using Polly;
using RestSharp;
using log4net;

namespace Obvorix.Compass
{
    /// <summary>
    /// An interface for all RestSharp calls and logging of RestSharp calls
    /// </summary>
    public class RestInterface
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(RestInterface));

       /// <summary>
       /// Post, Post a POST to the endpoint with the provided data
       /// </summary>
       /// <typeparam name="T">The returned object type</typeparam>
       /// <param name="baseUrl">The root url of the endpoint</param>
       /// <param name="endpoint">The endpoint and parameters</param>
       /// <param name="data">The body of the POST</param>
       /// <returns>The RestSharp Response object</returns>
        public IRestResponse<T> Post<T>(string baseUrl, string endpoint, object data) where T : new()
        {
            try
            {
                Log.Info("Calling Endpoint: " + baseUrl + endpoint);

                var request = new RestClient(baseUrl);
                var Request = new RestRequest(endpoint, Method.POST, DataFormat.Json);
                Request.AddJsonBody(data);
                // RestSharp returns an error status in the response rather than throwing, so
                // callers must check StatusCode themselves; this method only logs it.
                var response = request.Post<T>(Request);
                    
                Log.Info($"Response: {response.StatusCode}");
                return response;

            }
            catch (Exception e)
            {
                // The serialized request body is logged with the message so the failing call can
                // be matched to bridator data. The bare throw keeps the original stack trace.
                Log.Info(" Exception: " + e.Message + " - Data: " + Newtonsoft.Json.JsonConvert.SerializeObject(data));
                throw;
            }
        }
    }
}
