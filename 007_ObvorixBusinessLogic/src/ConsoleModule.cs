/*
 * Exposes console HTTP endpoints through a Nancy module. GET routes report whether exam processes
 * are running, trigger metric uploads, reset program state and count pending offline result files.
 * POST routes read a JSON body to upload one offline result, save offline exam results, or start
 * an update from removable media. Most handlers hand straight off to singletons such as the upload
 * manager, so the module keeps no state beyond its logger.
 */
using System;
using Nancy;
using log4net;
using System.Windows.Forms;
using Nancy.Extensions;
using Newtonsoft.Json;
using System.IO;
using Obvorix.Data;
using Obvorix.Data.ExamResults;
using System.Linq;
using Obvorix.Drivers;
using Obvorix.Common;

namespace Obvorix.BusinessLogic
{
	public class ConsoleModule : NancyModule
	{
		/// <summary>
		/// The "console" base path prefixes every route, so the metrics handler answers at
		/// console/UploadMetrics and the empty key maps to the module root.
		/// </summary>
		public ConsoleModule() : base("console")
		{
			Get[""] = IsExamRunning;
			Get["UploadMetrics"] = UploadMetrics;
			Get["ConsoleRunning"] = IsConsoleRunning;
			Get["OfflineResultCount"] = GetOfflineResultCount;
			Get["DownloadComplete"] = DownloadComplete;
			Post["UploadOffline"] = UploadOffline;
			Post["WriteJson"] = WriteJson;
			Post["UpdateFromDrive"] = UpdateFromDrive;
		}

		private object IsExamRunning(dynamic arg)
		{
			return AreExamsRunning();
		}

		private object UploadMetrics(dynamic arg)
		{
			TELBEZOUploadManager.Instance.UploadClientMetrics(true);
			return true;
		}

		private object IsConsoleRunning(dynamic arg)
		{
			int updateState = 0;
			Log.Info("Looking for Console update available");

			TELBEZOApplicationSettings.Instance.ShowErrorDialog?.Invoke(LocalizationManager.localStrings.General_ChangesRequireRestartNeedLogout);
			return updateState > 0;
		}

		private object DownloadComplete(dynamic arg)
		{
			ProgramManager.Reset();
			
			return true;
		}

		/// <summary>
		/// Gets all the pending results files
		/// </summary>
		/// <param name="arg"></param>
		/// <returns></returns>
		private object GetOfflineResultCount(dynamic arg)
		{
			int count = TELBEZOUploadManager.Instance.LocalMachineResultFileCount;
			return JsonConvert.SerializeObject(count);
		}

		/// <summary>
		/// Uploads a single file specified by the request
		/// </summary>
		/// <param name="arg"></param>
		/// <returns></returns>
		private object UploadOffline(dynamic arg)
		{
			// The body is expected to be a JSON string literal holding the result file path, not a
			// bare path.
			string fileName = JsonConvert.DeserializeObject<string>(Request.Body.AsString());

			// The package name keeps only the numeric stem of the result file, so "123.json"
			// becomes "123.cuf"; a stem that is not a number takes the -1 fallback, giving
			// "-1.cuf".
			string packageFilename = Path.GetFileNameWithoutExtension(fileName).ToIntegerOrDefault(-1) + ".cuf";
			string responseText = TELBEZOUploadManager.Instance.GetTELBEZOExamResultUploadData(fileName, packageFilename);
			return JsonConvert.SerializeObject(responseText);
		}

		/// <summary>
		/// Updates the console from the installer found on the given drive
		/// </summary>
		/// <param name="arg"></param>
		/// <returns></returns>
		private object UpdateFromDrive(dynamic arg)
		{
			string driveLetter = JsonConvert.DeserializeObject<string>(Request.Body.AsString());

			Log.Info("Attempting to update Console from " + driveLetter);

			OfflineUpdater.UpdateFromDrive(driveLetter);
			return true;
		}

		/// <summary>
		/// Sends data to upload manager for local saving -- used only in case of offline data
		/// </summary>
		/// <param name="arg"></param>
		/// <returns></returns>
		private object WriteJson(dynamic arg)
		{
			try
			{
				// The body must carry an ExamResults object and a ResultsDirectory value; a
				// missing property or malformed JSON throws into the catch, which logs and returns
				// false instead of the serialized results.
				dynamic resultsObj = JsonConvert.DeserializeObject(Request.Body.AsString());
				DriverExamResultData results = resultsObj.ExamResults.ToObject<DriverExamResultData>();
				TELBEZOUploadManager.Instance.WriteJsonResults(results, resultsObj.ResultsDirectory.ToString());
				return JsonConvert.SerializeObject(results);

			}
			catch (Exception ex)
			{
				Log.Error("Error in offline write json: " + ex.Message);
				return false;
			}
		}

		private static readonly ILog Log = LogManager.GetLogger(typeof(ConsoleModule));

		private static bool AreExamsRunning()
		{
			try
			{
				foreach (dynamic driver in DriverManager.Instance.Drivers)
				{

					if (driver is HostDriver)
					{
						// Processes are looked up by name without extension, so every ".exe" is
						// stripped from the driver name before searching.
						System.Diagnostics.Process[] processes = System.Diagnostics.Process.GetProcessesByName((driver.DriverName.Replace(".exe", "")));

						if (processes != null && processes.Count() > 0)
						{
							return true;
						}
					}
				}
				// A running process named TestDriver counts as a running exam even when no host
				// driver process was found; any exception during either check is logged and
				// reported as not running.
				var findProcesses = System.Diagnostics.Process.GetProcessesByName("TestDriver");

				if (findProcesses != null && findProcesses.Count() > 0)
				{
					return true;
				}
				return false;
			}
			catch (Exception ex)
			{
				Log.Error("Examrunning exception:" + ex.Message);
				return false;
			}
		}
	}
}
