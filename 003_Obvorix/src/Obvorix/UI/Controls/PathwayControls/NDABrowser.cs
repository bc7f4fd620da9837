/*
 * A form that shows a non-disclosure page in an embedded Chromium browser placed inside a panel,
 * and reports the user's choice through DialogResult and AcceptedNDA. The constructor builds the
 * layout, disables the accept button, localizes the controls, picks button colours for
 * high-contrast mode, and fits the form within the primary screen's working area. A caller must
 * call NavigateTo to create the browser and enable accepting. Accepting gives Yes and true,
 * declining gives No and false, and both close the form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using CefSharp;
using CefSharp.WinForms;

using Obvorix.BusinessLogic;
using Obvorix.Common;
using EllaRen.UI;
using Obvorix.Data;
using Obvorix.UI.Controls.Properties;

namespace Obvorix.UI.Controls.PathwayControls
{
  /// <summary>
  /// NDA Browser
  /// </summary>
  public class NDABrowser : Form
  {
    /// <summary>
    /// Stays null until NavigateTo runs. Each call creates a new browser and adds it to the panel.
    /// </summary>
    public ChromiumWebBrowser chromebrowser;
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Panel ctl_webBrowserForNDA;
    private System.Windows.Forms.PictureBox pictureBox1;
    private System.Windows.Forms.ToolTip ctl_ttYesIAccept;
    private System.Windows.Forms.ToolTip ctl_ttNoIDontAccept;
    private System.Windows.Forms.Button ctl_btnAcceptNDA;
    private System.Windows.Forms.Button ctl_btnDeclineNDA;
    /// <summary>
    /// Only the accept handler sets this to true, so closing any other way leaves it false.
    /// </summary>
    public bool AcceptedNDA { get; private set; }

    /// <summary>
    /// Constructor
    /// </summary>
    public NDABrowser()
    {
      InitializeComponent();
      // Accepting is blocked until NavigateTo has put a browser in place.
      ctl_btnAcceptNDA.Enabled = false;
      AcceptedNDA = false;

      TELBEZOControlLocalizationManager.ControlLocalize(this);

      MakeMasCompliant();
    }

    /// <summary>
    /// Method used to make the matrix of windows form MasCompliance.
    /// </summary>
    private void MakeMasCompliant()
    {
      // High-contrast mode gets black buttons. Otherwise both buttons share one fixed blue that
      // replaces the designer's RoyalBlue.
      if (SystemInformation.HighContrast)
      {
        this.ctl_btnAcceptNDA.BackColor = this.ctl_btnDeclineNDA.BackColor = Color.Black;
      }
      else
      {
        this.ctl_btnAcceptNDA.BackColor = this.ctl_btnDeclineNDA.BackColor = Color.FromArgb(18, 101, 255);
      }

      // Limit the form to the working area and center it
      Rectangle workingArea = Screen.PrimaryScreen.WorkingArea;
      // Each side is clamped to the working area. For example, a 1024x768 form on a 1280x720
      // working area becomes 1024x720 and is placed at (128, 0).
      int formWidth = this.Width >= workingArea.Width ? workingArea.Width : this.Width;
      int formHeight = this.Height >= workingArea.Height ? workingArea.Height : this.Height;

      // The centre is computed from the working area's size only, not bridator X/Y origin.
      this.Location = new Point((workingArea.Width - formWidth) / 2, (workingArea.Height - formHeight) / 2);
      this.Size = new Size(formWidth, formHeight);
    }

    public void NavigateTo(string url)
    {
      WebBrowserUrl url1;
      url1.TargetUrl = url;
      url1.CompletedUrl = url;
      url1.ErrorUrl = TELBEZOApplicationSettings.Instance.GeneratePortalErrorUrl(url);

      CefSettings settings = new CefSettings();
      settings.CefCommandLineArgs.Add("disable-gpu", "");

      settings.BrowserSubprocessPath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Assembly.GetCallingAssembly().Location), "CefSharp.BrowserSubprocess.exe");
      // The browser is given the url directly and becomes a child of the panel, so it sits below
      // the header image and above the buttons.
      chromebrowser = new ChromiumWebBrowser(url);
      ctl_webBrowserForNDA.Controls.Add(chromebrowser);

      // Accept is enabled as soon as the browser is added, without waiting for the page to finish
      // loading.
      ctl_btnAcceptNDA.Enabled = true;
    }

    /// <summary>
    /// Event handler of the Button
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void ctl_btnAcceptNDA_Click(object sender, EventArgs e)
    {
      // Callers can read either DialogResult.Yes or AcceptedNDA, because both are set before
      // Close.
      this.DialogResult = DialogResult.Yes;
      AcceptedNDA = true;
      this.Close();
    }
    
    /// <summary>
    /// Event handler of the Button
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void ctl_btnDeclineNDA_Click(object sender, EventArgs e)
    {
      // Declining also resets AcceptedNDA, so the form reports false even if it is reused.
      this.DialogResult = DialogResult.No;
      AcceptedNDA = false;
      this.Close();
    }
    
    /// <summary>
    /// Event handler of the web browser
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void ctl_webBrowserForNDA_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
    {
      ctl_btnAcceptNDA.Enabled = true;
    }

    /// <summary>
    /// Treats the arrow keys as input keys.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void ctl_webBrowserForNDA_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
    {
      // Setting IsInputKey makes WinForms pass the arrow keys to the control instead of using them
      // to move focus between controls.
      if (e.KeyCode == Keys.Down || e.KeyCode == Keys.Up || e.KeyCode == Keys.Left || e.KeyCode == Keys.Right)
      {
        e.IsInputKey = true;
      }
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      // components owns the two tooltips that were created with it in InitializeComponent.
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
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NDABrowser));
      this.pictureBox1 = new System.Windows.Forms.PictureBox();
      this.ctl_ttYesIAccept = new System.Windows.Forms.ToolTip(this.components);
      this.ctl_btnAcceptNDA = new System.Windows.Forms.Button();
      this.ctl_ttNoIDontAccept = new System.Windows.Forms.ToolTip(this.components);
      this.ctl_btnDeclineNDA = new System.Windows.Forms.Button();
      this.ctl_webBrowserForNDA = new System.Windows.Forms.Panel();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
      this.SuspendLayout();
      // 
      // pictureBox1
      // 
      this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
      this.pictureBox1.Image = global::Obvorix.UI.Controls.Properties.Resources.ObvorixHeader;
      this.pictureBox1.InitialImage = global::Obvorix.UI.Controls.Properties.Resources.ObvorixHeader;
      this.pictureBox1.Location = new System.Drawing.Point(0, 0);
      this.pictureBox1.Name = "pictureBox1";
      this.pictureBox1.Size = new System.Drawing.Size(1008, 72);
      this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
      this.pictureBox1.TabIndex = 5;
      this.pictureBox1.TabStop = false;
      // 
      // ctl_btnAcceptNDA
      // 
      this.ctl_btnAcceptNDA.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
      this.ctl_btnAcceptNDA.AutoSize = true;
      this.ctl_btnAcceptNDA.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.ctl_btnAcceptNDA.BackColor = System.Drawing.Color.RoyalBlue;
      this.ctl_btnAcceptNDA.FlatAppearance.BorderColor = System.Drawing.Color.White;
      this.ctl_btnAcceptNDA.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.ctl_btnAcceptNDA.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.ctl_btnAcceptNDA.ForeColor = System.Drawing.Color.White;
      this.ctl_btnAcceptNDA.Location = new System.Drawing.Point(327, 692);
      this.ctl_btnAcceptNDA.Name = "ctl_btnAcceptNDA";
      this.ctl_btnAcceptNDA.Size = new System.Drawing.Size(96, 25);
      this.ctl_btnAcceptNDA.TabIndex = 1;
      this.ctl_btnAcceptNDA.Tag = "NonDisclosure_Accept";
      this.ctl_btnAcceptNDA.Text = "Yes, I Accept";
      this.ctl_ttYesIAccept.SetToolTip(this.ctl_btnAcceptNDA, "Yes, I Accept");
      this.ctl_btnAcceptNDA.UseVisualStyleBackColor = false;
      this.ctl_btnAcceptNDA.Click += new System.EventHandler(this.ctl_btnAcceptNDA_Click);
      // 
      // ctl_btnDeclineNDA
      // 
      this.ctl_btnDeclineNDA.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
      this.ctl_btnDeclineNDA.AutoSize = true;
      this.ctl_btnDeclineNDA.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.ctl_btnDeclineNDA.BackColor = System.Drawing.Color.RoyalBlue;
      this.ctl_btnDeclineNDA.FlatAppearance.BorderColor = System.Drawing.Color.White;
      this.ctl_btnDeclineNDA.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.ctl_btnDeclineNDA.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
      this.ctl_btnDeclineNDA.ForeColor = System.Drawing.Color.White;
      this.ctl_btnDeclineNDA.Location = new System.Drawing.Point(527, 692);
      this.ctl_btnDeclineNDA.Name = "ctl_btnDeclineNDA";
      this.ctl_btnDeclineNDA.Size = new System.Drawing.Size(125, 25);
      this.ctl_btnDeclineNDA.TabIndex = 2;
      this.ctl_btnDeclineNDA.Tag = "NonDisclosure_DontAccept";
      this.ctl_btnDeclineNDA.Text = "No, I Don\'t Accept";
      this.ctl_ttNoIDontAccept.SetToolTip(this.ctl_btnDeclineNDA, "No, I Don\'t Accept");
      this.ctl_btnDeclineNDA.UseVisualStyleBackColor = false;
      this.ctl_btnDeclineNDA.Click += new System.EventHandler(this.ctl_btnDeclineNDA_Click);
      // 
      // ctl_webBrowserForNDA
      // 
      this.ctl_webBrowserForNDA.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                      | System.Windows.Forms.AnchorStyles.Left)
                      | System.Windows.Forms.AnchorStyles.Right)));
      this.ctl_webBrowserForNDA.Location = new System.Drawing.Point(0, 68);
      this.ctl_webBrowserForNDA.Name = "ctl_webBrowserForNDA";
      this.ctl_webBrowserForNDA.Size = new System.Drawing.Size(1008, 606);
      this.ctl_webBrowserForNDA.TabIndex = 0;
      // 
      // NDABrowser
      // 
      this.AccessibleDescription = "Non Disclosure Agreement";
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.AutoScroll = true;
      this.BackColor = System.Drawing.SystemColors.ActiveCaption;
      this.ClientSize = new System.Drawing.Size(1008, 729);
      this.Controls.Add(this.ctl_btnDeclineNDA);
      this.Controls.Add(this.ctl_btnAcceptNDA);
      this.Controls.Add(this.pictureBox1);
      this.Controls.Add(this.ctl_webBrowserForNDA);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.MinimizeBox = false;
      this.MinimumSize = new System.Drawing.Size(400, 400);
      this.Name = "NDABrowser";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "Non-Disclosure Agreement";
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion
  }
}
