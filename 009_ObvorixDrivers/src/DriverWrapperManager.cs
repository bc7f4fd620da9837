/*
 * Loads a driver assembly into this process, creates its driver object by reflection and runs one
 * exam through it, turning the outcome into an OperationResult. StartExam stores the exam data
 * and, when its RunProcess argument is false, runs PerformStartExam: PerformInitialization loads
 * the assembly and creates the driver, the host registers itself as HostCallback, and
 * ExecuteStartExamMethod calls the driver's StartExam. If the driver has not reported by then, a
 * Windows Forms message loop blocks the calling thread until ClientStatusCallback records a finish
 * or fatal error in _ExamFinishedEventResult and ends the loop. That recorded result then passes
 * through ProcessExamResults and GetExamResultDetails, virtual hooks a subclass may override,
 * before being wrapped with the result files.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Obvorix.Common;

namespace Obvorix.Drivers
{
    /// <summary>
    /// Hosts one driver assembly in this process, passes it the exam data and acts as bridator callback
    /// through IHostDriver. The driver reports completion only through ClientStatusCallback.
    /// </summary>
    public class DriverWrapperManager : Obvorix.Data.IHostDriver
    {
        /// <summary>
        /// GetDriverType returns Unspecified in this class, while HostDriver always reports
        /// ObvorixDR.
        /// </summary>
        public enum DriverTypes { Unspecified=0, BRIDATOR=2, ObvorixDR=7, BRIDATOR_ITD = 8 }
        public string DriverDisplayName { get; set; }

        public bool RunProcess;
        public int ExamEngine;

        protected System.Reflection.Assembly _DriverAssembly { get; private set; }

        private string _driverInitPath;
        /// <summary>
        /// Assigning a path that does not exist creates that folder at once; a null or empty value
        /// is stored without touching the disk.
        /// </summary>
        public string _DriverInitializationDirectory
        {
            get { return _driverInitPath; }
            set
            {
                _driverInitPath = value;
                if (!string.IsNullOrEmpty(_driverInitPath) && !System.IO.Directory.Exists(_driverInitPath))
                {
                    System.IO.Directory.CreateDirectory(_driverInitPath);
                }
            }
        }
        protected string _DriverAssemblyFile { get; set; }
        protected Obvorix.Data.DriverExamData _StartExamData { get; private set; }
        private static readonly log4net.ILog Log = log4net.LogManager.GetLogger(typeof(DriverWrapperManager));
        private string _DriverSiteXPathName = "Obvorix Driver Web";
        private string _DriverSiteApplicationXPathValue = "/";
        private string _DriverSiteVirtualDirectoryXPathValue = "/";
        private string _DriverUninitializedValue = "{DriverWeb}";
        private string _SitesXPathValue = "configuration/system.applicationHost/sites/site";
        private string _DriverPhysicalFolderName = "Driver";
        private string _TutorialsSiteApplicationXPathValue = "/Tutorials";
        private string _TutorialsSiteVirtualDirectoryXPathValue = "/";
        private string _TutorialsPhysicalFolderName = Obvorix.Common.InputOutputOperations.CombinePaths("ExamContent", "Tutorials");
        private string _TutorialsUninitializedValue = "{Tutorials}";
        private string _SCOSiteApplicationXPathValue = "/SCO";
        private string _SCOSiteVirtualDirectoryXPathValue = "/";
        private string _SCOPhysicalFolderName = "SCO";
        private string _SCOUninitializedValue = "{ScoWeb}";
        private string _ExamContentSiteApplicationXPathValue = "/SCO";
        private string _ExamContentSiteVirtualDirectoryXPathValue = "/ExamContent";
        private string _ExamContentPhysicalFolderName = "ExamContent";
        private string _ExamContentUninitializedValue = "{ExamContent}";
        /// <summary>
        /// This is the value StartExam returns; it stays null until PerformStartExam has run once,
        /// so a StartExam call that skips the run on a fresh instance returns null.
        /// </summary>
        private Obvorix.Common.OperationResult _ExamOperationResult = null;
        /// <summary>
        /// Written only by ClientStatusCallback and read by ExecuteStartExamMethod; while it is
        /// null, callbacks are accepted, and once set, later statuses are ignored until the next
        /// ExecuteStartExamMethod resets it.
        /// </summary>
        private Obvorix.Common.OperationResult _ExamFinishedEventResult = null;

        public string WorkingDirectory { get; set; }

        protected Obvorix.Data.DriverInitData _DriverInitData { get; private set; }
        protected IDriver _IDriverInstance { get; private set; }

        /// <summary>
        /// Returns the data stored by StartExam; assignments made through the interface are
        /// discarded.
        /// </summary>
        Obvorix.Data.DriverExamData Obvorix.Data.IHostDriver.StartExamData
        {
            get
            {
                return _StartExamData;
            }
            set
            {
                //do nothing
            }
        }

        /// <summary>
        /// Null until CreateDriverInitializationData runs inside PerformInitialization; assignments
        /// are discarded.
        /// </summary>
        public Obvorix.Data.DriverInitData InitData
        {
            get
            {
                return _DriverInitData;
            }

            set
            {
                //do nothing
            }
        }

        /// <summary>
        /// The same directory serves as WorkingDirectory and as the folder the assembly is loaded
        /// from; assigning it through the property creates it if missing.
        /// </summary>
        public DriverWrapperManager(string DriverInitializationDirectory, string DriverAssemblyFile)
        {
            WorkingDirectory = DriverInitializationDirectory;
            _DriverInitializationDirectory = DriverInitializationDirectory;
            _DriverAssemblyFile = DriverAssemblyFile;
        }

        /// <summary>
        /// The driver object exists only after PerformStartExam has run, so any earlier call gets
        /// the failed result.
        /// </summary>
        public virtual Obvorix.Common.OperationResult ResultCleanup(object ClientExamID)
        {
            if (_IDriverInstance != null)
                return _IDriverInstance.ResultCleanup(ClientExamID);
            else
                return Obvorix.Common.OperationResult.CreateFailedResult("No valid instance of an IDriver object");
        }

        /// <summary>
        /// The OperationResult from the driver's cleanup is dropped here.
        /// </summary>
        public void Dispose()
        {
            PerformCleanUp();
        }

        public virtual Obvorix.Common.OperationResult PerformCleanUp()
        {
            if (_IDriverInstance != null)
                return _IDriverInstance.ExamCleanup();
            else
                return Obvorix.Common.OperationResult.CreateFailedResult("No valid instance of an IDriver object");
        }

        public virtual Obvorix.Common.OperationResult StartExam(bool RunProcess, object startData)
        {
            try
            {
                // The dynamic value is converted to DriverExamData at run time; an object of
                // another type throws, and that exception is returned as a failed result below.
                _StartExamData = (dynamic)startData;
                // The parameter, not the field of the same name, decides whether the exam runs
                // here.
                if (!RunProcess)
                {
                    PerformStartExam();
                }
                return _ExamOperationResult;
            }
            catch (Exception ex)
            {
                return Obvorix.Common.OperationResult.CreateFailedResult(ex);
            }
        }

        protected virtual void PerformInitialization()
        {
            //1. Host the driver project
            System.AppDomain.CurrentDomain.AppendPrivatePath(_DriverInitializationDirectory);
            // The path is the initialization directory joined with the assembly file name;
            // LoadFrom throws if the file cannot be loaded, which PerformStartExam turns into a
            // failed result.
            _DriverAssembly = System.Reflection.Assembly.LoadFrom(Obvorix.Common.InputOutputOperations.CombinePaths(_DriverInitializationDirectory, _DriverAssemblyFile));

            if (_DriverAssembly == null)
            {
                throw new System.DllNotFoundException("Unable to load the Driver Assembly File");
            }

            // Null when the file name has no ".dll" or no matching type exists; init data is then
            // not created and later calls report that no driver instance exists.
            _IDriverInstance = GetDriverObjectInstance();

            if (_IDriverInstance != null)
            {
                CreateDriverInitializationData();
            }
        }

        /// <summary>
        /// Every exception is caught here and stored in _ExamOperationResult, so StartExam only
        /// ever sees the stored result.
        /// </summary>
        private void PerformStartExam()
        {
            try
            {
                Log.Info("Preparing to start an old BRIDATOR exam.");
                PerformInitialization();

                // This must come before the driver's StartExam so the driver can reach
                // ClientStatusCallback; a null start data throws here and ends as a failed result.
                _StartExamData.HostCallback = this;
                if (_IDriverInstance != null)
                {
                    _IDriverInstance.StartExamData = _StartExamData;
                }
                // Blocks until the driver reports, then returns whatever it reported.
                Obvorix.Common.OperationResult examInitializationResult = ExecuteStartExamMethod();
                if (examInitializationResult.IsNullOrFailed())
                {
                    _ExamOperationResult = examInitializationResult;
                }
                else
                {
                    Obvorix.Common.OperationResult examResultsProcessingResult = ProcessExamResults(examInitializationResult);
                    if (!examResultsProcessingResult.IsNullOrFailed())
                    {
                        Obvorix.Data.ExamResults.DriverExamResultData returnValue = new Obvorix.Data.ExamResults.DriverExamResultData();
                        // The as cast yields null when ResultValue is not ExamResultData; with the
                        // base GetExamResultDetails, ResultValue is the boolean true, so
                        // ExamResultData ends up null.
                        returnValue.ExamResultData = examResultsProcessingResult.ResultValue as Obvorix.Data.ExamResults.ExamResultData;
                        returnValue.ExamResultFiles = GetExamResultFilesForCurrentExam();

                        _ExamOperationResult = Obvorix.Common.OperationResult.CreateSuccessResult(returnValue);
                    }
                    else
                    {
                        _ExamOperationResult = examResultsProcessingResult;
                    }

                }
            }
            catch (TargetInvocationException tex)
            {
                _ExamOperationResult = Obvorix.Common.OperationResult.CreateFailedResult(tex);
            }
            catch (Exception ex)
            {
                Log.Error("Driver initialization failed.", ex);
                _ExamOperationResult = Obvorix.Common.OperationResult.CreateFailedResult(ex);
            }
        }

        protected virtual Obvorix.Common.OperationResult ExecuteStartExamMethod()
        {
            if (_IDriverInstance != null)
            {
                // The reset keeps a result from an earlier run from being taken as this one; a
                // driver that reports synchronously inside StartExam sets it before the check
                // below, so no loop is started.
                _ExamFinishedEventResult = null;
                _IDriverInstance.StartExam(_StartExamData);
                if (_ExamFinishedEventResult == null)
                {
                    try
                    {
                        // Application.Run with no form pumps messages on this thread until
                        // ExitThread is called on the same thread, which ClientStatusCallback does
                        // on a finish or fatal error.
                        System.Windows.Forms.Application.Run();
                    }
                    catch (Exception ex)
                    {
                        return Obvorix.Common.OperationResult.CreateFailedResult(ex);
                    }
                }
                return _ExamFinishedEventResult;
            }
            else
                return Obvorix.Common.OperationResult.CreateFailedResult("No valid instance of an IDriver object");
        }

        protected virtual List<Obvorix.Data.ExamResults.ExamResultFileData> GetExamResultFilesForCurrentExam()
        {
            return null;
        }

        public virtual bool IsExamAvailable(object examVersion)
        {
            // ExamVersionID is read dynamically, so any object with that member works; an object
            // without it throws to the caller, since nothing here catches it.
            if (_IDriverInstance != null) return _IDriverInstance.IsExamAvailable(((dynamic)examVersion).ExamVersionID);
            else return false;
        }

        public virtual DriverTypes GetDriverType()
        {
            return DriverTypes.Unspecified;
        }

        public virtual List<DriverScoringManager.SectionAnalysisCodeIDs> GetSupportedSectionAnalysisCodeIDs()
        {
            return new List<DriverScoringManager.SectionAnalysisCodeIDs>();
        }

        protected virtual Obvorix.Common.OperationResult ProcessExamResults(Obvorix.Common.OperationResult ExamResults)
        {
            // All three values must be present before the result hook runs.
            if (ExamResults == null || _StartExamData == null || _StartExamData.ExamSettings == null)
            {
                return Obvorix.Common.OperationResult.CreateFailedResult("The ExamResult, StartData, and/or ExamSettings values are invalid!");
            }

            try
            {
                Obvorix.Common.OperationResult resultingResult = GetExamResultDetails(ExamResults);
                if (resultingResult.IsNullOrFailed())
                {
                    return resultingResult;
                }

                Obvorix.Data.ExamResults.ExamResultData results = resultingResult.ResultValue as Obvorix.Data.ExamResults.ExamResultData;

                return Obvorix.Common.OperationResult.CreateSuccessResult(results);
            }
            catch (Exception ex)
            {
                return Obvorix.Common.OperationResult.CreateFailedResult(ex);
            }
        }

        protected virtual Obvorix.Common.OperationResult GetExamResultDetails(Obvorix.Common.OperationResult ExamResults)
        {
            return Obvorix.Common.OperationResult.CreateSuccessResult(true);
        }
        protected virtual IDriver GetDriverObjectInstance()
        {
            // The class name is the file name without bridator extension and must include the
            // namespace. For example, "Foo.Bar.dll" looks up type "Foo.Bar".
            if (_DriverAssemblyFile.ToLower().Contains(".dll"))
            {
                // Matching ignores case and uses the first ".dll": for "Acme.Exam.DLL" the
                // lowercase index is 9, giving the type name "Acme.Exam".
                string strDriverClassName = _DriverAssemblyFile.Substring(0, _DriverAssemblyFile.ToLower().IndexOf(".dll"));
                Type driverType = _DriverAssembly.GetType(strDriverClassName);

                if (driverType != null)
                {
                    // The as cast gives null when the type does not implement IDriver; a type
                    // without a public parameterless constructor makes CreateInstance throw.
                    return Activator.CreateInstance(driverType) as IDriver;
                }
            }
            return null;
        }

        protected virtual void CreateDriverInitializationData()
        {
            Obvorix.Data.DriverInitData retVal = new Obvorix.Data.DriverInitData();
            // The init data carries this host as its callback and is exposed through InitData.
            retVal.HostCallback = this;
            _DriverInitData = retVal;
        }

        public void ClientStatusCallback(Obvorix.Data.DriverStatusTypes status, object statusObject)
        {
            // Only the first terminal status after ExecuteStartExamMethod's reset is recorded.
            if (_ExamFinishedEventResult == null)
            {
                bool exitRunSession = false;
                switch (status)
                {
                    case Obvorix.Data.DriverStatusTypes.ExamFinished:
                        // An OperationResult payload is kept as is; any other payload, including
                        // null, is wrapped as a success.
                        if (statusObject is Obvorix.Common.OperationResult)
                            _ExamFinishedEventResult = statusObject as Obvorix.Common.OperationResult;
                        else
                            _ExamFinishedEventResult = Obvorix.Common.OperationResult.CreateSuccessResult(statusObject);
                        exitRunSession = true;
                        break;
                    case Obvorix.Data.DriverStatusTypes.FatalErrorOccurred:
                        // A null payload gives an empty message.
                        _ExamFinishedEventResult = Obvorix.Common.OperationResult.CreateFailedResult(Convert.ToString(statusObject));
                        exitRunSession = true;
                        break;
                    // Other statuses leave the message loop running.
                    default:
                        exitRunSession = false;
                        break;
                }
                if (exitRunSession)
                {
                    System.Windows.Forms.Application.ExitThread();
                }
            }
        }
    }
}
