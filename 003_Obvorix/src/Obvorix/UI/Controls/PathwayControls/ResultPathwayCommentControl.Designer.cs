namespace Obvorix.UI.Controls.PathwayControls
{
    partial class ResultPathwayCommentControl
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.c_ContentPnl = new System.Windows.Forms.TableLayoutPanel();
            this.c_CommentTxt = new System.Windows.Forms.TextBox();
            this.c_OkBtn = new EllaRen.UI.TELBEZOLinkLabel();
            this.c_CancelBtn = new EllaRen.UI.TELBEZOLinkLabel();
            this.c_ContentPnl.SuspendLayout();
            this.SuspendLayout();
            // 
            // c_ContentPnl
            // 
            this.c_ContentPnl.AutoSize = true;
            this.c_ContentPnl.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.c_ContentPnl.ColumnCount = 5;
            this.c_ContentPnl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.c_ContentPnl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 540F));
            this.c_ContentPnl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.c_ContentPnl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.c_ContentPnl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.c_ContentPnl.Controls.Add(this.c_CommentTxt, 1, 1);
            this.c_ContentPnl.Controls.Add(this.c_OkBtn, 2, 2);
            this.c_ContentPnl.Controls.Add(this.c_CancelBtn, 3, 2);
            this.c_ContentPnl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c_ContentPnl.Location = new System.Drawing.Point(0, 0);
            this.c_ContentPnl.Name = "c_ContentPnl";
            this.c_ContentPnl.RowCount = 4;
            this.c_ContentPnl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.c_ContentPnl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 200F));
            this.c_ContentPnl.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.c_ContentPnl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.c_ContentPnl.Size = new System.Drawing.Size(617, 217);
            this.c_ContentPnl.TabIndex = 0;
            // 
            // c_CommentTxt
            // 
            this.c_ContentPnl.SetColumnSpan(this.c_CommentTxt, 3);
            this.c_CommentTxt.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c_CommentTxt.Location = new System.Drawing.Point(3, 3);
            this.c_CommentTxt.Multiline = true;
            this.c_CommentTxt.Name = "c_CommentTxt";
            this.c_CommentTxt.Size = new System.Drawing.Size(611, 194);
            this.c_CommentTxt.TabIndex = 0;
            // 
            // c_OkBtn
            // 
            this.c_OkBtn.AutoSize = true;
            this.c_OkBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c_OkBtn.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.c_OkBtn.Location = new System.Drawing.Point(540, 200);
            this.c_OkBtn.Margin = new System.Windows.Forms.Padding(0);
            this.c_OkBtn.Name = "c_OkBtn";
            this.c_OkBtn.Size = new System.Drawing.Size(23, 17);
            this.c_OkBtn.TabIndex = 1;
            this.c_OkBtn.Tag = "General_Ok";
            this.c_OkBtn.Text = "ok";
            this.c_OkBtn.Click += new System.EventHandler(this.c_OkBtn_Click);
            this.c_OkBtn.KeyDown += new System.Windows.Forms.KeyEventHandler(this.c_OkBtn_KeyDown);
            // 
            // c_CancelBtn
            // 
            this.c_CancelBtn.AutoSize = true;
            this.c_CancelBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c_CancelBtn.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.c_CancelBtn.Location = new System.Drawing.Point(563, 200);
            this.c_CancelBtn.Margin = new System.Windows.Forms.Padding(0);
            this.c_CancelBtn.Name = "c_CancelBtn";
            this.c_CancelBtn.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.c_CancelBtn.Size = new System.Drawing.Size(54, 17);
            this.c_CancelBtn.TabIndex = 2;
            this.c_CancelBtn.Tag = "General_Cancel";
            this.c_CancelBtn.Text = "cancel";
            this.c_CancelBtn.Click += new System.EventHandler(this.c_CancelBtn_Click);
            this.c_CancelBtn.KeyDown += new System.Windows.Forms.KeyEventHandler(this.c_CancelBtn_KeyDown);
            // 
            // ResultPathwayCommentControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(617, 217);
            this.Controls.Add(this.c_ContentPnl);
            this.MinimumSize = new System.Drawing.Size(0, 0);
            this.Name = "ResultPathwayCommentControl";
            this.Controls.SetChildIndex(this.c_ContentPnl, 0);
            this.c_ContentPnl.ResumeLayout(false);
            this.c_ContentPnl.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel c_ContentPnl;
        private System.Windows.Forms.TextBox c_CommentTxt;
        private EllaRen.UI.TELBEZOLinkLabel c_OkBtn;
        private EllaRen.UI.TELBEZOLinkLabel c_CancelBtn;

    }
}
