/*
 * A WinForms control that shows the installed products of the selected suite as tiles and reports
 * which one the user picks. On load it hides the tile panel behind a loading label and calls
 * PopulateProductsTiles. That method filters the suite's products with IsActive, sorts them,
 * fetches the candidate's in-progress exams, and passes the list to the tile panel with
 * CreateTileCallback. The callback builds each tile and disables it if a framework, install or
 * availability check returns a message. The static SelectedMode is shared by every instance, and
 * each constructor overwrites it. A click on an enabled tile's label whose tag matches an active
 * exam version ID goes through SetProduct, which raises OnProductSelected.
 */
using Obvorix.BusinessLogic;
using Obvorix.Common;
using static Obvorix.Common.LocalizationManager;
using Obvorix.Common.Web.Services;
using EllaRen.UI;
using Obvorix.Data;
using Obvorix.Data.CandidateExam;
using Obvorix.Data.Enums;
using Obvorix.Data.Exams;
using log4net;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Obvorix.UI.Controls.PathwayControls
{
    public partial class ProductPathwayControl : PathwayControlBase
    {
        /// <summary>
        /// Both SelectedProgram and SelectedSuite come from the constructor, and
        /// PopulateProductsTiles adds no tiles if either one is null.
        /// </summary>
        private Program SelectedProgram { get; set; }
        private Suite SelectedSuite { get; set; }
        /// <summary>
        /// SelectedProduct and SelectedExamVersion are set only in SetProduct, so they are null
        /// until a product has been picked.
        /// </summary>
        public Product SelectedProduct { get; private set; }
        public ExamVersion SelectedExamVersion { get; private set; }

        /// <summary>
        /// PRACTICE keeps only products whose description contains "practice", while any other
        /// value excludes those products.
        /// </summary>
        private PathwayActivities SelectedActivity { get; set; }
        /// <summary>
        /// A null value means no tile gets an in-progress notification, and it is reset on every
        /// load.
        /// </summary>
        private ExamInProgress[] ExamsInProgress { get; set; }

        /// <summary>
        /// Because this is static, the mode passed to the most recently constructed instance drives
        /// IsActive in all instances.
        /// </summary>
        public static Common.ObvorixTestCenterFrameworkDefines.PathwayModes SelectedMode{ get; set; }

        private static readonly ILog Log = LogManager.GetLogger(typeof(ProductPathwayControl));
        public event EventHandler OnProductSelected;

        public ProductPathwayControl(Common.ObvorixTestCenterFrameworkDefines.PathwayModes pathwayMode, Program useProgram = null, Suite useSuite = null, PathwayActivities useActivity = PathwayActivities.UNDEFINED) : base(pathwayMode)
        {
            SelectedProgram = useProgram;
            SelectedSuite = useSuite;
            SelectedActivity = useActivity;
            SelectedMode = pathwayMode;
            InitializeComponent();
            // The subscription has to come after InitializeComponent, because c_DynamicTilePnl is
            // created there and is null before it.
            c_DynamicTilePnl.ModernUIDynamicTilePanelEvent += c_DynamicTilePnl_ModernUIDynamicTilePanelEvent;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            _statusMessageLbl.Font = BusinessLogic.TELBEZOApplicationSettings.Instance.TELBEZOLocalizationManager.GetFont("Segoe UI Semilight", FontStyle.Italic, 18);
            _statusMessageLbl.Text = localStrings.General_PleaseWait_Loading;
            _statusMessageLbl.Dock = DockStyle.Fill;
            _statusMessageLbl.TextAlign = ContentAlignment.MiddleCenter;

            // Clearing the array first keeps a failed fetch from leaving notifications from an
            // earlier load.
            ExamsInProgress = null;

            this.Cursor = Cursors.WaitCursor;

            // The tile panel stays hidden while tiles are built and is shown again after the label
            // text is cleared.
            c_DynamicTilePnl.Visible = false;
            PopulateProductsTiles();
            _statusMessageLbl.Text = "";
            c_DynamicTilePnl.Visible = true;

            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// The selection is stored before the event fires, so handlers can read SelectedProduct and
        /// SelectedExamVersion. The shared AppVersions cache is cleared so values from an earlier
        /// product are not reused.
        /// </summary>
        protected virtual void SetProduct(Product useExamVersion)
        {
            SelectedExamVersion = useExamVersion.ExamVersionObj;
            SelectedProduct = useExamVersion;

            //remove cached information (clear app versions)
            LaunchPathwayControl.AppVersions.Clear();

            OnProductSelected?.Invoke(this, EventArgs.Empty);
        }

        private void c_DynamicTilePnl_ModernUIDynamicTilePanelEvent(ModernUIDynamicTilePanel.ModernUIDynamicTilePanelEventType type, ModernUITile tile)
        {
            // Tiles disabled by CreateTileCallback are ignored. The label's Tag is the string that
            // CreateTileCallback assigned to it.
            if (type == ModernUIDynamicTilePanel.ModernUIDynamicTilePanelEventType.LabelClicked && tile != null && tile.TileEnabled)
            {
                OnTileLabelClicked(tile.LabelCtrl.Tag.ToString());
            }
        }

        /// <summary>
        /// Returns the exam manager's availability result only when an active exam matches the ID,
        /// has UpdateAvailable set, and the package download returns non-null. No match, no update
        /// or a null download result all give false.
        /// </summary>
        private bool UpdateExam(string productId)
        {
            UpdateServiceHandler.ValidateService();

            var exam = _activeExams?.Find(m => m.ExamVersionID.ToString() == productId);

            if (exam != null)
            {
                if (exam.UpdateAvailable)
                {
                    var result = UpdateServicesAPI.DownloadPackage(new List<string> { exam.PackageID }, false, true);

                    if (result != null)
                    {
                        return TELBEZOExamManager.Instance.RunIsExamAvailable(exam);
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// The search is linear and the first match wins, while a null list or a tag that matches
        /// nothing changes nothing.
        /// </summary>
        private void OnTileLabelClicked(string productId)
        {
            if (_activeExams != null)
            {
                foreach (var examVersion in _activeExams)
                {
                    if (examVersion.ExamVersionObj.ExamVersionID.ToString() == productId)
                    {
                        SetProduct(examVersion);
                        return;
                    }
                }
            }
        }

        private void PopulateProductsTiles()
        {
            if (SelectedProgram == null || SelectedSuite == null)
            {
                return;
            }

            // Products are ordered by DisplayOrder, and ties are broken by
            // ProductDescriptionIdentifier.
            _activeExams = SelectedSuite.InstalledProducts.Where(IsActive).OrderBy(p => p.DisplayOrder).
            ThenBy(o => o.ProductDescriptionIdentifier).ToList();

            if (_activeExams == null)
            {
                Log.Info($"No active exam versions found for program {SelectedProgram}");
                return;
            }

            // An empty list adds no tiles and skips the in-progress fetch.
            if (_activeExams != null && _activeExams.Count>0)
            {
                //Fetch all exams in progress for this competency
                ExamsInProgress = GetInProgressExams();
                TELBEZOExamManager.AddExamsToDrivers(_activeExams);
                ModernUIDynamicTilePanel.TileCreationCallbackDelegate creationDelegate = CreateTileCallback;
                c_DynamicTilePnl.AddTiles(_activeExams, creationDelegate);
            }
        }

        /// <summary>
        /// The checks run in order, and the first rejection wins. For example, in PracticeExam mode
        /// a ConfigTest product is dropped. In any other mode a product that is not ConfigTest is
        /// dropped unless ProductVersionName equals "MOS2010" ignoring case. Survivors are then
        /// split on the lowercase description: "Word Practice Test" is kept only for the PRACTICE
        /// activity, and "Word Exam" only for any other activity.
        /// </summary>
        private bool IsActive(Product product)
        {
            if (!product.Visible)
            {
                return false;
            }

            if (SelectedMode == Common.ObvorixTestCenterFrameworkDefines.PathwayModes.PracticeExam &&
                product.ConfigTest)
            {
                return false;
            }
            if (SelectedMode != Common.ObvorixTestCenterFrameworkDefines.PathwayModes.PracticeExam &&
                product.ConfigTest == false &&
                !product.ExamVersionObj.ProductVersionName.EqualsIgnoreCase("MOS2010"))
            {
                return false;
            }

            if (SelectedActivity == PathwayActivities.PRACTICE)
            {
                return product.Description.ToLower().Contains("practice");
            }
            return !product.Description.ToLower().Contains("practice");
        }

        private ModernUITile CreateTileCallback(object callbackData)
        {
            // Any callback data that is not a Product yields no tile.
            Product product = callbackData as Product;
            if (product == null)
            {
                return null;
            }

            ModernUITile.ModernUITileConfiguration tileConfig = new ModernUITile.ModernUITileConfiguration
            {
                EnabledTileColor = Common.ObvorixTestCenterFrameworkDefines.ModernUI_Tile_Green,
            };
            // The info and critical notifications share one back color.
            tileConfig.NotificationInfoBackColor = tileConfig.NotificationCriticalBackColor = Common.ObvorixTestCenterFrameworkDefines.Notification_Color_OrangeOnGreen;

            ModernUITile tile = new ModernUITile(tileConfig)
            {
                LayoutMode = ModernUITile.LayoutModes.Horizontal,
                MaximumTileSize = tileConfig.DefaultHorizontalSize
            };
            // The label tag is the "@dnt_loc" prefix followed by the ExamVersionID. The click
            // handler passes this string unchanged to OnTileLabelClicked, and tile.Tag holds the
            // same value.
            tile.LabelCtrl.Tag = "@dnt_loc" + product.ExamVersionID;
            tile.Tag = tile.LabelCtrl.Tag;
            // Each tile starts enabled with its notification off, and the later checks can only
            // disable it or turn the notification on.
            tile.SetNotification(ModernUITile.NotificationOptions.Off, ModernUITile.NotificationTypes.Info, "", "");
            tile.TileEnabled = true;
            
            List<string> problems = new List<string>();

            //Check Framework
            string message = ConfigureTileForProduct(tile, product);
            if (!string.IsNullOrEmpty(message))
            {
                tile.TileEnabled = false;
                problems.Add(message);
            }

            if (problems.Count > 0)
            {
                tile.TileEnabled = false;
                tile.SetNotification(ModernUITile.NotificationOptions.On, ModernUITile.NotificationTypes.Critical, localStrings.General_Unavailable, problems);
            }
            else
            {
                //Evaluate Exam Availability
                if (product.Visible)
                {
                    message = ConfigureTileForExamAvailability(product);
                    if (!string.IsNullOrEmpty(message))
                    {
                        tile.TileEnabled = false;
                        problems.Add(message);
                    }
                }

                tile.TileVisible = product.Visible;
                if (problems.Count > 0)
                {
                    tile.TileEnabled = false;
                    tile.SetNotification(ModernUITile.NotificationOptions.On, ModernUITile.NotificationTypes.Critical, localStrings.General_Unavailable, problems);
                }
                else
                {
                    //Configure for InProgress
                    ConfigureTileForInProgress(tile, product.ExamVersionObj);    
                }
            }

            return tile;
        }

        /// <summary>
        /// The query uses the first UserInfo entry's candidate ID, the current test center's
        /// customer ID, the selected program's ID, minimal detail and the configured language code.
        /// A missing response, a non-zero error code or null data returns null. Any exception is
        /// logged and also returns null.
        /// </summary>
        private ExamInProgress[] GetInProgressExams()
        {
            try
            {
                Log.Debug($"Determining if there are any in-progress {SelectedProgram?.Name} exams for user {TELBEZOApplicationSettings.Instance.AuthenticatedUser?.UserInfo[0]?.CandFirstName} {TELBEZOApplicationSettings.Instance.AuthenticatedUser?.UserInfo[0]?.CandLastName}");

                TELBEZORole currentTestCenter = BusinessLogic.TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.CurrentTestCenter;
                if (SelectedProgram != null)
                {
                    var response = ConsoleAPI.GetCandidateExamInfoByCandidateID(Convert.ToInt32(TELBEZOApplicationSettings.Instance.AuthenticatedUser?.UserInfo[0]?.CandidateID),
                        Convert.ToInt32(currentTestCenter.CustomerID), SelectedProgram.ID, (int)ExamInformationLevelOfDetail.MinimalDetail, TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.SystemConfiguration.TELBEZOLanguageCode);
                    if (response != null && response.StatusInfo.ErrorCode == 0 && response.Data != null)
                    {
                        Log.Debug(response.Data.ToString());
                        // The payload is turned into a string and deserialized as
                        // CandidateExamAssocation, and only its ExamsInProgress array is kept.
                        return JsonConvert.DeserializeObject<CandidateExamAssocation>(response.Data.ToString())?.ExamsInProgress;
                    }
                }
            }
            catch (Exception e)
            {
                Log.Error(e);
            }
            return null;
        }

        private void ConfigureTileForInProgress(ModernUITile currentTile, ExamVersion currentExamVersion)
        {
            // The exam version ID is converted to an int to compare it with the service's ID, and
            // the first match's DateLastStarted is formatted with the invariant culture.
            var exam = ExamsInProgress?.FirstOrDefault(e => e.ExamVersionID == Convert.ToInt32(currentExamVersion.ExamVersionID));
            if (exam != null)
            {
                currentTile.SetNotification(ModernUITile.NotificationOptions.On, ModernUITile.NotificationTypes.Info, localStrings.Label_Exam_InProgress, exam.DateLastStarted.ToString(System.Globalization.CultureInfo.InvariantCulture));
            }
        }
        
        /// <summary>
        /// Returns null when the product passes, or otherwise the localized reason. Label text and
        /// image are applied before the checks, so a failing tile still shows them. A null product
        /// is reported as not installed.
        /// </summary>
        private string ConfigureTileForProduct(ModernUITile currentTile, Product currentExamVersion)
        {
            if (currentExamVersion != null)
            {
                currentTile.LabelCtrl.Text = currentExamVersion.ExamVersionObj.GetDisplayText();

                // A failure while loading the image is only logged. The tile keeps bridator text and is
                // judged on the checks below.
                if (!string.IsNullOrEmpty(currentExamVersion.DisplayImage))
                {
                    try
                    {
                        currentTile.PictureCtrl.Image = (Image)Obvorix.UI.Controls.Properties.Resources.ResourceManager.GetObject(currentExamVersion.DisplayImage);
                        currentTile.PictureCtrl.Size = new System.Drawing.Size(50, 50);
                    }
                    catch
                    {
                        Log.Debug($"Unable to load image for Product Tile. Image: {currentExamVersion.DisplayImage}");
                    }
                }
                // A driver matches when its ExamEngine equals the product's engine ID. A missing
                // framework driver is reported before a missing installation, so a product lacking
                // both shows only the framework message.
                var frameworkInstallInfo = ((List<dynamic>)DriverManager.Instance.Drivers).FirstOrDefault(d => d.ExamEngine == currentExamVersion.ExamVersionObj.ExamEngineID);
                if (frameworkInstallInfo == null)
                {
                    return localStrings.Information_NETFramework_NotInstalled;
                }

                if (currentExamVersion.IsInstalled == false)
                {
                    return localStrings.Information_Product_NotInstalled;
                }
                return null;
            }

            return localStrings.Information_Product_NotInstalled;
        }

        private string ConfigureTileForExamAvailability(Product currentExamVersion)
        {
            // A false result gives a message formatted with the product description, and any other
            // result gives null.
            var update = TELBEZOExamManager.Instance.IsExamAvailable(currentExamVersion);
            
            #region localization
            if (update == false)
            {
                return string.Format(localStrings.Error_UpdateServices_RequiresAdditionalSoftware, currentExamVersion.Description);
            }
            #endregion

            return null;
        }

        private string ConfigureTileForExamUpdateAvailability(Product currentExamVersion)
        {
            // Products without a PackageID are never queried and give null.
            if (!string.IsNullOrEmpty(currentExamVersion.PackageID))
            {
                var result = UpdateServicesAPI.IsExamUpdateAvailable(currentExamVersion.PackageID);

                if (result != null)
                {
               
#pragma warning disable CS0618 // Type or member is obsolete
                    // The service result is read as a JSON boolean and stored on the product,
                    // where UpdateExam later reads UpdateAvailable.
                    currentExamVersion.UpdateAvailable = JsonConvert.DeserializeObject<bool>(result);
#pragma warning restore CS0618 // Type or member is obsolete

                    if (currentExamVersion.UpdateAvailable)
                    {
                        #region localization
                        return string.Format(localStrings.Error_UpdateServices_ExamUpdateAvailable, currentExamVersion.Description);
                        #endregion
                    }
                }
            }

            return null;
        }

        #region Tools\ CodeKadabra \ UI.Designer.cs Snippet

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only on an explicit dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.c_DynamicTilePnl = new EllaRen.UI.ModernUIDynamicTilePanel();
            this._statusMessageLbl = new EllaRen.UI.ClearTypeLabel();
            this.SuspendLayout();
            // 
            // c_DynamicTilePnl
            // 
            this.c_DynamicTilePnl.AutoSize = true;
            this.c_DynamicTilePnl.DetermineBestSize = true;
            this.c_DynamicTilePnl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c_DynamicTilePnl.HandleClickEvents = true;
            this.c_DynamicTilePnl.Location = new System.Drawing.Point(14, 0);
            // 
            // _statusMessageLbl
            // 
            this._statusMessageLbl.Name = "_statusMessageLbl";
            this._statusMessageLbl.TabIndex = 0;
            this._statusMessageLbl.Tag = "General_PleaseWait_Loading";
            this._statusMessageLbl.Text = "Loading, please wait ...";

            // 
            // c_MainPnl
            // 
            this.c_DynamicTilePnl.MainPanel.AutoScroll = true;
            this.c_DynamicTilePnl.MainPanel.AutoSize = true;
            this.c_DynamicTilePnl.MainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c_DynamicTilePnl.MainPanel.Location = new System.Drawing.Point(0, 0);
            this.c_DynamicTilePnl.MainPanel.Margin = new System.Windows.Forms.Padding(8, 10, 8, 10);
            this.c_DynamicTilePnl.MainPanel.Name = "c_MainPnl";
            this.c_DynamicTilePnl.MainPanel.Size = new System.Drawing.Size(542, 120);
            this.c_DynamicTilePnl.MainPanel.TabIndex = 0;
            this.c_DynamicTilePnl.Margin = new System.Windows.Forms.Padding(4, 6, 4, 6);
            this.c_DynamicTilePnl.Name = "c_DynamicTilePnl";
            this.c_DynamicTilePnl.NumberColumns = 3;
            this.c_DynamicTilePnl.PaddingSize = 5;
            this.c_DynamicTilePnl.Size = new System.Drawing.Size(542, 120);
            this.c_DynamicTilePnl.TabIndex = 1;
            // 
            // ProductPathwayControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(3)))), ((int)(((byte)(61)))), ((int)(((byte)(107)))));
            this.Controls.Add(this.c_DynamicTilePnl);
            this.Controls.Add(this._statusMessageLbl);
            this.Font = new System.Drawing.Font("Segoe UI Semilight", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.Color.White;
            this.Margin = new System.Windows.Forms.Padding(4, 7, 4, 7);
            this.Name = "ProductPathwayControl";
            this.Padding = new System.Windows.Forms.Padding(14, 0, 0, 0);
            this.Size = new System.Drawing.Size(556, 120);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        private System.ComponentModel.IContainer components;
        private ClearTypeLabel _statusMessageLbl;
        private ModernUIDynamicTilePanel c_DynamicTilePnl;
        /// <summary>
        /// The list is filled by PopulateProductsTiles and read by OnTileLabelClicked and
        /// UpdateExam, and it stays null until a load with both a program and a suite.
        /// </summary>
        private List<Product> _activeExams;

        #endregion

        #endregion
    }
}
