namespace Obvorix.UI.Controls.PathwayControls
{
    partial class ProgramPathwayControl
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
            this.c_DynamicTilePnl = new EllaRen.UI.ModernUIDynamicTilePanel();
            this.SuspendLayout();
            // 
            // c_DynamicTilePnl
            // 
            this.c_DynamicTilePnl.AutoSize = true;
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
            this.c_DynamicTilePnl.MainPanel.Size = new System.Drawing.Size(450, 340);
            this.c_DynamicTilePnl.MainPanel.TabIndex = 0;
            this.c_DynamicTilePnl.MainPanel.Visible = false;
            this.c_DynamicTilePnl.Margin = new System.Windows.Forms.Padding(4, 6, 4, 6);
            this.c_DynamicTilePnl.Name = "c_DynamicTilePnl";
            this.c_DynamicTilePnl.NumberColumns = 3;
            this.c_DynamicTilePnl.Size = new System.Drawing.Size(542, 120);
            this.c_DynamicTilePnl.TabIndex = 0;
            // 
            // ProgramPathwayControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(3)))), ((int)(((byte)(61)))), ((int)(((byte)(107)))));
            this.Controls.Add(this.c_DynamicTilePnl);
            this.Font = new System.Drawing.Font("Segoe UI Semilight", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.Color.White;
            this.Margin = new System.Windows.Forms.Padding(4, 7, 4, 7);
            this.Name = "ProgramPathwayControl";
            this.Padding = new System.Windows.Forms.Padding(14, 0, 0, 0);
            this.Size = new System.Drawing.Size(556, 120);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private EllaRen.UI.ModernUIDynamicTilePanel c_DynamicTilePnl;

    }
}
