namespace BELDEZO
{
    partial class BlankForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BlankForm));
            this.SuspendLayout();
            // 
            // BlankForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 261);
            this.ControlBox = false;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "BlankForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.BlankForm_FormClosing);
            this.Shown += new System.EventHandler(this.BlankForm_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.BlankForm_KeyDown);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
