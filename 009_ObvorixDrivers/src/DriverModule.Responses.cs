using Nancy;
using Nancy.Responses;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using log4net;
using System.Threading;
using Obvorix.Data;
using Obvorix.Data.Drivers;
using System.Collections.Generic;
using Obvorix.Data.Enums;
using Exception = System.Exception;


namespace Obvorix.Drivers
{
	public partial class DriverModule : NancyModule
	{
		private static readonly ILog Log = LogManager.GetLogger(typeof(DriverModule));
		public static bool StopPing { get; set; } = false;
		private static DriverFunction LastFunction { get; set; } = DriverFunction.KILL;

		/// <summary>
		/// Set the Driver Logs
		/// </summary>
		public void SetDriverLogs()
		{
			Dictionary<string, DriverState> states = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, DriverState>>(RequestObject.ResultObj.LogIDs.ToString());
			Driver.LogIds = states.Select(m => new Log() { LogId = m.Key, State = m.Value, UploadSuccessful = false })
											 .ToList();

			// Logs still in state NONE are marked as uploaded, so only logs that reached another
			// state count as pending.
			foreach (var log in Driver.LogIds.Where(l => l.State == DriverState.NONE))
			{
				log.UploadSuccessful = true;
			}
		}

		/// <summary>
		/// Upload unstarted driver logs
		/// </summary>
		public void UploadUnstartedDriverLogs()
		{
		}

		/// <summary>
		/// Create a response
		/// </summary>
		/// <param name="nextCommand">Return a specific driver function instead of reading from Driver.NextCommand</param>
		/// <returns></returns>
		private JsonResponse CreateResponse(DriverFunction? nextCommand = null, bool ping = false)
		{
			try
			{
				Driver.LastRequest = DateTime.Now;
				DriverFunction commandToProcess = nextCommand ?? Driver.NextCommand;

				// A preload run never reaches the task list: on bridator first READY_FOR_TASLIST turn
				// the preload flag is cleared, KILL is sent instead and the external process is
				// ended.
				if (Driver.Preload && Driver.NextCommand == DriverFunction.READY_FOR_TASLIST)
				{
					Driver.Preload = false;
					commandToProcess = DriverFunction.KILL;
					KillOnClose(commandToProcess.ToString());
				}

				JsonResponse response = null;

				// Pings skip the request success check; every other call runs it before the
				// command is chosen.
				if (ping == false)
				{
					CheckRequestIsSuccess();
				}

				switch (commandToProcess)
				{

					case DriverFunction.INITIALIZE:
						Driver.IsReadyForCleanup = false;
						response = CreateResponse(Driver.StartExamData, commandToProcess);
						// After start data is sent, later calls answer READY_FOR_TASLIST until
						// another command is set.
						Driver.NextCommand = DriverFunction.READY_FOR_TASLIST;
						break;

					case DriverFunction.READY_FOR_TASLIST:
						response = CreateResponse(null, DriverFunction.READY_FOR_TASLIST);
						break;
					case DriverFunction.SWITCH:
					case DriverFunction.Paused:
						response = CreateResponse(null, commandToProcess);
						break;

					case DriverFunction.GET_EXAMS:
						if (Driver.ExamsAvailable != null && Driver.ExamsAvailable.Exams.Count > 0)
						{
							response = CreateResponse(new { Exams = Driver.ExamsAvailable.Exams.Keys.ToList(), examID = "" }, commandToProcess);
						}

						break;

					case DriverFunction.SET_EXAM_ID:
					case DriverFunction.START_EXAM:
					case DriverFunction.END_EXAM:
					case DriverFunction.PAUSE_EXAM:
					case DriverFunction.PAGE_FINISHED:
					case DriverFunction.END_DATA:
					case DriverFunction.GetDriverLog:
					case DriverFunction.CleanupExam:
					case DriverFunction.GetActivityLog:
					case DriverFunction.GetResultBinFile:
						if (Driver.StartExamData != null)
						{
							response = CreateResponse(Driver.StartExamData.CandidateExamID, commandToProcess);
						}
						break;

					case DriverFunction.READY:
					case DriverFunction.LOGS_FINISHED:
						// The header carries Driver.NextCommand, not the matched case, so READY is
						// sent once and every later call answers LOGS_FINISHED.
						response = CreateResponse(null, Driver.NextCommand);
						if (Driver.NextCommand == DriverFunction.READY) Driver.NextCommand = DriverFunction.LOGS_FINISHED;
						break;

					case DriverFunction.RESUME_EXAM:
						response = CreateResponse(Driver.ResumeTime, Driver.NextCommand);
						// Resume time is sent once; the next call moves on to the task list.
						if (Driver.NextCommand == DriverFunction.RESUME_EXAM) Driver.NextCommand = DriverFunction.READY_FOR_TASLIST;
						break;

				}

				// Any command that produced no response (no exams, no start data, or an unhandled
				// value) falls back to KILL, which also sets StopPing.
				response = response ?? CreateResponse(null, DriverFunction.KILL);

				return response;
			}
			catch (Exception ex)
			{
				Log.Error(ex); throw;
			}
		}

		/// <summary>
		/// KILL driver process of pid won't quit
		/// </summary>
		/// <param name="nextfunction"></param>
		private void KillOnClose(string nextfunction)
		{
			if (nextfunction == DriverFunction.KILL.ToString())
			{
				try
				{
					// Waits half a second so the process can quit on bridator own before only the first
					// process matching the name, without ".exe", is killed.
					Thread.Sleep(500);
					Process proc = Process.GetProcessesByName(Driver.DriverName.Replace(".exe", "")).FirstOrDefault();
					if (proc != null)
					{
						proc.Kill();
					}
				}
				catch (Exception) { } //suppress all exceptions
			}
		}

		/// <summary>
		/// Create a response
		/// </summary>
		/// <param name="input"></param>
		/// <param name="nextCommand"></param>
		/// <returns></returns>
		private JsonResponse CreateResponse(object input, DriverFunction nextCommand)
		{
			var r = new JsonResponse(input, new DefaultJsonSerializer { RetainCasing = true });

			r.Headers.Add("NextDriverFunction", StepName(nextCommand));
			// Only a change of command is logged, so repeated pings with the same command do not
			// flood the log.
			if (nextCommand != LastFunction) Log.Info("Creating response with NextDriverFunction: " + nextCommand.ToString());
			LastFunction = nextCommand;
			if (nextCommand == DriverFunction.KILL) StopPing = true;

			return r;

		}

		/// <summary>
		/// A step with several names (KILL and Close, Fulfillment and GetActivityLog, ...) is named
		/// as declared first, the name the driver parses; ToString may give any of them.
		/// </summary>
		private static string StepName(DriverFunction step)
		{
			return typeof(DriverFunction).GetFields(BindingFlags.Public | BindingFlags.Static).First(field => step.Equals(field.GetValue(null))).Name;
		}

		private string GetText(string fileName)
		{
			// A value longer than 250 characters or naming no existing file is returned as given,
			// so the argument may be either a path or the text itself.
			if (fileName.Length <= 250 && File.Exists(fileName))
			{
				return File.ReadAllText(fileName);
			}
			else
				return fileName;
		}


	}
}
