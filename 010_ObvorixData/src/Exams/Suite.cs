/*
 * Describes one suite within a program: its type, program ID, install root and path, and its
 * installed and available products. The constructor sets the type and program ID, starts
 * InstallRoot as an empty string and sets the install-check flag to false. InstalledProducts
 * starts empty, but AvailableProducts stays null until assigned.
 */
using System.Collections.Generic;

namespace Obvorix.Data.Exams
{
    public class Suite
    {
        public Suite(string SetType,int progID)
        {
            InstallRoot = "";
            SuiteType = SetType;
            this.ProgramID = progID;
            _HavePerformedInstallCheck = false;
        }

        public List<Product> InstalledProducts { get; set; } = new List<Product>();

        public string SuiteType { get; set; }
        public int ProgramID { get; set; }
        public string Description { get; set; }
        public string InstallRoot { get; set; }
        public string ShortName { get; set; }
        public string VersionIdentifier { get; set; }
        public List<Product> AvailableProducts { get; set; }
        protected bool _HavePerformedInstallCheck { get; set; }
        public bool Visible { get; set; }

        public string SuitePath { get; set; }

        public bool SuiteInstalled { get; set; }
        public bool HasInventory { get; set; }
        public bool Checked { get; set; }
        public bool ConfigTest { get; set; }
    }
}
