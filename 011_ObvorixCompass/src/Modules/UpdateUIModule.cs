/*
 * Serves the update console's UI calls over Nancy routes under /Console/Update/UI. It returns the
 * exam list as a JSON string, and passes import and export requests to a directory selection
 * dialog on the main form. When a LAN type is configured, the exam list is pruned to installed
 * products before it is serialized.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using log4net;
using Nancy;
using Nancy.Responses;
using Newtonsoft.Json;
using Obvorix.Common;
using Obvorix.BusinessLogic;
using Obvorix.Compass.Forms;
using Obvorix.Compass.Properties;


namespace Obvorix.Compass.Modules
{
	public class UpdateUIModule : NancyModule
	{
	    private static readonly ILog Log = LogManager.GetLogger(typeof(UiModule));
        private static double _downloadProgress;
		private static readonly object _downloadProgressLock = new object();

		/// <summary>
		/// Route keys are relative to the base path, so the exam list is served at GET
		/// /Console/Update/UI/AvailableExams.
		/// </summary>
		public UpdateUIModule() : base("/Console/Update/UI")
		{
			//Presentation Layer Calls
			Get["AvailableExams"] = GetAvailableExamVersions;
			Post["ImportUpdates"] = ImportUpdates;
            Post["ExportUpdates"] = ExportUpdates;  
		}

		public object GetUpdateServiceUrl(object parameters)
		{
			return new { success = true, UpdateUrl = RegistryUtilities.UpdateServiceUrl };
		}

        public object GetAvailableExamVersions(object parameters)
        {
            try
            {
                // LanType.None sends the full program list; any other LAN type sends the pruned
                // copy.
                return (TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.LANConfiguration.LANType == Data.Enums.LanType.None)
                    ? JsonConvert.SerializeObject(ProgramManager.Instance.ExamMapper.Programs)
                    : JsonConvert.SerializeObject(CreateInstalledApplicationPrograms());
            }
            catch (Exception)
            {
                Log.Warn("Unable to get available Exam Versions from the Program Manager. The UI may not show be showing the user the correct information about the available exams at this time.");
                // On failure the caller gets the boolean false instead of a JSON string, so the UI
                // must handle both.
                return false; 
            }
        }

        private object CreateInstalledApplicationPrograms()
        {
            var programs = new List<Data.Exams.Program>();
            // The JSON round trip builds new Program objects, so the removals below leave
            // ProgramManager's shared list untouched.
            programs = JsonConvert.DeserializeObject<List<Data.Exams.Program>>(JsonConvert.SerializeObject(ProgramManager.Instance.ExamMapper.Programs));
            // Pruning runs from the inside out. For example, a suite whose only product lacks a
            // PackageID is emptied here and removed next, and a program holding only that suite is
            // then removed.
            programs.ForEach(p => p.Suites.ForEach(s => s.InstalledProducts.RemoveAll(pr => (!pr.ExamApplicationInstalled || String.IsNullOrEmpty(pr.PackageID)))));
            programs.ForEach(p => p.Suites.RemoveAll(s => s.InstalledProducts.Count == 0));
            programs.RemoveAll(p => (p.Suites.Count == 0));
            return programs;
        }

        private object ExportUpdates(object parameters)
        {
            // A null dialog result becomes a 406 Not Acceptable response; any other result is
            // returned as it is.
            object response = WebFrm.Instance.DirectorySelectDialog("Packages/ExportUpdates");
            if (response == null)
            {
                return new NotAcceptableResponse();
            }

            return response;
        }

        private object ImportUpdates(object parameters)
        {
            object response = WebFrm.Instance.DirectorySelectDialog("Packages/ImportUpdates");
            if (response == null)
            {
                return new NotAcceptableResponse();
            }
            return response;

        }
	}
}
