namespace EllaRen.Controls
{
    partial class ConsoleSettingsControl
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
            this.c_MainLayoutPnl = new System.Windows.Forms.TableLayoutPanel();
            this.c_SeparatorPnl = new System.Windows.Forms.Panel();
            this.c_SettingsBackBtn = new EllaRen.UI.TELBEZOPictureBoxLink();
            this.c_SettingsLbl = new EllaRen.UI.ClearTypeLabel();
            this.c_ActionButtonsPnl = new System.Windows.Forms.TableLayoutPanel();
            this.c_OkBtn = new EllaRen.UI.TELBEZOLinkLabel();
            this.c_CancelBtn = new EllaRen.UI.TELBEZOLinkLabel();
            this.c_NavigationPnl = new System.Windows.Forms.TableLayoutPanel();
            this.c_ConnectionLbl = new EllaRen.UI.ClearTypeLabel();
            this.c_ContentPnl = new System.Windows.Forms.Panel();
            this.c_MainLayoutPnl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c_SettingsBackBtn)).BeginInit();
            this.c_ActionButtonsPnl.SuspendLayout();
            this.c_NavigationPnl.SuspendLayout();
            this.SuspendLayout();
            // 
            // c_MainLayoutPnl
            // 
            this.c_MainLayoutPnl.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.c_MainLayoutPnl.ColumnCount = 5;
            this.c_MainLayoutPnl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.c_MainLayoutPnl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.c_MainLayoutPnl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 200F));
            this.c_MainLayoutPnl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 2F));
            this.c_MainLayoutPnl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.c_MainLayoutPnl.Controls.Add(this.c_SeparatorPnl, 3, 3);
            this.c_MainLayoutPnl.Controls.Add(this.c_SettingsBackBtn, 1, 1);
            this.c_MainLayoutPnl.Controls.Add(this.c_SettingsLbl, 2, 1);
            this.c_MainLayoutPnl.Controls.Add(this.c_ActionButtonsPnl, 4, 4);
            this.c_MainLayoutPnl.Controls.Add(this.c_NavigationPnl, 1, 3);
            this.c_MainLayoutPnl.Controls.Add(this.c_ContentPnl, 4, 3);
            this.c_MainLayoutPnl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c_MainLayoutPnl.Location = new System.Drawing.Point(0, 0);
            this.c_MainLayoutPnl.Name = "c_MainLayoutPnl";
            this.c_MainLayoutPnl.RowCount = 5;
            this.c_MainLayoutPnl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.c_MainLayoutPnl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.c_MainLayoutPnl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.c_MainLayoutPnl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.c_MainLayoutPnl.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.c_MainLayoutPnl.Size = new System.Drawing.Size(580, 375);
            this.c_MainLayoutPnl.TabIndex = 1;
            // 
            // c_SeparatorPnl
            // 
            this.c_SeparatorPnl.BackColor = System.Drawing.Color.White;
            this.c_SeparatorPnl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c_SeparatorPnl.Location = new System.Drawing.Point(259, 73);
            this.c_SeparatorPnl.Name = "c_SeparatorPnl";
            this.c_SeparatorPnl.Size = new System.Drawing.Size(1, 272);
            this.c_SeparatorPnl.TabIndex = 0;
            // 
            // c_SettingsBackBtn
            // 
            this.c_SettingsBackBtn.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.c_SettingsBackBtn.Image = global::EllaRen.Properties.Resources.ModernUILeftArrow;
            this.c_SettingsBackBtn.Location = new System.Drawing.Point(13, 13);
            this.c_SettingsBackBtn.MaximumSize = new System.Drawing.Size(40, 40);
            this.c_SettingsBackBtn.MinimumSize = new System.Drawing.Size(40, 40);
            this.c_SettingsBackBtn.Name = "c_SettingsBackBtn";
            this.c_SettingsBackBtn.Size = new System.Drawing.Size(40, 40);
            this.c_SettingsBackBtn.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.c_SettingsBackBtn.TabIndex = 3;
            this.c_SettingsBackBtn.TabStop = false;
            this.c_SettingsBackBtn.Click += new System.EventHandler(this.c_SettingsBackBtn_Click);
            // 
            // c_SettingsLbl
            // 
            this.c_SettingsLbl.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.c_SettingsLbl.AutoSize = true;
            this.c_SettingsLbl.Font = new System.Drawing.Font("Segoe UI Semilight", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c_SettingsLbl.ForeColor = System.Drawing.Color.White;
            this.c_SettingsLbl.Location = new System.Drawing.Point(59, 15);
            this.c_SettingsLbl.Name = "c_SettingsLbl";
            this.c_SettingsLbl.Size = new System.Drawing.Size(94, 30);
            this.c_SettingsLbl.TabIndex = 4;
            this.c_SettingsLbl.Tag = "General_Settings";
            this.c_SettingsLbl.Text = "settings";
            // 
            // c_ActionButtonsPnl
            // 
            this.c_ActionButtonsPnl.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.c_ActionButtonsPnl.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.c_ActionButtonsPnl.ColumnCount = 3;
            this.c_ActionButtonsPnl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.c_ActionButtonsPnl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.c_ActionButtonsPnl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.c_ActionButtonsPnl.Controls.Add(this.c_OkBtn, 0, 0);
            this.c_ActionButtonsPnl.Controls.Add(this.c_CancelBtn, 2, 0);
            this.c_ActionButtonsPnl.Location = new System.Drawing.Point(487, 351);
            this.c_ActionButtonsPnl.Name = "c_ActionButtonsPnl";
            this.c_ActionButtonsPnl.RowCount = 1;
            this.c_ActionButtonsPnl.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.c_ActionButtonsPnl.Size = new System.Drawing.Size(90, 21);
            this.c_ActionButtonsPnl.TabIndex = 5;
            // 
            // c_OkBtn
            // 
            this.c_OkBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.c_OkBtn.AutoSize = true;
            this.c_OkBtn.Font = new System.Drawing.Font("Segoe UI Semilight", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c_OkBtn.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.c_OkBtn.Location = new System.Drawing.Point(0, 0);
            this.c_OkBtn.Margin = new System.Windows.Forms.Padding(0);
            this.c_OkBtn.Name = "c_OkBtn";
            this.c_OkBtn.Size = new System.Drawing.Size(27, 21);
            this.c_OkBtn.TabIndex = 0;
            this.c_OkBtn.Tag = "General_Ok";
            this.c_OkBtn.Text = "ok";
            this.c_OkBtn.Click += new System.EventHandler(this.c_OkBtn_Click);
            // 
            // c_CancelBtn
            // 
            this.c_CancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.c_CancelBtn.AutoSize = true;
            this.c_CancelBtn.Font = new System.Drawing.Font("Segoe UI Semilight", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c_CancelBtn.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.c_CancelBtn.Location = new System.Drawing.Point(37, 0);
            this.c_CancelBtn.Margin = new System.Windows.Forms.Padding(0);
            this.c_CancelBtn.Name = "c_CancelBtn";
            this.c_CancelBtn.Size = new System.Drawing.Size(53, 21);
            this.c_CancelBtn.TabIndex = 1;
            this.c_CancelBtn.Tag = "General_Cancel";
            this.c_CancelBtn.Text = "cancel";
            this.c_CancelBtn.Click += new System.EventHandler(this.c_CancelBtn_Click);
            // 
            // c_NavigationPnl
            // 
            this.c_NavigationPnl.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.c_NavigationPnl.ColumnCount = 1;
            this.c_MainLayoutPnl.SetColumnSpan(this.c_NavigationPnl, 2);
            this.c_NavigationPnl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.c_NavigationPnl.Controls.Add(this.c_ConnectionLbl, 0, 0);
            this.c_NavigationPnl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c_NavigationPnl.Location = new System.Drawing.Point(13, 73);
            this.c_NavigationPnl.Name = "c_NavigationPnl";
            this.c_NavigationPnl.Padding = new System.Windows.Forms.Padding(0, 0, 5, 0);
            this.c_NavigationPnl.RowCount = 2;
            this.c_NavigationPnl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.c_NavigationPnl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 66.66666F));
            this.c_NavigationPnl.Size = new System.Drawing.Size(240, 272);
            this.c_NavigationPnl.TabIndex = 6;
            // 
            // c_ConnectionLbl
            // 
            this.c_ConnectionLbl.AutoSize = true;
            this.c_ConnectionLbl.Font = new System.Drawing.Font("Segoe UI Semilight", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c_ConnectionLbl.ForeColor = System.Drawing.Color.White;
            this.c_ConnectionLbl.Location = new System.Drawing.Point(3, 0);
            this.c_ConnectionLbl.Name = "c_ConnectionLbl";
            this.c_ConnectionLbl.Size = new System.Drawing.Size(86, 21);
            this.c_ConnectionLbl.TabIndex = 0;
            this.c_ConnectionLbl.Tag = "Label_Settings_Connection_Title";
            this.c_ConnectionLbl.Text = "connection";
            this.c_ConnectionLbl.Click += new System.EventHandler(this.c_ConnectionLbl_Click);
            // 
            // c_ContentPnl
            // 
            this.c_ContentPnl.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.c_ContentPnl.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(3)))), ((int)(((byte)(61)))), ((int)(((byte)(107)))));
            this.c_ContentPnl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c_ContentPnl.Location = new System.Drawing.Point(261, 73);
            this.c_ContentPnl.Name = "c_ContentPnl";
            this.c_ContentPnl.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.c_ContentPnl.Size = new System.Drawing.Size(316, 272);
            this.c_ContentPnl.TabIndex = 7;
            // 
            // ConsoleSettingsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(3)))), ((int)(((byte)(61)))), ((int)(((byte)(107)))));
            this.Controls.Add(this.c_MainLayoutPnl);
            this.MinimumSize = new System.Drawing.Size(580, 375);
            this.Name = "ConsoleSettingsControl";
            this.Size = new System.Drawing.Size(580, 375);
            this.c_MainLayoutPnl.ResumeLayout(false);
            this.c_MainLayoutPnl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c_SettingsBackBtn)).EndInit();
            this.c_ActionButtonsPnl.ResumeLayout(false);
            this.c_ActionButtonsPnl.PerformLayout();
            this.c_NavigationPnl.ResumeLayout(false);
            this.c_NavigationPnl.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel c_MainLayoutPnl;
        private System.Windows.Forms.Panel c_SeparatorPnl;
        private UI.TELBEZOPictureBoxLink c_SettingsBackBtn;
        private UI.ClearTypeLabel c_SettingsLbl;
        private System.Windows.Forms.TableLayoutPanel c_ActionButtonsPnl;
        private UI.TELBEZOLinkLabel c_OkBtn;
        private UI.TELBEZOLinkLabel c_CancelBtn;
        private System.Windows.Forms.TableLayoutPanel c_NavigationPnl;
        private UI.ClearTypeLabel c_ConnectionLbl;
        private System.Windows.Forms.Panel c_ContentPnl;
    }
}
