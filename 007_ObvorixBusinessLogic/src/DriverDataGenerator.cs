/*
 * Turns a CompassRegistration into launch data for an exam driver, reading its first CandidateExam
 * and first ExamVersion entries throughout. It produces ExamStartData through CreateExamStartData,
 * or DriverExamData through CreateOldBridatorDriverStartData. The ExamStartData path builds the
 * base fields, then adds survey codes, then WTD paths and IDs when the engine is WTD, then
 * candidate exam counters, and QA settings last. Because QA comes last, its message boxes see the
 * exam ID and program ID already set. Both paths read global values from
 * TELBEZOApplicationSettings.Instance, whose guarded getters throw until it is initialized. Both
 * also use the user stored by the most recent CreateExamStartData call.
 */
namespace Obvorix.BusinessLogic
{
    using System;
    using System.Diagnostics;
    using System.Linq;
    using System.Windows.Forms;
    using Obvorix.Common;
    using Obvorix.Data;
    using Obvorix.Data.CandidateExam;
    using Obvorix.Data.Enums;
    using Obvorix.Data.Exams;
    using Obvorix.Drivers;
    using log4net;
    using Newtonsoft.Json;

    public class DriverDataGenerator
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(DriverDataGenerator));

        /// <summary>
        /// Stored by CreateExamStartData and possibly null; it supplies candidate names, extra
        /// ADA/ESL flags and the role check in IsQaEnabled.
        /// </summary>
        private User _user;
        private readonly Product _examProduct;
        private readonly ExamVersion _examVersion;
        /// <summary>
        /// Only SetQaSettings(ExamStartData) reads this; when true it forces QA mode whatever
        /// IsQaEnabled returns.
        /// </summary>
        private bool _isPreLoad = false;

        /// <summary>
        /// isPreLoad and user are stored on the instance, so later calls on the same generator
        /// reuse them; CreateOldBridatorDriverStartData does not reset them.
        /// </summary>
        public ExamStartData CreateExamStartData(CompassRegistration examRegistration, bool isPreLoad, User user)
        {
            _isPreLoad = isPreLoad;
            this._user = user;
            return GenerateExamStartData(examRegistration);            
        }

        public DriverExamData CreateOldBridatorDriverStartData(CompassRegistration examRegistration)
        {
            return GenerateDriverExamData(examRegistration);
        }

        private ExamStartData GenerateExamStartData(CompassRegistration examRegistration)
        {
            var testExamName = examRegistration.CandidateExam[0].ExamFormDesc;
            // ID and description come from the candidate exam, while the file name is looked up
            // among the first exam version's forms by the candidate's form ID.
            var examForm = new ExamForm()
            {
                ExamFormID = examRegistration.CandidateExam[0].ExamFormID,
                ExamFormDesc = examRegistration.CandidateExam[0].ExamFormDesc,
                ExamFormFileName = examRegistration.ExamVersion[0].ExamForms.FirstOrDefault(form => form.ExamFormID == examRegistration.CandidateExam[0].ExamFormID).ExamFormFileName
            };

            if (examForm == null)
            {
                throw new NullReferenceException("The ExamForm for this candidate exam is not associated with the exam product.");
            }

            var startData = CreateBasicExamStartData(examRegistration);
            
            SetSurvey(startData, examRegistration.ExamVersion[0]);

            // Only WTD engines get content paths, a data path and a program ID; other engines keep
            // the empty ExamContentPath and WorkingPath set in CreateBasicExamStartData.
            if (examRegistration.ExamVersion[0].ExamEngineID == Obvorix.Data.Enums.ExamEngineType.WTD)
            {
                // A missing ITDProgramID becomes 0 through GetValueOrDefault.
                SetWtdSettings(startData, examForm, examRegistration.ExamVersion[0], examRegistration.CandidateExam[0].ITDProgramID.GetValueOrDefault());
            }

            SetCandidateExamStartData(examRegistration.CandidateExam[0], startData);
            // Runs last so the QA message boxes show the final ExamID, form name and
            // ExternalProgramID.
            SetQaSettings(startData);

            return startData;
        }
       

        private void SetCandidateExamStartData(CompassCandidateExam candidateExam, ExamStartData startData)
        {
            // With a null candidate exam, CandidateExamID and TimesStarted stay as
            // CreateBasicExamStartData left them.
            if (candidateExam != null)
            {
                startData.CandidateExamID = candidateExam.CandidateExamID;
                startData.TimesStarted = candidateExam.TimesStarted;                
            }
        }

        private void SetSurvey(ExamStartData startData, ExamVersion examVersion = null)
        {
            // An explicit version wins over the instance field; a null version or an empty
            // SurveyCode adds no survey at all.
            examVersion = examVersion ?? _examVersion;
            if (string.IsNullOrEmpty(examVersion?.SurveyCode))
            {
                return;
            }

            // The match ignores case, so "y" also sends the code to the post-exam list; any other
            // value puts the survey before the exam.
            if (examVersion.SurveyAfterResultInd.ToUpper() == "Y")
            {
                startData.PostExamSurvey.Add(examVersion.SurveyCode);
            }
            else
            {
                startData.PreExamSurvey.Add(examVersion.SurveyCode);
            }
        }

        private ExamStartData CreateBasicExamStartData(CompassRegistration registration)
        {
            double adaMultiplier = 1.0;

            // ADA takes precedence over ESL, so a candidate flagged both gets double time rather
            // than the ESL extension.
            if (registration.CandidateExam[0].CandIsADAInd == "Y")
            {
                adaMultiplier = 2.0;
            } else if (registration.CandidateExam[0].CandIsESLInd == "Y")
            {
                double originalTime = registration.ExamVersion[0].ExamForms[0].MaxAllowedInvolvedTime;
                // The ratio stretches the first form's time by 1800 seconds: 3600 gives
                // (3600+1800)/3600 = 1.5, and 5400 gives 7200/5400 ≈ 1.33; a time of 1.0 or less
                // falls back to 1.5.
                adaMultiplier = originalTime > 1.0 ? (originalTime + 30 * 60) / originalTime : 1.5; //adds 30 minutes
            }

            // Names fall back to "Exam" and "Taker" when there is no user or no first UserInfo
            // entry; IsADAExam is also true for ESL candidates, matching the multiplier above.
            var candidateExamExamStart = new ExamStartData
            {
                ExamID = registration.ExamVersion[0].ExamFileName,
                Language = registration.CandidateExam[0].LanguageCode.ToString(),
                IV = TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.Passwords?.DnR,
                ExamContentPath = "", // WTD Only: must be set 
                WorkingPath = "", // WTD Only: must be set
                ProcessName = registration.ExamVersion[0].ApplicationProcessName,                
                ProcessArguments = null,
                FullProcessName = null,
                IsADAExam = (registration.CandidateExam[0].CandIsADAInd == "Y" || registration.CandidateExam[0].CandIsESLInd == "Y"),
                ADAMultiplier = adaMultiplier,
                ExamFormID = registration.CandidateExam[0].ExamFormID,
                LoggingLevel = 0,
                ExamVersionID = registration.ExamVersion[0].ExamVersionID,
                IsBetaExam = registration.ExamVersion[0].ProductIsBeta,
                CandidateID = registration.CandidateExam[0].CandidateID.ToString(),
                CenterLocation = TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.CurrentTestCenter.CustomerName,
                CenterID = registration.CandidateExam[0].TestingCenterID,
                FirstName = _user?.UserInfo?[0]?.CandFirstName ?? "Exam",
                LastName = _user?.UserInfo?[0]?.CandLastName ?? "Taker",
                ExamFormName = registration.CandidateExam[0].ExamFormDesc,

                PingRequired = TELBEZOApplicationSettings.Instance.SignalRClient != null,  // Driver should ping when taking a Pathways exam. We only have the pathways SignalRClient in CompassClient during an exam

                CompassOptions = registration.CompassOptions
            };

            return candidateExamExamStart;
        }
        private void SetWtdSettings(ExamStartData startData, ExamForm examForm, ExamVersion examVersion, int itdProgramID)
        {
            // Content and working paths are the same folder under the console install location,
            // with a backslash appended after combining.
            startData.ExamContentPath = startData.WorkingPath = InputOutputOperations.CombinePaths(RegistryUtilities.ConsoleUninstallLocation, examVersion.ExamFilePath) + "\\";
            
            // ESM becomes ESX only when the form file name contains "ESX"; a null file name counts
            // as empty, so the language stays ESM.
            if (startData.Language == "ESM")
            {
                var isESX = (examForm.ExamFormFileName ?? "").Contains("ESX");
                if (isESX)
                {
                    startData.Language = "ESX";
                }
            }
            
            // For an ExamFileName of "Exam1.xml", the data path is the content path combined with
            // "Exam1".
            startData.DataPath = InputOutputOperations.CombinePaths(startData.ExamContentPath, System.IO.Path.GetFileNameWithoutExtension(examVersion.ExamFileName));
            startData.ExternalProgramID = itdProgramID;

            // A configuration flag already set on startData, or an exam level ID of 5 or 6, routes
            // to the configuration-test settings, which use the version's first form instead of
            // the candidate's form.
            if (startData.IsConfigurationTest || examVersion.ExamLevelID == 5 || examVersion.ExamLevelID == 6)
            {
                SetWtdConfigExamSettings(startData, examVersion);
            } else
            {
                // Student exams launch the candidate's own form file, so an empty file name stops
                // the launch with an exception.
                startData.ExamID = examForm.ExamFormFileName;
                if (string.IsNullOrEmpty(startData.ExamID))
                {
                    throw new NullReferenceException("The ExamForm for this candidate exam does not have a valid File Name associated.");
                }

                startData.IsConfigurationTest = false;
                startData.ExamLevel = ExamLevels.StudentLevel.ToString();
            }
        }

        private DriverExamData GenerateDriverExamData(CompassRegistration examRegistration)
        {
            var candidateExam = examRegistration.CandidateExam[0];
            // ClientExamID falls back to a random non-negative number when the candidate exam ID
            // is 0. ADA counts when either the registration or the stored user is flagged ADA or
            // ESL. PoolNum is fixed at 1.
            var driverExamData = new DriverExamData
            {
                QASettings = new QAConfigurationData(),
                DriverEnvironment = DriverEnvironments.Production,
                ExamSettings = new ExamConfigurationData
                {
                    ClientExamID = (candidateExam.CandidateExamID == 0) ? new Random().Next( ).ToString() : candidateExam.CandidateExamID.ToString( ),
                    ExamLevel = ExamLevels.StudentLevel,
                    IsADAExam = examRegistration?.CandidateExam?[0]?.CandIsADAInd == "Y" || _user?.UserInfo?[0]?.CandIsADAInd == "Y" || examRegistration?.CandidateExam?[0]?.CandIsESLInd == "Y" || _user?.UserInfo?[0]?.CandIsESLInd == "Y",
                    IsConfigurationTest = false,
                    IsBetaExam = examRegistration?.ExamVersion[0]?.ProductIsBeta ?? _examVersion.ProductIsBeta,
                    Language = examRegistration?.CandidateExam?[0]?.LanguageCode.ToString() ?? TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.SystemConfiguration.TELBEZOLanguageCode,
                    PoolNum = 1,
                    TimesStarted = candidateExam.TimesStarted,
                }
            };
                        
            var e = driverExamData;
            // The wrapper carries the whole exam version plus a one-item form list, and is stored
            // as the ExamID object below.
            var examSettingsIdObject = new BRIDATORDriverWrapperManager.BRIDATORDriverWrapperManagerExamSettingsObject
            {
                ExamVersion = examRegistration?.ExamVersion[0] ?? _examVersion,
            };
            // The list is created here when the wrapper does not supply one, so the Add below has
            // a target.
            if (examSettingsIdObject.ExamFormData == null)
            {
                examSettingsIdObject.ExamFormData = new System.Collections.Generic.List<ExamForm>();
            }
            examSettingsIdObject.ExamFormData.Add(
                new ExamForm
                {
                    ExamFormID = candidateExam.ExamFormID,
                    ExamFormDesc = candidateExam.ExamFormDesc,
                    ExamFormFileName = examRegistration.ExamVersion[0].ExamForms.FirstOrDefault(form => form.ExamFormID == examRegistration.CandidateExam[0].ExamFormID)
                                    .ExamFormFileName                    
                }
            );
            e.ExamSettings.ExamID = examSettingsIdObject;
            // ExamFormID receives the form description, not the numeric ID; the QA message box
            // later shows this value.
            e.ExamSettings.ExamFormID = candidateExam.ExamFormDesc;
            
            SetQaSettings(e, examRegistration.ExamVersion[0]);
            // The complete driver data, QA settings included, is written to the log as JSON at
            // debug level.
            Log.Debug(Newtonsoft.Json.JsonConvert.SerializeObject(e));
            return e;
        }

        private bool IsQaEnabled()
        {
            // QA is allowed on non-Pathways servers for everyone; on Pathways, only for a user who
            // has both the QA role and the proctor role.
            return TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.SystemConfiguration.ObvorixServerType != (int)ObvorixTestCenterFrameworkDefines.ObvorixServerTypes.Pathways || (!(_user is null) && _user.IsInRole((int)ObvorixRoles.QA) && _user.IsInRole((int)ObvorixRoles.Proctor));
        }

        private void SetQaSettings(DriverExamData driverData, ExamVersion examVersion)
        {
            // Lockdown defaults to on: only "N", in any case, turns it off, and a null value
            // leaves it on.
            driverData.QASettings.QALockdownEnabled = examVersion.LockdownEnabled?.ToUpper() != "N";
            if(IsQaEnabled())
            {
                QAConfigurationSettings qaSettings = TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.QAConfiguration;
                if(qaSettings != null)
                {
                    driverData.QASettings.QAMode = qaSettings.DriverQAModeEnabled;
                    driverData.QASettings.QAExamQuestionLoadingMode = qaSettings.DriverSequentialModeEnabled ? ExamQuestionLoadingModes.SequentialQuestionLoading : ExamQuestionLoadingModes.RandomQuestionLoading;
                    // The configured lockdown replaces the version's setting only in QA mode;
                    // otherwise the version setting stands.
                    if (driverData.QASettings.QAMode)
                    {
                        MessageBox.Show(driverData.ExamSettings.ExamFormID.ToString());
                        driverData.QASettings.QALockdownEnabled = qaSettings.DriverLockdownModeEnabled;
                    }
                }
            }
        }

        private void SetQaSettings(ExamStartData startData)
        {
            // Preload forces sequential QA with lockdown off and seed 1, whatever IsQaEnabled or
            // the QA configuration say.
            if (_isPreLoad == true)
            {
                startData.QAMode = true;
                startData.QALockdownEnabled = false;
                startData.QARandomizationSeed = 1;
                startData.QAIsSequential = true;
                // The preload message boxes appear only when no SignalR client is set.
                if (startData.QAMode && TELBEZOApplicationSettings.Instance.SignalRClient == null)
                {
                    MessageBox.Show("File:" + startData.ExamID + ", Form:" + startData.ExamFormName);
                    MessageBox.Show("External Program ID:" + startData.ExternalProgramID);
                }
            }
            else if (IsQaEnabled())
            {
                // Outside preload, QA copies each driver flag from configuration; with no QA
                // configuration these fields stay as they were.
                QAConfigurationSettings qaSettings = TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.QAConfiguration;
                if (qaSettings != null)
                {
                    startData.QAMode = qaSettings.DriverQAModeEnabled;
                    startData.QALockdownEnabled = qaSettings.DriverLockdownModeEnabled;
                    startData.QARandomizationSeed = 1;
                    startData.QAIsSequential = qaSettings.DriverSequentialModeEnabled;
                    if (startData.QAMode)
                    {
                        
                        MessageBox.Show("File:" + startData.ExamID + ",Form:" + startData.ExamFormName);
                        MessageBox.Show("External Program ID:" + startData.ExternalProgramID);
                    }
                }
            }
        }


        private void SetWtdConfigExamSettings(ExamStartData startData, ExamVersion examVersion)
        {
            // Uses the version's first form, not the candidate's form, for both the file name and
            // the description.
            startData.IsConfigurationTest = true;
            startData.ExamID = examVersion.ExamForms[0].ExamFormFileName;
            startData.ExamFormName = examVersion.ExamForms[0].ExamFormDesc;
            startData.ExamLevel = ExamLevels.ConfigurationTest.ToString();

            // ExternalProgramID is remapped only when the first form has a description: program 19
            // or 15 gives 211, and program 5 gives 208. Any other program keeps the ITDProgramID
            // set earlier.
            if (!string.IsNullOrEmpty(startData.ExamFormName))
            {
                if (examVersion.ProgramID == 19 || examVersion.ProgramID == 15)
                {
                    startData.ExternalProgramID = 211;
                }
                if (examVersion.ProgramID == 5)
                {
                    startData.ExternalProgramID = 208;
                }
            }
        }
    }
}
