/*
 * Holds one exam version's metadata (its files, engine, program, forms and flags) and derives
 * three values from it: a beta flag from a Y/N indicator, a time limit in whole minutes, and a
 * display label with fallbacks. Several indicators arrive as strings, such as ProductIsBetaInd,
 * ActiveInd, HasInventory and LockdownEnabled, while others are bool. Of these strings, only
 * ProductIsBetaInd is converted here.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Obvorix.Data.Exams
{
    // Properties are left the same as the webservice response as this is what we write out to the content file for the 
    // client to read. This could be renamed to a cleaner version to make sense with the context but it already does make sense and would
    // only cause more work to transpose the fields to another matching set.
    public class ExamVersion
    {
        //Only needed to transport PVLanguage Codes
        public int PVExamSeriesId;

        /// <summary>
        /// This is the last fallback of GetDisplayText, returned as text when DisplayName and
        /// ExamVersionDesc are both null or empty.
        /// </summary>
        [Description("ExamVersionID")]
        public int ExamVersionID { get; set; }

        [Description("ExamLanguageID")]
        public int ExamLanguageID { get; set; }

        [Description("SectionAnalysisCodeID")]
        public int SectionAnalysisCodeID { get; set; }

        [Description("ExamVersionDesc")]
        public string ExamVersionDesc { get; set; }

        [Description("ExamFileName")]
        public string ExamFileName { get; set; }

        /// <summary>
        /// GetMaxTimeInMinutes does not read this property; the time to convert must be passed in
        /// as its maxtime argument.
        /// </summary>
        [Description("MaxAllowedInvolvedTime")]
        public int MaxAllowedInvolvedTime { get; set; }

        [Description("LegacyOfficeResFile")]
        public string LegacyOfficeResFile { get; set; }

        /// <summary>
        /// ProductIsBeta reads this raw indicator and treats only "Y" or "y" as beta.
        /// </summary>
        [Description("ProductIsBetaInd")]
        public string ProductIsBetaInd { get; set; }

        [Description("ExamFormID")]
        public int ExamFormID { get; set; }

        [Description("ExamFormDesc")]
        public string ExamFormDesc { get; set; }

        [Description("ProgramID")]
        public int ProgramID { get; set; }

        [Description("ProgramName ")]
        public string ProgramName { get; set; }

        [Description("DisplayName")]
        public string DisplayName { get; set; }

        [Description("ExamEngineID")]
        public int ExamEngineID { get; set; }

        [Description("DeliveryMethodID")]
        public int DeliveryMethodID { get; set; }

        [Description("ProductVersionName")]
        public string ProductVersionName { get; set; }

        [Description("ProductVersionDesc")]
        public string ProductVersionDesc { get; set; }

        [Description("ActiveInd")]
        public string ActiveInd { get; set; }

        [Description("SurveyCode")]
        public string SurveyCode { get; set; }

        [Description("SurveyAfterResultInd")]
        public string SurveyAfterResultInd { get; set; }

        [Description("ExamFilePath")]
        public string ExamFilePath { get; set; }

        [Description("ExamFileRunFrom")]
        public string ExamFileRunFrom { get; set; }

        /// <summary>
        /// TestEngineDLL returns this same value, but only this property appears in JSON, because
        /// TestEngineDLL is marked JsonIgnore.
        /// </summary>
        [Description("ExamEngineFileName")]
        public string ExamEngineFileName { get; set; }

        /// <summary>The engine file that runs this version's exam.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public string TestEngineDLL => ExamEngineFileName;

        [Description("ExamEngineFilePath")]
        public string ExamEngineFilePath { get; set; }

        /// <summary>
        /// This list has no initializer, so it stays null until assigned, unlike Product.ExamForms,
        /// which starts empty.
        /// </summary>
        [Description("ExamForms")]
        public List<ExamForm> ExamForms { get; set; }

        [Description("ExamFormFileName")]
        public string ExamFormFileName { get; set; }

        [Description("PackageID")]
        public string PackageID { get; set; }

        [Description("ApplicationProcessName")]
        public string ApplicationProcessName { get; set; }

        [Description("ExamLevelID")]
        public int ExamLevelID { get; set; }

        /// <summary>
        /// This is a string indicator here, while Product.HasInventory is a bool, so copying it
        /// across needs a conversion.
        /// </summary>
        [Description("HasInventory")]
        public string HasInventory { get; set; }

        [Description("ExamAppData")]
        public string ExamAppData { get; set; }

        [Description("SupportsConfigurationTest")]
        public bool SupportsConfigurationTest { get; set; }

        [Description("RequiresInstaller")]
        public bool RequiresInstaller { get; set; }

        [Description("DisplayOrder ")]
        public bool DisplayOrder { get; set; }

        [Description("DisplayImage")]
        public bool DisplayImage { get; set; }

        [Description("LockdownEnabled")]
        public string LockdownEnabled { get; set; }

        [Description("ExternalExamNumber")]
        public string ExternalExamNumber { get; set; }

        /// <summary>
        /// This list is also null until assigned. Each ExamEngine carries its own DeliveryMethodID
        /// alongside the version-level one.
        /// </summary>
        [Description("ExamEngines")]
        public List<ExamEngine> ExamEngines { get; set; }

        [Description("ITDTestName")]
        public string ITDTestName { get; set; }

        /// <summary>
        /// This is a string here, while CompassCandidateExam.ITDProgramID is a nullable int.
        /// </summary>
        [Description("ITDProgramID")]
        public string ITDProgramID { get; set; }

        [Description("DirectToBRIDATORInd")]
        public string DirectToBRIDATORInd { get; set; }

        [Description("PreviewExamSeriesCode")]
        public string PreviewExamSeriesCode { get; set; }

        [Description("ConfigExamSeriesCode")]
        public string ConfigExamSeriesCode { get; set; }

        /// <summary>
        /// Defaults to true, so a version stays visible unless the value is set to false.
        /// </summary>
        [Description("Visible")]
        public bool Visible { get; set; } = true;

        /// <summary>
        /// Derived from ProductIsBetaInd by upper-casing it and comparing the result with "Y". "y"
        /// and "Y" give true, while null, empty, "N" and "Yes" give false.
        /// </summary>
        public bool ProductIsBeta
        {
            get
            {
                if (string.IsNullOrEmpty(ProductIsBetaInd))
                    return false;
                else if (ProductIsBetaInd.ToUpper() == "Y")
                    return true;
                else
                    return false;
            }
            // Assignments are discarded, so the getter's result always comes from
            // ProductIsBetaInd, and changing that string is the only way to change it.
            set
            {
            }
        }

        /// <summary>
        /// Treats maxtime as seconds: it scales the value by AdaMultiplier in double arithmetic, so
        /// no int overflow occurs, then divides by 60 and rounds up to whole minutes. For example,
        /// 3000 with 1.5 gives 4500 / 60 = 75, and 3001 with 1.0 gives 50.02, which rounds up to
        /// 51.
        /// </summary>
        public double GetMaxTimeInMinutes(int maxtime, double AdaMultiplier)
        {
            return Math.Ceiling(((maxtime * AdaMultiplier) / 60));
        }

        /// <summary>
        /// Returns the first non-empty value of DisplayName, then ExamVersionDesc, treating empty
        /// strings like null, and otherwise the ID as text. With DisplayName "" and ExamVersionDesc
        /// null, an ID of 42 yields "42". The result is never null.
        /// </summary>
        public string GetDisplayText()
        {
            if (!string.IsNullOrEmpty(DisplayName))
                return DisplayName;
            if (!string.IsNullOrEmpty(ExamVersionDesc))
                return ExamVersionDesc;
            return ExamVersionID.ToString();
        }
    }
}
