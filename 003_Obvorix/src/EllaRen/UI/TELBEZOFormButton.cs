/*
 * A flat WinForms button that keeps white text on a dark gray face, switches to a rollover text
 * color on hover and shows its AccessibleName as a tooltip. Outside high contrast mode, the
 * color-change overrides force any other color back to white on dark gray; in high contrast they
 * return before doing anything.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Obvorix.Common;


namespace EllaRen.UI
{
    public class TELBEZOFormButton : System.Windows.Forms.Button
    {
        /// <summary>
        /// Static, so each new button overwrites the one value shared by all instances.
        /// </summary>
        private static System.Drawing.Color _StartupBackgroundColor;
        private System.ComponentModel.IContainer components;
        private ToolTip _toolTip = new ToolTip();

        public TELBEZOFormButton()
        {
            this.InitializeComponent();

            // Outside high contrast, OnForeColorChanged replaces any color other than White or the
            // rollover color with White.
            this.ForeColor = ObvorixTestCenterFrameworkDefines.Form_Button_TextColor;

            _StartupBackgroundColor = this.BackColor;
            this.ForeColor = Color.White;
            this.BackColor = Color.DarkGray;
            this.FlatAppearance.BorderColor = Color.DarkSlateGray;
            this.FlatAppearance.BorderSize = 1;


            _toolTip.ShowAlways = true;
            _toolTip.AutomaticDelay = 3000;
            // AccessibleName is read once here, but OnMouseEnter reads it again on every hover.
            _toolTip.SetToolTip(this, this.AccessibleName);

        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            if (System.Windows.Forms.SystemInformation.HighContrast)
            {
                this.UseVisualStyleBackColor = false;
                this.ForeColor = ObvorixTestCenterFrameworkDefines.ModernUI_Color_SelectedGreen;
            }
            else
            {
                this.UseVisualStyleBackColor = false;

                // The rollover color passes the OnForeColorChanged check, so it is not reset to
                // White.
                this.ForeColor = ObvorixTestCenterFrameworkDefines.Form_Button_TextColor_Rollover;
                this.BackColor = Color.DarkGray;

            }

            // The tooltip stays visible for 2000 ms.
            _toolTip.Show(this.AccessibleName, this, 2000);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            
            // In high contrast, the color handlers return early, so white on black is kept as set.
            if (System.Windows.Forms.SystemInformation.HighContrast)
            {
                this.UseVisualStyleBackColor = true;
                this.ForeColor = Color.White;
                this.BackColor = Color.Black;

            }
            else
            {
                this.UseVisualStyleBackColor = true;
                this.ForeColor = Color.White;
                this.BackColor = Color.DarkGray;
            }
        }

        protected override void OnForeColorChanged(EventArgs e)
        {

            if (System.Windows.Forms.SystemInformation.HighContrast)
                return;

            base.OnForeColorChanged(e);

            // Setting Red gives White on DarkGray. The nested White assignment passes this check,
            // which ends the recursion.
            if (this.ForeColor != Color.White && this.ForeColor != ObvorixTestCenterFrameworkDefines.Form_Button_TextColor_Rollover)
            {
                this.ForeColor = Color.White;
                this.BackColor = Color.DarkGray;
            }
        }

        protected override void OnBackColorChanged(EventArgs e)
        {
            if (System.Windows.Forms.SystemInformation.HighContrast)
                return;

            base.OnBackColorChanged(e);

            // Any back color except DarkGray is reset. Re-setting DarkGray stops the recursion.
            if (this.BackColor != Color.DarkGray)
            {
                this.ForeColor = Color.White;
                this.BackColor = Color.DarkGray;
            }
        }


        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only on an explicit Dispose, never from the
            // finalizer path.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }



        /// <summary>
        /// Sets the base look before the constructor applies its own colors. GrowAndShrink sizes
        /// the button to its text.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // TELBEZOFormButton
            //
              

            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;

            this.BackColor = System.Drawing.Color.DarkGray;
            this.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.Color.White;
            this.UseVisualStyleBackColor = false;
            this.ResumeLayout(false);


        }

    }
}
