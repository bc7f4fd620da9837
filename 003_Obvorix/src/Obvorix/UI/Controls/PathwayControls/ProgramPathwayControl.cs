/*
 * Shows one tile per available program and raises OnProgramSelected when the user picks an enabled
 * tile. On load, PopulateProgramsTiles filters ProgramManager.Instance.Programs and hands the list
 * to the tile panel, which calls CreateTileCallback once per program. Each tile is tagged
 * "@dnt_loc" plus the program ID and stored in _Tiles. The callback then runs
 * IsProgramOkayToProceed, whose SetTileLocalization finds the tile by that tag to set its
 * visibility and notification. A click on an enabled tile goes through OnTileLabelClicked to
 * SetProgram, which stores the program and fires the event.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Linq;
using EllaRen.UI;
using Obvorix.Common;
using Obvorix.Data.Enums;
using Obvorix.BusinessLogic;
using Obvorix.Data.Exams;
using Obvorix.Data;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using EllaRen;

namespace Obvorix.UI.Controls.PathwayControls
{
    public partial class ProgramPathwayControl : PathwayControlBase
    {
        #region Fields

        /// <summary>
        /// Tiles built by CreateTileCallback, searched by Tag in SetTileLocalization; null until
        /// PopulateProgramsTiles has run with at least one program.
        /// </summary>
        private List<ModernUITile> _Tiles;

        #endregion

        #region Designer Fields
        private Color _DisabledColor = Color.FromArgb(128, Color.Silver);
        private Color _EnabledColor = ObvorixTestCenterFrameworkDefines.ModernUI_Tile_Green;
        #endregion

        #region Constructor
        /// <summary>
        /// Initialize the ProgramPathwayControl
        /// </summary>
        /// <param name="PathwayMode"></param>
        /// <param name="Activity"></param>
        public ProgramPathwayControl(ObvorixTestCenterFrameworkDefines.PathwayModes PathwayMode, PathwayActivities Activity)
            : base(PathwayMode)
        {
            // Set before the tiles exist because IsProgramOkayToProceed passes it to the
            // availability check for every tile.
            CurrentActivity = Activity;
            InitializeComponent();

            // Subscribed after InitializeComponent, since the panel only exists once that call has
            // run.
            c_DynamicTilePnl.ModernUIDynamicTilePanelEvent += c_DynamicTilePnl_ModernUIDynamicTilePanelEvent;
        }
        #endregion

        #region EventOverrides
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Tiles are built on load rather than in the constructor, so CurrentActivity and the
            // pathway mode are already set.
            PopulateProgramsTiles();
        }
        #endregion

        #region Public Events
        public event EventHandler OnProgramSelected;
        #endregion

        #region Public Properties
        /// <summary>
        /// Only SetProgram assigns this; it holds the last program looked up from a tile click,
        /// possibly null.
        /// </summary>
        public Program Program { get; private set; }
        public PathwayActivities CurrentActivity { get; set; }
        #endregion

        #region Protected Methods
        /// <summary>
        /// Program is overwritten even with null, but listeners are only notified when a program
        /// was actually found.
        /// </summary>
        protected virtual void SetProgram(Program UseProgram)
        {
            Program = UseProgram;
            if (Program != null)
            {
                if (OnProgramSelected != null)
                    OnProgramSelected(this, EventArgs.Empty);
            }
        }
        #endregion

        #region EventHandlers
        /// <summary>
        /// Only TileClicked is acted on; other event types and a null tile are ignored.
        /// </summary>
        private void c_DynamicTilePnl_ModernUIDynamicTilePanelEvent(ModernUIDynamicTilePanel.ModernUIDynamicTilePanelEventType type, ModernUITile Tile)
        {
            switch (type)
            {
                case ModernUIDynamicTilePanel.ModernUIDynamicTilePanelEventType.TileClicked:

                    if (Tile != null)
                    {
                        // A disabled tile never selects a program. It only shows bridator notification
                        // hint, if there is one.
                        if (Tile.TileEnabled)
                            OnTileLabelClicked(Tile.LabelCtrl.Tag.ToString());
                        else
                        {
                            if (!String.IsNullOrEmpty(Tile.NotificationHintText))
                                ShowMessageBox(Tile.NotificationHintText);
                           
                        }
                    }
                    break;

                default:
                    break;
            }
        }

        private void OnTileLabelClicked(string ProgramID)
        {
            // Find returns null when no program's ID matches the converted tag, and SetProgram
            // then raises no event.
            SetProgram(ProgramManager.Instance.Programs.Find(m => m.ID == Convert.ToInt32(ProgramID)));
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Returns true unless CheckIfProgramIsAvailable reports null or failure for
        /// CurrentActivity; the failure's error list is passed on to the tile's notification.
        /// </summary>
        public bool IsProgramOkayToProceed(Program CurProgram)
        {
            bool myReturn = false;
            List<string> errors = new List<string>();
            var Results = ProgramManager.CheckIfProgramIsAvailable(CurProgram, CurrentActivity);

            if (Results.IsNullOrFailed())
            {
                // "as" yields null when ResultValue is not a List<string>, and that null is what
                // SetNotification receives.
                errors = Results.ResultValue as List<string>;
                myReturn = false;
            }
            else
                myReturn = true;

            // Before tiles exist the method still returns the availability, it just updates no
            // tile.
            if (_Tiles != null)
                SetTileLocalization(CurProgram, myReturn, errors);

            return myReturn;
        }

        private void SetTileLocalization(Program CurProgram, bool isAvailable, List<string> errors)
        {
            // For program ID 7 this is "@dnt_loc7", the same string CreateTileCallback puts in
            // Tile.Tag.
            string IdentificationTag = "@dnt_loc" + CurProgram.ID.ToString();
            ModernUITile ProgramTile;

            //
            //check to see if the tile exists
            //
            ProgramTile = _Tiles.Where(o => o.Tag != null && o.Tag.ToString() == IdentificationTag).FirstOrDefault();

            if (ProgramTile != null)
            {
                ProgramTile.TileEnabled = CurProgram.Visible;
                ProgramTile.TileVisible = CurProgram.Visible;

                // Available programs get their notification switched off; unavailable ones get a
                // critical notification headed General_Unavailable that lists the errors.
                if (isAvailable)
                    ProgramTile.SetNotification(ModernUITile.NotificationOptions.Off, ModernUITile.NotificationTypes.Info, "", "");
                else
                    ProgramTile.SetNotification(ModernUITile.NotificationOptions.On, ModernUITile.NotificationTypes.Critical, LocalizationManager.localStrings.General_Unavailable, errors);
            }
        }

        /// <summary>
        /// This will create the tiles in the the tile panel.
        /// </summary>
        private void PopulateProgramsTiles()
        {
            // With no programs, _Tiles stays null and the panel gets no tiles.
            if (ProgramManager.Instance.Programs != null && ProgramManager.Instance.Programs.Count > 0)
            {
                if (_PathwayMode == ObvorixTestCenterFrameworkDefines.PathwayModes.ResultExplorer)
                {
                    // In ResultExplorer mode, each suite with no config-test or MOS2010 product is
                    // hidden. The Visible flags are set on the objects held by
                    // ProgramManager.Instance, not on copies; ToList only copies the list.
                    ProgramManager.Instance.Programs.ToList().ForEach(s => s.Suites.ToList()
                        .Where(p => p.InstalledProducts.Where(pr => pr.ConfigTest || pr.ExamVersionObj.ProductVersionName.EqualsIgnoreCase("MOS2010")).Count() == 0).ToList()
                            .ForEach(suite => suite.Visible = false));

                    //hide the programs whose suites are all hidden
                    ProgramManager.Instance.Programs.ToList()
                        .Where(p => p.Suites.ToList()
                            .Where(s => s.Visible).Count() == 0)
                        .ToList().ForEach(p => p.Visible = false);


                }
                _Tiles = new List<ModernUITile>();
                ModernUIDynamicTilePanel.TileCreationCallbackDelegate createCb = CreateTileCallback;
                var Collection = ProgramManager.Instance.Programs
                    .Where(program => program.Visible)
                    .ToList();
                // A program is kept only if some suite has a visible installed product of the
                // right kind: a config test or MOS2010 in ResultExplorer mode, otherwise a
                // non-config test. Suite.Visible is not consulted here.
                Collection = Collection.Where(program => program.Suites
                    .Any(suite => suite.InstalledProducts
                    .Any(product => product.Visible && (_PathwayMode == ObvorixTestCenterFrameworkDefines.PathwayModes.ResultExplorer ? product.ConfigTest || product.ExamVersionObj.ProductVersionName.EqualsIgnoreCase("MOS2010") : !product.ConfigTest))))
                          .ToList();

                c_DynamicTilePnl.AddTiles(Collection != null ? Collection.Cast<object>().ToList() : null, createCb);
            }
        }

        /// <summary>
        /// This will create the client's Tile object. And establish the connection to the Tile Panel and the client's Data object. 
        /// </summary>
        /// <param name="CallbackData">The data object the client want stored. In our case this is an Program object</param>
        /// <returns>Tile object</returns>
        private ModernUITile CreateTileCallback(object CallbackData)
        {
            // Data that is not a Program produces no tile.
            Program prog = CallbackData as Program;
            if (prog != null)
            {
                var TileConfig = new ModernUITile.ModernUITileConfiguration();
                TileConfig.EnabledTileColor = ObvorixTestCenterFrameworkDefines.ModernUI_Tile_Green;

                ModernUITile Tile = new ModernUITile(TileConfig);
                Tile.LabelCtrl.Text = prog.Description;
                Tile.LayoutMode = ModernUITile.LayoutModes.Horizontal;
                Tile.MaximumTileSize = TileConfig.DefaultHorizontalSize;
                Tile.LabelCtrl.Tag = "@dnt_loc" + prog.ID.ToString();
                // The tile's own Tag mirrors the label's, because SetTileLocalization matches on
                // Tile.Tag.
                Tile.Tag = Tile.LabelCtrl.Tag;

                // The tile must be added before the availability check below, because
                // SetTileLocalization looks it up in _Tiles to set bridator notification.
                _Tiles.Add(Tile);

                // This overrides the TileEnabled that SetTileLocalization set from Visible, so an
                // unavailable program ends up disabled and shows bridator critical notice.
                Tile.TileEnabled = IsProgramOkayToProceed(prog);

                // Programs passed in by PopulateProgramsTiles are all visible, so this normally
                // leaves the tile shown.
                Tile.TileVisible = prog.Visible;

                return Tile;
            }

            return null;
        }
        #endregion
    }
}
