using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Obvorix.UI.Controls.Properties;

namespace EllaRen.UI
{
	/// <summary>
	/// A dynamically sized user control that acts as a button
	/// Contains a label with user defined text, and
	/// an area to display a notification.
	/// </summary>
	[Designer(typeof(ModernUITileDesigner))]
	public partial class ModernUITile : UserControl
	{
		#region Public Events
		//---------------------------------------------------------------------
		/// <summary>
		/// Delegate that will be called for all events triggered
		/// by this control.
		/// </summary>
		public delegate void ModernUITileDelegate(
			ModernUITileEventType type, object obj);

		//---------------------------------------------------------------------
		/// <summary>
		/// Used to raise ModernUITileEvents
		/// </summary>
		public event ModernUITileDelegate ModernUITileEvent;
		#endregion
		//---------------------------------------------------------------------
		#region Private Properties
		/// <summary>
		/// Dictates whether this control will respond to user Events
		/// </summary>
		private bool _Enabled
		{
			get; 
			set;
		}

		//---------------------------------------------------------------------
		/// <summary>
		/// Stores the tile's visible flag
		/// </summary>
		private bool _Visbile
		{
			get; 
			set;
		}

		//---------------------------------------------------------------------
		/// <summary>
		/// Dictates the layout of the control.  
		/// Determines how bridator inner elements (notification panel, image, 
		/// text, etc.) are positioned.
		/// </summary>
		private LayoutModes _LayoutMode
		{
			get; 
			set;
		}

		//---------------------------------------------------------------------
		/// <summary>
		/// Specified size of the tile.  
		/// </summary>
		private Size _TileSize
		{
			get; 
			set;
		}

		//---------------------------------------------------------------------
		/// <summary>
		/// Restricts the maximum size the tile can be set to.
		/// </summary>
		/// <remarks>Only applied when both width and height are non-zero</remarks>
		private Size _MaximumTileSize
		{
			get; 
			set;
		}


		//---------------------------------------------------------------------
		/// <summary>
		/// Height of the notification panel
		/// </summary>
		private int _NotificationPanelHeight
		{
			get; 
			set;
		}

		#endregion
		//---------------------------------------------------------------------
		#region Public Properties
		/// <summary>
		/// Dictates whether this control will respond to user Events
		/// </summary>
		public bool TileEnabled
		{
			get { return _Enabled; }
			set { 
				_Enabled = value;
				// The colours, cursor and tab stop change immediately, not at the next hover or
				// focus change.
				EnableOrDisable();
			}
		}

		//---------------------------------------------------------------------
		/// <summary>
		/// Stores the tile's visible flag and refreshes the tile's appearance
		/// </summary>
		public bool TileVisible
		{
			get { return _Visbile; }
			set {
				// Only the flag is stored and the colours refreshed. The control's own Visible
				// property is not changed here.
				_Visbile = value;
				EnableOrDisable();
			}
		}

		//---------------------------------------------------------------------
		/// <summary>
		/// This control's Label Control's Text
		/// </summary>
		public string VisibleText
		{
			get { return c_TileLbl.Text; }
		}

		//---------------------------------------------------------------------
		/// <summary>
		/// Controls the appearance of the modern ui tile
		/// </summary>
		public ModernUITileConfiguration Configuration
		{
			get;
			set;
		}

		//---------------------------------------------------------------------
		/// <summary>
		/// Sets the layout mode of the control.  Determines how the notification panel,
		/// label, picture, and other inner elements are organized.
		/// </summary>
		/// <remarks>Value can be set around the <see cref="LayoutMode" />,
		/// <see cref="TileSize"/>, and <see cref="MaximumTileSize" /> properties</remarks>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public LayoutModes LayoutMode
		{
			get { return _LayoutMode; }
			set { 
				_LayoutMode = value;
				ConfigureUIForLayoutMode();
			}
		}

		//---------------------------------------------------------------------
		/// <summary>
		/// Sets the height of the notification panel (contained within the control).
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public int NotificationPanelHeight
		{
			get { return _NotificationPanelHeight; }
			set {
				_NotificationPanelHeight = value;
				ConfigureUIForLayoutMode();
			}
		}

		//---------------------------------------------------------------------
		/// <summary>
		/// Sets the size of the Tile.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public Size TileSize
		{
			get { return _TileSize; }
			set { 
				_TileSize = value;
				ConfigureUIForLayoutMode();
			}
		}

		//---------------------------------------------------------------------
		/// <summary>
		/// Restricts the maximum size of the Tile.
		/// </summary>
		/// <remarks>
		/// <para>The maximum size is only applied when both the horizontal and
		/// vertical values are non-zero.</para>
		/// </remarks>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public Size MaximumTileSize
		{
			get { return _MaximumTileSize; }
			set { 
				_MaximumTileSize = value;
				ConfigureUIForLayoutMode();
			}
		}

		//---------------------------------------------------------------------
		/// <summary>
		/// Text that will be displayed inside the notification area if a notification is turned on.
		/// </summary>
		public string NotificationHintText
		{
			get;
			set;
		}

		//---------------------------------------------------------------------
		/// <summary>
		/// Access to the designer for the label control.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ClearTypeLabel LabelCtrl
		{
			get { return c_TileLbl; }
		}
		//---------------------------------------------------------------------
		/// <summary>
		/// Access to the designer for the tile's picture control.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public PictureBox PictureCtrl
		{
			get { return c_TilePic; }
		}

		#endregion
		//---------------------------------------------------------------------
		#region Constructors
		/// <summary>
		/// Default Constructor.
		/// </summary>
		public ModernUITile()
		{
			InitializeComponent();

			//set our color configuration - this would be designer editable
			Configuration = new ModernUITileConfiguration();

			_Enabled = true;
			_TileSize = new Size(0, 0);
			_MaximumTileSize = new Size(0, 0);
			_NotificationPanelHeight = 20;

			// This is set after InitializeComponent, which had chosen font scaling, so the pixel
			// sizes from the configuration and TileSize are not rescaled by the container.
			AutoScaleMode = AutoScaleMode.None;

			// Turning the notification off here clears the placeholder text and icon set by
			// InitializeComponent. The click and hover handlers treat any non-empty notification
			// label as a notification being shown.
			SetNotification(NotificationOptions.Off, NotificationTypes.Info,
				"", "");
		}

		//---------------------------------------------------------------------
		/// <summary>
		/// Constructor allows the caller to specify a custom color configuration.
		/// </summary>
		/// <param name="UseConfiguration"></param>
		public ModernUITile(ModernUITileConfiguration UseConfiguration)
		{
			InitializeComponent();

			//set our color configuration - this would be designer editable
			Configuration = UseConfiguration == null ? new ModernUITileConfiguration() : UseConfiguration;

			_Enabled = true;
			_TileSize = new Size(0, 0);
			_MaximumTileSize = new Size(0, 0);
			_NotificationPanelHeight = 20;

			AutoScaleMode = AutoScaleMode.None;

			SetNotification(NotificationOptions.Off, NotificationTypes.Info,
				"", "");
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);
			// Property setters rebuild the layout as each value arrives, possibly before the
			// others or the picture are set. Running it again on load applies the final
			// combination.
			ConfigureUIForLayoutMode();
		}
			
		#endregion
		//---------------------------------------------------------------------
		#region Public Methods
		/// <summary>
		/// Sets the text for the tile's notification display area
		/// </summary>
		/// <param name="Option">Turn the notification on/off</param>
		/// <param name="Type">Sets the notification usage type</param>
		/// <param name="NotificationText">Main notification text</param>
		/// <param name="NotificationHint">Notification hint (Displayed in a tooltip)</param>
		public void SetNotification(NotificationOptions Option,
			NotificationTypes Type, string NotificationText, string NotificationHint,
			Color NotificationBackColor)
		{
			// The type-based colours are applied first and then replaced, so the given back colour
			// wins. Swapping these two lines would lose it.
			SetNotification (Option, Type, NotificationText, NotificationHint);
			c_NotificationPnl.BackColor = NotificationBackColor;
		}

		//---------------------------------------------------------------------
		/// <summary>
		/// Sets the text for the tile's notification display area
		/// </summary>
		/// <param name="Option">Turn the notification on/off</param>
		/// <param name="Type">Sets the notification usage type</param>
		/// <param name="NotificationText">Main notification text</param>
		/// <param name="NotificationHints"></param>
		public void SetNotification(NotificationOptions Option,
			NotificationTypes Type, string NotificationText, List<string> NotificationHints)
		{
			StringBuilder sb = new StringBuilder();
			// One hint is shown as it is; two or more are numbered "1. ", "2. " and so on, one per
			// line. An empty list gives an empty hint, which removes all tooltips.
			if (NotificationHints.Count == 1)
			{
				sb.AppendLine(NotificationHints[0]);
			}
			else
			{
				for (int i = 0; i < NotificationHints.Count; i++)
				{
					sb.AppendLine((i + 1).ToString() + ". " + NotificationHints[i]);
				}
			}

			SetNotification(Option, Type, NotificationText, sb.ToString());
		}

		//---------------------------------------------------------------------
		/// <summary>
		/// Sets the text for the tile's notification display area
		/// </summary>
		/// <param name="Option">Turn the notification on/off</param>
		/// <param name="Type">Sets the notification usage type</param>
		/// <param name="NotificationText">Main notification text</param>
		/// <param name="NotificationHint">Notification hint (Displayed in a tooltip)</param>
		public void SetNotification(NotificationOptions Option,
			NotificationTypes Type, string NotificationText, string NotificationHint)
		{
			if (Option == NotificationOptions.On)
			{
				c_NotificationLbl.Text = NotificationText;
				// The label's colour is fixed to white. The type's font colour is set only on the
				// panel and reaches only children that take their colour from it.
				c_NotificationLbl.ForeColor = Color.White;
				c_NotificationPnlPic.Image = Resources.ExclamationSolid;
				NotificationHintText = NotificationHint;

				if (Type == NotificationTypes.Info)
				{
					c_NotificationPnl.BackColor = Configuration.NotificationInfoBackColor;
					c_NotificationPnl.ForeColor = Configuration.NotificationInfoFontColor;
				}
				else if (Type == NotificationTypes.Critical)
				{
					c_NotificationPnl.BackColor =  Configuration.NotificationCriticalBackColor;
					c_NotificationPnl.ForeColor = Configuration.NotificationCriticalFontColor;
				}

				// An empty hint removes every tooltip of this ToolTip, including the caption
				// tooltip that hover adds to the tile label.
				if (!string.IsNullOrEmpty(NotificationHint))
				{
					c_NotificationToolTip.SetToolTip(c_NotificationLbl, NotificationHint);
					c_NotificationToolTip.SetToolTip(c_NotificationPnl, NotificationHint);
					c_NotificationToolTip.SetToolTip(c_MainLayoutPnl, NotificationHint);
					c_NotificationToolTip.SetToolTip(c_TileLbl, NotificationHint);
				}
				else
				{
					c_NotificationToolTip.RemoveAll();
				}
			}
			else
			{
				// The empty label text set here is what later makes a disabled tile ignore clicks.
				c_NotificationPnl.BackColor = Color.Transparent;
				c_NotificationPnlPic.Image = null;
				c_NotificationLbl.Text = "";
				NotificationHintText = "";

				c_NotificationToolTip.RemoveAll();
			}
		}

		#endregion
		//---------------------------------------------------------------------
		#region Private Methods

		//---------------------------------------------------------------------
		/// <summary>
		/// Applies the UI transitions between boolean values <see cref="_Enabled" />.
		/// </summary>
		/// <remarks>Notification area will still respond to events.  While the tile
		/// part of the UI will not.</remarks>
		private void EnableOrDisable()
		{
			// Child backgrounds are kept transparent in every state so the main panel's colour
			// shows through them.
			c_TileLbl.BackColor = Color.Transparent;
			c_TilePic.BackColor = Color.Transparent;

			// High contrast changes only the enabled background. A disabled tile keeps
			// DisabledTileColor.
			if (_Enabled)
			{
				if (SystemInformation.HighContrast) c_MainLayoutPnl.BackColor = Configuration.HighContrastBackColor;
				else c_MainLayoutPnl.BackColor = Configuration.EnabledTileColor;
				c_TileLbl.ForeColor = Configuration.EnabledFontColor;

				TabStop = true;
				c_MainLayoutPnl.Cursor = c_NotificationPnl.Cursor = this.Cursor = Cursors.Hand;
			} else {
				c_MainLayoutPnl.BackColor = Configuration.DisabledTileColor;
				c_TileLbl.ForeColor = Configuration.DisabledFontColor;

				// Disabled tiles drop out of the tab order, so keyboard focus and the Return key
				// skip them.
				TabStop = false;
				c_MainLayoutPnl.Cursor = c_NotificationPnl.Cursor = this.Cursor = Cursors.Arrow;
			}
		}


		//---------------------------------------------------------------------
		/// <summary>
		/// Returns the tile's size based on the specified LayoutMode.
		/// </summary>
		/// <param name="UseMode"></param>
		/// <returns></returns>
		private Size GetTileSize(LayoutModes UseMode)
		{
			//Start with the default size for the layout mode or
			//a specified tile size.
			Size result = Size;
			if (UseMode == LayoutModes.Horizontal)
			{
				// The default size depends on the layout mode; the explicit size and the maximum
				// are applied after it.
				result = Configuration.DefaultHorizontalSize;
			}
			else
			{
				result = Configuration.DefaultVerticalSize;
			}

			// An explicit tile size overrides the mode default only when both sides are positive.
			// A size of 0x50 keeps the default.
			if (_TileSize.Width > 0 && _TileSize.Height > 0)
				result = _TileSize;

			//Use the maximum size if one is specified
			//and the tile size exceeds it.

			if ((_MaximumTileSize.Width != 0) && (_MaximumTileSize.Height != 0))
			{
				// If either side is over the maximum, the whole maximum replaces the size, so the
				// other side can grow. For example, 262x127 with a 200x200 maximum becomes
				// 200x200.
				if (result.Width > _MaximumTileSize.Width 
					|| result.Height > _MaximumTileSize.Height)
				{
					result = _MaximumTileSize;
				}
			}

			return result;
		}

		//---------------------------------------------------------------------
		/// <summary>
		/// Converts pixel sizes to point sizes
		/// </summary>
		/// <param name="Size"></param>
		/// <returns></returns>
		private int ConvertToPixelSize(LayoutModes Mode, int Size)
		{
			using (Graphics g = CreateGraphics())
			{
				//pt = ((px / DPI) * 72)

				if (Mode == LayoutModes.Horizontal)
					return (int) ((Size / g.DpiX) * 72);
				else
					return (int) ((Size / g.DpiY) * 72);
			}
		}

		//---------------------------------------------------------------------
		/// <summary>
		/// Properly sizes the control based on bridator layout mode.
		/// </summary>
		private void ConfigureUIForLayoutMode()
		{			
			// AutoSize is turned off so that content-based sizing does not replace the fixed sizes
			// set below.
			AutoSize = false;
			c_MainLayoutPnl.AutoSize = false;
			c_NotificationPnl.AutoSize = false;

			//Empty the main layout panel
			c_MainLayoutPnl.RowStyles.Clear();
			// Styles are rebuilt on every call. The child controls stay in the panel, and the Add
			// calls below only place them in their new cells.
			c_MainLayoutPnl.ColumnStyles.Clear();

			// The height is copied once so every row and size below uses the same value.
			int NotificationHeight = _NotificationPanelHeight;

			//Set Tile Size
			Size TileSize = GetTileSize(_LayoutMode);

			//If the Tile Size is unset (zero) exit
			if ((TileSize.Width == 0) || (TileSize.Height == 0)) return;

			// Setting the minimum and maximum to the same size pins the tile, so a parent's layout
			// cannot stretch or shrink it.
			MaximumSize = MinimumSize = Size = TileSize;
			c_MainLayoutPnl.Dock = DockStyle.Fill;

			//Set notification panel size
			c_NotificationPnl.Size = c_NotificationPnl.MinimumSize = 
				c_NotificationPnl.MaximumSize = new Size(TileSize.Width, NotificationHeight);

			//Set the image size to be slightly smaller than the notification height
			c_NotificationPnlPic.Size = new Size(NotificationHeight - 5, NotificationHeight - 2);

			// Picture visibility and the one or two column choice follow the image present at this
			// call. An image assigned later takes effect only when a layout property is set again
			// or the tile loads.
			c_TilePic.Visible = c_TilePic.Image != null;

			//Configure Label and Image within the Centered Area
			if (_LayoutMode == LayoutModes.Horizontal)
			{
				#region Horizontal

				//Configure the top row (all)
				//and the bottom row (left)
				c_MainLayoutPnl.RowCount = 2;
				// With the default 127 height and a 20 pixel notification, the text row gets 107
				// and the notification row gets 20.
				c_MainLayoutPnl.RowStyles.Add(
					new RowStyle(SizeType.Absolute, TileSize.Height - NotificationHeight));
				c_MainLayoutPnl.RowStyles.Add(
					new RowStyle(SizeType.Absolute, NotificationHeight));
				c_MainLayoutPnl.Controls.Add(c_NotificationPnl, 0, 1);

				//Special Case: No Image,
				//Horizontal Layout:
				if (c_TilePic.Image == null)
				{
					// Hidden, the picture still holds its cell in Mono's table layout, which is the label's.
					c_MainLayoutPnl.Controls.Remove(c_TilePic);
					c_MainLayoutPnl.ColumnCount = 1;
					c_MainLayoutPnl.ColumnStyles.Add(
						new ColumnStyle(SizeType.Absolute, TileSize.Width));

					c_MainLayoutPnl.Controls.Add(c_TileLbl, 0, 0);
					// The label wraps at the full tile width; a zero height leaves it free to grow
					// downward.
					c_TileLbl.MaximumSize = new Size(TileSize.Width, 0);
				}
				//Horizontal Layout with Image:
				else
				{
					c_MainLayoutPnl.ColumnCount = 2;
					// Each column is TileSize.Width / 2, which is 131 for the default 262 width.
					// An odd width leaves one pixel over.
					c_MainLayoutPnl.ColumnStyles.Add(
						new ColumnStyle(SizeType.Absolute, ((TileSize.Width / 2))));
					c_MainLayoutPnl.ColumnStyles.Add(
						new ColumnStyle(SizeType.Absolute, ((TileSize.Width / 2))));

					c_MainLayoutPnl.Controls.Add(c_TilePic, 0, 0);
					c_MainLayoutPnl.Controls.Add(c_TileLbl, 1, 0);
					c_MainLayoutPnl.SetColumnSpan(c_NotificationPnl, 2);

					// A zero height in MaximumSize leaves the height unbounded, so the auto-sized
					// label wraps bridator text at half the tile width and grows downward.
					c_TileLbl.MaximumSize = new Size((TileSize.Width / 2), 0);
				}

				// The tile picture is fixed at 120x100 here and 75x50 in the vertical layout. Zoom
				// keeps the image's aspect ratio inside that box.
				c_TilePic.Size = new Size(120, 100);
				c_TilePic.SizeMode = PictureBoxSizeMode.Zoom;

				#endregion
			}
			else
			{
				#region Vertical
				c_MainLayoutPnl.ColumnCount = 1;
				c_MainLayoutPnl.ColumnStyles.Add(
					new ColumnStyle(SizeType.Absolute, TileSize.Width));

				c_TileLbl.MaximumSize = new Size(TileSize.Width, 0);

				//Vertical Layout without Image
				if (c_TilePic.Image == null)
				{
					c_MainLayoutPnl.RowCount = 2;
					c_MainLayoutPnl.RowStyles.Add(
						new RowStyle(SizeType.Absolute, TileSize.Height - NotificationHeight));
					c_MainLayoutPnl.RowStyles.Add(
						new RowStyle(SizeType.Absolute, NotificationHeight));

					c_MainLayoutPnl.Controls.Add(c_TileLbl, 0, 0);
					c_MainLayoutPnl.Controls.Add(c_NotificationPnl, 0, 1);
					c_MainLayoutPnl.SetColumnSpan(c_NotificationPnl, 1);
				}
				//Vertical Layout with Image
				else
				{
					c_MainLayoutPnl.RowCount = 3;
					// Integer division can leave a pixel unused. With 127 high and a 20
					// notification, (127 - 20) / 2 gives two 53 rows plus 20, totalling 126.
					c_MainLayoutPnl.RowStyles.Add(
						new RowStyle(SizeType.Absolute, (TileSize.Height - NotificationHeight) / 2));
					c_MainLayoutPnl.RowStyles.Add(
						new RowStyle(SizeType.Absolute, (TileSize.Height - NotificationHeight) / 2));
					c_MainLayoutPnl.RowStyles.Add(
						new RowStyle(SizeType.Absolute, NotificationHeight));

					c_MainLayoutPnl.Controls.Add(c_TilePic, 0, 0);
					c_MainLayoutPnl.Controls.Add(c_TileLbl, 0, 1);
					c_MainLayoutPnl.Controls.Add(c_NotificationPnl, 0, 2);
					c_MainLayoutPnl.SetColumnSpan(c_NotificationPnl, 1);
				}

				c_TilePic.Size = new Size(75, 50);
				c_TilePic.SizeMode = PictureBoxSizeMode.Zoom;

				#endregion
			}

			// Docking would let the parent size the tile and override the fixed size set above.
			Dock = DockStyle.None;
		}
		#endregion
		//---------------------------------------------------------------------
		#region UI Events
		//---------------------------------------------------------------------
		//---------------------------------------------------------------------
		/// <summary>
		/// When the control has focus, applies the focus background ui.
		/// </summary>
		private void ModernUITile_Enter(object sender, EventArgs e)
		{
			// The focus colour is picked by matching the current background's Color.Name against
			// fixed names. For a colour built from ARGB values the name is hex text, but a named
			// colour such as the default DeepSkyBlue has bridator own name. Every colour that does not
			// match gets the green focus colour.
			if (SystemInformation.HighContrast)
			{
				c_MainLayoutPnl.BackColor = Configuration.HighContrastFocusBackColor;
			}
			else if (c_MainLayoutPnl.BackColor.Name == "ff1960a7"
					|| c_MainLayoutPnl.BackColor.Name == "477eb9" || 
					c_MainLayoutPnl.BackColor.Name == "ff477eb9")
			{
				c_MainLayoutPnl.BackColor = Configuration.BlueFocusBackColor;
			}
			else
			{
				c_MainLayoutPnl.BackColor = Configuration.GreenFocusBackColor;
			}

			c_TileLbl.ForeColor = Configuration.FocusFontColor;
			AccessibleName = c_TileLbl.Text;
		}

		//---------------------------------------------------------------------
		/// <summary>
		/// Removes the focus background ui.
		/// </summary>
		private void ModernUITile_Leave(object sender, EventArgs e)
		{
			// Restores the enabled or disabled colours, replacing the focus colours.
			EnableOrDisable();
		}

		//---------------------------------------------------------------------
		/// <summary>
		/// When the mouse is hovering over the control applies the focus background ui.
		/// </summary>
		private void ModernUITile_MouseEnter(object sender, EventArgs e)
		{
			if (_Enabled)
			{
				// Uses the same colour matching as the Enter handler, so keyboard focus and hover
				// give the same look.
				if (SystemInformation.HighContrast)
				{
					c_MainLayoutPnl.BackColor = Configuration.HighContrastFocusBackColor;
				}
				else if (c_MainLayoutPnl.BackColor.Name == "ff1960a7"
					|| c_MainLayoutPnl.BackColor.Name == "477eb9" || 
					c_MainLayoutPnl.BackColor.Name == "ff477eb9")
				{
					c_MainLayoutPnl.BackColor = Configuration.BlueFocusBackColor;
				}
				else
				{
					c_MainLayoutPnl.BackColor = Configuration.GreenFocusBackColor;
				}

				c_TileLbl.ForeColor = Configuration.FocusFontColor;
				AccessibleName = c_TileLbl.Text;
				// Line breaks in the caption become spaces, so the accessible name and the label
				// tooltip read as one line.
				AccessibleName = AccessibleName.Replace('\n', ' ');
				c_NotificationToolTip.SetToolTip(c_TileLbl, AccessibleName);
			}
			else
			{
				//show notification only on enter for disabled tiles
				if (!string.IsNullOrEmpty(c_NotificationLbl.Text))
				{
					c_NotificationToolTip.SetToolTip(c_NotificationLbl, c_NotificationLbl.Text);
					c_NotificationToolTip.SetToolTip(c_NotificationPnl, c_NotificationLbl.Text);
					c_NotificationToolTip.SetToolTip(c_MainLayoutPnl, c_NotificationLbl.Text);
					c_NotificationToolTip.SetToolTip(c_TileLbl, c_NotificationLbl.Text);
				}
			}
		}

		//---------------------------------------------------------------------
		/// <summary>
		/// When the mouse is not hovering over the control applies the normal background ui.
		/// </summary>
		private void ModernUITile_MouseLeave(object sender, EventArgs e)
		{
			EnableOrDisable();
		}

		//---------------------------------------------------------------------
		/// <summary>
		/// When the control has focus, monitors for user events.
		/// </summary>
		private void ModernUITile_KeyDown(object sender, KeyEventArgs e)
		{
			// Keys.Return and Keys.Enter share one value, so either name matches. Other keys, such
			// as Space, do nothing.
			if(e.KeyCode == Keys.Return)
				OnTileClicked();
		}

		//---------------------------------------------------------------------
		/// <summary>
		/// When the tile is clicked by the user, raise the tile click event.
		/// </summary>
		private void ModernUITile_Click(object sender, EventArgs e)
		{
			// Clicks on child controls do not reach the UserControl's own Click event. The label,
			// picture, main panel and notification parts are therefore each wired to a handler
			// that calls OnTileClicked.
			OnTileClicked();
		}

		//---------------------------------------------------------------------
		/// <summary>
		/// Raises tile events.
		/// </summary>
		private void OnTileClicked()
		{
			// A disabled tile still raises the click event while the notification label has text,
			// so a disabled tile that shows a notification stays clickable. Only an empty label,
			// as left when the notification is turned off, blocks the event.
			if (!_Enabled && string.IsNullOrEmpty (c_NotificationLbl.Text))
				return;

			// Raises the event with this tile as the object. With no subscribers nothing happens.
			if (ModernUITileEvent != null)
				ModernUITileEvent(ModernUITileEventType.OnClicked, this);
		}

		//---------------------------------------------------------------------
		/// <summary>
		/// When the notification area is clicked, raise the tile clicked event.
		/// </summary>
		private void c_NotificationLbl_Click(object sender, EventArgs e)
		{
			OnTileClicked();
		}

		//---------------------------------------------------------------------
		/// <summary>
		/// When the notification area is clicked, raise the tile clicked event.
		/// </summary>
		private void c_NotificationPnlPic_Click(object sender, EventArgs e)
		{
			OnTileClicked();
		}

		//---------------------------------------------------------------------
		/// <summary>
		/// When the notification area is clicked, raise the tile clicked event.
		/// </summary>
		private void c_NotificationPnl_Click(object sender, EventArgs e)
		{
			OnTileClicked();
		}

		#endregion
		//---------------------------------------------------------------------
		#region Public Structures

		/// <summary>
		/// Configures the tile's notification and ui colors
		/// </summary>
		public class ModernUITileConfiguration
		{
			#region Constructors

			/// <summary>
			/// Default Operational Setup and Colors
			/// </summary>
			public ModernUITileConfiguration()
			{
				//Info Colors
				NotificationInfoBackColor = Color.Green;
				NotificationInfoFontColor = Color.White;

				//Critical Colors
				NotificationCriticalBackColor = Color.DarkRed;
				NotificationCriticalFontColor = Color.White;

				//Tile Colors
				EnabledTileColor = Color.DeepSkyBlue;
				DisabledTileColor = Color.FromArgb(97, 126, 149);

				EnabledFontColor = Color.White;
				DisabledFontColor = Color.FromArgb(160, 160, 160);

				// Widths and heights are in pixels. A zero side here, with no explicit TileSize,
				// makes ConfigureUIForLayoutMode skip sizing.
				DefaultHorizontalSize = new Size(262, 127);
				DefaultVerticalSize = new Size(123, 127);

				GreenFocusBackColor = Color.FromArgb(51, 158, 101);
				BlueFocusBackColor = Color.FromArgb(71, 126, 185);

				FocusFontColor = Color.White;

				HighContrastBackColor = Color.Black;
				HighContrastFocusBackColor = Color.Green;
			}

			#endregion

			#region Public Properties

			/// <summary>
			/// Sets the background color of the notification panel for 
			/// the Info notification type
			/// </summary>
			public Color NotificationInfoBackColor;

			/// <summary>
			/// Sets the font color of the notification panel for 
			/// the Info notification type
			/// </summary>
			public Color NotificationInfoFontColor;

			/// <summary>
			/// Sets the background color of the notification panel for 
			/// the Critical notification type
			/// </summary>
			public Color NotificationCriticalBackColor;

			/// <summary>
			/// Sets the font color of the notification panel for 
			/// the Critical notification type
			/// </summary>
			public Color NotificationCriticalFontColor;

			/// <summary>
			/// Sets the background color of the tile when 
			/// <see cref="ModernUITile.TileEnabled" /> is true (meaning the control can respond to user inputs).
			/// </summary>
			public Color EnabledTileColor;

			/// <summary>
			/// Sets the background color of the tile when 
			/// <see cref="ModernUITile.TileEnabled" /> is false (meaning the control cannot respond to user inputs).
			/// </summary>
			public Color DisabledTileColor;

			/// <summary>
			/// Sets the font color of the tile when 
			/// <see cref="ModernUITile.TileEnabled" /> is true (meaning the control can respond to user inputs).
			/// </summary>
			public Color EnabledFontColor;

			/// <summary>
			/// Sets the font color of the tile when 
			/// <see cref="ModernUITile.TileEnabled" /> is false (meaning the control cannot respond to user inputs).
			/// </summary>
			public Color DisabledFontColor;

			/// <summary>
			/// Default horizontally laid out ui dimensions (widths and height in pixels)
			/// </summary>
			public Size DefaultHorizontalSize;

			/// <summary>
			/// Default vertically laid out ui dimensions (widths and height in pixels)
			/// </summary>
			public Size DefaultVerticalSize;

			/// <summary>
			/// The green background color for when the tile has Focus
			/// </summary>
			public Color GreenFocusBackColor;

			/// <summary>
			/// The blue background color for when the tile has Focus
			/// </summary>
			public Color BlueFocusBackColor;

			/// <summary>
			/// The font color for the text in the tile when it has Focus
			/// </summary>
			public Color FocusFontColor;

			/// <summary>
			/// The background color for the tile on a system with high contrast enabled
			/// </summary>
			public Color HighContrastBackColor;

			/// <summary>
			/// The background focus color for the tile on a system with high contrast enabled
			/// </summary>
			public Color HighContrastFocusBackColor;
			#endregion
		}

		#endregion
		//---------------------------------------------------------------------
		#region Public Enums

		/// <summary>
		/// ModernUITile Event Types
		/// </summary>
		public enum ModernUITileEventType
		{
			/// <summary>
			/// Tile has been clicked by the user
			/// </summary>
			OnClicked
		}

		/// <summary>
		/// Layouts that determine how the control displays bridator inner elements.
		/// </summary>
		public enum LayoutModes
		{
			/// <summary>
			/// Label will fill the horizontal space.  If a Picture is present it
			/// will be shown to the left of the label.
			/// </summary>
			Horizontal,

			/// <summary>
			/// Label will fill the tile area.  If a Picture is present it 
			/// will be shown on top (directly above) the label.
			/// </summary>
			Vertical,

			// The console's designer names the two layouts by where the picture stands.
			ImageOverTitle = Vertical,
			ImageBesideTitle = Horizontal
		}

		/// <summary>
		/// Options to display the notification panel, or to remove it.
		/// </summary>
		public enum NotificationOptions
		{
			/// <summary>
			/// Display information in the notification panel
			/// </summary>
			On,

			/// <summary>
			/// Hide the notification panel
			/// </summary>
			Off
		}

		/// <summary>
		/// Types of notification panel configs 
		/// </summary>
		public enum NotificationTypes
		{
			/// <summary>
			/// Informational notification type
			/// </summary>
			Info,

			/// <summary>
			/// Critical notification type 
			/// </summary>
			Critical
		}


		#endregion
		//---------------------------------------------------------------------


		//---------------------------------------------------------------------
		internal class ModernUITileDesigner : ParentControlDesigner
		{
			public override void Initialize(IComponent component)
			{
				base.Initialize(component); 
				// EnableDesignMode lets the designer edit the label and picture inside the tile.
				// The names given must match the public properties that expose them.
				ClearTypeLabel label = ((ModernUITile)Control).LabelCtrl;
				EnableDesignMode(label, "LabelCtrl");

				PictureBox pb = ((ModernUITile)Control).PictureCtrl;
				if (pb != null)
					EnableDesignMode(pb, "PictureCtrl");
			}
		}
		//---------------------------------------------------------------------
	}
}
