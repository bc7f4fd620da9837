using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Obvorix.Data.Exams
{
    public class Product
    {
        public enum InstallMethodTypes
        {
            ISO,
            ClickToRun
        }

        public InstallMethodTypes InstallMethodType = InstallMethodTypes.ISO;

        public Product()
        {
            FileVersion = new Version(0, 0, 0, 0);
            IsInstalled = false;
        }
        
        public Product(string SetProductType)
        {
            FileVersion = new Version(0, 0, 0, 0);
            IsInstalled = false;
            ProductType = SetProductType;
        }

        public string ShortName { get; set; }
        public string Description { get; set; }
        public string Filename { get; set; }
        public string FilePath { get; set; }
        public string ProductDescriptionIdentifier { get; set; }
        public Version FileVersion { get; set; }
        public string DisplayImage { get; set; }
        public int DisplayOrder { get; set; }
        public bool IsInstalled { get; set; }

        /// <summary>
        /// Determines if exam is listed for selection in driver
        /// </summary>
        public Boolean Visible { get; set; }
        public int EngineID { get; set; }
        public string EngineFilePath { get; set; }
        public string ProductType { get; set; }
        private string _SuiteRootPath { get; set; }
        public string ExamFileName { get; set; }
        public string LaunchFileName { get; set; }
        public string ProcessName { get; set; }
        public string ProcessArguments { get; set; }
        public string FullProcessName { get; set; }
        public string Engine { get; set; }
        public bool ConfigTest { get; set; }
        public int ExamVersionID { get; set; }
        public ExamVersion ExamVersionObj { get; set; }
        public string ExamFileRunFrom { get; set; }
        /// <summary>
        /// This is a bool here, while ExamVersion.HasInventory is a string indicator, so filling
        /// one from the other needs a conversion.
        /// </summary>
        public bool HasInventory { get; set; }
        public int ExamLevelID { get; set; }
        public string PackageID { get; set; }       
        public bool ExamApplicationInstalled { get; set; }
        public List<ApplicationVersion> ExamAppData { get; set; }
        public bool UpdateAvailable { get; set; }
        public bool Checked { get; set; }
        /// <summary>
        /// This is a double here, while ExamVersion.MaxAllowedInvolvedTime is an int.
        /// </summary>
        public double MaxAllowedInvolvedTime { get; set; }
        /// <summary>
        /// Starts as an empty list, unlike ExamVersion.ExamForms, so forms can be added without a
        /// null check.
        /// </summary>
        public List<ExamForm> ExamForms { get; set; } = new List<ExamForm>();
    }
}
