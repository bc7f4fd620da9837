using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;

using Nancy;
using Nancy.Hosting.Self;

using Obvorix.Common;

using Newtonsoft.Json;

namespace Obvorix.Drivers
{
    /// <summary>
    /// A Node Engine Wrapper that uses the NodeDriverInterface DLLs
    /// </summary>
    public sealed class ObvorixDriverRendererWrapper : DriverWrapperManager, IDriverWrapperManager
    {
        // --- Ctor

        /// <summary>
        /// Ctor
        /// </summary>
        public ObvorixDriverRendererWrapper(string DriverInitializationDirectory, string DriverAssemblyFile) :
            base(DriverInitializationDirectory, DriverAssemblyFile) { }


        #region Public Interface Methods

        /// <summary>
        /// Provides a static function for getting the Node Type Identifier.  This functionality was added to 
        /// resolve an issue where the entity manager could not call non-static shared methods.
        /// </summary>
        public static string GetNodeTagIdentifier()
        {
            return "OBVORIXDRENGINE";
        }

        /// <summary>
        /// The Interface Implementation of GetNodeTagIdentifier.  This method is the exact mirror 
        /// of <see cref="GetNodeTagIdentifier"/>.
        /// </summary>
        string IDriverWrapperManager.GetNodeTagIdentifier()
        {
            // Delegating keeps the static and interface values from diverging.
            return GetNodeTagIdentifier();
        }


        /// <summary>
        /// Provides a static function for getting the Filename.
        /// </summary>
        public static string GetNodeFilename()
        {
            // Path.Combine with one argument returns it unchanged, so this is a bare relative file
            // name.
            return Path.Combine("ObvorixDNRSetup.exe");
        }

        /// <summary>
        /// See implementation <see cref="GetNodeFilename"/>
        /// </summary>
        string IDriverWrapperManager.GetNodeFilename()
        {
            return GetNodeFilename();
        }

        /// <summary>
        /// Overriden from the base class.  This node engine supports only the LMS section analysis id
        /// </summary>
        public override List<DriverScoringManager.SectionAnalysisCodeIDs> GetSupportedSectionAnalysisCodeIDs()
        {
            return new List<DriverScoringManager.SectionAnalysisCodeIDs>() { DriverScoringManager.SectionAnalysisCodeIDs.LMS };
        }

        /// <summary>
        /// Overriden From the Base Class
        /// </summary>
        public override DriverTypes GetDriverType()
        {
            return DriverTypes.ObvorixDR;
        }

        #endregion


        #region Overriden Instance Methods From Base Class

        /// <summary>
        /// Returns an instance of the Obvorix Driver Renderer Driver.
        /// </summary>
        protected override IDriver GetDriverObjectInstance()
        {
            if (_DriverAssembly != null)
            {
                var driverTypeName = _DriverAssembly.GetName().Name;
                // The driver type is looked up by convention: an assembly named "A.B" must contain
                // the class "A.B.ExamDriver". Assembly.GetType returns null when no such type
                // exists.
                var driverType = _DriverAssembly.GetType($"{driverTypeName}.ExamDriver");

                if (driverType != null)
                {
                    // This needs a public parameterless constructor and throws if there is none.
                    var objResult = Activator.CreateInstance(driverType);
                    // A type that does not implement IDriver yields null here, the same result as
                    // a missing type or assembly.
                    return objResult as IDriver;
                }
            }

            return null;
        }
        #endregion

        protected override OperationResult GetExamResultDetails(OperationResult ExamResults)
        {
            try
            {
                dynamic examResults;

                #region Get the exam results information

                try
                {
                    // The call on ResultValue sits inside this try, so a null ResultValue is also
                    // reported as malformed JSON rather than thrown.
                    examResults = JSONMethods.DeserializeObject(ExamResults.ResultValue.ToString());
                }
                catch
                {
                    return OperationResult.CreateFailedResult("The Result Details returned from the D&R couldn't be deserialized.  It may contain malformed JSON");
                }

                // A payload that deserializes to null gets bridator own message, separate from a parse
                // failure.
                if (examResults == null)
                {
                    return OperationResult.CreateFailedResult("No exam information was returned from the D&R");
                }

                #endregion

                return OperationResult.CreateSuccessResult(examResults);
            }
            catch (Exception ex)
            {
                // Any other exception becomes a failed result, so callers never see a throw from
                // this method.
                return OperationResult.CreateFailedResult(ex);
            }
        }
    }
}
