/*
 * Runs a legacy BRIDATOR exam through native calls into BRIDATORLauncher.dll and manages the files
 * and registry values around it. ExecuteStartExamMethod drives one delivery in a fixed order. It
 * sets lockdown and MOUS mode values, backs up system settings through
 * LegacyIQSystemBRIDATORHealer, copies the Office and exam res files within the RES Files folder
 * and writes exam values under HKCU\Software\StarterInfo. It then calls LaunchTest and scores the
 * .jud result. ResultCleanup and PerformCleanUp undo a delivery by deleting per-exam files and
 * calling RestoreSystem. The exam in progress comes from the inherited _StartExamData, and every
 * folder is derived from _DriverInitializationDirectory and created on first request.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;
using Microsoft.Win32;
using Obvorix.Common;
using log4net;
using Obvorix.Data;
using Obvorix.Data.Enums;
using Obvorix.Data.ExamResults;
using static Obvorix.Common.InputOutputOperations;


namespace Obvorix.Drivers
{  
    public sealed partial class BRIDATORDriverWrapperManager : DriverWrapperManager, IDriverWrapperManager
    {
        #region "Private Static Constant Fields"

        private static readonly ILog Log = LogManager.GetLogger(typeof(BRIDATORDriverWrapperManager));

        /// <summary>
        /// Mode flags under the MOUS keys are written as the strings True and False, not as
        /// numbers.
        /// </summary>
        private const string RegistryKey_RegistryFalseValue                     = "False";
        private const string RegistryKey_RegistryTrueValue                      = "True";

        /// <summary>
        /// StarterInfo is filled by PrepareExam and CopyExamResFileToUserTestPath for each
        /// delivery.
        /// </summary>
        private const string BRIDATORRegistryKey_ExamInfoKeyLocation                 = @"Software\StarterInfo";
        private const string BRIDATORRegistryKey_LauncherKeyLocation                 = @"Software\VB and VBA Program Settings\BRIDATOR\Test";
        /// <summary>
        /// CheckAndConfigureExamMode writes the Test Launcher and BRIDATOR\Test values only when
        /// this MOUS key already exists.
        /// </summary>
        private const string BRIDATORRegistryKey_MOUSKeyLocation                     = @"Software\VB and VBA Program Settings\MOUS";
        private const string BRIDATORRegistryKey_TestLauncherKeyLocation             = @"Software\VB and VBA Program Settings\MOUS\Test Launcher";

        
        private const string BRIDATORRegistrySubKey_ADAKeyName                       = "Disability";
        private const string BRIDATORRegistrySubKey_BetaCommentsKeyName              = "UseBetaComments";
        private const string BRIDATORRegistrySubKey_CityKeyName                      = "UserCity";
        private const string BRIDATORRegistrySubKey_ClickIDKeyName                   = "ClickID";
        private const string BRIDATORRegistrySubKey_CountryKeyName                   = "UserCountry";
        private const string BRIDATORRegistrySubKey_EmailKeyName                     = "UserEmail";
        private const string BRIDATORRegistrySubKey_FirstNameKeyName                 = "UserFirstName";
        private const string BRIDATORRegistrySubKey_ForceSequentialKeyName           = "ForceSequential";
        private const string BRIDATORRegistrySubKey_FormIDKeyName                    = "FormID";
        private const string BRIDATORRegistrySubKey_LanguageKeyName                  = "InitialLanguage";
        private const string BRIDATORRegistrySubKey_LastNameKeyName                  = "UserLastName";
        private const string BRIDATORRegistrySubKey_PhoneKeyName                     = "UserPhone";
        private const string BRIDATORRegistrySubKey_QAModeKeyName                    = "QAMode";
        private const string BRIDATORRegistrySubKey_QAFlagKeyName                    = "QAFlag";
        private const string BRIDATORRegistrySubKey_RehearsalKeyName                 = "Rehearsal";
        private const string BRIDATORRegistrySubKey_ResFileDirKeyName                = "ResFileDir";
        private const string BRIDATORRegistrySubKey_ResultDirKeyName                 = "ResultDir";
        private const string BRIDATORRegistrySubKey_StateKeyName                     = "UserState";
        private const string BRIDATORRegistrySubKey_StreetKeyName                    = "UserStreet";
        private const string BRIDATORRegistrySubKey_TestDirKeyName                   = "TestDir";
        private const string BRIDATORRegistrySubKey_TestParamsKeyName                = "TestParams";
        private const string BRIDATORRegistrySubKey_TestStartedKeyName               = "TestStarted";
        private const string BRIDATORRegistrySubKey_ZipKeyName                       = "UserZip";

        /// <summary>
        /// Copied in place of the exam's own LegacyOfficeResFile for configuration tests;
        /// RemoveOldResFiles keeps it.
        /// </summary>
        private const string RehearsalResFileName                               = "2007office.res";
        /// <summary>
        /// Fixed name that each Office res copy is given in RES Files, replacing the previous copy.
        /// </summary>
        private const string ShortenedResFileName                               = "office.res";
        
        /// <summary>
        /// Used as the first part of the TestParams path and, in the healer, as the exact name of
        /// the policies subkey that RestoreSystem replaces.
        /// </summary>
        private const string OfficeResFileNamePrefix                            = "Office";
        #endregion

        #region "Variables"
        /// <summary>
        /// Creates the BRIDATOR driver wrapper instance
        /// </summary>
        /// <param name="DriverInitializationDirectory"></param>
        /// <param name="DriverAssemblyFile"></param>
        public BRIDATORDriverWrapperManager(string DriverInitializationDirectory, string DriverAssemblyFile): base(DriverInitializationDirectory, DriverAssemblyFile)
        {
            // The engine is reached through BRIDATORLauncher.dll calls in ExecuteStartExamMethod, so no
            // separate process is started.
            RunProcess = false;
            ExamEngine = ExamEngineType.BRIDATOR;
        }
        #endregion

        #region "Properties"
        /// <summary>
        /// Gets or sets the drivers version information
        /// </summary>
        public String DriverVersionInfo { get; set; }
        
        /// <summary>
        /// Gets teh drivers path
        /// </summary>
        public String DriverPath { get; set; }

        
        #endregion

        


        /// <summary>
        /// Static so it can be asked without an instance; the explicit interface member below
        /// forwards to it because a static method cannot itself implement an instance interface
        /// member.
        /// </summary>
        public static string GetNodeTagIdentifier()
        {
            return "BRIDATOREngine";
        }
        string IDriverWrapperManager.GetNodeTagIdentifier()
        {
            return BRIDATORDriverWrapperManager.GetNodeTagIdentifier();
        }


        /// <summary>
        /// Same static-plus-forwarder pattern as GetNodeTagIdentifier.
        /// </summary>
        public static string GetNodeFilename()
        {
            return "BRIDATOR MOS Setup.exe";
        }
        string IDriverWrapperManager.GetNodeFilename()
        {
            return BRIDATORDriverWrapperManager.GetNodeFilename();
        }
        /// <summary>
        /// Retrieves a list of the exam result files for the current exam
        /// </summary>
        /// <returns></returns>
        protected override List<ExamResultFileData> GetExamResultFilesForCurrentExam()
        {
            // Null, not an empty list, is returned when no exam is loaded. Otherwise the result,
            // artifact and log files are each added only if the name is not empty and the file
            // exists, so the list may be empty.
            List<ExamResultFileData> ExamResultFiles = new List<ExamResultFileData>();

            if (_StartExamData != null)
            {
                string ExamResultFileName = GetCurrentExamResultFileName();
                string ExamArtifactFileName = GetCurrentExamArtifactFileName();
                string ExamLogFileName = GetCurrentExamLogFileName();

                if (!String.IsNullOrEmpty(ExamResultFileName) && File.Exists(ExamResultFileName))
                {
                    ExamResultFiles.Add(new ExamResultFileData() { ExamResultFileName = ExamResultFileName, ExamResultFileType = ExamResultFileTypes.ExamResult });
                }
                if (!String.IsNullOrEmpty(ExamArtifactFileName) && File.Exists(ExamArtifactFileName))
                {
                    ExamResultFiles.Add(new ExamResultFileData() { ExamResultFileName = ExamArtifactFileName, ExamResultFileType = ExamResultFileTypes.ExamArtifact });
                }
                if (!String.IsNullOrEmpty(ExamLogFileName) && File.Exists(ExamLogFileName))
                {
                    ExamResultFiles.Add(new ExamResultFileData() { ExamResultFileName = ExamLogFileName, ExamResultFileType = ExamResultFileTypes.Log });
                }
                return ExamResultFiles;
            }
            return null;
        }

        /// <summary>
        /// Retrieves the list of the supported section analysis code ids
        /// </summary>
        /// <returns></returns>
        public override List<DriverScoringManager.SectionAnalysisCodeIDs> GetSupportedSectionAnalysisCodeIDs()
        {
            // GetScoringResults parses the exam version's SectionAnalysisCodeID into this enum;
            // these three are the values reported as supported.
            return new List<DriverScoringManager.SectionAnalysisCodeIDs>()
            {
                DriverScoringManager.SectionAnalysisCodeIDs.Legacy_Method,
                DriverScoringManager.SectionAnalysisCodeIDs.XP_Method,
                DriverScoringManager.SectionAnalysisCodeIDs.Gestalt
            };
        }
        

        /// <summary>
        /// Checks to see if the exam engine initialized had the associated exam and the associated files are readily available
        /// </summary>
        /// <param name="ExamVersion">The exam version to check</param>
        /// <returns>TRUE - if the exam files were available, FALSE - otherwise</returns>
        public override bool IsExamAvailable(dynamic ExamVersion)
        {
            // ExamVersion is dynamic, so member lookups bind at run time; the || order makes the
            // later checks run only when ExamVersion is not null.
            if (ExamVersion == null || ExamVersion.TestEngineDLL == null || String.IsNullOrEmpty(ExamVersion.ExamFileName))
                return false;

            string ExamFilePath = "";
            // The path is RES Files, then ExamFilePath when present, then ExamFileName; e.g.
            // ExamFilePath 2016 and ExamFileName EXM2016_A.res give RES Files\2016\EXM2016_A.res
            // under the driver folder. Asking for the folder creates it if missing.
            if (String.IsNullOrEmpty(ExamVersion.ExamFilePath))
                ExamFilePath = CombinePaths(new string[] { GetExamsWorkingDirectory(), ExamVersion.ExamFileName });
            else
                ExamFilePath = CombinePaths(new string[] { GetExamsWorkingDirectory(), ExamVersion.ExamFilePath, ExamVersion.ExamFileName });

            return File.Exists(ExamFilePath);
        }


        /// <summary>
        /// Performs the necessary steps to perform cleanup of files once the results have been loaded and uploaded to the central server
        /// </summary>
        /// <param name="ClientExamID"></param>
        /// <returns></returns>
        public override OperationResult ResultCleanup(object ClientExamID)
        {
            // Per-exam files are deleted before RestoreSystem runs; any exception, including one
            // RestoreSystem rethrows, becomes a failed result instead of propagating.
            try
            {
                // The .bridator artifact and .jud result are named after the client exam id, matching
                // the names built in GetCurrentExamArtifactFileName and
                // GetCurrentExamResultFileName.
                string ArtifactFileName = CombinePaths(new string[] { GetUserResultsStorageDirectory(), ClientExamID + ".bridator" });
                DeleteFile(ArtifactFileName);

                // The .jud and .bridator names match those built by GetCurrentExamResultFileName
                // and GetCurrentExamArtifactFileName.
                string ResultFileName = CombinePaths(new string[] { GetUserResultsStorageDirectory(), ClientExamID + ".jud" });
                DeleteFile(ResultFileName);
                
                //Removes the tests from the user's test directory
                string TestFileName = CombinePaths(new string[] { GetUserTestsStorageDirectory(), ClientExamID.ToString() });
                // The tests folder entry for this exam is named by the client exam id alone, with
                // no extension.
                DeleteFile(TestFileName);

                

                //Performs the BRIDATOR System Healing
                LegacyIQSystemBRIDATORHealer.RestoreSystem(GetUserResultsStorageDirectory());


                return OperationResult.CreateSuccessResult(true);
            }
            catch (Exception ex)
            {
                return OperationResult.CreateFailedResult(ex);
            }
        }



        /// <summary>
        /// Performs a call to the appropriate things to perform cleanup of the user environment that may have been left behind by a previous exam delivery
        /// </summary>
        public override OperationResult PerformCleanUp()
        {
            // RestoreSystem runs first; if it throws, the error is logged, the diagnostic test and
            // old res files are left in place, and the method still reports success.
            try
            {
                //Performs the BRIDATOR System Healing
                LegacyIQSystemBRIDATORHealer.RestoreSystem(GetUserResultsStorageDirectory());
                
                
                // Each of these two swallows its own errors, so neither stops the other.
                RemoveDiagnosticTest();
                RemoveOldResFiles();
            }
            catch (Exception ex)
            {
                Log.Error("Unable to clean up OldBRIDATOR things: " + ex.Message, ex);
            }
            return OperationResult.CreateSuccessResult(true);
        }
        
        /// <summary>
        /// Executes the associated start exam methods to kick off the exam
        /// </summary>
        /// <returns></returns>
        protected override OperationResult ExecuteStartExamMethod()
        {
            // Each step ends the sequence on a null or failed result, and any exception becomes a
            // failed result. Settings backed up here are not restored on failure; that is left to
            // ResultCleanup or PerformCleanUp.
            OperationResult RequestResults = new OperationResult();
            try
            {
                //ESTABLISH IF SYSTEM IS READY TO RUN BRIDATOR EXAMS
                RequestResults = this.CheckAndConfigureExamMode();
                // BackupSystem runs next, and a false from it stops the exam before any res file
                // is copied.
                if (RequestResults.IsNullOrFailed())
                    return RequestResults;

                //Performs the BRIDATOR System Healing
                if (!LegacyIQSystemBRIDATORHealer.BackupSystem(GetUserResultsStorageDirectory()))
                    return OperationResult.CreateFailedResult("Unable to backup the system for Legacy BRIDATOR Healing");


                //SYSTEM IS READY TO RUN THIS EXAM
                RequestResults = this.CopyOfficeResFileToUserTestPath();
                // The success result carries the office.res path, but only failure is checked
                // here.
                if (RequestResults.IsNullOrFailed())
                    return RequestResults;

                // Besides copying the exam res file, this step writes TestParams under
                // StarterInfo.
                RequestResults = this.CopyExamResFileToUserTestPath();
                if (RequestResults.IsNullOrFailed())
                    return RequestResults;

                // PrepareExam writes the remaining StarterInfo values just before launch.
                RequestResults = this.PrepareExam();
                if (RequestResults.IsNullOrFailed())
                    return RequestResults;

                // LaunchExam succeeds only on the completed return code; for any other code it has
                // already turned lockdown off again.
                RequestResults = this.LaunchExam();
                if (RequestResults.IsNullOrFailed())
                    return RequestResults;
                
                // The caller receives the scoring result, not a plain success.
                return this.GetScoringResults();
            }
            catch (Exception ex)
            {
                return OperationResult.CreateFailedResult(ex);
            }
        }



        #region "Unused Parent Methods Implementation"
        /// <summary>
        /// Performs the driver initialization steps
        /// </summary>
        protected override void PerformInitialization()
        {
            // The driver folder is added to the app domain's private assembly probing path before
            // the initialization data is created.
            AppDomain.CurrentDomain.AppendPrivatePath(_DriverInitializationDirectory);
            CreateDriverInitializationData();
        }

        /// <summary>
        /// Retrieves the correct driver type
        /// </summary>
        /// <returns></returns>
        public override DriverTypes GetDriverType()
        {
            return DriverTypes.BRIDATOR;
        }

        /// <summary>
        /// Retrieves the driver object instance, base on the InitializeExecution
        /// </summary>
        /// <returns></returns>
        protected override IDriver GetDriverObjectInstance()
        {
            // No managed driver object is used; the engine is driven through BRIDATORLauncherWrapper.
            return null;
        }

        /// <summary>
        /// Processes the exam results before it is sent back across the network, for BRIDATOR no operation needs to occur except to return the input
        /// </summary>
        /// <param name="ExamResults"></param>
        /// <returns></returns>
        protected override OperationResult ProcessExamResults(OperationResult ExamResults)
        {
            return ExamResults;
        }



        #endregion
        /// <summary>
        /// Scores the results once the exam is complete
        /// </summary>
        /// <returns></returns>
        private OperationResult GetScoringResults()
        {
            // ExamID carries the settings object; the as cast yields null for any other type,
            // which is reported as a failure instead of throwing.
            BRIDATORDriverWrapperManagerExamSettingsObject ExamVersionObj = _StartExamData.ExamSettings.ExamID as BRIDATORDriverWrapperManagerExamSettingsObject;

            //CHECK TO PROMOTE ACCURATE EXCEPTION HANDLING
            if (ExamVersionObj == null || ExamVersionObj.ExamVersion == null)
                return OperationResult.CreateFailedResult("Cannot score - There is no examversion record in the StartExamData");


            // Configuration tests return a sample result without looking for a .jud file.
            if (_StartExamData.ExamSettings.IsConfigurationTest)
            {
                return DriverScoringManager.CreateSampleExamResult(0);
            }

            
            // Results\<client exam id>.jud, the same name GetCurrentExamResultFileName builds.
            string ResultFilePath = CombinePaths(new string[] { GetUserResultsStorageDirectory(), _StartExamData.ExamSettings.ClientExamID + ".jud" });
            if (!File.Exists(ResultFilePath))
                return OperationResult.CreateFailedResult(ResultFilePath + " does not exist");

            DriverScoringManager.SectionAnalysisCodeIDs SectionAnalysisCodeID = default(DriverScoringManager.SectionAnalysisCodeIDs);
            // TryParse accepts the member name or its number as text, e.g. XP_Method; its return
            // is ignored, so on failure SectionAnalysisCodeID stays the enum's default.
            Enum.TryParse(ExamVersionObj.ExamVersion.SectionAnalysisCodeID.ToString(), out SectionAnalysisCodeID);

            

            return DriverScoringManager.Instance.ExtractExamData(ResultFilePath,
                                                                 SectionAnalysisCodeID,
                                                                 _StartExamData.ExamSettings.ExamLevel,
                                                                 _StartExamData.ExamSettings.Language,
                                                                 ExamVersionObj.ExamFormData);
        }
        /// <summary>
        /// Launches the exam to essentially release the systems associated with having locked down
        /// </summary>
        private void LaunchExamToReleaseLockdown()
        {
            try
            {
                // Security is turned off first, then LaunchTest is called with the client exam id;
                // all exceptions are swallowed so this can run inside LaunchExam's catch without
                // replacing the original error.
                BRIDATORLauncherWrapper.SetTestSecurity((int)BRIDATORLauncherWrapper.TestSecurity.Off);
                BRIDATORLauncherWrapper.LaunchTest(_StartExamData.ExamSettings.ClientExamID.ToString());
            }
            catch
            {
            }
        }

        /// <summary>
        /// Launches the legacy BRIDATOR exam
        /// </summary>
        /// <returns></returns>
        private OperationResult LaunchExam()
        {
            OperationResult RequestResults = new OperationResult();
            try
            {
                // Called with an empty exam id; the return code alone decides the outcome.
                var launchTestResult = BRIDATORLauncherWrapper.LaunchTest("");
                if (launchTestResult == BRIDATORLauncherWrapper.BRIDATOR_COMPLETED)
                {
                    return OperationResult.CreateSuccessResult(true);
                }
                // Any code other than completed leads here, so lockdown is released before the
                // failure is reported; e.g. code 4 ends as Quit without result and code 7 as
                // Unknown error.
                LaunchExamToReleaseLockdown();

                // Case 0 is BRIDATOR_NO_ITEM_PRESENTED.
                switch (launchTestResult)
                {
                    case 0:
                        return OperationResult.CreateFailedResult("BRIDATOR Error: No item presented");
                    case BRIDATORLauncherWrapper.BRIDATOR_IN_PROGRESS:
                        return OperationResult.CreateFailedResult("BRIDATOR Error: Test in progress");
                    case BRIDATORLauncherWrapper.BRIDATOR_ERROR:
                        return OperationResult.CreateFailedResult("BRIDATOR Error: Generic BRIDATOR Error");
                    case BRIDATORLauncherWrapper.BRIDATOR_QUIT_WITHOUT_RESULT:
                        return OperationResult.CreateFailedResult("BRIDATOR Error: Quit without result");
                    default:
                        return OperationResult.CreateFailedResult("BRIDATOR Error: Unknown error");
                }
              
            }
            catch (Exception ex)
            {
                // Lockdown is also released when the native call throws.
                LaunchExamToReleaseLockdown();
                return OperationResult.CreateFailedResult(ex);
            }
        }
        /// <summary>
        /// Registers the keys, entries and other things that needs to be registered to prepare for the legacy BRIDATOR exam delivery
        /// </summary>
        /// <returns></returns>
        private OperationResult PrepareExam()
        {
            OperationResult RequestResults = new OperationResult();
            try
            {
                string ExamInformationKeyLocation = BRIDATORRegistryKey_ExamInfoKeyLocation;

                RegistryKey HKCU = Registry.CurrentUser;
                // CreateSubKey opens StarterInfo for writing and creates it if missing, so values
                // from an earlier delivery are overwritten name by name.
                RegistryKey ExamInformationKey = HKCU.CreateSubKey(ExamInformationKeyLocation);


                ExamInformationKey.SetValue(BRIDATORRegistrySubKey_ClickIDKeyName, _StartExamData.ExamSettings.ClientExamID.ToString());
                // Booleans are stored as the ints 1 or 0, which the registry keeps as DWORD
                // values.
                ExamInformationKey.SetValue(BRIDATORRegistrySubKey_ADAKeyName, this._StartExamData.ExamSettings.IsADAExam ? 1 : 0);
                ExamInformationKey.SetValue(BRIDATORRegistrySubKey_LanguageKeyName, this._StartExamData.ExamSettings.Language);
                ExamInformationKey.SetValue(BRIDATORRegistrySubKey_RehearsalKeyName, this._StartExamData.ExamSettings.IsConfigurationTest ? 1 : 0);

                // The three folder values record this driver's RES Files, Tests and Results
                // folders; asking for each creates it if missing.
                ExamInformationKey.SetValue(BRIDATORRegistrySubKey_ResFileDirKeyName, GetExamsWorkingDirectory());
                ExamInformationKey.SetValue(BRIDATORRegistrySubKey_TestDirKeyName, GetUserTestsStorageDirectory());
                ExamInformationKey.SetValue(BRIDATORRegistrySubKey_ResultDirKeyName, GetUserResultsStorageDirectory());

                ExamInformationKey.SetValue(BRIDATORRegistrySubKey_TestStartedKeyName, 1);

                
            
                //THESE ARE ALL THE PII THINGS
                ExamInformationKey.SetValue(BRIDATORRegistrySubKey_CityKeyName, "Unknown");
                // The address, name, phone and email values are filled with the fixed text
                // Unknown.
                ExamInformationKey.SetValue(BRIDATORRegistrySubKey_CountryKeyName, "Unknown");
                ExamInformationKey.SetValue(BRIDATORRegistrySubKey_EmailKeyName, "Unknown");
                ExamInformationKey.SetValue(BRIDATORRegistrySubKey_FirstNameKeyName, "Unknown");
                ExamInformationKey.SetValue(BRIDATORRegistrySubKey_LastNameKeyName, "Unknown");
                ExamInformationKey.SetValue(BRIDATORRegistrySubKey_PhoneKeyName, "Unknown");
                ExamInformationKey.SetValue(BRIDATORRegistrySubKey_StateKeyName, "Unknown");
                ExamInformationKey.SetValue(BRIDATORRegistrySubKey_StreetKeyName, "Unknown");
                ExamInformationKey.SetValue(BRIDATORRegistrySubKey_ZipKeyName, "Unknown");

                ExamInformationKey.SetValue(BRIDATORRegistrySubKey_BetaCommentsKeyName, this._StartExamData.ExamSettings.IsBetaExam ? 1 : 0);

                ExamInformationKey.SetValue(BRIDATORRegistrySubKey_FormIDKeyName, this._StartExamData.ExamSettings.ExamFormID);
                ExamInformationKey.Close();

                return OperationResult.CreateSuccessResult(true);
            }
            catch (Exception ex)
            {
                return OperationResult.CreateFailedResult(ex);
            }
        }

        /// <summary>
        /// Moves the office res file to the user test path so that the engine can find it to proceed with exam delivery
        /// </summary>
        /// <returns></returns>
        private OperationResult CopyOfficeResFileToUserTestPath()
        {
            // Source and target both sit in RES Files: a configuration test copies 2007office.res,
            // any other exam copies its LegacyOfficeResFile, and either ends up as office.res.
            OperationResult RequestResults = new OperationResult();
            string OfficeResFileName = String.Empty;

            //GET EXAM INFORMATION
            BRIDATORDriverWrapperManagerExamSettingsObject ExamVersionObj = _StartExamData.ExamSettings.ExamID as BRIDATORDriverWrapperManagerExamSettingsObject;
            if (ExamVersionObj == null || ExamVersionObj.ExamVersion == null)
                return OperationResult.CreateFailedResult("No exam Version was supplied with the StartExamData");
            
            //GET THE FILE NAME TO COPY
            if (_StartExamData.ExamSettings.IsConfigurationTest)
            {
                OfficeResFileName = CombinePaths(new string[] { GetExamsWorkingDirectory(), RehearsalResFileName });
            }
            else
            {
                OfficeResFileName = CombinePaths(new string[] { GetExamsWorkingDirectory(), ExamVersionObj.ExamVersion.LegacyOfficeResFile });
            }
            
            //GET THE NEW OFFICE FILE NAME
            string NewOfficeResFileName = CombinePaths(new string[] { GetExamsWorkingDirectory(), ShortenedResFileName });


            try
            {
                if (!Directory.Exists(Path.GetDirectoryName(NewOfficeResFileName)))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(NewOfficeResFileName));
                }
                // Success is judged afterwards by whether the target exists, not by this call.
                InputOutputOperations.PerformFileCopy(OfficeResFileName, NewOfficeResFileName, true, true, false);

                if (!File.Exists(NewOfficeResFileName))
                {
                    return OperationResult.CreateFailedResult("Unable to copy the Office.Res file from " + OfficeResFileName);
                }
                // FileAttributes.Normal clears attributes such as read-only that the copy may have
                // kept from its source.
                File.SetAttributes(NewOfficeResFileName, FileAttributes.Normal);
                return OperationResult.CreateSuccessResult(NewOfficeResFileName);
            }
            catch(Exception ex)
            {
                return OperationResult.CreateFailedResult(ex);
            }
        }

        /// <summary>
        /// Moves the exam res file to the user test path so that the engine can find it to proceed with exam delivery
        /// </summary>
        /// <returns></returns>
        private OperationResult CopyExamResFileToUserTestPath()
        {
            OperationResult RequestResults = new OperationResult();
            try
            {
                //GET EXAM INFORMATION
                BRIDATORDriverWrapperManagerExamSettingsObject ExamVersionObj = _StartExamData.ExamSettings.ExamID as BRIDATORDriverWrapperManagerExamSettingsObject;
                if (ExamVersionObj == null || ExamVersionObj.ExamVersion == null)
                    return OperationResult.CreateFailedResult("No exam version was supplied to the Driver");

                //CONTRUCT THE FILE NAMES
                string ExamResFileName = ExamVersionObj.ExamVersion.ExamFileName;
                // An empty ExamFileName skips both the copy and the TestParams value and still
                // returns success.
                if (!string.IsNullOrEmpty(ExamResFileName))
                {
                    // The base is the text before the first underscore: EXM2016_A.res gives
                    // EXM2016, TestParams combines Office with 2016 (the base after its first
                    // three characters), and the copy is named EXM2016.res. A name without an
                    // underscore, or a base shorter than three characters, makes Substring throw,
                    // which becomes a failed result.
                    int underscoreIndex = ExamResFileName.IndexOf("_");
                    string BaseOutFile = ExamResFileName.Substring(0, underscoreIndex);
                    string ExamToLauncher = CombinePaths(new string[] { OfficeResFileNamePrefix, BaseOutFile.Substring(3) });

                    BaseOutFile = BaseOutFile + ".res";

                    // Both locations are RES Files, so the copy sits beside its source.
                    string NewFileLocation = GetExamsWorkingDirectory();
                    string OldFileLocation = GetExamsWorkingDirectory();

                    try
                    {
                        if (!Directory.Exists(OldFileLocation))
                        {
                            Directory.CreateDirectory(OldFileLocation);
                        }
                        else
                        {
                            File.Delete(OldFileLocation + BaseOutFile);
                        }

                        String OldFilePath = String.IsNullOrEmpty(ExamVersionObj.ExamVersion.ExamFilePath)
                            ? CombinePaths(new String[] { NewFileLocation, ExamResFileName })
                            : CombinePaths(new String[] { NewFileLocation, ExamVersionObj.ExamVersion.ExamFilePath, ExamResFileName });
                        String NewFilePath = CombinePaths(new String[] { OldFileLocation, BaseOutFile });
                        // Overwrite is true, so a copy left by an earlier exam is replaced.
                        File.Copy(OldFilePath, NewFilePath, true);

                        string ExamInformationKeyLocation = BRIDATORRegistryKey_ExamInfoKeyLocation;

                        RegistryKey HKCU = Registry.CurrentUser;
                        RegistryKey ExamInformationKey = HKCU.CreateSubKey(ExamInformationKeyLocation);

                        // TestParams goes into the same StarterInfo key that PrepareExam fills
                        // afterwards.
                        ExamInformationKey.SetValue(BRIDATORRegistrySubKey_TestParamsKeyName, ExamToLauncher);
                        ExamInformationKey.Close();
                    }
                    catch (Exception ex)
                    {
                        return OperationResult.CreateFailedResult(ex);
                    }
                }
                return OperationResult.CreateSuccessResult(true);
            }
            catch (Exception ex)
            {
                return OperationResult.CreateFailedResult(ex);
            }
        }
        /// <summary>
        /// Checks and configures the exam mode of the BRIDATOR exam
        /// </summary>
        /// <returns></returns>
        private OperationResult CheckAndConfigureExamMode()
        {
            OperationResult RequestResults = new OperationResult();
            try
            {
                // The native security mode follows EnableLockdown; the int the call returns is not
                // checked.
                if (this._StartExamData.EnableLockdown)
                {
                    BRIDATORLauncherWrapper.SetTestSecurity((int)BRIDATORLauncherWrapper.TestSecurity.On);
                }
                else
                {
                    BRIDATORLauncherWrapper.SetTestSecurity((int)BRIDATORLauncherWrapper.TestSecurity.Off);
                }


                // OpenSubKey returns null when MOUS is absent, and then none of the mode values is
                // written.
                RegistryKey MOUSKeyLocation = Registry.CurrentUser.OpenSubKey(BRIDATORRegistryKey_MOUSKeyLocation);
                if (MOUSKeyLocation != null)
                {
                    RegistryKey TestLauncherKey = Registry.CurrentUser.CreateSubKey(BRIDATORRegistryKey_TestLauncherKeyLocation);
                    if (TestLauncherKey != null)
                    {
                        // QAMode and QAFlag both take the same QAMode setting.
                        TestLauncherKey.SetValue(BRIDATORRegistrySubKey_QAModeKeyName, (this._StartExamData.QASettings.QAMode ? RegistryKey_RegistryTrueValue : RegistryKey_RegistryFalseValue));
                        TestLauncherKey.SetValue(BRIDATORRegistrySubKey_QAFlagKeyName, (this._StartExamData.QASettings.QAMode ? RegistryKey_RegistryTrueValue : RegistryKey_RegistryFalseValue));
                    }

                    TestLauncherKey = Registry.CurrentUser.CreateSubKey(BRIDATORRegistryKey_LauncherKeyLocation);
                    if (TestLauncherKey != null)
                    {
                        // ForceSequential is True only for the Seqential loading mode; any other
                        // mode writes False.
                        TestLauncherKey.SetValue(BRIDATORRegistrySubKey_ForceSequentialKeyName, (this._StartExamData.ExamQuestionLoadingMode == ExamQuestionLoadingModes.Seqential) ? RegistryKey_RegistryTrueValue : RegistryKey_RegistryFalseValue);
                    }
                }
                return OperationResult.CreateSuccessResult(true);
            }
            catch (Exception ex)
            {
                return OperationResult.CreateFailedResult(ex);
            }
        }


        private string GetCurrentExamResultFileName()
        {
            // An empty string is returned when no exam settings are loaded; otherwise e.g. client
            // exam id 12345 gives Results\12345.jud under the driver folder.
            if (_StartExamData == null || _StartExamData.ExamSettings == null || string.IsNullOrEmpty(_StartExamData.ExamSettings.ClientExamID.ToString()))
                return "";
            

            return CombinePaths(new string[] { GetUserResultsStorageDirectory(),  _StartExamData.ExamSettings.ClientExamID + ".jud" });
        }
        
        private string GetCurrentExamArtifactFileName()
        {
            if (_StartExamData == null || _StartExamData.ExamSettings == null || string.IsNullOrEmpty(_StartExamData.ExamSettings.ClientExamID.ToString()))
                return "";
            // The artifact uses the .bridator extension, the same name ResultCleanup deletes.
            return CombinePaths(new string[] { GetUserResultsStorageDirectory(),  _StartExamData.ExamSettings.ClientExamID + ".bridator" });
        }
        
        private string GetCurrentExamLogFileName()
        {
            if (_StartExamData == null || _StartExamData.ExamSettings == null || string.IsNullOrEmpty(_StartExamData.ExamSettings.ClientExamID.ToString()))
                return "";
            // The log is found by substring match on the full path, so id 12 also matches a file
            // named for 123; when several match, the first in GetFiles order is used, and that
            // order is not guaranteed to be sorted.
            string[] matchingFiles = Directory.GetFiles(GetExamLogsDirectory())
                                        .Where(m => m.Contains(_StartExamData.ExamSettings.ClientExamID.ToString()))
                                        .ToArray();
            return (matchingFiles != null && matchingFiles.Length > 0 && matchingFiles[0] != String.Empty) ? matchingFiles[0] : String.Empty;

        }
        

        /// <summary>
        /// REMOVES THE OLD RES FILES
        /// </summary>
        private void RemoveOldResFiles()
        {
            //REMOVES THE INCORRECTLY PLACED RES FILES
            try
            {
                String ExamsWorkingDirectory = GetExamsWorkingDirectory();
                var ExamsWorkingDirectoryFiles = Directory.GetFiles(ExamsWorkingDirectory);
                foreach (String File in ExamsWorkingDirectoryFiles)
                {
                    FileInfo fileInfo = new FileInfo(File);
                    // Only top-level files are checked. A file is deleted when its name has no
                    // underscore and is not 2013office.res or 2007office.res, compared
                    // case-insensitively: office.res and EXM2016.res go, while EXM2016_A.res
                    // stays. That removes the copies made by the two copy steps, and an exception
                    // ends the loop silently.
                    if (fileInfo.Name.IndexOf("_") == -1 && fileInfo.Name.ToLower() != "2013office.res" && fileInfo.Name.ToLower() != RehearsalResFileName)
                    {
                        System.IO.File.Delete(File);
                    }
                }
            }
            catch
            {

            }
        }
        private void RemoveDiagnosticTest()
        {
            try
            {
                // The tests folder entry named 99999 is deleted; errors are ignored.
                DeleteFile(CombinePaths(new String[] { GetUserTestsStorageDirectory(), "99999" }));
            }
            catch
            {
            }
        }

        /// <summary>
        /// Retrieves the Directory for the User Results Storage Directory
        /// </summary>
        /// <returns></returns>
        public string GetUserResultsStorageDirectory()
        {
            // Each directory getter creates bridator folder on first use, so callers can rely on the
            // path existing.
            String ResultsDirectory = CombinePaths(new String[] { _DriverInitializationDirectory, "Results" });
            // Results holds the .jud and .bridator files and, through BackupSystem, the healer's
            // backup files.
            if (!Directory.Exists(ResultsDirectory))
            {
                Directory.CreateDirectory(ResultsDirectory);
            }
            return ResultsDirectory;
        }

        /// <summary>
        /// Retrieves the directory for the User Tests Storage Directory
        /// </summary>
        /// <returns></returns>
        public string GetUserTestsStorageDirectory()
        {
            // Tests is recorded as TestDir and cleaned per exam by ResultCleanup.
            String TestsDirectory = CombinePaths(new String[] { _DriverInitializationDirectory, "Tests" });
            if (!Directory.Exists(TestsDirectory))
            {
                Directory.CreateDirectory(TestsDirectory);
            }
            return TestsDirectory;
        }

        /// <summary>
        /// Retrieves the Directory for the Exams Working Directory
        /// </summary>
        /// <returns></returns>
        public string GetExamsWorkingDirectory()
        {
            // RES Files holds the exam res sources and their working copies, and is recorded as
            // ResFileDir.
            String ExamsDirectory = CombinePaths(new String[] { _DriverInitializationDirectory, "RES Files" });
            if (!Directory.Exists(ExamsDirectory))
            {
                Directory.CreateDirectory(ExamsDirectory);
            }
            return ExamsDirectory;
        }

        /// <summary>
        /// Retrieves the Directory for the Exam Logs Directory
        /// </summary>
        /// <returns></returns>
        public string GetExamLogsDirectory()
        {
            // Logs are searched for in MSO Launcher\Diagnostics\Pending under the driver folder,
            // which is created even when it is only searched.
            String ExamsDirectory = CombinePaths(new String[] { _DriverInitializationDirectory, "MSO Launcher\\Diagnostics\\Pending" });
            if (!Directory.Exists(ExamsDirectory))
            {
                Directory.CreateDirectory(ExamsDirectory);
            }
            return ExamsDirectory;
        }


        
        //Inner Class
        public class BRIDATORDriverWrapperManagerExamSettingsObject
        {
            /// <summary>
            /// Dynamic, so the members this class reads from it (ExamFileName, ExamFilePath,
            /// LegacyOfficeResFile, SectionAnalysisCodeID) bind at run time, and a missing member
            /// throws then rather than at compile time.
            /// </summary>
            public dynamic ExamVersion { get; set; }
            /// <summary>
            /// Passed unchanged to DriverScoringManager.ExtractExamData when scoring.
            /// </summary>
            public List<ExamForm> ExamFormData { get; set; }
        }
    }
}
///////////////////////////////////  END OF FILE  ///////////////////////////////////
