/*
 * Shows one program's suites as tiles in a three-column panel and reports which installed suite
 * the user picks. The constructor stores the program and activity, then subscribes to the panel's
 * events. OnLoad builds the tiles through CreateTileCallback, which maps each suite's Visible and
 * SuiteInstalled flags onto tile state and notification. Clicking an enabled tile looks the suite
 * up again by short name, stores it in SelectedSuite and raises SuiteChosen. Clicking a disabled
 * tile shows its notification hint instead.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Obvorix.Common;
using log4net;
using Obvorix.Data.Exams;
using System.Linq.Expressions;
using EllaRen.UI;
using Obvorix.Data;
using Obvorix.Data.Enums;

namespace Obvorix.UI.Controls.PathwayControls
{
    public class SuitePathwayControl : PathwayControlBase
    {
        private System.ComponentModel.IContainer components;
        private EllaRen.UI.ModernUIDynamicTilePanel c_DynamicTilePnl;
        /// <summary>
        /// May be null; LoadTiles and OnTileLabelClicked then do nothing.
        /// </summary>
        private Program _SelectedProgram { get; set; }
        public event EventHandler SuiteChosen;
        /// <summary>
        /// Set on each enabled tile click. It is null when no installed suite has the clicked short
        /// name.
        /// </summary>
        public Suite SelectedSuite { get; private set; }
        public PathwayActivities CurrentActivity { get; set; }

        public SuitePathwayControl(ObvorixTestCenterFrameworkDefines.PathwayModes PathwayMode, PathwayActivities Activity, Program UseProgram = null)
            : base(PathwayMode)
        {
            _SelectedProgram = UseProgram;

            CurrentActivity = Activity;

            InitializeComponent();

            // Must follow InitializeComponent, because c_DynamicTilePnl is created there.
            this.c_DynamicTilePnl.ModernUIDynamicTilePanelEvent += new ModernUIDynamicTilePanel.ModernUIDynamicTilePanelDelegate(c_DynamicTilePnl_ModernUIDynamicTilePanelEvent);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            LoadTiles();
        }

        private void LoadTiles()
        {
            // Nothing is drawn when there is no program or the program has no suites.
            if (_SelectedProgram != null && _SelectedProgram.Suites != null)
            {
                var suites = _SelectedProgram.Suites;

                // In List mode a suite is hidden unless one of bridator installed products has
                // "practice" in bridator short name, ignoring case. A suite with no installed products
                // is hidden too. The flag is written on the shared Suite objects and never set
                // back to true here.
                if (CurrentActivity == PathwayActivities.List)
                {
                    suites.ToList().Where(s => s.InstalledProducts.Where(p => p.ShortName.ContainsIgnoreCase("practice")).Count() == 0).PerformOnEach(suite =>
                    {
                        suite.Visible = false;
                    });
                }

                // The panel calls CreateTileCallback once for each item in the list to build that
                // item's tile.
                ModernUIDynamicTilePanel.TileCreationCallbackDelegate del = new ModernUIDynamicTilePanel.TileCreationCallbackDelegate(CreateTileCallback);

                c_DynamicTilePnl.AddTiles(suites.ToList<object>(), del);
            }
        }

        /// <summary>
        /// Returns null for any item that is not a Suite. A tile is enabled and shown only when the
        /// suite's Visible flag is set. Its label Tag and its own Tag both hold the short name,
        /// which the click handler uses to find the suite.
        /// </summary>
        private ModernUITile CreateTileCallback(object CallbackData)
        {
            Suite currentSuite = CallbackData as Suite;

            if (currentSuite != null)
            {
                ModernUITile.ModernUITileConfiguration TileConfig = new ModernUITile.ModernUITileConfiguration();

                TileConfig.EnabledTileColor = ObvorixTestCenterFrameworkDefines.ModernUI_Tile_Green;

                ModernUITile SuiteTile = new ModernUITile(TileConfig);

                SuiteTile.LabelCtrl.Text = currentSuite.ShortName;
                SuiteTile.LayoutMode = ModernUITile.LayoutModes.Horizontal;

                SuiteTile.MaximumTileSize = TileConfig.DefaultHorizontalSize;

                SuiteTile.LabelCtrl.Tag = currentSuite.ShortName;
                SuiteTile.Tag = SuiteTile.LabelCtrl.Tag;

                SuiteTile.TileEnabled = currentSuite.Visible;
                SuiteTile.TileVisible = currentSuite.Visible;

                // This unavailable notice is overwritten just below, so the final notification
                // depends only on SuiteInstalled. Example: an installed suite ends with
                // notification off and empty texts.
                SuiteTile.SetNotification(ModernUITile.NotificationOptions.On, ModernUITile.NotificationTypes.Critical, LocalizationManager.localStrings.General_Unavailable, String.Format(LocalizationManager.localStrings.Information_Software_NotInstalled, _SelectedProgram.Description, _SelectedProgram.Description));

                if (currentSuite.SuiteInstalled)
                {
                    SuiteTile.SetNotification(ModernUITile.NotificationOptions.Off, ModernUITile.NotificationTypes.Info, "", "");
                }
                else
                {
                    SuiteTile.SetNotification(ModernUITile.NotificationOptions.On, ModernUITile.NotificationTypes.Critical, LocalizationManager.localStrings.General_Unavailable, String.Format(LocalizationManager.localStrings.Information_Software_NotInstalled, _SelectedProgram.Description, _SelectedProgram.Description));
                }

                return SuiteTile;
            }

            return null;
        }

        private void OnTileLabelClicked(string Suite)
        {
            if (_SelectedProgram != null && _SelectedProgram.Suites != null)
            {
                // Matches both short name and installed flag; if names repeat, the first match
                // wins. SuiteChosen is raised even when the result is null.
                this.SelectedSuite = _SelectedProgram.Suites.Where(o => o.ShortName == Suite && o.SuiteInstalled).FirstOrDefault();

                if (SuiteChosen != null)
                {
                    SuiteChosen(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// Only click events are handled. Disabled tiles, such as suites hidden in List mode, show
        /// their hint text when it is non-empty.
        /// </summary>
        private void c_DynamicTilePnl_ModernUIDynamicTilePanelEvent(ModernUIDynamicTilePanel.ModernUIDynamicTilePanelEventType type, ModernUITile Tile)
        {
            if (type == ModernUIDynamicTilePanel.ModernUIDynamicTilePanelEventType.ClickEvent)
            {
                if (Tile != null)
                {
                    if (Tile.TileEnabled)
                    {
                        OnTileLabelClicked(Tile.LabelCtrl.Tag.ToString());
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(Tile.NotificationHintText))
                        {
                            ShowMessageBox(Tile.NotificationHintText);
                        }
                    }
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the panel fills the control, uses three columns and handles its own
        /// clicks. The background matches WebFrm's color.
        /// </summary>
        private void InitializeComponent()
        {
            this.c_DynamicTilePnl = new EllaRen.UI.ModernUIDynamicTilePanel();
            this.SuspendLayout();
            // 
            // c_DynamicTilePnl
            // 
            this.c_DynamicTilePnl.AutoSize = true;
            this.c_DynamicTilePnl.DetermineBestSize = true;
            this.c_DynamicTilePnl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c_DynamicTilePnl.Font = new System.Drawing.Font("Segoe UI Semilight", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c_DynamicTilePnl.HandleClickEvents = true;
            this.c_DynamicTilePnl.Location = new System.Drawing.Point(14, 0);
            // 
            // c_DynamicTilePnl.MainPanel
            // 
            this.c_DynamicTilePnl.MainPanel.AutoScroll = true;
            this.c_DynamicTilePnl.MainPanel.AutoSize = true;
            this.c_DynamicTilePnl.MainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c_DynamicTilePnl.MainPanel.Location = new System.Drawing.Point(0, 0);
            this.c_DynamicTilePnl.MainPanel.Margin = new System.Windows.Forms.Padding(8, 10, 8, 10);
            this.c_DynamicTilePnl.MainPanel.Name = "c_MainPnl";
            this.c_DynamicTilePnl.MainPanel.Size = new System.Drawing.Size(578, 173);
            this.c_DynamicTilePnl.MainPanel.TabIndex = 0;
            this.c_DynamicTilePnl.Margin = new System.Windows.Forms.Padding(4, 6, 4, 6);
            this.c_DynamicTilePnl.Name = "c_DynamicTilePnl";
            this.c_DynamicTilePnl.NumberColumns = 3;
            this.c_DynamicTilePnl.PaddingSize = 5;
            this.c_DynamicTilePnl.Size = new System.Drawing.Size(578, 173);
            this.c_DynamicTilePnl.TabIndex = 1;
            // 
            // SuitePathwayControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 21F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(3)))), ((int)(((byte)(61)))), ((int)(((byte)(107)))));
            this.Controls.Add(this.c_DynamicTilePnl);
            this.Font = new System.Drawing.Font("Segoe UI Semilight", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(4, 7, 4, 7);
            this.Name = "SuitePathwayControl";
            this.Padding = new System.Windows.Forms.Padding(14, 0, 0, 0);
            this.Size = new System.Drawing.Size(592, 173);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
