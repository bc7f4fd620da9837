#region .Net Namespace References

using System.Drawing;
using System.Windows.Forms;
using EllaRen.UI;
using Obvorix.Common;
using Obvorix.BusinessLogic;

#endregion

namespace EllaRen
{
    partial class ConsoleDesktopFrm
    {
        #region Data Members
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private TableLayoutPanel c_ContentPnl;

        #region My Obvorix Tiles
        private DoubleBufferedTableLayoutPanel c_MyObvorixTilesPnl;

        private ClearTypeLabel c_MyObvorixHomeLbl;

        private ClearTypeLabel c_CenterAdminLbl;

        #endregion

        #region Admin Tiles
        private DoubleBufferedTableLayoutPanel c_AdminTilesPnl;

        private DoubleBufferedTableLayoutPanel c_AdminTilesRow2Container;

        private DoubleBufferedTableLayoutPanel c_AdminRow1Container;
        private DoubleBufferedTableLayoutPanel c_AdminRow3Container;
        private DoubleBufferedTableLayoutPanel c_AdminRow4Container;
        #endregion

        #region Custom Controls
        private ModernUITile c_AdminUpdatesTile;
        private ModernUITile c_HomePathwayTile;
        private ModernUITile c_HomeTCSupportTile;
        private ModernUITile c_HomeMOS2013DemoTile;
        private ModernUITile c_AdminInventoryTile;
        private ModernUITile c_AdminExamPoliciesTile;
        private ModernUITile c_AdminSupportTile;
        private ModernUITile c_AdminDiagnosticsTile;
        private ModernUITile c_OfflineTile;
        private ModernUITile c_AdminExamsTile;
        private ModernUITile c_ImportExportTile;
        #endregion
        #endregion

        #region Overrides
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #endregion

        #region Methods

        #region Control Creation
        /// <summary>
        /// This method is required for Windows Form Designer support. Do not change the contents of this
        /// method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            UI.ModernUITile.ModernUITileConfiguration modernUITileConfiguration1 = new UI.ModernUITile.ModernUITileConfiguration();
            var modernUITileConfiguration2 = new UI.ModernUITile.ModernUITileConfiguration();
            var modernUITileConfiguration3 = new UI.ModernUITile.ModernUITileConfiguration();
            var modernUITileConfiguration4 = new UI.ModernUITile.ModernUITileConfiguration();
            var modernUITileConfiguration5 = new UI.ModernUITile.ModernUITileConfiguration();
            var modernUITileConfiguration6 = new UI.ModernUITile.ModernUITileConfiguration();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConsoleDesktopFrm));
            #region DoubleBufferedTableLayoutPanels
            //Add a generic control panel
            this.c_ContentPnl = new System.Windows.Forms.TableLayoutPanel();

            #region Admin Panel
            this.c_AdminTilesPnl = new EllaRen.UI.DoubleBufferedTableLayoutPanel(this.components);
            this.c_AdminRow4Container = new EllaRen.UI.DoubleBufferedTableLayoutPanel(this.components);
            this.c_AdminSupportTile = new EllaRen.UI.ModernUITile();
            this.c_OfflineTile = new EllaRen.UI.ModernUITile();
            this.c_AdminTilesRow2Container = new EllaRen.UI.DoubleBufferedTableLayoutPanel(this.components);
            this.c_AdminRow3Container = new EllaRen.UI.DoubleBufferedTableLayoutPanel(this.components);
            this.c_ImportExportTile = new EllaRen.UI.ModernUITile();
            this.c_AdminUpdatesTile = new EllaRen.UI.ModernUITile();
            this.c_AdminExamsTile = new EllaRen.UI.ModernUITile();
            this.c_AdminRow1Container = new EllaRen.UI.DoubleBufferedTableLayoutPanel(this.components);
            this.c_AdminDiagnosticsTile = new EllaRen.UI.ModernUITile();
            this.c_AdminExamPoliciesTile = new EllaRen.UI.ModernUITile();
            this.c_AdminInventoryTile = new EllaRen.UI.ModernUITile();
            #endregion Admin Panel

            #region My Obvorix Panel
            this.c_MyObvorixTilesPnl = new EllaRen.UI.DoubleBufferedTableLayoutPanel(this.components);
            this.c_HomePathwayTile = new EllaRen.UI.ModernUITile();
            this.c_HomeTCSupportTile = new EllaRen.UI.ModernUITile();
            this.c_HomeMOS2013DemoTile = new EllaRen.UI.ModernUITile();
            #endregion My Obvorix Panel

            #endregion DoubleBufferedTableLayoutPanels

            #region Main Form Panels
            //Tile Heading Labels
            this.c_MyObvorixHomeLbl = new EllaRen.UI.ClearTypeLabel();
            this.c_CenterAdminLbl = new EllaRen.UI.ClearTypeLabel();
            #endregion Main Form Panels
            #region SuspendLayount
            this.c_ContentPnl.SuspendLayout();
            this.c_AdminTilesPnl.SuspendLayout();
            this.c_AdminRow4Container.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c_AdminSupportTile.PictureCtrl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.c_OfflineTile.PictureCtrl)).BeginInit();
            this.c_AdminRow3Container.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c_ImportExportTile.PictureCtrl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.c_AdminUpdatesTile.PictureCtrl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.c_AdminExamsTile.PictureCtrl)).BeginInit();
            this.c_AdminRow1Container.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c_AdminDiagnosticsTile.PictureCtrl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.c_AdminExamPoliciesTile.PictureCtrl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.c_AdminInventoryTile.PictureCtrl)).BeginInit();
            this.c_MyObvorixTilesPnl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c_HomePathwayTile.PictureCtrl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.c_HomeTCSupportTile.PictureCtrl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.c_HomeMOS2013DemoTile.PictureCtrl)).BeginInit();
            this.SuspendLayout();
            #endregion

            #region c_ContentPnl - Main Content Container
            // 
            // c_ContentPnl
            // 
            this.c_ContentPnl.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.c_ContentPnl.BackColor = System.Drawing.Color.FromArgb(3, 61, 107);
            this.c_ContentPnl.ColumnCount = 3;
            this.c_ContentPnl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));

            this.c_ContentPnl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));

            this.c_ContentPnl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));

            this.c_ContentPnl.Controls.Add(this.c_AdminTilesPnl, 2, 3);
            this.c_ContentPnl.Controls.Add(this.c_MyObvorixTilesPnl, 1, 3);
            this.c_ContentPnl.Controls.Add(this.c_MyObvorixHomeLbl, 1, 1);
            this.c_ContentPnl.Controls.Add(this.c_CenterAdminLbl, 2, 1);
            this.c_ContentPnl.Location = new System.Drawing.Point(0, 0);
            this.c_ContentPnl.Name = "c_ContentPnl";
            this.c_ContentPnl.RowCount = 5;
            this.c_ContentPnl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.c_ContentPnl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.c_ContentPnl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 1F));
            this.c_ContentPnl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.c_ContentPnl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.c_ContentPnl.Size = new System.Drawing.Size(1024, 647);
            this.c_ContentPnl.TabIndex = 0;
            #endregion c_ContentPnl

            #region c_AdminTilesPnl

            // 
            // c_AdminTilesPnl
            // 
            this.c_AdminTilesPnl.AutoSize = true;
            this.c_AdminTilesPnl.ColumnCount = 5;
            this.c_AdminTilesPnl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 1F));
            this.c_AdminTilesPnl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.c_AdminTilesPnl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.c_AdminTilesPnl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.c_AdminTilesPnl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.c_AdminTilesPnl.Controls.Add(this.c_AdminRow4Container, 1, 4);
            this.c_AdminTilesPnl.Controls.Add(this.c_AdminTilesRow2Container, 1, 1);
            this.c_AdminTilesPnl.Controls.Add(this.c_AdminRow3Container, 1, 2);
            this.c_AdminTilesPnl.Controls.Add(this.c_AdminRow1Container, 1, 0);
            this.c_AdminTilesPnl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c_AdminTilesPnl.Location = new System.Drawing.Point(525, 87);
            this.c_AdminTilesPnl.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.c_AdminTilesPnl.Name = "c_AdminTilesPnl";
            this.c_AdminTilesPnl.RowCount = 6;
            this.c_AdminTilesPnl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.c_AdminTilesPnl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 15F));
            this.c_AdminTilesPnl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.c_AdminTilesPnl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 15F));
            this.c_AdminTilesPnl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.c_AdminTilesPnl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.c_AdminTilesPnl.Size = new System.Drawing.Size(496, 500);
            this.c_AdminTilesPnl.TabIndex = 3;

            #region c_AdminRow4Container
            // 
            // c_AdminRow4Container
            // 
            this.c_AdminRow4Container.AutoSize = true;
            this.c_AdminRow4Container.ColumnCount = 2;
            this.c_AdminTilesPnl.SetColumnSpan(this.c_AdminRow4Container, 3);
            this.c_AdminRow4Container.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.c_AdminRow4Container.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.c_AdminRow4Container.Controls.Add(c_AdminSupportTile, 0, 0);
            this.c_AdminRow4Container.Controls.Add(this.c_OfflineTile, 1, 0);
            this.c_AdminRow4Container.Location = new System.Drawing.Point(1, 296);
            this.c_AdminRow4Container.Margin = new System.Windows.Forms.Padding(0);
            this.c_AdminRow4Container.MinimumSize = new System.Drawing.Size(398, 133);
            this.c_AdminRow4Container.Name = "c_AdminRow4Container";
            this.c_AdminRow4Container.RowCount = 1;
            this.c_AdminRow4Container.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.c_AdminRow4Container.Size = new System.Drawing.Size(398, 133);
            this.c_AdminRow4Container.TabIndex = 3;

            #region c_AdminSupportTile
            // 
            // c_AdminSupportTile
            // 
            this.c_AdminSupportTile.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.c_AdminSupportTile.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.c_AdminSupportTile.Configuration = modernUITileConfiguration1;
            this.c_AdminSupportTile.Cursor = System.Windows.Forms.Cursors.Hand;
            this.c_AdminSupportTile.LabelCtrl.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.c_AdminSupportTile.LabelCtrl.AutoSize = true;
            this.c_AdminSupportTile.LabelCtrl.BackColor = System.Drawing.Color.Transparent;
            this.c_AdminSupportTile.LabelCtrl.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c_AdminSupportTile.LabelCtrl.ForeColor = System.Drawing.Color.White;
            this.c_AdminSupportTile.LabelCtrl.Location = new System.Drawing.Point(30, 69);
            this.c_AdminSupportTile.LabelCtrl.MaximumSize = new System.Drawing.Size(123, 0);
            this.c_AdminSupportTile.LabelCtrl.Name = "LabelCtrl";
            this.c_AdminSupportTile.LabelCtrl.Size = new System.Drawing.Size(63, 20);
            this.c_AdminSupportTile.LabelCtrl.TabIndex = 2;
            this.c_AdminSupportTile.LabelCtrl.Tag = "Tiles_Title_Help";
            this.c_AdminSupportTile.LabelCtrl.Text = "support";
            this.c_AdminSupportTile.LayoutMode = EllaRen.UI.ModernUITile.LayoutModes.ImageOverTitle;
            this.c_AdminSupportTile.Location = new System.Drawing.Point(3, 3);
            this.c_AdminSupportTile.Margin = new System.Windows.Forms.Padding(3, 3, 14, 3);
            this.c_AdminSupportTile.MaximumSize = new System.Drawing.Size(123, 127);
            this.c_AdminSupportTile.MaximumTileSize = new System.Drawing.Size(0, 0);
            this.c_AdminSupportTile.MinimumSize = new System.Drawing.Size(123, 127);
            this.c_AdminSupportTile.Name = "c_AdminSupportTile";
            this.c_AdminSupportTile.NotificationHintText = "";
            this.c_AdminSupportTile.NotificationPanelHeight = 20;
            // 
            // PictureCtrl
            // 
            this.c_AdminSupportTile.PictureCtrl.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.c_AdminSupportTile.PictureCtrl.BackColor = System.Drawing.Color.Transparent;
            this.c_AdminSupportTile.PictureCtrl.Image = global::EllaRen.Properties.Resources.ModernSupportIcon;
            this.c_AdminSupportTile.PictureCtrl.Location = new System.Drawing.Point(24, 6);
            this.c_AdminSupportTile.PictureCtrl.Margin = new System.Windows.Forms.Padding(3, 6, 3, 6);
            this.c_AdminSupportTile.PictureCtrl.Name = "PictureCtrl";
            this.c_AdminSupportTile.PictureCtrl.Size = new System.Drawing.Size(75, 41);
            this.c_AdminSupportTile.PictureCtrl.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.c_AdminSupportTile.PictureCtrl.TabIndex = 1;
            this.c_AdminSupportTile.PictureCtrl.TabStop = false;
            this.c_AdminSupportTile.Size = new System.Drawing.Size(123, 127);
            this.c_AdminSupportTile.TabIndex = 1;
            this.c_AdminSupportTile.TileEnabled = true;
            this.c_AdminSupportTile.TileSize = new System.Drawing.Size(0, 0);
            this.c_AdminSupportTile.TileVisible = false;
            #endregion c_AdminSupportTile

            #region c_OfflineTile
            // 
            // c_OfflineTile
            // 
            this.c_OfflineTile.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.c_OfflineTile.BackColor = System.Drawing.Color.FromArgb(0, 182, 222);
            this.c_OfflineTile.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.c_OfflineTile.Configuration = modernUITileConfiguration2;
            this.c_OfflineTile.Cursor = System.Windows.Forms.Cursors.Hand;
            this.c_OfflineTile.LabelCtrl.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.c_OfflineTile.LabelCtrl.AutoSize = true;
            this.c_OfflineTile.LabelCtrl.BackColor = System.Drawing.Color.Transparent;
            this.c_OfflineTile.LabelCtrl.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c_OfflineTile.LabelCtrl.ForeColor = System.Drawing.Color.White;
            this.c_OfflineTile.LabelCtrl.Location = new System.Drawing.Point(34, 69);
            this.c_OfflineTile.LabelCtrl.MaximumSize = new System.Drawing.Size(123, 0);
            this.c_OfflineTile.LabelCtrl.Name = "LabelCtrl";
            this.c_OfflineTile.LabelCtrl.Size = new System.Drawing.Size(55, 20);
            this.c_OfflineTile.LabelCtrl.TabIndex = 4;
            this.c_OfflineTile.LabelCtrl.Tag = "Tiles_Title_Offline";
            this.c_OfflineTile.LabelCtrl.Text = "Offline";
            this.c_OfflineTile.LayoutMode = EllaRen.UI.ModernUITile.LayoutModes.ImageOverTitle;
            this.c_OfflineTile.Location = new System.Drawing.Point(143, 3);
            this.c_OfflineTile.Margin = new System.Windows.Forms.Padding(3, 3, 14, 3);
            this.c_OfflineTile.MaximumSize = new System.Drawing.Size(123, 127);
            this.c_OfflineTile.MaximumTileSize = new System.Drawing.Size(0, 0);
            this.c_OfflineTile.MinimumSize = new System.Drawing.Size(123, 127);
            this.c_OfflineTile.Name = "c_OfflineTile";
            this.c_OfflineTile.NotificationHintText = "";
            this.c_OfflineTile.NotificationPanelHeight = 20;
            // 
            // PictureCtrl
            // 
            this.c_OfflineTile.PictureCtrl.BackColor = System.Drawing.Color.Transparent;
            this.c_OfflineTile.PictureCtrl.Image = global::EllaRen.Properties.Resources.CCOfflineLogo_white;
            this.c_OfflineTile.PictureCtrl.Location = new System.Drawing.Point(3, 3);
            this.c_OfflineTile.PictureCtrl.Name = "PictureCtrl";
            this.c_OfflineTile.PictureCtrl.Size = new System.Drawing.Size(75, 47);
            this.c_OfflineTile.PictureCtrl.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.c_OfflineTile.PictureCtrl.TabIndex = 1;
            this.c_OfflineTile.PictureCtrl.TabStop = false;
            this.c_OfflineTile.Size = new System.Drawing.Size(123, 127);
            this.c_OfflineTile.TabIndex = 0;
            this.c_OfflineTile.TileEnabled = true;
            this.c_OfflineTile.TileSize = new System.Drawing.Size(0, 0);
            this.c_OfflineTile.TileVisible = false;
            this.c_OfflineTile.Visible = false;
            #endregion c_OfflineTile

            #endregion c_AdminRow4Container

            #region c_AdminTilesRow2Container
            // 
            // c_AdminTilesRow2Container
            // 
            this.c_AdminTilesRow2Container.AutoSize = true;
            this.c_AdminTilesRow2Container.ColumnCount = 2;
            this.c_AdminTilesPnl.SetColumnSpan(this.c_AdminTilesRow2Container, 2);
            this.c_AdminTilesRow2Container.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.c_AdminTilesRow2Container.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.c_AdminTilesRow2Container.Location = new System.Drawing.Point(1, 143);
            this.c_AdminTilesRow2Container.Margin = new System.Windows.Forms.Padding(0, 10, 0, 10);
            this.c_AdminTilesRow2Container.Name = "c_AdminTilesRow2Container";
            this.c_AdminTilesRow2Container.RowCount = 1;
            this.c_AdminTilesRow2Container.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.c_AdminTilesRow2Container.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 1F));
            this.c_AdminTilesRow2Container.Size = new System.Drawing.Size(0, 0);
            this.c_AdminTilesRow2Container.TabIndex = 3;
            #endregion


            #region c_AdminRow3Container

            // 
            // c_AdminRow3Container
            // 
            this.c_AdminRow3Container.AutoSize = true;
            this.c_AdminRow3Container.ColumnCount = 3;
            this.c_AdminTilesPnl.SetColumnSpan(this.c_AdminRow3Container, 2);
            this.c_AdminRow3Container.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.c_AdminRow3Container.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.c_AdminRow3Container.Controls.Add(this.c_ImportExportTile, 2, 0);
            this.c_AdminRow3Container.Controls.Add(this.c_AdminUpdatesTile, 1, 0);
            this.c_AdminRow3Container.Controls.Add(this.c_AdminExamsTile, 0, 0);
            this.c_AdminRow3Container.Location = new System.Drawing.Point(1, 148);
            this.c_AdminRow3Container.Margin = new System.Windows.Forms.Padding(0);
            this.c_AdminRow3Container.MinimumSize = new System.Drawing.Size(398, 133);
            this.c_AdminRow3Container.Name = "c_AdminRow3Container";
            this.c_AdminRow3Container.RowCount = 1;
            this.c_AdminRow3Container.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.c_AdminRow3Container.Size = new System.Drawing.Size(398, 133);
            this.c_AdminRow3Container.TabIndex = 3;

            #region c_ImportExportTile
            // 
            // c_ImportExportTile
            // 
            this.c_ImportExportTile.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.c_ImportExportTile.BackColor = System.Drawing.Color.FromArgb(0, 182, 222);
            this.c_ImportExportTile.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.c_ImportExportTile.Configuration = modernUITileConfiguration2;
            this.c_ImportExportTile.Cursor = System.Windows.Forms.Cursors.Hand;
            this.c_ImportExportTile.LabelCtrl.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.c_ImportExportTile.LabelCtrl.AutoSize = true;
            this.c_ImportExportTile.LabelCtrl.BackColor = System.Drawing.Color.Transparent;
            this.c_ImportExportTile.LabelCtrl.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c_ImportExportTile.LabelCtrl.ForeColor = System.Drawing.Color.White;
            this.c_ImportExportTile.LabelCtrl.Location = new System.Drawing.Point(11, 69);
            this.c_ImportExportTile.LabelCtrl.MaximumSize = new System.Drawing.Size(123, 0);
            this.c_ImportExportTile.LabelCtrl.Name = "LabelCtrl";
            this.c_ImportExportTile.LabelCtrl.Size = new System.Drawing.Size(101, 20);
            this.c_ImportExportTile.LabelCtrl.TabIndex = 2;
            this.c_ImportExportTile.LabelCtrl.Tag = "Tiles_Title_ImportExport";
            this.c_ImportExportTile.LabelCtrl.Text = "Import / Export";
            this.c_ImportExportTile.LayoutMode = EllaRen.UI.ModernUITile.LayoutModes.ImageOverTitle;
            this.c_ImportExportTile.Location = new System.Drawing.Point(286, 3);
            this.c_ImportExportTile.Margin = new System.Windows.Forms.Padding(3, 3, 14, 3);
            this.c_ImportExportTile.MaximumSize = new System.Drawing.Size(123, 127);
            this.c_ImportExportTile.MaximumTileSize = new System.Drawing.Size(0, 0);
            this.c_ImportExportTile.MinimumSize = new System.Drawing.Size(123, 127);
            this.c_ImportExportTile.Name = "c_ImportExportTile";
            this.c_ImportExportTile.NotificationHintText = "";
            this.c_ImportExportTile.NotificationPanelHeight = 20;
            // 
            // PictureCtrl
            // 
            this.c_ImportExportTile.PictureCtrl.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.c_ImportExportTile.PictureCtrl.BackColor = System.Drawing.Color.Transparent;
            this.c_ImportExportTile.PictureCtrl.Image = global::EllaRen.Properties.Resources.Export;
            this.c_ImportExportTile.PictureCtrl.Location = new System.Drawing.Point(24, 3);
            this.c_ImportExportTile.PictureCtrl.Name = "PictureCtrl";
            this.c_ImportExportTile.PictureCtrl.Size = new System.Drawing.Size(75, 47);
            this.c_ImportExportTile.PictureCtrl.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.c_ImportExportTile.PictureCtrl.TabIndex = 1;
            this.c_ImportExportTile.PictureCtrl.TabStop = false;
            this.c_ImportExportTile.Size = new System.Drawing.Size(123, 127);
            this.c_ImportExportTile.TabIndex = 0;
            this.c_ImportExportTile.TileEnabled = true;
            this.c_ImportExportTile.TileSize = new System.Drawing.Size(0, 0);
            this.c_ImportExportTile.TileVisible = false;
            #endregion c_ImportExportTile

            #region c_RefreshTile
            // 
            // c_AdminUpdatesTile
            // 
            this.c_AdminUpdatesTile.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.c_AdminUpdatesTile.BackColor = System.Drawing.Color.FromArgb(0, 182, 222);
            this.c_AdminUpdatesTile.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.c_AdminUpdatesTile.Configuration = modernUITileConfiguration2;
            this.c_AdminUpdatesTile.Cursor = System.Windows.Forms.Cursors.Hand;
            this.c_AdminUpdatesTile.LabelCtrl.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.c_AdminUpdatesTile.LabelCtrl.AutoSize = true;
            this.c_AdminUpdatesTile.LabelCtrl.BackColor = System.Drawing.Color.Transparent;
            this.c_AdminUpdatesTile.LabelCtrl.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c_AdminUpdatesTile.LabelCtrl.ForeColor = System.Drawing.Color.White;
            this.c_AdminUpdatesTile.LabelCtrl.Location = new System.Drawing.Point(28, 69);
            this.c_AdminUpdatesTile.LabelCtrl.MaximumSize = new System.Drawing.Size(123, 0);
            this.c_AdminUpdatesTile.LabelCtrl.Name = "LabelCtrl";
            this.c_AdminUpdatesTile.LabelCtrl.Size = new System.Drawing.Size(67, 20);
            this.c_AdminUpdatesTile.LabelCtrl.TabIndex = 2;
            this.c_AdminUpdatesTile.LabelCtrl.Tag = "Tiles_Title_Updates";
            this.c_AdminUpdatesTile.LabelCtrl.Text = "updates";
            this.c_AdminUpdatesTile.LayoutMode = EllaRen.UI.ModernUITile.LayoutModes.ImageOverTitle;
            this.c_AdminUpdatesTile.Location = new System.Drawing.Point(143, 3);
            this.c_AdminUpdatesTile.Margin = new System.Windows.Forms.Padding(3, 3, 14, 3);
            this.c_AdminUpdatesTile.MaximumSize = new System.Drawing.Size(123, 127);
            this.c_AdminUpdatesTile.MaximumTileSize = new System.Drawing.Size(0, 0);
            this.c_AdminUpdatesTile.MinimumSize = new System.Drawing.Size(123, 127);
            this.c_AdminUpdatesTile.Name = "c_AdminUpdatesTile";
            this.c_AdminUpdatesTile.NotificationHintText = "";
            this.c_AdminUpdatesTile.NotificationPanelHeight = 20;
            // 
            // PictureCtrl
            // 
            this.c_AdminUpdatesTile.PictureCtrl.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.c_AdminUpdatesTile.PictureCtrl.BackColor = System.Drawing.Color.Transparent;
            this.c_AdminUpdatesTile.PictureCtrl.Image = EllaRen.Properties.Resources.ModernUpdatesIcon;
            this.c_AdminUpdatesTile.PictureCtrl.Location = new System.Drawing.Point(24, 3);
            this.c_AdminUpdatesTile.PictureCtrl.Name = "PictureCtrl";
            this.c_AdminUpdatesTile.PictureCtrl.Size = new System.Drawing.Size(75, 47);
            this.c_AdminUpdatesTile.PictureCtrl.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.c_AdminUpdatesTile.PictureCtrl.TabIndex = 1;
            this.c_AdminUpdatesTile.PictureCtrl.TabStop = false;
            this.c_AdminUpdatesTile.Size = new System.Drawing.Size(123, 127);
            this.c_AdminUpdatesTile.TabIndex = 0;
            this.c_AdminUpdatesTile.TileEnabled = true;
            this.c_AdminUpdatesTile.TileSize = new System.Drawing.Size(0, 0);
            this.c_AdminUpdatesTile.TileVisible = false;
            #endregion c_RefreshTile

            #region c_AdminExamsTile
            // 
            // c_AdminExamsTile
            // 
            this.c_AdminExamsTile.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.c_AdminExamsTile.BackColor = System.Drawing.Color.FromArgb(0, 182, 222);
            this.c_AdminExamsTile.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.c_AdminExamsTile.Configuration = modernUITileConfiguration2;
            this.c_AdminExamsTile.Cursor = System.Windows.Forms.Cursors.Hand;
            this.c_AdminExamsTile.LabelCtrl.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.c_AdminExamsTile.LabelCtrl.AutoSize = true;
            this.c_AdminExamsTile.LabelCtrl.BackColor = System.Drawing.Color.Transparent;
            this.c_AdminExamsTile.LabelCtrl.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c_AdminExamsTile.LabelCtrl.ForeColor = System.Drawing.Color.White;
            this.c_AdminExamsTile.LabelCtrl.Location = new System.Drawing.Point(23, 59);
            this.c_AdminExamsTile.LabelCtrl.MaximumSize = new System.Drawing.Size(123, 0);
            this.c_AdminExamsTile.LabelCtrl.Name = "LabelCtrl";
            this.c_AdminExamsTile.LabelCtrl.Size = new System.Drawing.Size(77, 40);
            this.c_AdminExamsTile.LabelCtrl.TabIndex = 2;
            this.c_AdminExamsTile.LabelCtrl.Tag = "Tiles_Title_Exams";
            this.c_AdminExamsTile.LabelCtrl.Text = "download exams";
            this.c_AdminExamsTile.LabelCtrl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.c_AdminExamsTile.LayoutMode = EllaRen.UI.ModernUITile.LayoutModes.ImageOverTitle;
            this.c_AdminExamsTile.Location = new System.Drawing.Point(3, 3);
            this.c_AdminExamsTile.Margin = new System.Windows.Forms.Padding(3, 3, 14, 3);
            this.c_AdminExamsTile.MaximumSize = new System.Drawing.Size(123, 127);
            this.c_AdminExamsTile.MaximumTileSize = new System.Drawing.Size(0, 0);
            this.c_AdminExamsTile.MinimumSize = new System.Drawing.Size(123, 127);
            this.c_AdminExamsTile.Name = "c_AdminExamsTile";
            this.c_AdminExamsTile.NotificationHintText = "";
            this.c_AdminExamsTile.NotificationPanelHeight = 20;
            // 
            // PictureCtrl
            // 
            this.c_AdminExamsTile.PictureCtrl.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.c_AdminExamsTile.PictureCtrl.BackColor = System.Drawing.Color.Transparent;
            this.c_AdminExamsTile.PictureCtrl.Image = EllaRen.Properties.Resources.Download;
            this.c_AdminExamsTile.PictureCtrl.Location = new System.Drawing.Point(24, 3);
            this.c_AdminExamsTile.PictureCtrl.Name = "PictureCtrl";
            this.c_AdminExamsTile.PictureCtrl.Size = new System.Drawing.Size(75, 47);
            this.c_AdminExamsTile.PictureCtrl.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.c_AdminExamsTile.PictureCtrl.TabIndex = 1;
            this.c_AdminExamsTile.PictureCtrl.TabStop = false;
            this.c_AdminExamsTile.Size = new System.Drawing.Size(123, 127);
            this.c_AdminExamsTile.TabIndex = 0;
            this.c_AdminExamsTile.TileEnabled = true;
            this.c_AdminExamsTile.TileSize = new System.Drawing.Size(0, 0);
            this.c_AdminExamsTile.TileVisible = false;
            #endregion c_AdminExamsTile

            #endregion c_AdminRow3Container


            #region c_AdminRow1Container

            // 
            // c_AdminRow1Container
            // 
            this.c_AdminRow1Container.AutoSize = true;
            this.c_AdminRow1Container.ColumnCount = 3;
            this.c_AdminTilesPnl.SetColumnSpan(this.c_AdminRow1Container, 2);
            this.c_AdminRow1Container.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.c_AdminRow1Container.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.c_AdminRow1Container.Controls.Add(this.c_AdminDiagnosticsTile, 2, 0);
            this.c_AdminRow1Container.Controls.Add(this.c_AdminExamPoliciesTile, 1, 0);
            this.c_AdminRow1Container.Controls.Add(this.c_AdminInventoryTile, 0, 0);
            this.c_AdminRow1Container.Location = new System.Drawing.Point(1, 0);
            this.c_AdminRow1Container.Margin = new System.Windows.Forms.Padding(0);
            this.c_AdminRow1Container.MinimumSize = new System.Drawing.Size(398, 133);
            this.c_AdminRow1Container.Name = "c_AdminRow1Container";
            this.c_AdminRow1Container.RowCount = 1;
            this.c_AdminRow1Container.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.c_AdminRow1Container.Size = new System.Drawing.Size(398, 133);
            this.c_AdminRow1Container.TabIndex = 3;

            #region c_DiagnosticsTile
            // 
            // c_AdminDiagnosticsTile
            // 
            this.c_AdminDiagnosticsTile.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.c_AdminDiagnosticsTile.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.c_AdminDiagnosticsTile.Configuration = modernUITileConfiguration2;
            this.c_AdminDiagnosticsTile.Cursor = System.Windows.Forms.Cursors.Hand;
            this.c_AdminDiagnosticsTile.LabelCtrl.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.c_AdminDiagnosticsTile.LabelCtrl.AutoSize = true;
            this.c_AdminDiagnosticsTile.LabelCtrl.BackColor = System.Drawing.Color.Transparent;
            this.c_AdminDiagnosticsTile.LabelCtrl.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c_AdminDiagnosticsTile.LabelCtrl.ForeColor = System.Drawing.Color.White;
            this.c_AdminDiagnosticsTile.LabelCtrl.Location = new System.Drawing.Point(17, 69);
            this.c_AdminDiagnosticsTile.LabelCtrl.MaximumSize = new System.Drawing.Size(123, 0);
            this.c_AdminDiagnosticsTile.LabelCtrl.Name = "LabelCtrl";
            this.c_AdminDiagnosticsTile.LabelCtrl.Size = new System.Drawing.Size(89, 20);
            this.c_AdminDiagnosticsTile.LabelCtrl.TabIndex = 2;
            this.c_AdminDiagnosticsTile.LabelCtrl.Tag = "Tiles_Title_Diagnostics";
            this.c_AdminDiagnosticsTile.LabelCtrl.Text = "diagnostics";
            this.c_AdminDiagnosticsTile.LayoutMode = EllaRen.UI.ModernUITile.LayoutModes.ImageOverTitle;
            this.c_AdminDiagnosticsTile.Location = new System.Drawing.Point(284, 3);
            this.c_AdminDiagnosticsTile.Margin = new System.Windows.Forms.Padding(3, 3, 14, 3);
            this.c_AdminDiagnosticsTile.MaximumSize = new System.Drawing.Size(123, 127);
            this.c_AdminDiagnosticsTile.MaximumTileSize = new System.Drawing.Size(0, 0);
            this.c_AdminDiagnosticsTile.MinimumSize = new System.Drawing.Size(123, 127);
            this.c_AdminDiagnosticsTile.Name = "c_AdminDiagnosticsTile";
            this.c_AdminDiagnosticsTile.NotificationHintText = "";
            this.c_AdminDiagnosticsTile.NotificationPanelHeight = 20;
            // 
            // PictureCtrl
            // 
            this.c_AdminDiagnosticsTile.PictureCtrl.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.c_AdminDiagnosticsTile.PictureCtrl.BackColor = System.Drawing.Color.Transparent;
            this.c_AdminDiagnosticsTile.PictureCtrl.Image = global::EllaRen.Properties.Resources.CCDiagnosticsLogo;
            this.c_AdminDiagnosticsTile.PictureCtrl.Location = new System.Drawing.Point(18, 3);
            this.c_AdminDiagnosticsTile.PictureCtrl.Margin = new System.Windows.Forms.Padding(3, 3, 14, 3);
            this.c_AdminDiagnosticsTile.PictureCtrl.Name = "PictureCtrl";
            this.c_AdminDiagnosticsTile.PictureCtrl.Size = new System.Drawing.Size(75, 47);
            this.c_AdminDiagnosticsTile.PictureCtrl.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.c_AdminDiagnosticsTile.PictureCtrl.TabIndex = 1;
            this.c_AdminDiagnosticsTile.PictureCtrl.TabStop = false;
            this.c_AdminDiagnosticsTile.Size = new System.Drawing.Size(123, 127);
            this.c_AdminDiagnosticsTile.TabIndex = 4;
            this.c_AdminDiagnosticsTile.TileEnabled = true;
            this.c_AdminDiagnosticsTile.TileSize = new System.Drawing.Size(0, 0);
            this.c_AdminDiagnosticsTile.TileVisible = false;
            #endregion c_DiagnosticsTile

            #region c_ExamPoliciesTile
            // 
            // c_AdminExamPoliciesTile
            // 
            this.c_AdminExamPoliciesTile.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.c_AdminExamPoliciesTile.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.c_AdminExamPoliciesTile.Configuration = modernUITileConfiguration3;
            this.c_AdminExamPoliciesTile.Cursor = System.Windows.Forms.Cursors.Hand;
            this.c_AdminExamPoliciesTile.LabelCtrl.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.c_AdminExamPoliciesTile.LabelCtrl.AutoSize = true;
            this.c_AdminExamPoliciesTile.LabelCtrl.BackColor = System.Drawing.Color.Transparent;
            this.c_AdminExamPoliciesTile.LabelCtrl.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c_AdminExamPoliciesTile.LabelCtrl.ForeColor = System.Drawing.Color.White;
            this.c_AdminExamPoliciesTile.LabelCtrl.Location = new System.Drawing.Point(10, 69);
            this.c_AdminExamPoliciesTile.LabelCtrl.MaximumSize = new System.Drawing.Size(123, 0);
            this.c_AdminExamPoliciesTile.LabelCtrl.Name = "LabelCtrl";
            this.c_AdminExamPoliciesTile.LabelCtrl.Size = new System.Drawing.Size(103, 20);
            this.c_AdminExamPoliciesTile.LabelCtrl.TabIndex = 2;
            this.c_AdminExamPoliciesTile.LabelCtrl.Tag = "Tiles_Title_ExamPolicies";
            this.c_AdminExamPoliciesTile.LabelCtrl.Text = "exam policies";
            this.c_AdminExamPoliciesTile.LayoutMode = EllaRen.UI.ModernUITile.LayoutModes.ImageOverTitle;
            this.c_AdminExamPoliciesTile.Location = new System.Drawing.Point(144, 3);
            this.c_AdminExamPoliciesTile.Margin = new System.Windows.Forms.Padding(3, 3, 14, 3);
            this.c_AdminExamPoliciesTile.MaximumSize = new System.Drawing.Size(123, 127);
            this.c_AdminExamPoliciesTile.MaximumTileSize = new System.Drawing.Size(0, 0);
            this.c_AdminExamPoliciesTile.MinimumSize = new System.Drawing.Size(123, 127);
            this.c_AdminExamPoliciesTile.Name = "c_AdminExamPoliciesTile";
            this.c_AdminExamPoliciesTile.NotificationHintText = "";
            this.c_AdminExamPoliciesTile.NotificationPanelHeight = 20;
            // 
            // PictureCtrl
            // 
            this.c_AdminExamPoliciesTile.PictureCtrl.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.c_AdminExamPoliciesTile.PictureCtrl.BackColor = System.Drawing.Color.Transparent;
            this.c_AdminExamPoliciesTile.PictureCtrl.Image = EllaRen.Properties.Resources.ModernPoliciesIcon;
            this.c_AdminExamPoliciesTile.PictureCtrl.Location = new System.Drawing.Point(24, 6);
            this.c_AdminExamPoliciesTile.PictureCtrl.Margin = new System.Windows.Forms.Padding(3, 6, 3, 6);
            this.c_AdminExamPoliciesTile.PictureCtrl.Name = "PictureCtrl";
            this.c_AdminExamPoliciesTile.PictureCtrl.Size = new System.Drawing.Size(75, 41);
            this.c_AdminExamPoliciesTile.PictureCtrl.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.c_AdminExamPoliciesTile.PictureCtrl.TabIndex = 1;
            this.c_AdminExamPoliciesTile.PictureCtrl.TabStop = false;
            this.c_AdminExamPoliciesTile.Size = new System.Drawing.Size(123, 127);
            this.c_AdminExamPoliciesTile.TabIndex = 1;
            this.c_AdminExamPoliciesTile.TileEnabled = true;
            this.c_AdminExamPoliciesTile.TileSize = new System.Drawing.Size(0, 0);
            this.c_AdminExamPoliciesTile.TileVisible = false;
            #endregion c_ExamPoliciesTile

            #region c_AdminInventoryTile
            // 
            // c_AdminInventoryTile
            // 
            this.c_AdminInventoryTile.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.c_AdminInventoryTile.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.c_AdminInventoryTile.Configuration = modernUITileConfiguration2;
            this.c_AdminInventoryTile.Cursor = System.Windows.Forms.Cursors.Hand;
            this.c_AdminInventoryTile.LabelCtrl.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.c_AdminInventoryTile.LabelCtrl.AutoSize = true;
            this.c_AdminInventoryTile.LabelCtrl.BackColor = System.Drawing.Color.Transparent;
            this.c_AdminInventoryTile.LabelCtrl.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c_AdminInventoryTile.LabelCtrl.ForeColor = System.Drawing.Color.White;
            this.c_AdminInventoryTile.LabelCtrl.Location = new System.Drawing.Point(25, 69);
            this.c_AdminInventoryTile.LabelCtrl.MaximumSize = new System.Drawing.Size(123, 0);
            this.c_AdminInventoryTile.LabelCtrl.Name = "LabelCtrl";
            this.c_AdminInventoryTile.LabelCtrl.Size = new System.Drawing.Size(72, 20);
            this.c_AdminInventoryTile.LabelCtrl.TabIndex = 2;
            this.c_AdminInventoryTile.LabelCtrl.Tag = "Tiles_Title_Inventory";
            this.c_AdminInventoryTile.LabelCtrl.Text = "inventory";
            this.c_AdminInventoryTile.LayoutMode = EllaRen.UI.ModernUITile.LayoutModes.ImageOverTitle;
            this.c_AdminInventoryTile.Location = new System.Drawing.Point(4, 3);
            this.c_AdminInventoryTile.Margin = new System.Windows.Forms.Padding(3, 3, 14, 3);
            this.c_AdminInventoryTile.MaximumSize = new System.Drawing.Size(123, 127);
            this.c_AdminInventoryTile.MaximumTileSize = new System.Drawing.Size(0, 0);
            this.c_AdminInventoryTile.MinimumSize = new System.Drawing.Size(123, 127);
            this.c_AdminInventoryTile.Name = "c_AdminInventoryTile";
            this.c_AdminInventoryTile.NotificationHintText = "";
            this.c_AdminInventoryTile.NotificationPanelHeight = 20;
            // 
            // PictureCtrl
            // 
            this.c_AdminInventoryTile.PictureCtrl.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.c_AdminInventoryTile.PictureCtrl.BackColor = System.Drawing.Color.Transparent;
            this.c_AdminInventoryTile.PictureCtrl.Image = EllaRen.Properties.Resources.ModernInventoryIcon;
            this.c_AdminInventoryTile.PictureCtrl.Location = new System.Drawing.Point(24, 6);
            this.c_AdminInventoryTile.PictureCtrl.Margin = new System.Windows.Forms.Padding(3, 6, 3, 6);
            this.c_AdminInventoryTile.PictureCtrl.Name = "PictureCtrl";
            this.c_AdminInventoryTile.PictureCtrl.Size = new System.Drawing.Size(75, 41);
            this.c_AdminInventoryTile.PictureCtrl.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.c_AdminInventoryTile.PictureCtrl.TabIndex = 1;
            this.c_AdminInventoryTile.PictureCtrl.TabStop = false;
            this.c_AdminInventoryTile.Size = new System.Drawing.Size(123, 127);
            this.c_AdminInventoryTile.TabIndex = 0;
            this.c_AdminInventoryTile.TileEnabled = true;
            this.c_AdminInventoryTile.TileSize = new System.Drawing.Size(0, 0);
            this.c_AdminInventoryTile.TileVisible = false;
            #endregion c_InventoryTile
            #endregion c_AdminRow1Container
            #endregion

            #region c_MyObvorixTilesPnl

            // 
            // c_MyObvorixTilesPnl
            // 
            this.c_MyObvorixTilesPnl.AutoSize = true;
            this.c_MyObvorixTilesPnl.ColumnCount = 4;
            this.c_MyObvorixTilesPnl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 1F));
            this.c_MyObvorixTilesPnl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.c_MyObvorixTilesPnl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.c_MyObvorixTilesPnl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.c_MyObvorixTilesPnl.Controls.Add(this.c_HomePathwayTile, 1, 0);
            this.c_MyObvorixTilesPnl.Controls.Add(this.c_HomeTCSupportTile, 1, 2);
            this.c_MyObvorixTilesPnl.Controls.Add(this.c_HomeMOS2013DemoTile, 2, 2);
            this.c_MyObvorixTilesPnl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c_MyObvorixTilesPnl.Location = new System.Drawing.Point(23, 87);
            this.c_MyObvorixTilesPnl.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.c_MyObvorixTilesPnl.Name = "c_MyObvorixTilesPnl";
            this.c_MyObvorixTilesPnl.RowCount = 4;
            this.c_MyObvorixTilesPnl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.c_MyObvorixTilesPnl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 15F));
            this.c_MyObvorixTilesPnl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.c_MyObvorixTilesPnl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.c_MyObvorixTilesPnl.Size = new System.Drawing.Size(496, 429);
            this.c_MyObvorixTilesPnl.TabIndex = 0;
            #region c_CertificationPathway
            // 
            // c_HomePathwayTile
            // 
            this.c_HomePathwayTile.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.c_HomePathwayTile.BackColor = System.Drawing.Color.FromArgb(0, 133, 63);
            this.c_HomePathwayTile.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.c_MyObvorixTilesPnl.SetColumnSpan(this.c_HomePathwayTile, 2);
            this.c_HomePathwayTile.Configuration = modernUITileConfiguration4;
            this.c_HomePathwayTile.Cursor = System.Windows.Forms.Cursors.Hand;
            this.c_HomePathwayTile.LabelCtrl.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.c_HomePathwayTile.LabelCtrl.AutoSize = true;
            this.c_HomePathwayTile.LabelCtrl.BackColor = System.Drawing.Color.Transparent;
            this.c_HomePathwayTile.LabelCtrl.ForeColor = System.Drawing.Color.White;
            this.c_HomePathwayTile.LabelCtrl.Location = new System.Drawing.Point(173, 47);
            this.c_HomePathwayTile.LabelCtrl.MaximumSize = new System.Drawing.Size(131, 0);
            this.c_HomePathwayTile.LabelCtrl.Name = "LabelCtrl";
            this.c_HomePathwayTile.LabelCtrl.Size = new System.Drawing.Size(47, 13);
            this.c_HomePathwayTile.LabelCtrl.TabIndex = 2;
            this.c_HomePathwayTile.LabelCtrl.Tag = "Tiles_Title_Pathway";
            this.c_HomePathwayTile.LabelCtrl.Text = "Practice, Certify";
            this.c_HomePathwayTile.LayoutMode = EllaRen.UI.ModernUITile.LayoutModes.ImageBesideTitle;
            this.c_HomePathwayTile.Location = new System.Drawing.Point(4, 3);
            this.c_HomePathwayTile.MaximumSize = new System.Drawing.Size(262, 127);
            this.c_HomePathwayTile.MaximumTileSize = new System.Drawing.Size(0, 0);
            this.c_HomePathwayTile.MinimumSize = new System.Drawing.Size(262, 127);
            this.c_HomePathwayTile.Name = "c_HomePathwayTile";
            this.c_HomePathwayTile.NotificationHintText = "";
            this.c_HomePathwayTile.NotificationPanelHeight = 20;
            // 
            // PictureCtrl
            // 
            this.c_HomePathwayTile.PictureCtrl.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.c_HomePathwayTile.PictureCtrl.BackColor = System.Drawing.Color.Transparent;
            this.c_HomePathwayTile.PictureCtrl.Image = EllaRen.Properties.Resources.ModernPathwayIcon;
            this.c_HomePathwayTile.PictureCtrl.Location = new System.Drawing.Point(5, 3);
            this.c_HomePathwayTile.PictureCtrl.Name = "PictureCtrl";
            this.c_HomePathwayTile.PictureCtrl.Size = new System.Drawing.Size(120, 100);
            this.c_HomePathwayTile.PictureCtrl.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.c_HomePathwayTile.PictureCtrl.TabIndex = 1;
            this.c_HomePathwayTile.PictureCtrl.TabStop = false;
            this.c_HomePathwayTile.Size = new System.Drawing.Size(262, 127);
            this.c_HomePathwayTile.TabIndex = 5;
            this.c_HomePathwayTile.TileEnabled = true;
            this.c_HomePathwayTile.TileSize = new System.Drawing.Size(0, 0);
            this.c_HomePathwayTile.TileVisible = false;

            #endregion c_CertificationPathway
            #region c_MyObvorixTCSupport
            // 
            // c_HomeTCSupportTile
            // 
            this.c_HomeTCSupportTile.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.c_HomeTCSupportTile.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.c_HomeTCSupportTile.Configuration = modernUITileConfiguration5;
            this.c_HomeTCSupportTile.Cursor = System.Windows.Forms.Cursors.Hand;
            this.c_HomeTCSupportTile.LabelCtrl.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.c_HomeTCSupportTile.LabelCtrl.AutoSize = true;
            this.c_HomeTCSupportTile.LabelCtrl.BackColor = System.Drawing.Color.Transparent;
            this.c_HomeTCSupportTile.LabelCtrl.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c_HomeTCSupportTile.LabelCtrl.ForeColor = System.Drawing.Color.White;
            this.c_HomeTCSupportTile.LabelCtrl.Location = new System.Drawing.Point(21, 69);
            this.c_HomeTCSupportTile.LabelCtrl.MaximumSize = new System.Drawing.Size(123, 0);
            this.c_HomeTCSupportTile.LabelCtrl.Name = "LabelCtrl";
            this.c_HomeTCSupportTile.LabelCtrl.Size = new System.Drawing.Size(80, 20);
            this.c_HomeTCSupportTile.LabelCtrl.TabIndex = 2;
            this.c_HomeTCSupportTile.LabelCtrl.Tag = "Tiles_Title_TestCandidateSupport";
            this.c_HomeTCSupportTile.LabelCtrl.Text = "tc support";
            this.c_HomeTCSupportTile.LayoutMode = EllaRen.UI.ModernUITile.LayoutModes.ImageOverTitle;
            this.c_HomeTCSupportTile.Location = new System.Drawing.Point(4, 151);
            this.c_HomeTCSupportTile.MaximumSize = new System.Drawing.Size(123, 127);
            this.c_HomeTCSupportTile.MaximumTileSize = new System.Drawing.Size(0, 0);
            this.c_HomeTCSupportTile.MinimumSize = new System.Drawing.Size(123, 127);
            this.c_HomeTCSupportTile.Name = "c_HomeTCSupportTile";
            this.c_HomeTCSupportTile.NotificationHintText = "";
            this.c_HomeTCSupportTile.NotificationPanelHeight = 20;
            // 
            // PictureCtrl
            // 
            this.c_HomeTCSupportTile.PictureCtrl.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.c_HomeTCSupportTile.PictureCtrl.BackColor = System.Drawing.Color.Transparent;
            this.c_HomeTCSupportTile.PictureCtrl.Image = global::EllaRen.Properties.Resources.ModernCandidateSupportIcon;
            this.c_HomeTCSupportTile.PictureCtrl.Location = new System.Drawing.Point(24, 3);
            this.c_HomeTCSupportTile.PictureCtrl.Name = "PictureCtrl";
            this.c_HomeTCSupportTile.PictureCtrl.Size = new System.Drawing.Size(75, 47);
            this.c_HomeTCSupportTile.PictureCtrl.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.c_HomeTCSupportTile.PictureCtrl.TabIndex = 1;
            this.c_HomeTCSupportTile.PictureCtrl.TabStop = false;
            this.c_HomeTCSupportTile.Size = new System.Drawing.Size(123, 127);
            this.c_HomeTCSupportTile.TabIndex = 6;
            this.c_HomeTCSupportTile.TileEnabled = true;
            this.c_HomeTCSupportTile.TileSize = new System.Drawing.Size(0, 0);
            this.c_HomeTCSupportTile.TileVisible = false;
            #endregion c_MyObvorixTCSupport
            #region c_MOS2013Demo
            // 
            // c_HomeMOS2013DemoTile
            // 
            this.c_HomeMOS2013DemoTile.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.c_HomeMOS2013DemoTile.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.c_HomeMOS2013DemoTile.Configuration = modernUITileConfiguration6;
            this.c_HomeMOS2013DemoTile.Cursor = System.Windows.Forms.Cursors.Hand;
            this.c_HomeMOS2013DemoTile.LabelCtrl.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.c_HomeMOS2013DemoTile.LabelCtrl.AutoSize = true;
            this.c_HomeMOS2013DemoTile.LabelCtrl.BackColor = System.Drawing.Color.Transparent;
            this.c_HomeMOS2013DemoTile.LabelCtrl.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c_HomeMOS2013DemoTile.LabelCtrl.ForeColor = System.Drawing.Color.White;
            this.c_HomeMOS2013DemoTile.LabelCtrl.Location = new System.Drawing.Point(74, 43);
            this.c_HomeMOS2013DemoTile.LabelCtrl.MaximumSize = new System.Drawing.Size(262, 0);
            this.c_HomeMOS2013DemoTile.LabelCtrl.Name = "LabelCtrl";
            this.c_HomeMOS2013DemoTile.LabelCtrl.Size = new System.Drawing.Size(113, 20);
            this.c_HomeMOS2013DemoTile.LabelCtrl.TabIndex = 2;
            this.c_HomeMOS2013DemoTile.LabelCtrl.Tag = "Tiles_Title_MOS2013Demo";
            this.c_HomeMOS2013DemoTile.LabelCtrl.Text = "Exam Tutorials";
            this.c_HomeMOS2013DemoTile.LayoutMode = EllaRen.UI.ModernUITile.LayoutModes.ImageBesideTitle;
            this.c_HomeMOS2013DemoTile.Location = new System.Drawing.Point(144, 151);
            this.c_HomeMOS2013DemoTile.Margin = new System.Windows.Forms.Padding(14, 3, 3, 3);
            this.c_HomeMOS2013DemoTile.MaximumSize = new System.Drawing.Size(262, 127);
            this.c_HomeMOS2013DemoTile.MaximumTileSize = new System.Drawing.Size(0, 0);
            this.c_HomeMOS2013DemoTile.MinimumSize = new System.Drawing.Size(262, 127);
            this.c_HomeMOS2013DemoTile.Name = "c_HomeMOS2013DemoTile";
            this.c_HomeMOS2013DemoTile.NotificationHintText = "";
            this.c_HomeMOS2013DemoTile.NotificationPanelHeight = 20;
            // 
            // PictureCtrl
            // 
            this.c_HomeMOS2013DemoTile.PictureCtrl.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.c_HomeMOS2013DemoTile.PictureCtrl.BackColor = System.Drawing.Color.Transparent;
            this.c_HomeMOS2013DemoTile.PictureCtrl.Image = global::EllaRen.Properties.Resources.Tutorial;
            this.c_HomeMOS2013DemoTile.PictureCtrl.Location = new System.Drawing.Point(3, 3);
            this.c_HomeMOS2013DemoTile.PictureCtrl.Name = "PictureCtrl";
            this.c_HomeMOS2013DemoTile.PictureCtrl.Size = new System.Drawing.Size(120, 100);
            this.c_HomeMOS2013DemoTile.PictureCtrl.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.c_HomeMOS2013DemoTile.PictureCtrl.TabIndex = 1;
            this.c_HomeMOS2013DemoTile.PictureCtrl.TabStop = false;
            this.c_HomeMOS2013DemoTile.Size = new System.Drawing.Size(262, 127);
            this.c_HomeMOS2013DemoTile.TabIndex = 7;
            this.c_HomeMOS2013DemoTile.TileEnabled = true;
            this.c_HomeMOS2013DemoTile.TileSize = new System.Drawing.Size(0, 0);
            this.c_HomeMOS2013DemoTile.TileVisible = false;
            #endregion c_MOS2013Demo
            #endregion c_MyObvorixTilesPnl

            #region Main Form Public Tiles
            // 
            // c_MyObvorixHomeLbl
            // 
            this.c_MyObvorixHomeLbl.AutoSize = true;
            this.c_MyObvorixHomeLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 22F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c_MyObvorixHomeLbl.ForeColor = System.Drawing.Color.White;
            this.c_MyObvorixHomeLbl.Location = new System.Drawing.Point(23, 50);
            this.c_MyObvorixHomeLbl.Name = "c_MyObvorixHomeLbl";
            this.c_MyObvorixHomeLbl.Size = new System.Drawing.Size(88, 36);
            this.c_MyObvorixHomeLbl.TabIndex = 1;
            this.c_MyObvorixHomeLbl.Tag = "General_HomeTitle_TestCandidate";
            this.c_MyObvorixHomeLbl.Text = "home";

            // 
            // c_CenterAdminLbl
            // 
            this.c_CenterAdminLbl.AutoSize = true;
            this.c_CenterAdminLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 22F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c_CenterAdminLbl.ForeColor = System.Drawing.Color.White;
            this.c_CenterAdminLbl.Location = new System.Drawing.Point(525, 50);
            this.c_CenterAdminLbl.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.c_CenterAdminLbl.Name = "c_CenterAdminLbl";
            this.c_CenterAdminLbl.Size = new System.Drawing.Size(185, 36);
            this.c_CenterAdminLbl.TabIndex = 2;
            this.c_CenterAdminLbl.Tag = "General_HomeTitle_OrgAdmin";
            this.c_CenterAdminLbl.Text = "center admin";
            #endregion Main Form Public Tiles

            #region ConsoleDesktopFrm
            // 
            // ConsoleDesktopFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(40, 92, 132);
            this.ClientSize = new System.Drawing.Size(1008, 729);
            this.ControlBox = false;
            this.Controls.Add(this.c_ContentPnl);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = false;
            this.Location = new System.Drawing.Point(0, 0);
            this.MaximizeBox = false;
            this.Name = "ConsoleDesktopFrm";
            this.Text = "EllaRen";
            this.TopMost = false;
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ConsoleDesktopFrm_FormClosed);
            this.Load += new System.EventHandler(this.ConsoleDesktopFrm_Load);
            this.Controls.SetChildIndex(this.c_ContentPnl, 0);
            this.c_ContentPnl.ResumeLayout(false);
            this.c_ContentPnl.PerformLayout();
            this.c_AdminTilesPnl.ResumeLayout(false);
            this.c_AdminTilesPnl.PerformLayout();
            this.c_AdminRow4Container.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c_AdminSupportTile.PictureCtrl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.c_OfflineTile.PictureCtrl)).EndInit();
            this.c_AdminRow3Container.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c_ImportExportTile.PictureCtrl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.c_AdminUpdatesTile.PictureCtrl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.c_AdminExamsTile.PictureCtrl)).EndInit();
            this.c_AdminRow1Container.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c_AdminDiagnosticsTile.PictureCtrl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.c_AdminExamPoliciesTile.PictureCtrl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.c_AdminInventoryTile.PictureCtrl)).EndInit();
            this.c_MyObvorixTilesPnl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c_HomePathwayTile.PictureCtrl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.c_HomeTCSupportTile.PictureCtrl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.c_HomeMOS2013DemoTile.PictureCtrl)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion #region Control Creation

        #endregion

        #endregion
    }
}
