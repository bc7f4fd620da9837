namespace CompassLocal.Installer
{
    partial class InstallForm
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.FlowLayoutPanel c_NavigationPnl;
        private System.Windows.Forms.Button c_CancelBtn;
        private System.Windows.Forms.Button c_NextBtn;
        private System.Windows.Forms.Button c_BackBtn;
        private CompassLocal.Installer.Controls.DoubleBufferedPanel c_MainPnl;
        private CompassLocal.Installer.Controls.WelcomeControl c_WelcomeCntrl;
        private CompassLocal.Installer.Controls.ErrorControl c_ErrorCntrl;
        private CompassLocal.Installer.Controls.FinishControl c_FinishCntrl;
        private CompassLocal.Installer.Controls.ProgressControl c_ProgressCntrl;
        private CompassLocal.Installer.Controls.FileSelectControl c_FileSelectCntrl;
        private System.Windows.Forms.Button c_FinishBtn;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.c_NavigationPnl = new System.Windows.Forms.FlowLayoutPanel();
            this.c_FinishBtn = new System.Windows.Forms.Button();
            this.c_CancelBtn = new System.Windows.Forms.Button();
            this.c_NextBtn = new System.Windows.Forms.Button();
            this.c_BackBtn = new System.Windows.Forms.Button();
            this.c_MainPnl = new CompassLocal.Installer.Controls.DoubleBufferedPanel(this.components);
            this.c_WelcomeCntrl = new CompassLocal.Installer.Controls.WelcomeControl();
            this.c_FinishCntrl = new CompassLocal.Installer.Controls.FinishControl();
            this.c_FileSelectCntrl = new CompassLocal.Installer.Controls.FileSelectControl();
            this.c_ErrorCntrl = new CompassLocal.Installer.Controls.ErrorControl();
            this.c_ProgressCntrl = new CompassLocal.Installer.Controls.ProgressControl();
            this.c_NavigationPnl.SuspendLayout();
            this.c_MainPnl.SuspendLayout();
            this.SuspendLayout();
            // 
            // c_NavigationPnl
            // 
            this.c_NavigationPnl.Controls.Add(this.c_FinishBtn);
            this.c_NavigationPnl.Controls.Add(this.c_CancelBtn);
            this.c_NavigationPnl.Controls.Add(this.c_NextBtn);
            this.c_NavigationPnl.Controls.Add(this.c_BackBtn);
            this.c_NavigationPnl.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.c_NavigationPnl.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.c_NavigationPnl.Location = new System.Drawing.Point(0, 286);
            this.c_NavigationPnl.Name = "c_NavigationPnl";
            this.c_NavigationPnl.Size = new System.Drawing.Size(591, 63);
            this.c_NavigationPnl.TabIndex = 0;
            this.c_NavigationPnl.Paint += new System.Windows.Forms.PaintEventHandler(this.c_NavigationPnl_Paint);
            // 
            // c_FinishBtn
            // 
            this.c_FinishBtn.Location = new System.Drawing.Point(513, 20);
            this.c_FinishBtn.Margin = new System.Windows.Forms.Padding(3, 20, 3, 20);
            this.c_FinishBtn.Name = "c_FinishBtn";
            this.c_FinishBtn.Size = new System.Drawing.Size(75, 23);
            this.c_FinishBtn.TabIndex = 3;
            this.c_FinishBtn.Text = "Finish";
            this.c_FinishBtn.UseVisualStyleBackColor = true;
            this.c_FinishBtn.Click += new System.EventHandler(this.c_FinishBtn_Click);
            // 
            // c_CancelBtn
            // 
            this.c_CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.c_CancelBtn.Location = new System.Drawing.Point(432, 20);
            this.c_CancelBtn.Margin = new System.Windows.Forms.Padding(20, 20, 3, 20);
            this.c_CancelBtn.Name = "c_CancelBtn";
            this.c_CancelBtn.Size = new System.Drawing.Size(75, 23);
            this.c_CancelBtn.TabIndex = 2;
            this.c_CancelBtn.Text = "Cancel";
            this.c_CancelBtn.UseVisualStyleBackColor = true;
            this.c_CancelBtn.Click += new System.EventHandler(this.c_CancelBtn_Click);
            // 
            // c_NextBtn
            // 
            this.c_NextBtn.Location = new System.Drawing.Point(334, 20);
            this.c_NextBtn.Margin = new System.Windows.Forms.Padding(3, 20, 3, 20);
            this.c_NextBtn.Name = "c_NextBtn";
            this.c_NextBtn.Size = new System.Drawing.Size(75, 23);
            this.c_NextBtn.TabIndex = 0;
            this.c_NextBtn.Text = "Next >";
            this.c_NextBtn.UseVisualStyleBackColor = true;
            this.c_NextBtn.Click += new System.EventHandler(this.c_NextBtn_Click);
            // 
            // c_BackBtn
            // 
            this.c_BackBtn.Location = new System.Drawing.Point(253, 20);
            this.c_BackBtn.Margin = new System.Windows.Forms.Padding(3, 20, 3, 20);
            this.c_BackBtn.Name = "c_BackBtn";
            this.c_BackBtn.Size = new System.Drawing.Size(75, 23);
            this.c_BackBtn.TabIndex = 1;
            this.c_BackBtn.Text = "< Back";
            this.c_BackBtn.UseVisualStyleBackColor = true;
            this.c_BackBtn.Click += new System.EventHandler(this.c_BackBtn_Click);
            // 
            // c_MainPnl
            // 
            this.c_MainPnl.Controls.Add(this.c_WelcomeCntrl);
            this.c_MainPnl.Controls.Add(this.c_FinishCntrl);
            this.c_MainPnl.Controls.Add(this.c_FileSelectCntrl);
            this.c_MainPnl.Controls.Add(this.c_ErrorCntrl);
            this.c_MainPnl.Controls.Add(this.c_ProgressCntrl);
            this.c_MainPnl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c_MainPnl.Location = new System.Drawing.Point(0, 0);
            this.c_MainPnl.Name = "c_MainPnl";
            this.c_MainPnl.Size = new System.Drawing.Size(591, 286);
            this.c_MainPnl.TabIndex = 1;
            // 
            // c_WelcomeCntrl
            // 
            this.c_WelcomeCntrl.BackColor = System.Drawing.SystemColors.Window;
            this.c_WelcomeCntrl.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.c_WelcomeCntrl.BodyText = "Obvorix Compass Local Installation Wizard will guide you through the setup process.  Please select a language and press Next to continue...";
            this.c_WelcomeCntrl.HeaderText = "Obvorix Compass Local Installation Wizard";
            this.c_WelcomeCntrl.LanguageOptions = null;
            this.c_WelcomeCntrl.Location = new System.Drawing.Point(0, 0);
            this.c_WelcomeCntrl.Name = "c_WelcomeCntrl";
            this.c_WelcomeCntrl.Picture = CompassLocal.Installer.Properties.Resources.Sidebar;
            this.c_WelcomeCntrl.SelectedLanguage = null;
            this.c_WelcomeCntrl.Size = new System.Drawing.Size(239, 225);
            this.c_WelcomeCntrl.TabIndex = 0;
            // 
            // c_FinishCntrl
            // 
            this.c_FinishCntrl.BackColor = System.Drawing.Color.White;
            this.c_FinishCntrl.BodyText = "Obvorix Compass Local has been successfully installed.  Please press Finish to close this wizard.";
            this.c_FinishCntrl.HeaderBackgroundImage = CompassLocal.Installer.Properties.Resources.Header;
            this.c_FinishCntrl.HeaderHeight = 73;
            this.c_FinishCntrl.HeaderText = "Installation Successfully Completed";
            this.c_FinishCntrl.LabelHeaderForeColor = System.Drawing.Color.White;
            this.c_FinishCntrl.LabelHeaderXOffset = 175;
            this.c_FinishCntrl.LabelSubHeaderForeColor = System.Drawing.Color.White;
            this.c_FinishCntrl.LabelSubHeaderXOffset = 225;
            this.c_FinishCntrl.Location = new System.Drawing.Point(99, 69);
            this.c_FinishCntrl.Name = "c_FinishCntrl";
            this.c_FinishCntrl.PanelHeaderHeight = 73;
            this.c_FinishCntrl.Size = new System.Drawing.Size(251, 246);
            this.c_FinishCntrl.SubHeaderText = "";
            this.c_FinishCntrl.TabIndex = 3;
            // 
            // c_FileSelectCntrl
            // 
            this.c_FileSelectCntrl.BackColor = System.Drawing.Color.White;
            this.c_FileSelectCntrl.HeaderBackgroundImage = CompassLocal.Installer.Properties.Resources.Header;
            this.c_FileSelectCntrl.HeaderHeight = 73;
            this.c_FileSelectCntrl.HeaderText = "Installation Destination";
            this.c_FileSelectCntrl.LabelHeaderForeColor = System.Drawing.Color.White;
            this.c_FileSelectCntrl.LabelHeaderXOffset = 175;
            this.c_FileSelectCntrl.LabelSubHeaderForeColor = System.Drawing.Color.White;
            this.c_FileSelectCntrl.LabelSubHeaderXOffset = 225;
            this.c_FileSelectCntrl.Location = new System.Drawing.Point(12, 12);
            this.c_FileSelectCntrl.Name = "c_FileSelectCntrl";
            this.c_FileSelectCntrl.PanelHeaderHeight = 73;
            this.c_FileSelectCntrl.PathText = "Path:";
            this.c_FileSelectCntrl.PathValue = "";
            this.c_FileSelectCntrl.Size = new System.Drawing.Size(255, 255);
            this.c_FileSelectCntrl.SubHeaderText = "Select where you would like to install Obvorix Compass Local.";
            this.c_FileSelectCntrl.TabIndex = 1;
            // 
            // c_ErrorCntrl
            // 
            this.c_ErrorCntrl.BackColor = System.Drawing.Color.White;
            this.c_ErrorCntrl.ErrorText = "labelError";
            this.c_ErrorCntrl.HeaderBackgroundImage = CompassLocal.Installer.Properties.Resources.Header;
            this.c_ErrorCntrl.HeaderHeight = 73;
            this.c_ErrorCntrl.HeaderText = "Installation Error";
            this.c_ErrorCntrl.LabelHeaderForeColor = System.Drawing.Color.White;
            this.c_ErrorCntrl.LabelHeaderXOffset = 175;
            this.c_ErrorCntrl.LabelSubHeaderForeColor = System.Drawing.Color.White;
            this.c_ErrorCntrl.LabelSubHeaderXOffset = 225;
            this.c_ErrorCntrl.Location = new System.Drawing.Point(140, 101);
            this.c_ErrorCntrl.Name = "c_ErrorCntrl";
            this.c_ErrorCntrl.PanelHeaderHeight = 73;
            this.c_ErrorCntrl.Size = new System.Drawing.Size(259, 248);
            this.c_ErrorCntrl.SubHeaderText = "An error occured during installation.";
            this.c_ErrorCntrl.TabIndex = 4;
            // 
            // c_ProgressCntrl
            // 
            this.c_ProgressCntrl.BackColor = System.Drawing.Color.White;
            this.c_ProgressCntrl.HeaderBackgroundImage = CompassLocal.Installer.Properties.Resources.Header;
            this.c_ProgressCntrl.HeaderHeight = 73;
            this.c_ProgressCntrl.HeaderText = "Install Progress";
            this.c_ProgressCntrl.InstallPercentage = 0;
            this.c_ProgressCntrl.LabelHeaderForeColor = System.Drawing.Color.White;
            this.c_ProgressCntrl.LabelHeaderXOffset = 175;
            this.c_ProgressCntrl.LabelSubHeaderForeColor = System.Drawing.Color.White;
            this.c_ProgressCntrl.LabelSubHeaderXOffset = 225;
            this.c_ProgressCntrl.Location = new System.Drawing.Point(32, 22);
            this.c_ProgressCntrl.Name = "c_ProgressCntrl";
            this.c_ProgressCntrl.PanelHeaderHeight = 73;
            this.c_ProgressCntrl.ProgressText = "Installation progress:";
            this.c_ProgressCntrl.Size = new System.Drawing.Size(287, 278);
            this.c_ProgressCntrl.SubHeaderText = "Installing Obvorix Compass Local.";
            this.c_ProgressCntrl.TabIndex = 2;
            // 
            // InstallForm
            // 
            this.AcceptButton = this.c_NextBtn;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.c_CancelBtn;
            this.ClientSize = new System.Drawing.Size(591, 349);
            this.Controls.Add(this.c_MainPnl);
            this.Controls.Add(this.c_NavigationPnl);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InstallForm";
            this.Text = "Obvorix Compass Local - Installation";
            this.c_NavigationPnl.ResumeLayout(false);
            this.c_MainPnl.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
