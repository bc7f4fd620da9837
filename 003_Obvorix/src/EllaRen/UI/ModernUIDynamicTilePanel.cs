using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace EllaRen.UI
{
    /// <summary>
    /// Lays ModernUITiles out in MainPanel, NumberColumns to a row (with DetermineBestSize, no more
    /// columns than tiles), PaddingSize around each. A tile joins the layout when it is added (so the
    /// owner's localization reaches it); owners set TileVisible after adding, so the layout is made
    /// again from the message loop, once the panel has a window, with only the tiles whose
    /// TileVisible is set. With HandleClickEvents a tile's click is raised as
    /// ModernUIDynamicTilePanelEvent with the tile.
    /// </summary>
    public class ModernUIDynamicTilePanel : UserControl
    {
        /// <summary>
        /// One event: the owners name it in their own words.
        /// </summary>
        public enum ModernUIDynamicTilePanelEventType
        {
            TileClicked,
            ClickEvent = TileClicked,
            LabelClicked = TileClicked,
            PanelClicked = TileClicked
        }

        public delegate void ModernUIDynamicTilePanelDelegate(ModernUIDynamicTilePanelEventType type, ModernUITile tile);

        /// <summary>
        /// Makes the tile for one item; null leaves the item out.
        /// </summary>
        public delegate ModernUITile TileCreationCallbackDelegate(object callbackData);

        public event ModernUIDynamicTilePanelDelegate ModernUIDynamicTilePanelEvent;

        private readonly List<ModernUITile> _tiles = new List<ModernUITile>();
        private bool _layoutPending;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public TableLayoutPanel MainPanel { get; } = new TableLayoutPanel();

        public int NumberColumns { get; set; } = 3;

        public int PaddingSize { get; set; }

        public bool DetermineBestSize { get; set; }

        public bool HandleClickEvents { get; set; }

        public ModernUIDynamicTilePanel()
        {
            Controls.Add(MainPanel);
        }

        public void AddTile(ModernUITile tile)
        {
            tile.Margin = new Padding(PaddingSize);
            if (HandleClickEvents)
            {
                tile.ModernUITileEvent += (type, obj) => ModernUIDynamicTilePanelEvent?.Invoke(ModernUIDynamicTilePanelEventType.TileClicked, tile);
            }
            _tiles.Add(tile);
            LayoutTiles(_tiles);
            RequestLayout();
        }

        /// <summary>
        /// Adds a tile for each item and shows MainPanel, which may have been hidden while it was empty.
        /// </summary>
        public void AddTiles(IEnumerable<object> items, TileCreationCallbackDelegate createTile)
        {
            foreach (ModernUITile tile in (items ?? Enumerable.Empty<object>()).Select(item => createTile(item)).Where(tile => tile != null))
            {
                AddTile(tile);
            }
            MainPanel.Visible = true;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            RequestLayout();
        }

        private void RequestLayout()
        {
            if (IsHandleCreated && !_layoutPending)
            {
                _layoutPending = true;
                BeginInvoke((Action)(() =>
                {
                    _layoutPending = false;
                    LayoutTiles(_tiles.Where(tile => tile.TileVisible).ToList());
                }));
            }
        }

        private void LayoutTiles(List<ModernUITile> shown)
        {
            int columns = Math.Max(1, DetermineBestSize ? Math.Min(NumberColumns, shown.Count) : NumberColumns);

            MainPanel.SuspendLayout();
            MainPanel.Controls.Clear();
            MainPanel.ColumnStyles.Clear();
            MainPanel.RowStyles.Clear();
            MainPanel.ColumnCount = columns;
            MainPanel.RowCount = Math.Max(1, (shown.Count + columns - 1) / columns);
            for (int column = 0; column < columns; column++)
            {
                MainPanel.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            }
            for (int index = 0; index < shown.Count; index++)
            {
                MainPanel.Controls.Add(shown[index], index % columns, index / columns);
            }
            MainPanel.ResumeLayout();
        }
    }
}
