namespace Common.Web.Services
{
	using System.Security.Policy;
	using log4net;
	using System;
	using Obvorix.Common;
	using Obvorix.Common.Web;
	using System.Security.Authentication;
	using System.Net.Http;
	using System.Net;

	/// <summary>
	/// Rest web services wrapper, containing all necessary methods for posting, getting, etc.
	/// </summary>
	public class Rest
	{
		public ServiceAuthorization Authorization { get; protected set; }
		public string Server { get; protected set; }
		public DSFWebProxy Proxy { get; protected set; }

		/// <summary>
		/// Gets the SAK API Route 
		/// </summary>
		/// <value> The SAK API route.</value> 
		public string Route { get; protected set; } = "";

		#region RESTAPI
		/// <summary>
		/// Sends a get request to the specified path
		/// </summary>
		/// <param name="path">where request goes to</param>
		/// <returns>Json from that path</returns>
		public dynamic GetIt(string path)
		{
			try
			{
				// The path is appended to Route, which defaults to empty, so a subclass that sets
				// Route prefixes every call.
				Obvorix.Common.Web.Client c = new Obvorix.Common.Web.Client(Server, Route + path, (object)this.Authorization, this.Proxy);
				dynamic r = c.Get(false);  // dynamic allows external caller to resolve it

				return r;
			}
			catch (Exception)
			{
				// Every failure, including network and authorization errors, collapses to null;
				// callers cannot tell an error from an empty reply.
				return null;
			}
		}
		#endregion
	}
}
