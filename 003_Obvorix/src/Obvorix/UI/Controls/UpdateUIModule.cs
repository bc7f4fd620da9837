/*
 * Serves Nancy routes under /Console/Update/UI for the update screen: the update-service URL,
 * available exam programs, and folder selection for importing or exporting update packages.
 * GetAvailableExamVersions returns the ExamMapper program list as a JSON string. On a LAN client
 * that list is sent unchanged; on any other LAN type it first goes through
 * CreateInstalledApplicationPrograms, which prunes a deep copy down to installed products that
 * have a package ID. ImportUpdates and ExportUpdates open a directory dialog on WebFrm and return
 * the selection, or a 406 response when nothing is chosen.
 */
using System;
using Nancy;
using Nancy.Responses;
using Obvorix.BusinessLogic;
using Obvorix.Common;
using Obvorix.Data.Enums;
using Obvorix.Data.Exams;
using Newtonsoft.Json;
using log4net;
using Obvorix.UI.Controls.Forms;


namespace Obvorix.UI.Controls
{
    public class UpdateUIModule : NancyModule
    {

        #region Fields
        /// <summary>
        /// One static logger is shared by all instances, under the UiModule type's name.
        /// </summary>
        private static readonly ILog Log = LogManager.GetLogger(typeof(UiModule));
        private static readonly Object _downloadProgressLock = new Object();
        private static double _downloadProgress;

        #endregion // Fields
        #region Constructors

        /// <summary>
        /// Routes resolve relative to the base path, for example /Console/Update/UI/AvailableExams.
        /// </summary>
        public UpdateUIModule() : base("/Console/Update/UI")
        {
            Get["UpdateServiceUrl"] = GetUpdateServiceUrl;
            Get["AvailableExams"] = GetAvailableExamVersions;
            Post["ImportUpdates"] = ImportUpdates;
            Post["ExportUpdates"] = ExportUpdates;
        }

        public object GetUpdateServiceUrl(dynamic parameters)
        {

            // The same payload as UiModule's UpdateServiceUrl, under this module's own path.
            return new { Success = true, Url = RegistryUtilities.UpdateServiceUrl };
        }

        public object GetAvailableExamVersions(dynamic parameters)
        {
            // Success returns a serialized JSON string, while any exception returns the boolean
            // false, so clients must handle both shapes.
            try
            {
                // A LAN client gets every program unfiltered; any other LAN type gets only
                // installed products.
                if (TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.LANConfiguration.LANType == LanType.Client)
                {
                    return JsonConvert.SerializeObject(ProgramManager.Instance.ExamMapper.Programs);
                }
                else
                {
                    return JsonConvert.SerializeObject(CreateInstalledApplicationPrograms());
                }
            }
            catch (Exception e)
            {
                Log.Warn("Unable to get available Exam Versions from the Program Manager. The UI may not show be showing the user the correct information about the available exams at this time.");
                return false;
            }
        }

        private object CreateInstalledApplicationPrograms()
        {
            // A copy of the ExamMapper's list is pruned, so the list that later callers of
            // ProgramManager see is left as it is.
            var programs = CopyViaJson(ProgramManager.Instance.ExamMapper.Programs);

            // A product is kept only if bridator exam application is installed and it has a non-empty
            // PackageID.
            programs.ForEach(p => p.Suites.ForEach(s => s.InstalledProducts.RemoveAll(pr => !pr.ExamApplicationInstalled || string.IsNullOrEmpty(pr.PackageID))));
            // Pruning cascades: products first, then suites left empty, then programs left empty;
            // a program whose suite A keeps one installed product and whose suite B loses all of
            // them keeps A and drops B.
            programs.ForEach(p => p.Suites.RemoveAll(s => s.InstalledProducts.Count == 0));
            programs.RemoveAll(p => p.Suites.Count == 0);

            return programs;
        }

        /// <summary>
        /// The serialize-then-deserialize round trip yields a deep copy, but only members Json.NET
        /// can write and read back survive it.
        /// </summary>
        private static T CopyViaJson<T>(T source)
        {
            return JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(source));
        }

        #endregion

        #region Methods

        /// <summary>
        /// This returns the string translations as a C# object that we return as JSON
        /// </summary>
        /// <param name="arg"></param>
        /// <returns></returns>
        private object GetLocalizations(dynamic arg)
        {
            // Exposes a subset of the localized strings under shorter keys, mostly by dropping the
            // "Offline_" prefix, so Offline_ButtonSyncNow becomes ButtonSyncNow and
            // Tiles_Title_Offline becomes Title_Offline.
            return new
            {
                Error_Server_UnexpectedError = LocalizationManager.localStrings.Error_Server_UnexpectedError,
                General_Logout = LocalizationManager.localStrings.General_Logout,
                Title_Offline = LocalizationManager.localStrings.Tiles_Title_Offline,
                ButtonSyncNow = LocalizationManager.localStrings.Offline_ButtonSyncNow,
                Button_Install = LocalizationManager.localStrings.Offline_Button_Install,
                Message_DownloadingOffline = LocalizationManager.localStrings.Offline_Message_DownloadingOffline,
                Button_PressToDownloadOffline = LocalizationManager.localStrings.Offline_Button_PressToDownloadOffline,
                Title_ConnectionStatus = LocalizationManager.localStrings.Offline_Title_ConnectionStatus,
                Message_Offline = LocalizationManager.localStrings.Offline_Offline,
                Message_Connected = LocalizationManager.localStrings.Offline_Connected,
                Title_LastSync = LocalizationManager.localStrings.Offline_Title_LastSync,
                Message_SyncToContinue = LocalizationManager.localStrings.Offline_Message_SyncToContinue,
                Message_SyncPeriodRemaining = LocalizationManager.localStrings.Offline_Message_SyncPeriodRemaining,
                Drive_Conditioned = LocalizationManager.localStrings.Offline_Drive_Conditioned,
                Button_Options = LocalizationManager.localStrings.Offline_Button_Options,
                Drive_NeedsConditioned = LocalizationManager.localStrings.Offline_Drive_NeedsConditioned,
                Button_Condition = LocalizationManager.localStrings.Offline_Button_Condition,
                Title_LocalMachine = LocalizationManager.localStrings.Offline_Title_LocalMachine,
                Title_RemovableMedia = LocalizationManager.localStrings.Offline_Title_RemovableMedia,
                Title_ObvorixServer = LocalizationManager.localStrings.Offline_Title_ObvorixServer,
                Message_MultipleResultsPending = LocalizationManager.localStrings.Offline_Message_MultipleResultsPending,
                Message_ResultPending = LocalizationManager.localStrings.Offline_Message_ResultPending,
                Message_MultipleResultsUploaded = LocalizationManager.localStrings.Offline_Message_MultipleResultsUploaded,
                Message_ResultUploaded = LocalizationManager.localStrings.Offline_Message_ResultUploaded,
                Button_Details = LocalizationManager.localStrings.Offline_Button_Details,
                RemovableMedia_NoneDetected = LocalizationManager.localStrings.Offline_RemovableMedia_NoneDetected,
                RemovableMedia_ConditionedSuccessfully = LocalizationManager.localStrings.Offline_RemovableMedia_ConditionedSuccessfully,
                RemovableMedia_ConditionFailed = LocalizationManager.localStrings.Offline_RemovableMedia_ConditionFailed,
                Message_UpdateOffline = LocalizationManager.localStrings.Offline_Message_UpdateOffline
            };
        }

        private object ExportUpdates(dynamic parameters)
        {
            // The string passed to the dialog names the export target; a null result means no
            // directory was chosen.
            dynamic file = WebFrm.Instance.DirectorySelectDialog("Packages/ExportUpdates");
            if(file == null)
            {
                // NotAcceptableResponse produces HTTP 406, which the client reads as a cancelled
                // selection.
                return new NotAcceptableResponse();
            }
            return file;
        }

        private object ImportUpdates(dynamic parameters)
        {
            // Mirrors ExportUpdates with the import target, so both routes share the same
            // null-means-cancelled rule.
            dynamic file = WebFrm.Instance.DirectorySelectDialog("Packages/ImportUpdates");
            if (file == null)
            {
                return new NotAcceptableResponse();
            }
            return file;
        }


        #endregion // Methods
    }
}
