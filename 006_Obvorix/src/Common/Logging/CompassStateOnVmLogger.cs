namespace Common.Logging
{
	using Common.Web.Services;
	using log4net;
	using System;

	/// <summary>
	/// Sends VM state only when running in the cloud environment with a known machine name.
	/// </summary>
	public static class CompassStateOnVmLogger
	{
		private static readonly ILog _logger = LogManager.GetLogger(typeof(CompassStateOnVmLogger));
		/// <summary>
		/// Sends a log of the current compass state on the VM
		/// </summary>
		/// <param name="state">Compass state in cloud to be log for this VM</param>
		/// <param name="errorDetails">If in Error state, we should add a error details</param>
		public static void Log(CompassState state, String errorDetails = null)
		{
			// Outside the cloud, or with no machine name, the call does nothing.
			if (!string.IsNullOrEmpty(Environment.MachineName) && EnvironmentUtilities.IsCompassCloud())
			{
				_logger.Info($"Sending VM Compass State change for logging. compassState={state.ToString()}, machineName={Environment.MachineName}, errorDetails={errorDetails}");
				AzureAPI.AddCompassStateLogOnVm(Environment.MachineName, state, errorDetails);
			}
		}
	}
}
