/*
 * Shows a borderless modal message form with a title, a message text and one of three button sets,
 * and returns the pressed button as its DialogResult. Callers pass the text, title, message type
 * and button option to a constructor or set the public fields. OnLoad later copies these onto the
 * controls, picks the icon and the visible buttons, and widens the form to the screen.
 * OnPostLocalization writes the custom OK and Cancel captions and the accessible name. Each button
 * handler stores its result and closes the form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using Obvorix.Common.Windows;
using Obvorix.BusinessLogic;
using Obvorix.Data;


namespace EllaRen.UI
{
    public class MessageBox : ModernUIModalPopupFrm
    {
        /// <summary>
        /// OnLoad copies these fields onto the controls once. Set them before the form is shown,
        /// because later changes do not reach the controls.
        /// </summary>
        public MessageTypes MessageType;
        public MessageButtonOptions ButtonOptions;

        public string MessageText;
        public string MessageTitle;
        public string OkText;
        public string CancelText;
        private Control _Parent  {get; set;} 
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TableLayoutPanel c_MessageLayoutPnl;
        private System.Windows.Forms.PictureBox c_IconBox;
        private TELBEZOFormButton c_OkBtn;
        private TELBEZOFormButton c_CancelBtn;
        private TELBEZOFormButton c_YesBtn;
        private TELBEZOFormButton c_NoBtn;
        private System.Windows.Forms.Panel c_ButtonPnl;
        private TransparentLabel c_MessageTxt;
        private System.Windows.Forms.TableLayoutPanel c_Row1LayoutPnl;
        private System.Windows.Forms.Label c_TitleTxt;

        public MessageBox()
        {
            InitializeComponent();
            this._Parent = null;
            MessageText = "";
            MessageTitle = "";
            MessageType = MessageTypes.ERROR;
            ButtonOptions = MessageButtonOptions.OK;
        }

        /// <summary>
        /// Chains to the parameterless constructor, so the controls exist before these fields are
        /// overwritten.
        /// </summary>
        public MessageBox(string Text, string Title, MessageTypes TypeOfMessage, MessageButtonOptions MessageOptions, Control CtrlParent = null) : this()
        {
            this._Parent = CtrlParent;
            MessageText = Text;
            MessageTitle = Title;
            MessageType = TypeOfMessage;
            ButtonOptions = MessageOptions;
        }

        /// <summary>
        /// Keeps the defaults from the parameterless constructor: an ERROR message with an OK
        /// button and an empty title.
        /// </summary>
        public MessageBox(string Text, Control CtrlParent = null) : this()
        {
            this._Parent = CtrlParent;
            MessageText = Text;
        }

        // overridden methods

        protected override void OnPostLocalization()
        {
            // The base step runs first, so the custom captions below are the last thing written to
            // the OK and Cancel buttons.
            base.OnPostLocalization();

            if (!OkText.IsNullOrEmptyTrim())
            {
                this.c_OkBtn.Text = OkText;
                this.c_OkBtn.AccessibleName = OkText;
            }
            if (!CancelText.IsNullOrEmptyTrim())
            {
                this.c_CancelBtn.Text = CancelText;
                this.c_CancelBtn.AccessibleName = CancelText;
            }

            // Joins the title and the message with one space. For example, "Save" and "Done" give
            // "Save Done", and an empty title leaves a leading space.
            AccessibleName = string.Format("{0} {1}", MessageTitle, MessageText);
        }

        protected override void OnLoad(System.EventArgs e)
        {
            // The form stays hidden while bridator size, colours and position are changed below, and is
            // shown again only at the end of this method.
            this.Visible = false;
            base.OnLoad(e);

            this.c_IconBox.Visible = false;
            c_MessageTxt.BorderStyle = System.Windows.Forms.BorderStyle.None;
            
            c_MessageTxt.MinimumSize = new Size(0, 0);
            c_MessageTxt.Text = MessageText;
            // A null or empty title becomes a single space, so the title label always has text.
            c_TitleTxt.Text = string.IsNullOrEmpty(MessageTitle) ? " " : MessageTitle;

            AccessibleName = string.Format("{0} {1}", MessageTitle, MessageText);

            if (System.Windows.Forms.SystemInformation.HighContrast)
            {
                this.c_MessageTxt.ForeColor = System.Drawing.Color.Black;
                this.c_TitleTxt.ForeColor = System.Drawing.Color.Black;
                c_OkBtn.BackColor = Color.Black;
                c_NoBtn.BackColor = Color.Black;
                c_CancelBtn.BackColor = Color.Black;
                c_YesBtn.BackColor = Color.Black;
            }

            // These two calls must run before SetAcceptButton, which reads the Visible flags that
            // ConfigureButtonOptions sets.
            this.ConfigureMessageType();
            this.ConfigureButtonOptions();
            
            // With no localization manager, the panel holding both the title and the message is
            // hidden.
            if (TELBEZOApplicationSettings.Instance.TELBEZOLocalizationManager == null)
            {
                this.c_Row1LayoutPnl.Visible = false;
            }
            
            FormBorderStyle = FormBorderStyle.None;
            ControlBox = false;
            MaximizeBox = false;
            this.Text = " ";
            c_TitleTxt.BackColor = BackColor;
            // A transparent form background is not copied onto the message control, which then
            // keeps bridator own background.
            if (this.BackColor != Color.Transparent)
            {
                this.c_MessageTxt.BackColor = BackColor;
            }
            int Width = 0;

            // The form's minimum width is the full width of its screen. The two labels are capped
            // 20 pixels narrower, so a 1920-pixel screen gives a 1900-pixel cap.
            Width = Screen.GetBounds(this).Width;
            
            AutoSize = true;
            MinimumSize = new Size(Width, 0);
            this.c_TitleTxt.MaximumSize = new Size(Width - 20, 0);
            this.c_MessageTxt.MaximumSize = new Size(Width - 20, 0);
            //After the maximum size of the rich text box is set, get the auto-size works.
            this.c_MessageTxt.SelectionAlignment = HorizontalAlignment.Center;

            StartPosition = FormStartPosition.CenterScreen;
            // Keeps the vertical position and moves the left edge to 0, so the screen-wide form
            // starts at the screen's left side.
            Location = new Point(0, Location.Y);
            SetAcceptButton();

            this.Visible = true;
        }

        /// <summary>
        /// Each button handler sets DialogResult before Close, so ShowDialog returns the value for
        /// the pressed button.
        /// </summary>
        private void c_OkBtn_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            this.Close();
        }

        private void c_CancelBtn_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void c_YesBtn_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Yes;
            this.Close();
        }

        private void c_NoBtn_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.No;
            this.Close();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // These settings are made before the base call, so the base painting and any Paint
            // handlers draw with them.
            e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
            e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;

            base.OnPaint(e);
        }

        private void ConfigureMessageType()
        {
            // A type outside these three cases leaves the icon image unchanged.
            switch (MessageType)
            {
                case MessageTypes.ERROR:
                    c_IconBox.Image = SystemIcons.Error.ToBitmap();
                    break;
                case MessageTypes.INFORMATION:
                    c_IconBox.Image = SystemIcons.Information.ToBitmap();
                    break;
                case MessageTypes.WARNING:
                    c_IconBox.Image = SystemIcons.Warning.ToBitmap();
                    break;
            }
        }

        private void ConfigureButtonOptions()
        {
            // Every button is hidden first, and each option then shows only bridator own buttons.
            c_OkBtn.Visible = false;
            c_CancelBtn.Visible = false;
            c_YesBtn.Visible = false;
            c_NoBtn.Visible = false;     
  
            // Every case right-justifies its visible buttons against the No button's right and top
            // edges. These edges are read before the helper runs, and with the designer layout
            // they give the point (492, 1).
            switch (ButtonOptions)
            {
                case MessageButtonOptions.OK:
                    c_OkBtn.Visible = true;
                    WindowsControlUtilities.MoveAndAdjustControlsForSize(
                        WindowsControlUtilities.TextPositioningStyles.RightJustified,
                        new List<Control> { c_OkBtn },
                        new Point(c_NoBtn.Right, c_NoBtn.Top));
                    break;
                case MessageButtonOptions.OK_CANCEL:
                    c_OkBtn.Visible = true;
                    c_CancelBtn.Visible = true;
                    WindowsControlUtilities.MoveAndAdjustControlsForSize(
                        WindowsControlUtilities.TextPositioningStyles.RightJustified,
                        new List<Control> { c_OkBtn, c_CancelBtn },
                        new Point(c_NoBtn.Right, c_NoBtn.Top));
                    break;
                case MessageButtonOptions.YES_NO:
                    c_YesBtn.Visible = true;
                    c_NoBtn.Visible = true; 
                    WindowsControlUtilities.MoveAndAdjustControlsForSize(
                        WindowsControlUtilities.TextPositioningStyles.RightJustified,
                        new List<Control> { c_YesBtn, c_NoBtn },
                        new Point(c_NoBtn.Right, c_NoBtn.Top));
                   break;
            }
        }

        private void SetAcceptButton()
        {
            // The checks run in the order OK, Yes, Cancel, No, and the first button whose Visible
            // reads true becomes the Enter key target. If none reads true, AcceptButton stays as
            // it was.
            if (c_OkBtn.Visible)
            {
                AcceptButton = c_OkBtn;
            }
            else if (c_YesBtn.Visible)
            {
                AcceptButton = c_YesBtn;
            }
            else if (c_CancelBtn.Visible)
            {
                AcceptButton = c_CancelBtn;
            }
            else if (c_NoBtn.Visible)
            {
                AcceptButton = c_NoBtn;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Child components are released only on an explicit Dispose, not on the finalizer
            // path.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The outer table has a 60-pixel icon column and a column that fills the rest. Its rows
        /// are a flexible top row, a 40-pixel button row and a 5-pixel spacer. The inner panel
        /// spans the top row and holds a 30-pixel title row above a 160-pixel message row. Each
        /// button's Tag is a text key, and the form is drawn at 95% opacity.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MessageBox));
            this.c_MessageLayoutPnl = new System.Windows.Forms.TableLayoutPanel();
            this.c_ButtonPnl = new System.Windows.Forms.Panel();
            this.c_OkBtn = new TELBEZOFormButton();
            this.c_NoBtn = new TELBEZOFormButton();
            this.c_CancelBtn = new TELBEZOFormButton();
            this.c_YesBtn = new TELBEZOFormButton();
            this.c_IconBox = new System.Windows.Forms.PictureBox();
            this.c_Row1LayoutPnl = new System.Windows.Forms.TableLayoutPanel();
            this.c_TitleTxt = new System.Windows.Forms.Label();
            this.c_MessageTxt = new TransparentLabel();
            this.c_MessageLayoutPnl.SuspendLayout();
            this.c_ButtonPnl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c_IconBox)).BeginInit();
            this.c_Row1LayoutPnl.SuspendLayout();
            this.SuspendLayout();
            // 
            // c_MessageLayoutPnl
            // 
            this.c_MessageLayoutPnl.AutoSize = true;
            this.c_MessageLayoutPnl.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.c_MessageLayoutPnl.BackColor = System.Drawing.Color.Transparent;
            this.c_MessageLayoutPnl.ColumnCount = 2;
            this.c_MessageLayoutPnl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.c_MessageLayoutPnl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.c_MessageLayoutPnl.Controls.Add(this.c_ButtonPnl, 1, 1);
            this.c_MessageLayoutPnl.Controls.Add(this.c_IconBox, 0, 1);
            this.c_MessageLayoutPnl.Controls.Add(this.c_Row1LayoutPnl, 0, 0);
            this.c_MessageLayoutPnl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c_MessageLayoutPnl.Location = new System.Drawing.Point(0, 0);
            this.c_MessageLayoutPnl.Name = "c_MessageLayoutPnl";
            this.c_MessageLayoutPnl.RowCount = 3;
            this.c_MessageLayoutPnl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.c_MessageLayoutPnl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.c_MessageLayoutPnl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.c_MessageLayoutPnl.Size = new System.Drawing.Size(567, 255);
            this.c_MessageLayoutPnl.TabIndex = 0;
            // 
            // c_ButtonPnl
            // 
            this.c_ButtonPnl.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.c_ButtonPnl.AutoSize = true;
            this.c_ButtonPnl.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.c_ButtonPnl.BackColor = System.Drawing.Color.Transparent;
            this.c_ButtonPnl.Controls.Add(this.c_OkBtn);
            this.c_ButtonPnl.Controls.Add(this.c_NoBtn);
            this.c_ButtonPnl.Controls.Add(this.c_CancelBtn);
            this.c_ButtonPnl.Controls.Add(this.c_YesBtn);
            this.c_ButtonPnl.Location = new System.Drawing.Point(63, 213);
            this.c_ButtonPnl.Name = "c_ButtonPnl";
            this.c_ButtonPnl.Size = new System.Drawing.Size(501, 34);
            this.c_ButtonPnl.TabIndex = 4;
            // 
            // c_OkBtn
            // 
            this.c_OkBtn.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.c_OkBtn.AutoSize = true;
            this.c_OkBtn.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.c_OkBtn.BackColor = System.Drawing.Color.DarkGray;
            this.c_OkBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.c_OkBtn.Font = new System.Drawing.Font("Segoe UI Semilight", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c_OkBtn.ForeColor = System.Drawing.Color.White;
            this.c_OkBtn.Location = new System.Drawing.Point(195, 1);
            this.c_OkBtn.MinimumSize = new System.Drawing.Size(85, 0);
            this.c_OkBtn.Name = "c_OkBtn";
            this.c_OkBtn.Size = new System.Drawing.Size(85, 33);
            this.c_OkBtn.TabIndex = 0;
            this.c_OkBtn.Tag = "General_Ok";
            this.c_OkBtn.Text = "OK";
            this.c_OkBtn.UseVisualStyleBackColor = false;
            this.c_OkBtn.Click += new System.EventHandler(this.c_OkBtn_Click);
            // 
            // c_NoBtn
            // 
            this.c_NoBtn.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.c_NoBtn.AutoSize = true;
            this.c_NoBtn.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.c_NoBtn.BackColor = System.Drawing.Color.DarkGray;
            this.c_NoBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.c_NoBtn.Font = new System.Drawing.Font("Segoe UI Semilight", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c_NoBtn.ForeColor = System.Drawing.Color.White;
            this.c_NoBtn.Location = new System.Drawing.Point(407, 1);
            this.c_NoBtn.MinimumSize = new System.Drawing.Size(85, 0);
            this.c_NoBtn.Name = "c_NoBtn";
            this.c_NoBtn.Size = new System.Drawing.Size(85, 33);
            this.c_NoBtn.TabIndex = 3;
            this.c_NoBtn.Tag = "General_No";
            this.c_NoBtn.Text = "NO";
            this.c_NoBtn.UseVisualStyleBackColor = false;
            this.c_NoBtn.Click += new System.EventHandler(this.c_NoBtn_Click);
            // 
            // c_CancelBtn
            // 
            this.c_CancelBtn.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.c_CancelBtn.AutoSize = true;
            this.c_CancelBtn.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.c_CancelBtn.BackColor = System.Drawing.Color.DarkGray;
            this.c_CancelBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.c_CancelBtn.Font = new System.Drawing.Font("Segoe UI Semilight", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c_CancelBtn.ForeColor = System.Drawing.Color.White;
            this.c_CancelBtn.Location = new System.Drawing.Point(245, 1);
            this.c_CancelBtn.MinimumSize = new System.Drawing.Size(85, 0);
            this.c_CancelBtn.Name = "c_CancelBtn";
            this.c_CancelBtn.Size = new System.Drawing.Size(85, 33);
            this.c_CancelBtn.TabIndex = 1;
            this.c_CancelBtn.Tag = "General_Cancel";
            this.c_CancelBtn.Text = "CANCEL";
            this.c_CancelBtn.UseVisualStyleBackColor = false;
            this.c_CancelBtn.Click += new System.EventHandler(this.c_CancelBtn_Click);
            // 
            // c_YesBtn
            // 
            this.c_YesBtn.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.c_YesBtn.AutoSize = true;
            this.c_YesBtn.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.c_YesBtn.BackColor = System.Drawing.Color.DarkGray;
            this.c_YesBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.c_YesBtn.Font = new System.Drawing.Font("Segoe UI Semilight", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c_YesBtn.ForeColor = System.Drawing.Color.White;
            this.c_YesBtn.Location = new System.Drawing.Point(336, 1);
            this.c_YesBtn.MinimumSize = new System.Drawing.Size(85, 0);
            this.c_YesBtn.Name = "c_YesBtn";
            this.c_YesBtn.Size = new System.Drawing.Size(85, 33);
            this.c_YesBtn.TabIndex = 2;
            this.c_YesBtn.Tag = "General_Yes";
            this.c_YesBtn.Text = "YES";
            this.c_YesBtn.UseVisualStyleBackColor = false;
            this.c_YesBtn.Click += new System.EventHandler(this.c_YesBtn_Click);
            // 
            // c_IconBox
            // 
            this.c_IconBox.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.c_IconBox.BackColor = System.Drawing.Color.Transparent;
            this.c_IconBox.Location = new System.Drawing.Point(8, 213);
            this.c_IconBox.Name = "c_IconBox";
            this.c_IconBox.Size = new System.Drawing.Size(44, 34);
            this.c_IconBox.TabIndex = 0;
            this.c_IconBox.TabStop = false;
            // 
            // c_Row1LayoutPnl
            // 
            this.c_Row1LayoutPnl.AutoSize = true;
            this.c_Row1LayoutPnl.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.c_Row1LayoutPnl.BackColor = System.Drawing.Color.Transparent;
            this.c_Row1LayoutPnl.ColumnCount = 2;
            this.c_MessageLayoutPnl.SetColumnSpan(this.c_Row1LayoutPnl, 2);
            this.c_Row1LayoutPnl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 75F));
            this.c_Row1LayoutPnl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.c_Row1LayoutPnl.Controls.Add(this.c_TitleTxt, 0, 0);
            this.c_Row1LayoutPnl.Controls.Add(this.c_MessageTxt, 0, 1);
            this.c_Row1LayoutPnl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c_Row1LayoutPnl.Location = new System.Drawing.Point(10, 10);
            this.c_Row1LayoutPnl.Margin = new System.Windows.Forms.Padding(10);
            this.c_Row1LayoutPnl.Name = "c_Row1LayoutPnl";
            this.c_Row1LayoutPnl.RowCount = 2;
            this.c_Row1LayoutPnl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.c_Row1LayoutPnl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 160F));
            this.c_Row1LayoutPnl.Size = new System.Drawing.Size(547, 190);
            this.c_Row1LayoutPnl.TabIndex = 5;
            // 
            // c_TitleTxt
            // 
            this.c_TitleTxt.AutoSize = true;
            this.c_TitleTxt.BackColor = System.Drawing.Color.Transparent;
            this.c_Row1LayoutPnl.SetColumnSpan(this.c_TitleTxt, 2);
            this.c_TitleTxt.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c_TitleTxt.Font = new System.Drawing.Font("Segoe UI Semilight", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c_TitleTxt.Location = new System.Drawing.Point(3, 0);
            this.c_TitleTxt.Name = "c_TitleTxt";
            this.c_TitleTxt.Size = new System.Drawing.Size(541, 30);
            this.c_TitleTxt.TabIndex = 6;
            this.c_TitleTxt.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // c_MessageTxt
            // 
            this.c_MessageTxt.AccessibleRole = System.Windows.Forms.AccessibleRole.Link;
            this.c_MessageTxt.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.c_Row1LayoutPnl.SetColumnSpan(this.c_MessageTxt, 2);
            this.c_MessageTxt.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c_MessageTxt.Font = new System.Drawing.Font("Segoe UI Semilight", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c_MessageTxt.IsLink = false;
            this.c_MessageTxt.Location = new System.Drawing.Point(3, 33);
            this.c_MessageTxt.Name = "c_MessageTxt";
            this.c_MessageTxt.ReadOnly = true;
            this.c_MessageTxt.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.c_MessageTxt.Size = new System.Drawing.Size(541, 154);
            this.c_MessageTxt.TabIndex = 5;
            this.c_MessageTxt.Text = "";
            // 
            // MessageBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(567, 255);
            this.Controls.Add(this.c_MessageLayoutPnl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "MessageBox";
            this.Opacity = 0.95D;
            this.ShowIcon = false;
            this.c_MessageLayoutPnl.ResumeLayout(false);
            this.c_MessageLayoutPnl.PerformLayout();
            this.c_ButtonPnl.ResumeLayout(false);
            this.c_ButtonPnl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c_IconBox)).EndInit();
            this.c_Row1LayoutPnl.ResumeLayout(false);
            this.c_Row1LayoutPnl.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #region -- Enums

        /// <summary>
        /// OK_CANCEL comes first, so it has the value 0 and is the type's default. The
        /// parameterless constructor sets OK explicitly instead.
        /// </summary>
        public enum MessageButtonOptions
        {
            OK_CANCEL,
            OK,
            YES_NO
        }

        /// <summary>
        /// ERROR has the value 0, which matches the message type the parameterless constructor
        /// assigns.
        /// </summary>
        public enum MessageTypes
        {
            ERROR,
            WARNING,
            INFORMATION
        }

        #endregion
    }
}
