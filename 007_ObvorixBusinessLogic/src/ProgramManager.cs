namespace Obvorix.BusinessLogic
{
    using log4net;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Obvorix.Common;
    using Obvorix.Common.Web.Services;
    using Obvorix.Data;
    using Obvorix.Data.Enums;
    using Obvorix.Data.Exams;

    public sealed class ProgramManager
    {
        /// <summary>
        /// Reset the Instance to the Default value.
        /// </summary>
        public static void Reset()
        {
            // Replaces the singleton with a freshly mapped manager. Code still holding the old
            // instance keeps bridator old programs and flags.
            Instance = new ProgramManager();
        }

        /// <summary>
        /// AddExamDrivers iterates this list, so it must be filled before UpdateProgramFromManifest
        /// runs with update set.
        /// </summary>
        public List<ExamVersion> ExamVersions { get; set; } = new List<ExamVersion>();

        /// <summary>
        /// The data and cached data singleton for this class.
        /// </summary>
        private static readonly ILog Log = LogManager.GetLogger(typeof(ProgramManager));
        public static ProgramManager Instance { get; private set; } = new ProgramManager();
        /// <summary>
        /// Constructor.
        /// Each method must be called in the order they appear. Failure to do so will result in possible null reference exceptions.
        /// </summary>
        private ProgramManager()
        {
            Log.Info("Initializing a new ProgamManager for the current session. Looking up test center ID and current language.");
            // "-1" stands in for the customer ID when no test center is configured. The mapper is
            // still built for that ID.
            string testCenterId = TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.CurrentTestCenter?.CustomerID ?? "-1";
            string lanCode = TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.SystemConfiguration.TELBEZOLanguageCode;

            Log.Info($"Creating the Exam Mapper for Test center {testCenterId} for language {lanCode}");
            // The mapper loads programs and exam versions once, here. Programs and ExamVersions
            // below share bridator lists, so later changes to products are seen through both.
            ExamMapper = new ExamMapper(testCenterId, lanCode, GetDeliveryMethod());

            Log.Info("Setting Installed programs and ExamVersions.");
            Programs = ExamMapper.InstalledPrograms;
            ExamVersions = ExamMapper.ExamVersions;
        }

        /// <summary>
        /// Gets the exam mapper.
        /// </summary>
        /// <value>The exam mapper.</value>
        public ExamMapper ExamMapper { get; private set; }
        /// <summary>
        /// Gets the programs.
        /// </summary>
        /// <value>The programs.</value>
        public List<Program> Programs { get; private set; }

        /// <summary>
        /// Return only programs that support the Practice experience.
        /// This function requires at least one product with ShortName 'Practice'
        /// </summary>
        public List<Program> PracticePrograms => Programs?
            .Where(program => program.Visible && CheckIfProgramIsAvailable(program, PathwayActivities.Practice).Succeeded)
            .ToList();

        /// <summary>
        /// Return only programs that support the Certify experience.
        /// </summary>
        public List<Program> CertifyPrograms => Programs?
            .Where(program => program.Visible && CheckIfProgramIsAvailable(program, PathwayActivities.Certify).Succeeded)
            .ToList();


        /// <summary>
        /// Gets the installed programs for a test center including the product test engines that are installed on the machine at the point this method is called.
        /// </summary>
        public static List<Program> GetInstalledPrograms()
        {
            // This builds a new, separate mapper on every call. Bridator programs are not the cached
            // Instance programs, and the flag passes in UpdatePrograms have not been applied to
            // them.
            string testCenterId = TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.CurrentTestCenter?.CustomerID ?? "-1";
            string lanCode = TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.SystemConfiguration.TELBEZOLanguageCode;

            ExamMapper mapper = new ExamMapper(testCenterId, lanCode, GetDeliveryMethod());

            return mapper.InstalledPrograms;
        }

        /// <summary>
        /// Gets a list of <see cref="ExamVersion"/> objects for a given language.
        /// </summary>
        /// <param name="lanCode"></param>
        /// <returns></returns>
        public static List<ExamVersion> GetExamVersions(string lanCode)
        {
            string testCenterId = TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.CurrentTestCenter?.CustomerID ?? "-1";

            // Only the language differs from the cached mapper. The test center falls back to "-1"
            // in the same way.
            ExamMapper mapper = new ExamMapper(testCenterId, lanCode, GetDeliveryMethod());

            return mapper.ExamVersions;
        }

        /// <summary>
        /// Helper method to check that the program has the supported pathways for the current intended use of delivery,
        /// and that it has suites/products that are installed.
        /// </summary>
        /// <param name="Program"></param>
        /// <param name="Activity"></param>
        public static OperationResult CheckIfProgramIsAvailable(Program Program, PathwayActivities Activity)
        {
            // The null check covers only the program. Suites and products are dereferenced below
            // without checks.
            if (Program == null)
            {
                // A null program gives a failed result rather than an exception, so the list
                // filters above simply skip it.
                return OperationResult.CreateFailedResult(new List<string>{"A null program was supplied"});
            }

            // For Practice, the program fails early unless some visible suite has a visible
            // product whose ShortName contains "practice", compared without regard to case.
            if (Activity == PathwayActivities.Practice)
            {
                bool anyVisibleSuitesNotSupportedForPractice = Program.Suites.Any(s =>
                    s.Visible && s.InstalledProducts.Any(p =>
                        p.Visible && p.ShortName.ContainsIgnoreCase("practice")));

                if (!anyVisibleSuitesNotSupportedForPractice)
                {
                    // This failure carries only the general unavailable text, not the diagnostic
                    // messages built below.
                    return OperationResult.CreateFailedResult(new List<string>{LocalizationManager.localStrings.General_Unavailable});
                }
            }

            List<string> errors = new List<string>();
            bool suitesSupported = false;
            bool isTestAvailable = true;

            if (Program.Suites != null && Program.Suites.Count > 0)
            {
                var visibleInstalledSuites = Program.Suites.Where(o => o.Visible && o.SuiteInstalled)
                    .ToList();

                if (visibleInstalledSuites.Count > 0)
                {
                    suitesSupported = true;
                    // More than one visible installed suite is an error only for programs that do
                    // not allow multiple suites.
                    if (visibleInstalledSuites.Count > 1 && !Program.DoesProgramSupportMultipleSuitesInstalled())
                    {
                         errors.Add(string.Format(LocalizationManager.localStrings.Error_Diagnostics_MultipleSuitesInstalled,
                            Program.GetFriendlyProgramDisplayName()));
                    }

                     // For Practice, practice products are treated like hidden ones here. A suite
                     // whose only visible products are practice products therefore makes the test
                     // count as unavailable. This branch is only reached with at least one visible
                     // installed suite.
                     bool areAllProductsNotVisible = visibleInstalledSuites.All(
                        suite => suite.InstalledProducts.All(
                            product => !product.Visible || (Activity == PathwayActivities.Practice && product.ShortName.ContainsIgnoreCase("practice"))));

                    if (areAllProductsNotVisible)
                    {
                        isTestAvailable = false;
                    }
                }
            }

            // An empty or null suite list reaches here with suitesSupported still false and
            // produces the no-supported-suites error.
            if (!suitesSupported)
            {
                errors.Add(string.Format(LocalizationManager.localStrings.Error_Diagnostics_NoSupportedSuites,
                    Program.GetFriendlyProgramDisplayName()));
            }

            if (errors.Count > 0)
            {
                return OperationResult.CreateFailedResult(errors);
            }

            // Success can carry isTestAvailable = false. PracticePrograms and CertifyPrograms only
            // check Succeeded, so such programs are still listed.
            return OperationResult.CreateSuccessResult(isTestAvailable);
        }

        /// <summary>
        /// Returns the Delivery method which is used for further processing.
        /// Always returns the Console Only delivery method.
        /// </summary>
        public static int GetDeliveryMethod()
        {
            Log.Info("Getting the current delivery method");
            Log.Info("Currently online. Returning the Console Only Delivery Method");
            // The delivery method is a fixed value regardless of connectivity. Every mapper built
            // by this class receives the same value.
            return 7;
        }

        /// <summary>
        /// Method that updates programs from a surpass manifest and the current ui.
        /// </summary>
        /// <param name="update"></param>
        public void UpdateProgramFromManifest(bool update = false)
        {
            // Display order runs after visibility so that tile ordering is applied to the
            // refreshed product set.
            UpdatePrograms(update);
            UpdateDisplayOrderTiles();
        }

        /// <summary>
        /// Method that updates the programs visible value to false when the program's suites and products are not installed.
        /// </summary>
        /// <param name="update"></param>
        private void UpdatePrograms(bool update = false)
        {
            // With update set, drivers are registered first. Each product's Visible and
            // ExamApplicationInstalled are then refreshed from the exam manager, so the
            // aggregation passes below work on current install state. Without update, they use
            // whatever values the products already hold.
            if (update)
            {
                AddExamDrivers();
                Programs.ForEach(p =>
                {
                    p.Suites.ForEach(s =>
                    {
                        s.InstalledProducts.ForEach(pr =>
                        {
                            // Visible reflects whether the exam itself is installed.
                            // ExamApplicationInstalled, set two lines below, reflects the delivery
                            // application. These are separate flags, feeding suite Visible and
                            // suite SuiteInstalled respectively.
                            pr.Visible = TELBEZOExamManager.Instance.IsExamInstalledForProduct(pr.ExamVersionObj);
                            string appPath = pr.ExamVersionObj.ApplicationProcessName;
                            var appVersion = TELBEZOExamManager.Instance.GetExamAppData(pr.ExamVersionObj);
                            pr.ExamApplicationInstalled = TELBEZOExamManager.Instance.IsApplicationInstalledForProduct(appVersion, appPath, pr.ExamVersionObj.DeliveryMethodID, pr.ExamVersionObj.ITDTestName);
                        });
                    });
                });
            }

            // The visibility passes must run in this order. The first pass hides every suite whose
            // products are all hidden. The next pass shows every suite with any visible product. A
            // suite with no products is hidden by All() on an empty list and is never re-shown by
            // Any().
            Programs.ToList().ForEach(programs =>
            {
                programs.Suites.ToList()
                 .Where(s => s.InstalledProducts.All(product => product.Visible == false))
                 .PerformOnEach(suite => { suite.Visible = false; });
            });

            Programs.ToList().ForEach(programs =>
            {
                programs.Suites.ToList()
                 .Where(s => s.InstalledProducts.Any(product => product.Visible == true))
                 .PerformOnEach(suite => { suite.Visible = true; });
            });

            // SuiteInstalled is only ever set to true here, never cleared. A suite stays installed
            // from an earlier run even when no product application is installed now.
            Programs.ToList().ForEach(programs =>
            {
                programs.Suites.ToList()
                 .Where(s => s.InstalledProducts.Any(product => product.ExamApplicationInstalled == true))
                 .PerformOnEach(suite => { suite.SuiteInstalled = true; });
            });

            // When all suites are not installed for a program we should make the program not visible.
            Programs.ToList()
                .Where(p => p.Suites.ToList().All(s => s.Visible == false))
                .PerformOnEach(p => { p.Visible = false; });

            // A single visible suite is enough to show the program, overriding the hide pass just
            // before it.
            Programs.ToList()
               .Where(p => p.Suites.ToList().Any(s => s.Visible == true))
               .PerformOnEach(p => { p.Visible = true; });

            // HasInventory is only cleared here, never set true. A suite keeps bridator existing value
            // unless every product lacks inventory. A suite with no products is always cleared.
            Programs.ToList().ForEach(programs =>
            {
                programs.Suites.ToList()
                 .Where(s => s.InstalledProducts.All(product => product.HasInventory == false))
                 .PerformOnEach(suite => { suite.HasInventory = false; });
            });

            // A program is cleared only when every suite lacks inventory. A program with no suites
            // is always cleared.
            Programs.ToList()
               .Where(p => p.Suites.ToList().All(s => s.HasInventory == false))
               .PerformOnEach(p => { p.HasInventory = false; });

            // When Config tests are installed we need to set the Flag.
            Programs.ToList().ForEach(programs =>
            {
                programs.Suites.ToList()
                 .Where(s => s.InstalledProducts.Any(product => product.ConfigTest == true))
                 .PerformOnEach(suite => { suite.ConfigTest = true; });
            });

            Programs.ToList()
                .Where(p => p.Suites.ToList().Any(s => s.ConfigTest == true))
                .PerformOnEach(p => { p.ConfigTest = true; });
        }

        /// <summary>
        /// Method that adds exam drivers.
        /// </summary>
        private void AddExamDrivers()
        {
            foreach (ExamVersion examVersion in ExamVersions)
            {
                // Engine ID 2 is registered through the two-argument overload. That overload
                // receives neither the engine ID nor the exam file path.
                if (examVersion.ExamEngineID != 2)
                {
                    DriverManager.Instance.AddDriver(examVersion.ExamEngineID, examVersion.ExamEngineFilePath, examVersion.ExamEngineFileName, examVersion.ExamFilePath);
                }
                else
                {
                    DriverManager.Instance.AddDriver(examVersion.ExamEngineFilePath, examVersion.ExamEngineFileName);
                }
            }
        }

        /// <summary>
        /// Method that updates the Order in which tiles appear on the UI.
        /// shows tiles in the same order for TELBEZO's and DTC's.
        /// </summary>
        private void UpdateDisplayOrderTiles()
        {
            foreach (Program program in Programs)
            {
                // Programs whose ID has no case keep whatever DisplayOrder and DisplayImage they
                // already had.
                switch (program.ID)
                {
                    case 3://IC3 Programs
                        foreach (Suite suite in program.Suites)
                        {
                            foreach (Product product in suite.InstalledProducts)
                            {
                                //Reset the Custom Background & Image display for DTC staging
                                product.DisplayImage = null;
                                // The ifs are independent, not else-if. When a description
                                // contains several keys, the last matching check sets
                                // DisplayOrder. For example, a description with both "Key" and
                                // "Cyber" gets 5. A product that matches no key keeps bridator previous
                                // DisplayOrder.
                                if (product.Description.ContainsIgnoreCase("Computing"))
                                {
                                    product.DisplayOrder = 1;
                                }
                                if (product.Description.ContainsIgnoreCase("Key"))
                                {
                                    product.DisplayOrder = 2;
                                }
                                if (product.Description.ContainsIgnoreCase("Living"))
                                {
                                    product.DisplayOrder = 3;
                                }
                                if (product.Description.ContainsIgnoreCase("Database"))
                                {
                                    product.DisplayOrder = 4;
                                }
                                if (product.Description.ContainsIgnoreCase("Cyber"))
                                {
                                    product.DisplayOrder = 5;
                                }
                                if (product.Description.ContainsIgnoreCase("Typing"))
                                {
                                    product.DisplayOrder = 6;
                                }
                            }
                        }
                        break;
                    case 5://MOS2010 Programs
                        foreach (Suite suite in program.Suites)
                        {
                            foreach (Product product in suite.InstalledProducts)
                            {
                                // Only this program assigns icon names. The other cases set
                                // DisplayImage to null before ordering.
                                if (product.Description.ContainsIgnoreCase("ACCESS"))
                                {
                                    product.DisplayImage = "ImageStripAccessIcon";
                                    product.DisplayOrder = 5;
                                }
                                if (product.Description.ContainsIgnoreCase("EXCEL"))
                                {
                                    product.DisplayImage = "ImageStripExcelIcon";
                                    product.DisplayOrder = 2;
                                }
                                if (product.Description.ContainsIgnoreCase("Note"))
                                {
                                    product.DisplayImage = "ImageStripOneNoteIcon";
                                    product.DisplayOrder = 7;
                                }
                                if (product.Description.ContainsIgnoreCase("Outlook"))
                                {
                                    product.DisplayImage = "ImageStripOutlookIcon";
                                    product.DisplayOrder = 4;
                                }
                                // "Power" matches any description containing it, not just
                                // PowerPoint. A product that also contains "Word" or "Share" ends
                                // up with the order and image of whichever matching check comes
                                // last.
                                if (product.Description.ContainsIgnoreCase("Power"))
                                {
                                    product.DisplayImage = "ImageStripPowerpointIcon";
                                    product.DisplayOrder = 3;
                                }
                                if (product.Description.ContainsIgnoreCase("Share"))
                                {
                                    product.DisplayImage = "ImageStripSharepointIcon";
                                    product.DisplayOrder = 6;
                                }
                                if (product.Description.ContainsIgnoreCase("Word"))
                                {
                                    product.DisplayImage = "ImageStripWordIcon";
                                    product.DisplayOrder = 1;
                                }
                            }
                        }
                        break;
                    case 7://ACA Programs
                        foreach (Suite suite in program.Suites)
                        {
                            foreach (Product product in suite.InstalledProducts)
                            {
                                //Reset the Custom Background & Image display for DTC staging
                                product.DisplayImage = null;
                                // The two Photoshop descriptions are told apart by their full
                                // leading phrase, giving orders 1 and 7.
                                if (product.Description.ContainsIgnoreCase("Visual Communication Using Adobe Photoshop"))
                                {
                                    product.DisplayOrder = 1;
                                }
                                if (product.Description.ContainsIgnoreCase("Adobe Illustrator"))
                                {
                                    product.DisplayOrder = 2;
                                }
                                if (product.Description.ContainsIgnoreCase("Adobe InDesign"))
                                {
                                    product.DisplayOrder = 3;
                                }
                                if (product.Description.ContainsIgnoreCase("Adobe Dreamweaver"))
                                {
                                    product.DisplayOrder = 4;
                                }
                                if (product.Description.ContainsIgnoreCase("Adobe Flash"))
                                {
                                    product.DisplayOrder = 5;
                                }
                                if (product.Description.ContainsIgnoreCase("Adobe Premiere Pro"))
                                {
                                    product.DisplayOrder = 6;
                                }
                                if (product.Description.ContainsIgnoreCase("Visual Design Using Adobe Photoshop"))
                                {
                                    product.DisplayOrder = 7;
                                }
                            }
                        }
                        break;
                    case 11://TSQL Programs
                        foreach (Suite suite in program.Suites)
                        {
                            foreach (Product product in suite.InstalledProducts)
                            {
                                //Reset the Custom Background & Image display for DTC staging
                                product.DisplayImage = null;
                                if (product.Description.ContainsIgnoreCase("Networking Fundamentals"))
                                {
                                    product.DisplayOrder = 1;
                                }
                                if (product.Description.ContainsIgnoreCase("Database Fundamentals"))
                                {
                                    product.DisplayOrder = 2;
                                }
                                if (product.Description.ContainsIgnoreCase("Administration Fundamentals"))
                                {
                                    product.DisplayOrder = 3;
                                }
                                if (product.Description.ContainsIgnoreCase("Security Fundamentals"))
                                {
                                    product.DisplayOrder = 4;
                                }
                                // The language suffix in parentheses is what separates the C# and
                                // VB tracks. C# takes orders 5 to 7 and VB takes 8 to 10.
                                if (product.Description.ContainsIgnoreCase("Software Development Fundamentals (C#)"))
                                {
                                    product.DisplayOrder = 5;
                                }
                                if (product.Description.ContainsIgnoreCase("Mobile Development Fundamentals (C#)"))
                                {
                                    product.DisplayOrder = 6;
                                }
                                if (product.Description.ContainsIgnoreCase("Software Testing Fundamentals (C#)"))
                                {
                                    product.DisplayOrder = 7;
                                }
                                if (product.Description.ContainsIgnoreCase("Software Development Fundamentals (VB)"))
                                {
                                    product.DisplayOrder = 8;
                                }
                                if (product.Description.ContainsIgnoreCase("Mobile Development Fundamentals (VB)"))
                                {
                                    product.DisplayOrder = 9;
                                }
                                if (product.Description.ContainsIgnoreCase("Software Testing Fundamentals (VB)"))
                                {
                                    product.DisplayOrder = 10;
                                }
                                if (product.Description.ContainsIgnoreCase("HTML5 Application Development Fundamentals"))
                                {
                                    product.DisplayOrder = 11;
                                }
                                // The match requires the ® character exactly as written. A
                                // description without it matches no case here.
                                if (product.Description.ContainsIgnoreCase("Windows® Operating System Fundamentals"))
                                {
                                    product.DisplayOrder = 12;
                                }
                                if (product.Description.ContainsIgnoreCase("Windows® Development Fundamentals"))
                                {
                                    product.DisplayOrder = 13;
                                }
                                if (product.Description.ContainsIgnoreCase("Cloud Fundamentals"))
                                {
                                    product.DisplayOrder = 14;
                                }
                                if (product.Description.ContainsIgnoreCase("Mobility and Device Fundamentals"))
                                {
                                    product.DisplayOrder = 15;
                                }
                            }
                        }
                        break;
                    case 15://RCB Programs
                        foreach (Suite suite in program.Suites)
                        {
                            foreach (Product product in suite.InstalledProducts)
                            {
                                //Reset the Custom Background & Image display for DTC staging
                                product.DisplayImage = null;
                                if (product.Description.ContainsIgnoreCase("AutoCAD"))
                                {
                                    product.DisplayOrder = 1;
                                }
                                // Only the Imperial variant matches here. Bridator Metric counterpart
                                // falls through to the generic "Metric" check below.
                                if (product.Description.ContainsIgnoreCase("Inventor Imperial"))
                                {
                                    product.DisplayOrder = 2;
                                }
                                // Any description containing "Metric" lands here with order 3.
                                // "Architecture Metric" also matches the later check, and because
                                // that check runs after this one bridator value 5 wins. The checks are
                                // independent ifs, so the last match always decides the order.
                                if (product.Description.ContainsIgnoreCase("Metric"))
                                {
                                    product.DisplayOrder = 3;
                                }
                                if (product.Description.ContainsIgnoreCase("Architecture Imperial"))
                                {
                                    product.DisplayOrder = 4;
                                }
                                if (product.Description.ContainsIgnoreCase("Architecture Metric"))
                                {
                                    product.DisplayOrder = 5;
                                }
                                if (product.Description.ContainsIgnoreCase("3ds Max"))
                                {
                                    product.DisplayOrder = 6;
                                }
                                if (product.Description.ContainsIgnoreCase("Maya"))
                                {
                                    product.DisplayOrder = 7;
                                }
                            }
                        }
                        break;
                    case 16://ITE C#
                        // Assumes the ITE program has at least one suite and that bridator first suite
                        // has at least one product. Only that first product gets an order and
                        // loses bridator custom image.
                        program.Suites[0].InstalledProducts[0].DisplayOrder = 1;
                        program.Suites[0].InstalledProducts[0].DisplayImage = null;
                        break;
                    case 4://MOS2016 Programs
                        foreach (Suite suite in program.Suites)
                        {
                            foreach (Product product in suite.InstalledProducts)
                            {
                                //Reset the Custom Background & Image display for DTC staging
                                product.DisplayImage = null;
                                // Spaces are removed first so that both "Excel VBA Basic" and
                                // "ExcelVBABasic" match the space-free keys below.
                                string productName = product.Description.Replace(" ", "");
                                if (productName.ContainsIgnoreCase("AccessVBABasic"))
                                {
                                    product.DisplayOrder = 1;
                                }
                                if (productName.ContainsIgnoreCase("AccessVBAStandard"))
                                {
                                    product.DisplayOrder = 2;
                                }
                                if (productName.ContainsIgnoreCase("ExcelVBABasic"))
                                {
                                    product.DisplayOrder = 3;
                                }
                                if (productName.ContainsIgnoreCase("ExcelVBAStandard"))
                                {
                                    product.DisplayOrder = 4;
                                }
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Brings the packages of the centre's exam versions up to date through the update service;
        /// once that is under way the migration counts as complete.
        /// </summary>
        public void UpdateConsole()
        {
            var packages = ExamVersions.Select(examVersion => examVersion.PackageID).Where(id => !string.IsNullOrEmpty(id)).Distinct().ToList();
            Log.Info($"Updating the {packages.Count} exam packages of this center");
            if (UpdateServicesAPI.GetSpecificUpdates(packages) != null)
            {
                TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.MigrateComplete = true;
            }
        }

        /// <summary>
        /// Makes suites and programs visible when they have no visible config or MOS2010 products, and reports whether any program is visible.
        /// </summary>
        public bool ConfigExamsAvailable()
        {
            // This works on the singleton Instance, not on the object it is called on. Suites with
            // no visible config or MOS2010 product are made visible, including suites with no
            // products at all.
            Instance.Programs.ToList().ForEach(programs =>
            {
                programs.Suites.ToList()
                 .Where(s => s.InstalledProducts
                 .Where(pr => pr.Visible == true && (pr.ConfigTest == true || pr.ExamVersionObj.ProductVersionName.EqualsIgnoreCase("MOS2010"))).Count() == 0)
                 .PerformOnEach(suite => { suite.Visible = true; });                
            });

            // Any program left with no visible suite is forced visible. Programs that already have
            // a visible suite keep their current Visible value.
            Instance.Programs
                .Where(p => p.Suites.Where(s => s.Visible == true).Count() == 0)
                .PerformOnEach(p => { p.Visible = true; });

            // Returns true when at least one program in the singleton is visible after the passes
            // above. An empty program list returns false.
            return Instance.Programs.Where(p => p.Visible == true).Count() > 0;
        }
    }
}
