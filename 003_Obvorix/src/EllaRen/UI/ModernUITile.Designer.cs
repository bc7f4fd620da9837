using System;
using System.Windows.Forms;
using Obvorix.UI.Controls.Properties;

namespace EllaRen.UI
{
	partial class ModernUITile
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
			this.components = new System.ComponentModel.Container();
			this.c_NotificationToolTip = new System.Windows.Forms.ToolTip(this.components);
			this.c_MainLayoutPnl = new System.Windows.Forms.TableLayoutPanel();
			this.c_NotificationPnl = new System.Windows.Forms.TableLayoutPanel();
			this.c_NotificationPnlPic = new System.Windows.Forms.PictureBox();
			this.c_NotificationLbl = new EllaRen.UI.ClearTypeLabel();
			this.c_TilePic = new System.Windows.Forms.PictureBox();
			this.c_TileLbl = new EllaRen.UI.ClearTypeLabel();
			this.c_MainLayoutPnl.SuspendLayout();
			this.c_NotificationPnl.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.c_NotificationPnlPic)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.c_TilePic)).BeginInit();
			this.SuspendLayout();
			// 
			// c_NotificationToolTip
			// 
			this.c_NotificationToolTip.AutomaticDelay = 3000;
			// 
			// c_MainLayoutPnl
			// 
			this.c_MainLayoutPnl.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.c_MainLayoutPnl.ColumnCount = 2;
			this.c_MainLayoutPnl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50.0F));
			this.c_MainLayoutPnl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50.0F));
			this.c_MainLayoutPnl.Controls.Add(this.c_NotificationPnl, 0, 1);
			this.c_MainLayoutPnl.Controls.Add(this.c_TilePic, 0, 0);
			this.c_MainLayoutPnl.Controls.Add(this.c_TileLbl, 1, 0);
			this.c_MainLayoutPnl.Cursor = System.Windows.Forms.Cursors.Hand;
			this.c_MainLayoutPnl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.c_MainLayoutPnl.Location = new System.Drawing.Point(0, 0);
			this.c_MainLayoutPnl.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
			this.c_MainLayoutPnl.Name = "c_MainLayoutPnl";
			this.c_MainLayoutPnl.RowCount = 2;
			this.c_MainLayoutPnl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.c_MainLayoutPnl.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.c_MainLayoutPnl.Size = new System.Drawing.Size(260, 125);
			this.c_MainLayoutPnl.TabIndex = 0;
			this.c_MainLayoutPnl.Click += new System.EventHandler(this.ModernUITile_Click);
			this.c_MainLayoutPnl.MouseEnter += new System.EventHandler(this.ModernUITile_MouseEnter);
			this.c_MainLayoutPnl.MouseLeave += new System.EventHandler(this.ModernUITile_MouseLeave);
			// 
			// c_NotificationPnl
			// 
			this.c_NotificationPnl.AutoSize = true;
			this.c_NotificationPnl.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.c_NotificationPnl.ColumnCount = 2;
			this.c_MainLayoutPnl.SetColumnSpan(this.c_NotificationPnl, 2);
			this.c_NotificationPnl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.c_NotificationPnl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.c_NotificationPnl.Controls.Add(this.c_NotificationPnlPic, 0, 0);
			this.c_NotificationPnl.Controls.Add(this.c_NotificationLbl, 1, 0);
			this.c_NotificationPnl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.c_NotificationPnl.Location = new System.Drawing.Point(0, 104);
			this.c_NotificationPnl.Margin = new System.Windows.Forms.Padding(0);
			this.c_NotificationPnl.Name = "c_NotificationPnl";
			this.c_NotificationPnl.RowCount = 1;
			this.c_NotificationPnl.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.c_NotificationPnl.Size = new System.Drawing.Size(260, 21);
			this.c_NotificationPnl.TabIndex = 0;
			this.c_NotificationPnl.Click += new System.EventHandler(this.c_NotificationPnl_Click);
			// 
			// c_NotificationPnlPic
			// 
			this.c_NotificationPnlPic.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.c_NotificationPnlPic.BackColor = System.Drawing.Color.Transparent;
			this.c_NotificationPnlPic.Image = global::Obvorix.UI.Controls.Properties.Resources.ExclamationSolid;
			this.c_NotificationPnlPic.Location = new System.Drawing.Point(3, 3);
			this.c_NotificationPnlPic.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.c_NotificationPnlPic.Name = "c_NotificationPnlPic";
			this.c_NotificationPnlPic.Size = new System.Drawing.Size(15, 15);
			this.c_NotificationPnlPic.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.c_NotificationPnlPic.TabIndex = 0;
			this.c_NotificationPnlPic.TabStop = false;
			this.c_NotificationPnlPic.Click += new System.EventHandler(this.c_NotificationPnlPic_Click);
			this.c_NotificationPnlPic.MouseEnter += new System.EventHandler(this.ModernUITile_MouseEnter);
			this.c_NotificationPnlPic.MouseLeave += new System.EventHandler(this.ModernUITile_MouseLeave);
			// 
			// c_NotificationLbl
			// 
			this.c_NotificationLbl.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.c_NotificationLbl.AutoSize = true;
			this.c_NotificationLbl.BackColor = System.Drawing.Color.Transparent;
			this.c_NotificationLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.c_NotificationLbl.Location = new System.Drawing.Point(148, 2);
			this.c_NotificationLbl.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.c_NotificationLbl.Name = "c_NotificationLbl";
			this.c_NotificationLbl.Size = new System.Drawing.Size(109, 17);
			this.c_NotificationLbl.TabIndex = 1;
			this.c_NotificationLbl.Text = "Notification Text";
			this.c_NotificationLbl.Click += new System.EventHandler(this.c_NotificationLbl_Click);
			this.c_NotificationLbl.MouseEnter += new System.EventHandler(this.ModernUITile_MouseEnter);
			this.c_NotificationLbl.MouseLeave += new System.EventHandler(this.ModernUITile_MouseLeave);
			// 
			// c_TilePic
			// 
			this.c_TilePic.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.c_TilePic.BackColor = System.Drawing.Color.Transparent;
			this.c_TilePic.Location = new System.Drawing.Point(35, 27);
			this.c_TilePic.Margin = new System.Windows.Forms.Padding(3, 6, 3, 6);
			this.c_TilePic.Name = "c_TilePic";
			this.c_TilePic.Size = new System.Drawing.Size(59, 50);
			this.c_TilePic.TabIndex = 1;
			this.c_TilePic.TabStop = false;
			this.c_TilePic.Click += new System.EventHandler(this.ModernUITile_Click);
			this.c_TilePic.MouseEnter += new System.EventHandler(this.ModernUITile_MouseEnter);
			this.c_TilePic.MouseLeave += new System.EventHandler(this.ModernUITile_MouseLeave);
			// 
			// c_TileLbl
			// 
			this.c_TileLbl.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.c_TileLbl.AutoSize = true;
			this.c_TileLbl.BackColor = System.Drawing.Color.Transparent;
			this.c_TileLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.c_TileLbl.Location = new System.Drawing.Point(161, 42);
			this.c_TileLbl.Name = "c_TileLbl";
			this.c_TileLbl.Size = new System.Drawing.Size(67, 20);
			this.c_TileLbl.TabIndex = 2;
			this.c_TileLbl.Text = "Tile Text";
			this.c_TileLbl.Click += new System.EventHandler(this.ModernUITile_Click);
			this.c_TileLbl.MouseEnter += new System.EventHandler(this.ModernUITile_MouseEnter);
			this.c_TileLbl.MouseLeave += new System.EventHandler(this.ModernUITile_MouseLeave);
			// 
			// ModernUITile
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Controls.Add(this.c_MainLayoutPnl);
			this.DoubleBuffered = true;
			this.Name = "ModernUITile";
			this.Size = new System.Drawing.Size(260, 125);
			this.Click += new System.EventHandler(this.ModernUITile_Click);
			this.Enter += new System.EventHandler(this.ModernUITile_Enter);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ModernUITile_KeyDown);
			this.Leave += new System.EventHandler(this.ModernUITile_Leave);
			this.c_MainLayoutPnl.ResumeLayout(false);
			this.c_MainLayoutPnl.PerformLayout();
			this.c_NotificationPnl.ResumeLayout(false);
			this.c_NotificationPnl.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.c_NotificationPnlPic)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.c_TilePic)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.TableLayoutPanel c_MainLayoutPnl;
		private System.Windows.Forms.TableLayoutPanel c_NotificationPnl;
        private System.Windows.Forms.ToolTip c_NotificationToolTip;
		private System.Windows.Forms.PictureBox c_NotificationPnlPic;
		private ClearTypeLabel c_NotificationLbl;
		private System.Windows.Forms.PictureBox c_TilePic;
		private ClearTypeLabel c_TileLbl;
	}
}
