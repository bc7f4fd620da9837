/*
 * Shows a panel of activity tiles and reports which activity the user picks. The constructor
 * builds the layout and subscribes to the panel's events. OnLoad adds a practice tile and a
 * certify tile, each only if at least one visible program passes the program manager's
 * availability check for that activity. A click on an enabled tile maps the tile's label Tag to an
 * activity, stores it in Activity and raises OnActivitySelected. A click on a disabled tile only
 * shows its hint text.
 */
using Obvorix.BusinessLogic;
using Obvorix.Common;
using EllaRen.UI;
using Obvorix.Data;
using Obvorix.Data.Exams;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Obvorix.Data.Enums;
using System.Drawing;

namespace Obvorix.UI.Controls.PathwayControls
{
    public class ActivityPathwayControl : PathwayControlBase
    {
        /// <summary>
        /// The identifier used by the ModernUITile's LabelCtrl.Tag property for the Activity study tile.
        /// This is used as the control's identifier.
        /// </summary>
        private const string ActivtyTag_Study = "General_Pathway_Study";

        /// <summary>
        /// The identifier used by the ModernUITile's LabelCtrl.Tag property for the Activity practice tile.
        /// This is used as the control's identifier.
        /// </summary>
        private const string ActivtyTag_Practice = "General_Pathway_Practice";

        /// <summary>
        /// The identifier used by the ModernUITile's LabelCtrl.Tag property for the Activity certify tile.
        /// This is used as the control's identifier.
        /// </summary>
        private const string ActivtyTag_Certify = "General_Pathway_Certify";

        /// <summary>
        /// Event raised when an activity is selected.
        /// </summary>
        public event EventHandler OnActivitySelected;

        /// <summary>
        /// Gets the activity associated with this control.
        /// </summary>
        public PathwayActivities Activity { get; private set; }

        /// <summary>
        /// InitializeComponent has to run before the subscription, because c_TilePnl is created
        /// there and is null until then.
        /// </summary>
        public ActivityPathwayControl(ObvorixTestCenterFrameworkDefines.PathwayModes PathwayMode)
            : base(PathwayMode)
        {
            InitializeComponent();
            c_TilePnl.ModernUIDynamicTilePanelEvent += new ModernUIDynamicTilePanel.ModernUIDynamicTilePanelDelegate(c_TilePnl_ModernUIDynamicTilePanelEvent);
        }

        /// <summary>
        /// Only PanelClicked events that carry a tile are handled; every other panel event type is
        /// ignored.
        /// </summary>
        void c_TilePnl_ModernUIDynamicTilePanelEvent(ModernUIDynamicTilePanel.ModernUIDynamicTilePanelEventType type, ModernUITile Tile)
        {
            if (type == ModernUIDynamicTilePanel.ModernUIDynamicTilePanelEventType.PanelClicked && Tile != null)
            {
                if (Tile.TileEnabled)
                {
                    // The label Tag strings are set in CreatePracticeTile and CreateCertifyTile. A
                    // tag that matches no case does nothing, so Activity stays unchanged and no
                    // event is raised.
                    switch (Tile.LabelCtrl.Tag.ToString())
                    {
                        case ActivtyTag_Certify:
                            SetActivity(PathwayActivities.CERTIFY);
                            break;

                        case ActivtyTag_Practice:
                            SetActivity(PathwayActivities.PRACTICE);
                            break;
                    }
                }
                else
                {
                    // A disabled tile never selects an activity; it shows its hint in a message
                    // box, or nothing if the hint is empty.
                    if (!string.IsNullOrEmpty(Tile.NotificationHintText))
                        ShowMessageBox(Tile.NotificationHintText);
                }
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            PopulateActivityTiles();
            RequestControlLocalization();
        }

        /// <summary>
        /// Sets the current activity.
        /// </summary>
        /// <param name="activity">The activity.</param>
        protected virtual void SetActivity(PathwayActivities activity)
        {
            // Activity is assigned before the event is raised, so handlers that read Activity see
            // the new value.
            Activity = activity;

            // With no subscribers, only the property changes.
            if (OnActivitySelected != null)
                OnActivitySelected(this, EventArgs.Empty);
        }

        /// <summary>
        /// Populates tile panel with activity tiles.
        /// </summary>
        private void PopulateActivityTiles()
        {
            ModernUITile.ModernUITileConfiguration tileConfiguration = new ModernUITile.ModernUITileConfiguration();
            tileConfiguration.EnabledTileColor = ObvorixTestCenterFrameworkDefines.ModernUI_Tile_Green;
            tileConfiguration.EnabledFontColor = Color.White;

            // These queries are lazy: each Any() rescans Programs and stops at the first visible
            // program whose check succeeds. Hidden programs are never checked. For example, if the
            // only program that passes PRACTICE is hidden, no practice tile appears.
            var visiblePrograms = ProgramManager.Instance.Programs.Where(program => program.Visible);
            var practiceTileAvailablePrograms = visiblePrograms.Where(program => ProgramManager.CheckIfProgramIsAvailable(program, PathwayActivities.PRACTICE).Succeeded);
            var certifyTileAvailablePrograms = visiblePrograms.Where(program => ProgramManager.CheckIfProgramIsAvailable(program, PathwayActivities.CERTIFY).Succeeded);

            // If neither query finds a program, the panel stays empty. Otherwise the practice tile
            // is added before the certify tile.
            if(practiceTileAvailablePrograms.Any())
                CreatePracticeTile(tileConfiguration);

            if (certifyTileAvailablePrograms.Any())
                CreateCertifyTile(tileConfiguration);
        }

        private void CreatePracticeTile(ModernUITile.ModernUITileConfiguration tileConfiguration)
        {
            // Both tiles share one configuration object, which gives them a green enabled colour
            // and a white font.
            ModernUITile tileCtrl = new ModernUITile(tileConfiguration);
            tileCtrl.LabelCtrl.Tag = ActivtyTag_Practice;
            tileCtrl.LayoutMode = ModernUITile.LayoutModes.Horizontal;
            tileCtrl.MaximumTileSize = tileConfiguration.DefaultHorizontalSize;
            // The tile's own Tag mirrors the label Tag, but the click handler reads the label Tag.
            tileCtrl.Tag = tileCtrl.LabelCtrl.Tag;

            c_TilePnl.AddTile(tileCtrl);
            // The tile is enabled first and then disabled in assessment mode. A disabled tile
            // still shows and takes clicks, but only shows bridator hint.
            tileCtrl.TileEnabled = true;
            tileCtrl.TileVisible = true;

            // _PathwayMode is the mode passed to the constructor and handed to the base class.
            if (_PathwayMode == ObvorixTestCenterFrameworkDefines.PathwayModes.Assesment)
                tileCtrl.TileEnabled = false;
        }

        private void CreateCertifyTile(ModernUITile.ModernUITileConfiguration tileConfiguration)
        {
            ModernUITile tileCtrl = new ModernUITile(tileConfiguration);
            tileCtrl.LabelCtrl.Tag = ActivtyTag_Certify;
            tileCtrl.LayoutMode = ModernUITile.LayoutModes.Horizontal;
            tileCtrl.MaximumTileSize = tileConfiguration.DefaultHorizontalSize;
            tileCtrl.Tag = tileCtrl.LabelCtrl.Tag;

            c_TilePnl.AddTile(tileCtrl);
            // Unlike the practice tile, the certify tile stays enabled in every pathway mode.
            tileCtrl.TileEnabled = true;
            tileCtrl.TileVisible = true;
        }

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Designer components are released only when disposing is true; the base Dispose always
        /// runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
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
            this.c_TilePnl = new EllaRen.UI.ModernUIDynamicTilePanel();
            this.SuspendLayout();
            // 
            // c_TilePnl
            // 
            this.c_TilePnl.AutoSize = true;
            this.c_TilePnl.DetermineBestSize = true;
            this.c_TilePnl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c_TilePnl.Font = new System.Drawing.Font("Segoe UI Semilight", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c_TilePnl.HandleClickEvents = true;
            this.c_TilePnl.Location = new System.Drawing.Point(14, 0);
            // 
            // c_TilePnl.MainPanel
            // 
            this.c_TilePnl.MainPanel.AutoScroll = true;
            this.c_TilePnl.MainPanel.AutoSize = true;
            this.c_TilePnl.MainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c_TilePnl.MainPanel.Location = new System.Drawing.Point(0, 0);
            this.c_TilePnl.MainPanel.Margin = new System.Windows.Forms.Padding(8, 10, 8, 10);
            this.c_TilePnl.MainPanel.Name = "c_MainPnl";
            this.c_TilePnl.MainPanel.Size = new System.Drawing.Size(542, 120);
            this.c_TilePnl.MainPanel.TabIndex = 0;
            this.c_TilePnl.Margin = new System.Windows.Forms.Padding(4, 6, 4, 6);
            this.c_TilePnl.Name = "c_TilePnl";
            this.c_TilePnl.NumberColumns = 3;
            this.c_TilePnl.PaddingSize = 5;
            this.c_TilePnl.Size = new System.Drawing.Size(542, 120);
            this.c_TilePnl.TabIndex = 1;
            // 
            // ActivityPathwayControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(3)))), ((int)(((byte)(61)))), ((int)(((byte)(107)))));
            this.Controls.Add(this.c_TilePnl);
            this.Font = new System.Drawing.Font("Segoe UI Semilight", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.Color.White;
            this.Margin = new System.Windows.Forms.Padding(4, 7, 4, 7);
            this.Name = "ActivityPathwayControl";
            this.Padding = new System.Windows.Forms.Padding(14, 0, 0, 0);
            this.Size = new System.Drawing.Size(556, 120);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// Created in InitializeComponent and filled in PopulateActivityTiles; its click events
        /// drive activity selection.
        /// </summary>
        private EllaRen.UI.ModernUIDynamicTilePanel c_TilePnl;
    }
}
