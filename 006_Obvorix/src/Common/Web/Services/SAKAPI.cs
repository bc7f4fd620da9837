namespace Common.Web.Services
{
	using System;
	using System.Collections.Generic;
	using log4net;
	using Newtonsoft.Json;
	using Obvorix.Common;

	/// <summary>
	/// SAK API. Used to hit the SAK services endpoint on CMMS
	/// </summary>
	public static class SAKAPI
	{
		/// <summary>
		/// Logger for the SAKAPI class
		/// </summary>
		private static readonly ILog Log = LogManager.GetLogger(typeof(Obvorix.Common.Web.Services.ConsoleAPI));

		private static string _server;
		public static string Server {
			get 
			{
				return _server;
			}
			set
			{
				// Null or empty assignments are ignored, so once set the server can be changed but
				// never cleared.
				if (!string.IsNullOrEmpty(value))
				{
					// Logging to the central service is enabled only once a usable server is
					// known.
					SAKLogger.IsLogReady = true;
					_server = value;
				}
			}
		}


		private static readonly string Route = "sak/";

		/// <summary>
		/// <para>Sends a POST request to the specified path.</para>
		/// <para>Called by all SAK-based API functions.</para>
		/// </summary>
		/// <typeparam name="T"><para>The type of data sent in the body of the request.</para></typeparam>
		/// <param name="path"><para>The path to use for the request.</para></param>
		/// <param name="data"><para>The type-specific data sent in the body of the request.</para></param>
		/// <returns><para>The JSON data returned from the request.</para></returns>
		private static dynamic PostIt<T>(string path, T data)
		{
			try
			{
				var client = new RestSharp.RestClient(Server);
				// Route ends with a slash, so paths passed in must not start with one.
				var request = new RestSharp.RestRequest(Route + path) { Method = RestSharp.Method.POST };
				request.AddHeader("Content-Type", "application/json");
				request.AddParameter("application/json", Newtonsoft.Json.JsonConvert.SerializeObject(data), RestSharp.ParameterType.RequestBody);
				// An empty or non-JSON body may deserialize to null rather than throwing; only
				// thrown errors reach the catch below.
				var json = JSONMethods.DeserializeObject(client.Execute(request).Content);
				return json;
			}
			catch
			{
				#region Debugging to see if the server is receiving request with data
				// The whole request body is written to the debug log on failure, so anything in
				// the data ends up in the log file.
				Log.Debug(Server + Route + path + "\r\nData in WebRequest that errored: " + Newtonsoft.Json.JsonConvert.SerializeObject(data, Newtonsoft.Json.Formatting.Indented));
				#endregion
			}

			// Reached only after an exception; callers receive null and must check for it.
			return null;
		}

		/// <summary>
		/// <para>Posts a list of log entries.</para>
		/// </summary>
		/// <param name="messageData"><para>The message object containing log messages.</para></param>
		/// <returns>JSON data as response from the log.</returns>
		public static dynamic LogMessages(LogMessages messageData)
		{
			// Log entries are tagged with a fixed application name in the query string.
			return PostIt<LogMessages>("SAKLogging/logMessages?application=compassLocal", messageData);
		}


		/// <summary>
		/// Gets active list of feature flags.
		/// </summary>
		/// <returns> List following featuer flag model</returns>
		public static List<FeatureFlag> GetFeatureFlags()
		{
			string path = "v1/FeatureFlag?isActive=true";
			try
			{
				var client = new RestSharp.RestClient(Server);
				var request = new RestSharp.RestRequest(Route + path) { Method = RestSharp.Method.GET };
                // If the response content deserializes to null the cast returns null, so callers
                // may get null as well as a list.
                return (List<FeatureFlag>)JSONMethods.DeserializeObject(typeof(List<FeatureFlag>), client.Execute(request).Content);
			}
			catch
			{
				Log.Debug(Server + Route + path + "\r\nError Getting Feature Flags");
				// On failure an empty list is returned, so every flag reads as inactive rather
				// than the call failing.
				return new List<FeatureFlag>();
			}
		}
	}
}
