/*
 * A modal popup that hosts a RunningProcessesCtrl and passes it the Program of the current
 * candidate exam data from application settings. The first check runs when the form loads. Each
 * event the control raises runs the check again, and the form closes with OK once the result is
 * zero or less. The close button ends the dialog with Cancel instead, so the caller can tell which
 * way it closed by reading DialogResult.
 */
using System.Windows.Forms;

using Obvorix.BusinessLogic;
using Obvorix.Common;
using EllaRen.UI;

namespace Obvorix.UI.Controls.PathwayControls
{
    public class LaunchPathwayProcessesControl : ModernUIModalPopupFrm
    {
        private System.ComponentModel.IContainer components;
        private TableLayoutPanel c_MainPnl;
        private RunningProcessesCtrl c_RunningProcessesCtrl;
        private TableLayoutPanel c_NavigationPnl;
        private TELBEZOFormButton c_CloseBtn;

        public LaunchPathwayProcessesControl()
        {
            InitializeComponent();

            // The handler is attached after InitializeComponent has created the control, so every
            // event the control raises leads to the re-check below.
            c_RunningProcessesCtrl.RunningProcessesCtrlEvent += new RunningProcessesCtrl.RunningProcessesCtrlDelegate(c_RunningProcessesCtrl_RunningProcessesCtrlEvent);

            this.Text = LocalizationManager.localStrings.Label_LaunchPathway_Diagnostics_ProcessesCheck;
        }

        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            // The result of this first check is discarded, so the form never closes on load, even
            // when nothing is found. It stays open until the control raises an event or the user
            // cancels.
            c_RunningProcessesCtrl.CheckRunningProcesses(TELBEZOApplicationSettings.Instance.CandidateExamData.Program);
        }

        private void c_RunningProcessesCtrl_RunningProcessesCtrlEvent(RunningProcessesCtrl.RunningProcessesCtrlEventType type, object obj)
        {
            // Every event re-checks, whatever bridator type or payload. A result of zero or less means
            // nothing blocking remains.
            int retVal = c_RunningProcessesCtrl.CheckRunningProcesses(TELBEZOApplicationSettings.Instance.CandidateExamData.Program);
            // For example, a result of 2 leaves the popup open for another round, while a result
            // of 0 or -1 sets OK and closes it.
            if (retVal <= 0)
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        private void c_CloseBtn_Click(object sender, System.EventArgs e)
        {
            // Cancel separates a user abort from the OK that is set only when the re-check passes.
            DialogResult = DialogResult.Cancel;
            Close();
        }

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
            c_MainPnl = new TableLayoutPanel();
            c_RunningProcessesCtrl = new RunningProcessesCtrl();
            c_NavigationPnl = new TableLayoutPanel();
            c_CloseBtn = new TELBEZOFormButton();
            c_MainPnl.SuspendLayout();
            c_NavigationPnl.SuspendLayout();
            SuspendLayout();
            // 
            // c_MainPnl
            // 
            c_MainPnl.AutoSize = true;
            c_MainPnl.ColumnCount = 3;
            c_MainPnl.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            c_MainPnl.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            c_MainPnl.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            c_MainPnl.Controls.Add(this.c_RunningProcessesCtrl, 1, 1);
            c_MainPnl.Controls.Add(this.c_NavigationPnl, 1, 2);
            c_MainPnl.Dock = System.Windows.Forms.DockStyle.Fill;
            c_MainPnl.Location = new System.Drawing.Point(0, 0);
            c_MainPnl.Name = "c_MainPnl";
            c_MainPnl.RowCount = 4;
            c_MainPnl.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            c_MainPnl.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            c_MainPnl.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            c_MainPnl.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            c_MainPnl.Size = new System.Drawing.Size(406, 268);
            c_MainPnl.TabIndex = 0;
            // 
            // c_RunningProcessesCtrl
            // 
            c_RunningProcessesCtrl.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            c_RunningProcessesCtrl.BackColor = System.Drawing.Color.FromArgb(3, 61, 107);
            c_RunningProcessesCtrl.Location = new System.Drawing.Point(3, 3);
            c_RunningProcessesCtrl.Name = "c_RunningProcessesCtrl";
            c_RunningProcessesCtrl.Size = new System.Drawing.Size(400, 220);
            c_RunningProcessesCtrl.TabIndex = 0;
            // 
            // c_NavigationPnl
            // 
            c_NavigationPnl.AutoSize = true;
            c_NavigationPnl.ColumnCount = 2;
            c_NavigationPnl.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            c_NavigationPnl.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            c_NavigationPnl.Controls.Add(this.c_CloseBtn, 1, 0);
            c_NavigationPnl.Dock = System.Windows.Forms.DockStyle.Fill;
            c_NavigationPnl.Location = new System.Drawing.Point(3, 229);
            c_NavigationPnl.Name = "c_NavigationPnl";
            c_NavigationPnl.RowCount = 1;
            c_NavigationPnl.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            c_NavigationPnl.Size = new System.Drawing.Size(400, 36);
            c_NavigationPnl.TabIndex = 1;
            // 
            // c_CloseBtn
            // 
            c_CloseBtn.Anchor = AnchorStyles.Right;
            c_CloseBtn.AutoSize = true;
            c_CloseBtn.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            c_CloseBtn.BackColor = System.Drawing.Color.DarkGray;
            c_CloseBtn.FlatAppearance.BorderColor = System.Drawing.Color.DarkSlateGray;
            c_CloseBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            c_CloseBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            c_CloseBtn.ForeColor = System.Drawing.Color.White;
            c_CloseBtn.Location = new System.Drawing.Point(328, 3);
            c_CloseBtn.Name = "c_CloseBtn";
            c_CloseBtn.Size = new System.Drawing.Size(69, 30);
            c_CloseBtn.TabIndex = 0;
            c_CloseBtn.Tag = "General_Cancel";
            c_CloseBtn.Text = "cancel";
            c_CloseBtn.UseVisualStyleBackColor = false;
            c_CloseBtn.Click += new System.EventHandler(this.c_CloseBtn_Click);
            // 
            // LaunchPathwayProcessesControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            Opacity = 1.0;
            this.ClientSize = new System.Drawing.Size(406, 268);
            this.Controls.Add(c_MainPnl);
            this.Name = "LaunchPathwayProcessesControl";
            c_MainPnl.ResumeLayout(false);
            c_MainPnl.PerformLayout();
            c_NavigationPnl.ResumeLayout(false);
            c_NavigationPnl.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
