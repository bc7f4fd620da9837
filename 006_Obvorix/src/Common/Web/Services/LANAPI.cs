namespace Common.Web.Services
{
	using System.Linq;
	using log4net;
	using Newtonsoft.Json;

	/// <summary>
	/// LAN API, extended from Rest web service. Used to hit the LAN services endpoint on LAN server
	/// </summary>
	public class LANAPI : Rest
	{
		/// <summary>
		///  needed to be set to get lan server, when it is accessed outside SAKENrollment
		/// </summary>
		public static string LanServer { get; set; }

		/// <summary>
		/// Logger for the LANAPI class
		/// </summary>
		private static readonly ILog Log = LogManager.GetLogger(typeof(LANAPI));

		/// <summary>
		/// Initializes a new instance of the <see cref="LANAPI"/> class.
		/// </summary>
		public LANAPI()
		{
			// LanServer is read once here, so it must be set before constructing; changing it
			// later does not move existing instances.
			this.Server = LanServer;
		}

		/// <summary>
		/// check to see if server is running
		/// </summary>
		/// <returns> the json returned from the server</returns>
		public dynamic IsServerRunning()
		{
			dynamic json = this.GetIt("ServerIsRunning");

			if (json != null)
			{
				// GetIt returns the raw response body, which is parsed again here; a body that is
				// not JSON throws to the caller rather than yielding false.
				dynamic temp = JsonConvert.DeserializeObject(json);
				return temp.ServerIsRunning;
			}

			// Any failed request (GetIt returns null on exception) reads as "not running".
			return false;
		}

		/// <summary>
		/// get the language code from Lan Server
		/// </summary>
		/// <returns> the language code sent from the lan server</returns>
		public dynamic GetServerLanguage()
		{
			dynamic json = this.GetIt("Language");

			if (json != null)
			{
				dynamic temp = JsonConvert.DeserializeObject(json);
				return temp.LanguageCode;
			}

			// An unreachable server yields an empty code, not null, so callers can compare strings
			// directly.
			return string.Empty;
		}
	}
}
