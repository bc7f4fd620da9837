/*
 * Finds the running host driver named in the request route and handles two driver callbacks: a
 * default endpoint that marks initialization complete and may start a ping thread, and a health
 * check that records whether the driver can run. Both endpoints call GetDriver first, which stores
 * the match in the shared Driver member that their later steps read.
 */
using Obvorix.Data.Drivers;
using Obvorix.Data.Enums;
using Common;

using log4net;
using Nancy;
using Nancy.Extensions;
using Nancy.ModelBinding;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

using System.IO;

using System.Linq;
using System.Threading;


namespace Obvorix.Drivers
{
	public partial class DriverModule : NancyModule
	{
		public HostDriver GetDriver(dynamic parameters)
		{
			if (parameters == null)
			{
				Log.Warn($"Driver did not implement API correctly: DriverName cannot be null");
				throw new ArgumentNullException("DriverName cannot be null");
			}
			
			//Find running Driver
			if (ApiServerHost.Drivers == null || ApiServerHost.Drivers.Count < 1)
			{
				Log.Warn($"Driver did not implement API correctly: There are currently no driver");
				throw new InvalidDataException("There are currently no drivers");
			}

			try
			{
				// Only HostDriver entries whose DriverName equals the route's DriverName are
				// candidates.
				var drivers = ApiServerHost.Drivers.Where(driver =>
					driver is HostDriver &&
					((HostDriver)driver).DriverName == parameters.DriverName
					).Select(driver => driver as HostDriver);

				if (drivers.Count() == 1)
				{
					Driver = drivers.FirstOrDefault();
				}
				else
				{
					// With several matches and a "ver" parameter, picks the driver whose
					// DriverPath parent folder name equals ver (CreateDirectory also creates a
					// missing folder); First throws when nothing matches, which lands in the
					// catch.
					Driver = drivers.First(driver =>
						!((IDictionary<string, object>)parameters).ContainsKey("ver") || (
							 !String.IsNullOrEmpty(driver.DriverPath) &&
							 Directory.CreateDirectory(driver.DriverPath.ToString()).Parent?.Name == parameters.ver.ToString()));
				}
			}
			catch (Exception ex)
			{
				Log.Error(ex);
				// Any failure falls back to the first registered driver, giving null if it is not
				// a HostDriver.
				Driver = ApiServerHost.Drivers[0] as HostDriver;
			}




			if (Context?.Request.Method != "GET")
			{
				var request = this.RequestObject;
			}

			return Driver;
		}

		/// <summary>
		/// This will handle calls to any endpoint
		/// </summary>
		/// <param name="parameters">Incoming URL params</param>
		/// <returns></returns>
		public object DefaultEndpoint(dynamic parameters)
		{
			
			GetDriver(parameters);
			_ = FileTrack;

			// The ping thread starts only before the driver's first recorded request, and StopPing
			// is cleared first.
			if (Driver.StartExamData?.PingRequired == true && Driver.LastRequest == DateTime.MinValue)
			{
				StopPing = false;
				var pingThread = new Thread(() => CheckPing(parameters));
				pingThread.Start();
			}
			Driver.IsInitCompleted = true;
			Driver.InitCompletedEvent.Set();
			return CreateResponse(null, false);
		}

		public object HealthCheck(dynamic parameters)
		{
			
			GetDriver(parameters);
			// With no result object, replies GOODBYE without marking the health check completed.
			if (IsResultObjNull)
				return CreateResponse(DriverFunction.GOODBYE);
		

			Driver.IsHealthCheckCompleted = true;
			Driver.IsRunnable = RequestObject.ResultObj.IsRunnable;
			return CreateResponse(DriverFunction.GOODBYE);
			
		}
	}
}
