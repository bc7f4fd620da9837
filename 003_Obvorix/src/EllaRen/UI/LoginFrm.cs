/*
 * A login window that collects a username and password, authenticates them through ConsoleAPI and
 * hands the resulting User back to its caller through AuthenticatedUser with DialogResult.OK. The
 * constructor disables the register and forgot-password links when offline mode is on and no
 * internet connection is found, and shows a language warning for an unsupported language code.
 * OnShown then runs a LAN client check that can end the process before any login is possible. The
 * login button, the accept handler and the Enter key all lead to c_LoginImg_Click, while cancel
 * clears AuthenticatedUser.
 */
using Obvorix.BusinessLogic;
using log4net;
using Newtonsoft.Json;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Obvorix.Common;
using Obvorix.Data;
using Obvorix.Data.Enums;
using Obvorix.Common.Web.Services;

namespace EllaRen.UI
{
    public class LoginFrm : ModernUiFrm
    {
        /// <summary>
        /// One shared logger for all instances; login failures and connectivity notes are written
        /// here.
        /// </summary>
        private static readonly ILog Log = LogManager.GetLogger(typeof(LoginFrm));

        /// <summary>
        /// Holds the designer components and is disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private DoubleBufferedTableLayoutPanel c_ContentPnl;
        private TELBEZOLinkLabel c_RegisterLnk;
        private TELBEZOLinkLabel c_ForgotPasswordLnk;
        private ClearTypeTextBox c_UsernameTxt;
        private ClearTypeTextBox c_PasswordTxt;
        private ClearTypeLabel c_WelcomeLbl;
        private ClearTypeLabel c_PleaseLoginLbl;
        private ClearTypeLabel c_PasswordLbl;
        private ClearTypeLabel c_UserNameLbl;
        private TELBEZOPictureBoxLink c_LoginImg;
        private System.Windows.Forms.TableLayoutPanel c_RegistrationLayoutPnl;
        private System.Windows.Forms.PictureBox c_NewUserImg;
        private ClearTypeLabel c_NewUserLbl;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private DoubleBufferedTableLayoutPanel doubleBufferedTableLayoutPanel1;
        private ClearTypeLabel _languageWarning;

        /// <summary>
        /// Stays null until c_LoginImg_Click deserializes a non-null User. OnCancelHandler sets it
        /// back to null, so callers should test it together with DialogResult.
        /// </summary>
        public User AuthenticatedUser { get; set; }
        /// <summary>
        /// Set by the caller before the form is shown; when false on a LAN client, OnShown warns
        /// before login.
        /// </summary>
        public bool ReadyForLANUpdates { get; set; }
        /// <summary>
        /// Read only inside the LAN client branch of OnShown to choose between the
        /// language-mismatch and server-failure warnings.
        /// </summary>
        public bool ClientAndServerLangMatch { get; set; }
        /// <summary>
        /// Its delay is set after localization in OnPostLocalization.
        /// </summary>
        private readonly ToolTip _toolTip = new ToolTip();
        public LoginFrm():base()
        {
            InitializeComponent();
            AuthenticatedUser = null;
            CanMinimize = true;
            CanMaximize = true;
            CanClose = true;
            ShowHome = false;
            ProvideAcceptHandler = true;
            ProvideCancelHandler = true;
            //if offline enabled is checked, this checks if console is connected to the internet before initializing the two links (Account: I have a new account.  Forgot Password.)
            if (TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.OfflineEnabled && !WebUtilities.IsConnectedToInternet())
            {
                Log.Info("Not currently connected to the internet. Links to support are unavailable.");
                c_RegisterLnk.Enabled = false;
                c_RegisterLnk.ForeColor = Color.Gray;
                c_ForgotPasswordLnk.Enabled = false;
                c_ForgotPasswordLnk.ForeColor = Color.Gray;
            }
            else if (TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.OfflineEnabled)
            {
                Log.Info("Offline is enabled and Console is connected to the internet. Console can sync offline data to the Obvorix Servers and download new exams.");
            }

            // Puts the username box before the password box in the tab order.
            c_UsernameTxt.TabIndex = 0;
            c_PasswordTxt.TabIndex = 1;

            // The label is created hidden in InitializeComponent, so it appears only for a
            // language code that LocalizationManager rejects.
            if (!LocalizationManager.IsLanguageSupported(TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.SystemConfiguration.TELBEZOLanguageCode))
            {
                _languageWarning.Visible = true;
            }
        }

        protected override void OnPostLocalization()
        {
            base.OnPostLocalization();

            //accessibility settings for the please-login label & image (using built-in localization)
            c_LoginImg.AccessibleName = c_PleaseLoginLbl.AccessibleName;

            _toolTip.AutomaticDelay = 3000;
        }
        #region "Event Handlers"
        /// <summary>
        /// Forces a repaint so that Control_Paint moves the focus border to the newly focused box.
        /// </summary>
        private void Control_ReceivedFocus(object sender, EventArgs e)
        {

            //call paint event for formatting
            Refresh();
        }
        /// <summary>
        /// Draws only on the container that holds the active TextBox. For a box at (106,3) sized
        /// 300x23, the rectangle is (105,2,302,25). The 4-pixel pen is centred on that outline.
        /// </summary>
        private void Control_Paint(object sender, PaintEventArgs e)
        {
            //draw a border around the receiving control
            if (ActiveControl is TextBox && ActiveControl.Parent == sender)
            {
                Control drw_obj = ActiveControl;
                if (drw_obj != null)
                {
                    //set properties
                    Pen myPen = new Pen(ObvorixTestCenterFrameworkDefines.ACC_Textbox_Focus, 4.0F);
                    myPen.Alignment = System.Drawing.Drawing2D.PenAlignment.Center;

                    //Draw rectangle around control
                    e.Graphics.DrawRectangle(myPen, new Rectangle(drw_obj.Location.X - 1, drw_obj.Location.Y - 1, drw_obj.Size.Width + 2, drw_obj.Size.Height + 2));
                }
            }
        }
        private void c_LoginImg_MouseEnter(object sender, EventArgs e)
        {
            c_LoginImg.Image = global::Obvorix.UI.Controls.Properties.Resources.ModernUIRightArrow_Hover;
        }
        private void c_LoginImg_MouseLeave(object sender, EventArgs e)
        {
            c_LoginImg.Image = global::Obvorix.UI.Controls.Properties.Resources.ModernUIRightArrow;
        }

        #endregion

        /// <summary>
        /// Runs after the form is visible, so the warning dialogs below have this form as their
        /// owner.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            //for accessibility needing different linklabel color
            if (TELBEZOApplicationSettings.Instance.IsHighContrast)
            {
                c_ForgotPasswordLnk.ForeColor = ObvorixTestCenterFrameworkDefines.ACC_HighContrast_Transparent_Label_Text;
                c_RegisterLnk.ForeColor = ObvorixTestCenterFrameworkDefines.ACC_HighContrast_Transparent_Label_Text;
            }

            #region LAN Server Settings

            LANConfig lanConfig = TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.LANConfiguration;

            // The LAN warning appears only on a LAN client with a positive server port whose
            // caller has not flagged it ready for LAN updates.
            if (lanConfig != null &&
                lanConfig.LANServerPort > 0 &&
                lanConfig.LANType == LanType.CLIENT &&
                !ReadyForLANUpdates)
            {
                if (!ClientAndServerLangMatch)
                {
                    MessageBox warning =
                        new MessageBox(LocalizationManager.localStrings.General_LAN_LoginContinue,
                                       LocalizationManager.localStrings.Error_LAN_LanguageMismatch,
                                       MessageBox.MessageTypes.WARNING,
                                       MessageBox.MessageButtonOptions.YES_NO, this);

                    if (warning.ShowDialog() == DialogResult.No)
                    {
                        // Answering No ends the whole process with exit code 0; the focus steps
                        // below never run.
                        Environment.Exit(0);
                    }
                }
                else
                {
                    MessageBox warning =
                        new MessageBox(LocalizationManager.localStrings.General_LAN_LoginContinue,
                                       LocalizationManager.localStrings.General_LAN_LoginServerFailure,
                                       MessageBox.MessageTypes.WARNING,
                                       MessageBox.MessageButtonOptions.YES_NO, this);

                    if (warning.ShowDialog() == DialogResult.No)
                    {
                        Environment.Exit(0);
                    }
                }
            }
            #endregion
            c_RegisterLnk.SetColors();
            c_ForgotPasswordLnk.SetColors();

            // Bringing the form forward and focusing the username box after any dialog lets the
            // user type straight away.
            Activate();
            BringToFront();
            c_UsernameTxt.Focus();
        }
        private void c_CancelBtn_Click(object sender, EventArgs e)
        {
            OnCancelHandler();
        }
        protected override void OnAcceptHandler()
        {
            base.OnAcceptHandler();
            // Passes null sender and args, which c_LoginImg_Click never reads, so the accept key
            // takes the same path as clicking the arrow.
            c_LoginImg_Click(null, null);
        }
        protected override void OnCancelHandler()
        {
            // Clearing the user before the base handler runs means a cancelled dialog never
            // returns a user from an earlier attempt.
            AuthenticatedUser = null;
            base.OnCancelHandler();
        }

        private void c_RegisterLnk_LinkClicked(object sender, EventArgs e)
        {
            TELBEZOCommonUIBusinessFunctionality.OnRegisterUserRequest(this);
            c_RegisterLnk.ReSetColors();
        }

        /// <summary>
        /// Return gives keyboard users the same action as a click.
        /// </summary>
        private void c_RegisterLnk_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                TELBEZOCommonUIBusinessFunctionality.OnRegisterUserRequest(this);
                c_RegisterLnk.ReSetColors();
            }
        }
        
        private void c_ForgotPasswordLnk_Click(object sender, EventArgs e)
        {
            TELBEZOCommonUIBusinessFunctionality.OnForgotPasswordRequest(this);
            c_ForgotPasswordLnk.ReSetColors();
        }

        private void c_ForgotPasswordLnk_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                TELBEZOCommonUIBusinessFunctionality.OnForgotPasswordRequest(this);
                c_ForgotPasswordLnk.ReSetColors();
            }
        }

        /// <summary>
        /// Checks that both fields are filled, authenticates, and on success stores the user and
        /// closes with OK. When ConsoleAPI returns no result, the server reports an error, or the
        /// data deserializes to null, the form stays open for another try.
        /// </summary>
        private void c_LoginImg_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(c_UsernameTxt.Text))
            {
                ShowMessageBox(LocalizationManager.localStrings.Error_RequiredFieldUsername);
                // When the form was opened with ShowDialog, a non-None DialogResult ends the
                // dialog, so the caller gets Ignore instead of OK.
                DialogResult = DialogResult.Ignore;
                return;
            }
            if (string.IsNullOrEmpty(c_PasswordTxt.Text))
            {
                ShowMessageBox(LocalizationManager.localStrings.Error_RequiredFieldPassword);
                DialogResult = DialogResult.Ignore;
                return;
            }

            // The API is configured again on every attempt, just before Authenticate uses it.
            TELBEZOApplicationSettings.ConfigureConsoleAPI();

            // This credentials object is kept and later attached to the authenticated user.
            ProtectedCredentials credentials = new ProtectedCredentials(c_UsernameTxt.Text, c_PasswordTxt.Text);

            APIResult result = ConsoleAPI.Authenticate(credentials, TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.SystemConfiguration.TELBEZOLanguageCode);
                        
            // A null result is treated as a connection failure and shows the generic system-error
            // message.
            if (result == null) //no data returned from our api request, complete a failure
            {
                Log.Error("Not Connected");
                ShowMessageBox(LocalizationManager.localStrings.Error_OperationFailedSystemError);
                return;
            }

            // Any nonzero ErrorCode is a failure; bridator raw ErrorMessage is logged before the user
            // sees a message.
            if (result.StatusInfo.ErrorCode != 0)
            {
                Log.Info(result.StatusInfo.ErrorMessage);
                // Only these three codes show the server's FriendlyMessage; every other nonzero
                // code shows the generic authentication-failed text.
                if(result.StatusInfo.ErrorCode == 52170 || result.StatusInfo.ErrorCode == 52171 || result.StatusInfo.ErrorCode == 52172)
                {
                    ShowMessageBox(result.StatusInfo.FriendlyMessage);
                    return;
                }
                else
                {
                    ShowMessageBox(LocalizationManager.localStrings.Error_AuthenticationFailed);
                    return;
                }
            }
            
            // The payload is turned back into text and parsed as JSON into a User.
            User user = JsonConvert.DeserializeObject<User>(result.Data.ToString());

            if (user != null)
            {
                // Attaching the credentials lets later callers reuse them through the user object.
                user.UserCredentials = credentials;
                AuthenticatedUser = user;
                // DialogResult is set before Close, so the caller sees OK.
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        /// <summary>
        /// Disposes the designer container only on an explicit dispose, then lets the base form
        /// release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. The outer six-column table has two 50% side columns that centre the
        /// content, and its 35% top row and 65% bottom row position it vertically. The fields and
        /// the arrow sit in a nested four-column table, and the links sit in the registration
        /// panel. The Tag values name the localized strings.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LoginFrm));
            this.c_ContentPnl = new DoubleBufferedTableLayoutPanel(this.components);
            this.c_RegistrationLayoutPnl = new System.Windows.Forms.TableLayoutPanel();
            this.c_NewUserImg = new System.Windows.Forms.PictureBox();
            this.c_ForgotPasswordLnk = new TELBEZOLinkLabel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.c_RegisterLnk = new TELBEZOLinkLabel();
            this.c_NewUserLbl = new ClearTypeLabel();
            this.c_WelcomeLbl = new ClearTypeLabel();
            this.c_PleaseLoginLbl = new ClearTypeLabel();
            this.doubleBufferedTableLayoutPanel1 = new DoubleBufferedTableLayoutPanel(this.components);
            this.c_PasswordTxt = new ClearTypeTextBox();
            this.c_UsernameTxt = new ClearTypeTextBox();
            this.c_UserNameLbl = new ClearTypeLabel();
            this.c_LoginImg = new TELBEZOPictureBoxLink();
            this.c_PasswordLbl = new ClearTypeLabel();
            this._languageWarning = new ClearTypeLabel();
            this.c_ContentPnl.SuspendLayout();
            this.c_RegistrationLayoutPnl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c_NewUserImg)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.doubleBufferedTableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c_LoginImg)).BeginInit();
            this.SuspendLayout();
            // 
            // c_ContentPnl
            // 
            this.c_ContentPnl.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.c_ContentPnl.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.c_ContentPnl.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(3)))), ((int)(((byte)(61)))), ((int)(((byte)(107)))));
            this.c_ContentPnl.ColumnCount = 6;
            this.c_ContentPnl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.c_ContentPnl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.c_ContentPnl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.c_ContentPnl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.c_ContentPnl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.c_ContentPnl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.c_ContentPnl.Controls.Add(this._languageWarning, 2, 9);
            this.c_ContentPnl.Controls.Add(this.c_RegistrationLayoutPnl, 2, 8);
            this.c_ContentPnl.Controls.Add(this.c_WelcomeLbl, 1, 1);
            this.c_ContentPnl.Controls.Add(this.c_PleaseLoginLbl, 1, 2);
            this.c_ContentPnl.Controls.Add(this.doubleBufferedTableLayoutPanel1, 1, 4);
            this.c_ContentPnl.Location = new System.Drawing.Point(2, 0);
            this.c_ContentPnl.Name = "c_ContentPnl";
            this.c_ContentPnl.RowCount = 10;
            this.c_ContentPnl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 35F));
            this.c_ContentPnl.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.c_ContentPnl.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.c_ContentPnl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.c_ContentPnl.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.c_ContentPnl.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.c_ContentPnl.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.c_ContentPnl.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.c_ContentPnl.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.c_ContentPnl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 65F));
            this.c_ContentPnl.Size = new System.Drawing.Size(1024, 647);
            this.c_ContentPnl.TabIndex = 1;
            // 
            // c_RegistrationLayoutPnl
            // 
            this.c_RegistrationLayoutPnl.AutoSize = true;
            this.c_RegistrationLayoutPnl.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.c_RegistrationLayoutPnl.BackColor = System.Drawing.Color.Transparent;
            this.c_RegistrationLayoutPnl.ColumnCount = 3;
            this.c_ContentPnl.SetColumnSpan(this.c_RegistrationLayoutPnl, 2);
            this.c_RegistrationLayoutPnl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.c_RegistrationLayoutPnl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.c_RegistrationLayoutPnl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.c_RegistrationLayoutPnl.Controls.Add(this.c_NewUserImg, 0, 0);
            this.c_RegistrationLayoutPnl.Controls.Add(this.c_ForgotPasswordLnk, 1, 1);
            this.c_RegistrationLayoutPnl.Controls.Add(this.tableLayoutPanel1, 1, 0);
            this.c_RegistrationLayoutPnl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c_RegistrationLayoutPnl.Location = new System.Drawing.Point(353, 315);
            this.c_RegistrationLayoutPnl.Margin = new System.Windows.Forms.Padding(0);
            this.c_RegistrationLayoutPnl.Name = "c_RegistrationLayoutPnl";
            this.c_RegistrationLayoutPnl.RowCount = 2;
            this.c_RegistrationLayoutPnl.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.c_RegistrationLayoutPnl.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.c_RegistrationLayoutPnl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.c_RegistrationLayoutPnl.Size = new System.Drawing.Size(317, 86);
            this.c_RegistrationLayoutPnl.TabIndex = 1;
            // 
            // c_NewUserImg
            // 
            this.c_NewUserImg.Image = global::Obvorix.UI.Controls.Properties.Resources.ModernUINewUser;
            this.c_NewUserImg.Location = new System.Drawing.Point(3, 3);
            this.c_NewUserImg.Name = "c_NewUserImg";
            this.c_NewUserImg.Size = new System.Drawing.Size(50, 50);
            this.c_NewUserImg.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.c_NewUserImg.TabIndex = 6;
            this.c_NewUserImg.TabStop = false;
            // 
            // c_ForgotPasswordLnk
            // 
            this.c_ForgotPasswordLnk.AutoSize = true;
            this.c_ForgotPasswordLnk.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.c_ForgotPasswordLnk.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c_ForgotPasswordLnk.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.c_ForgotPasswordLnk.Location = new System.Drawing.Point(59, 59);
            this.c_ForgotPasswordLnk.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.c_ForgotPasswordLnk.Name = "c_ForgotPasswordLnk";
            this.c_ForgotPasswordLnk.ReadOnly = true;
            this.c_ForgotPasswordLnk.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.c_ForgotPasswordLnk.Size = new System.Drawing.Size(146, 24);
            this.c_ForgotPasswordLnk.TabIndex = 1;
            this.c_ForgotPasswordLnk.Tag = "General_ForgotPassword";
            this.c_ForgotPasswordLnk.Text = "ForgotPassword";
            this.c_ForgotPasswordLnk.IsLink = true;
            this.c_ForgotPasswordLnk.Click += new System.EventHandler(this.c_ForgotPasswordLnk_Click);
            this.c_ForgotPasswordLnk.KeyDown += new KeyEventHandler(c_ForgotPasswordLnk_KeyDown);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.c_RegisterLnk, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.c_NewUserLbl, 0, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(59, 29);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(255, 24);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // c_RegisterLnk
            // 
            this.c_RegisterLnk.AutoSize = true;
            this.c_RegisterLnk.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.c_RegisterLnk.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c_RegisterLnk.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.c_RegisterLnk.Location = new System.Drawing.Point(177, 0);
            this.c_RegisterLnk.Margin = new System.Windows.Forms.Padding(0);
            this.c_RegisterLnk.Name = "c_RegisterLnk";
            this.c_RegisterLnk.ReadOnly = true;
            this.c_RegisterLnk.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.c_RegisterLnk.Size = new System.Drawing.Size(78, 24);
            this.c_RegisterLnk.TabIndex = 0;
            this.c_RegisterLnk.Tag = "General_Register";
            this.c_RegisterLnk.Text = "Register";
            this.c_RegisterLnk.IsLink = true;
            this.c_RegisterLnk.Click += new System.EventHandler(this.c_RegisterLnk_LinkClicked);
            this.c_RegisterLnk.KeyDown += new KeyEventHandler(c_RegisterLnk_KeyDown);
            // 
            // c_NewUserLbl
            // 
            this.c_NewUserLbl.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.c_NewUserLbl.AutoSize = true;
            this.c_NewUserLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c_NewUserLbl.ForeColor = System.Drawing.Color.White;
            this.c_NewUserLbl.Location = new System.Drawing.Point(3, 0);
            this.c_NewUserLbl.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.c_NewUserLbl.Name = "c_NewUserLbl";
            this.c_NewUserLbl.Size = new System.Drawing.Size(174, 24);
            this.c_NewUserLbl.TabIndex = 1;
            this.c_NewUserLbl.Tag = "Label_Login_NewUserPart1";
            this.c_NewUserLbl.Text = "Are you a new user";
            // 
            // c_WelcomeLbl
            // 
            this.c_WelcomeLbl.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.c_WelcomeLbl.AutoSize = true;
            this.c_ContentPnl.SetColumnSpan(this.c_WelcomeLbl, 4);
            this.c_WelcomeLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 32F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c_WelcomeLbl.ForeColor = System.Drawing.Color.White;
            this.c_WelcomeLbl.Location = new System.Drawing.Point(410, 132);
            this.c_WelcomeLbl.Name = "c_WelcomeLbl";
            this.c_WelcomeLbl.Size = new System.Drawing.Size(203, 51);
            this.c_WelcomeLbl.TabIndex = 0;
            this.c_WelcomeLbl.Tag = "General_Welcome_Console";
            this.c_WelcomeLbl.Text = "Welcome";
            // 
            // c_PleaseLoginLbl
            // 
            this.c_PleaseLoginLbl.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.c_PleaseLoginLbl.AutoSize = true;
            this.c_ContentPnl.SetColumnSpan(this.c_PleaseLoginLbl, 4);
            this.c_PleaseLoginLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c_PleaseLoginLbl.ForeColor = System.Drawing.Color.White;
            this.c_PleaseLoginLbl.Location = new System.Drawing.Point(426, 183);
            this.c_PleaseLoginLbl.Name = "c_PleaseLoginLbl";
            this.c_PleaseLoginLbl.Size = new System.Drawing.Size(170, 31);
            this.c_PleaseLoginLbl.TabIndex = 1;
            this.c_PleaseLoginLbl.Tag = "Label_Login_PleaseLogin";
            this.c_PleaseLoginLbl.Text = "Please Login";
            // 
            // _languageWarning
            // 
            this._languageWarning.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._languageWarning.AutoSize = true;
            this._languageWarning.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            this.c_ContentPnl.SetColumnSpan(this.c_PleaseLoginLbl, 4);
            this._languageWarning.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._languageWarning.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this._languageWarning.Location = new System.Drawing.Point(426, 183);
            this._languageWarning.Name = "_languageWarning";
            this._languageWarning.Size = new System.Drawing.Size(170, 31);
            this._languageWarning.TabIndex = 1;
            this._languageWarning.Tag = "Languages_Do_Not_Match_Warning";
            this._languageWarning.Text = "⚠ Windows and Console Language settings do not match.";
            this._languageWarning.Location = new System.Drawing.Point(59, 59);
            this._languageWarning.Margin = new System.Windows.Forms.Padding(50, 3, 0, 3);
            this._languageWarning.Visible = false;
            // 
            // doubleBufferedTableLayoutPanel1
            // 
            this.doubleBufferedTableLayoutPanel1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.doubleBufferedTableLayoutPanel1.AutoSize = true;
            this.doubleBufferedTableLayoutPanel1.ColumnCount = 4;
            this.c_ContentPnl.SetColumnSpan(this.doubleBufferedTableLayoutPanel1, 4);
            this.doubleBufferedTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.doubleBufferedTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.doubleBufferedTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.doubleBufferedTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.doubleBufferedTableLayoutPanel1.Controls.Add(this.c_PasswordTxt, 1, 1);
            this.doubleBufferedTableLayoutPanel1.Controls.Add(this.c_UsernameTxt, 1, 0);
            this.doubleBufferedTableLayoutPanel1.Controls.Add(this.c_UserNameLbl, 0, 0);
            this.doubleBufferedTableLayoutPanel1.Controls.Add(this.c_LoginImg, 2, 1);
            this.doubleBufferedTableLayoutPanel1.Controls.Add(this.c_PasswordLbl, 0, 1);
            this.doubleBufferedTableLayoutPanel1.Location = new System.Drawing.Point(284, 237);
            this.doubleBufferedTableLayoutPanel1.Name = "doubleBufferedTableLayoutPanel1";
            this.doubleBufferedTableLayoutPanel1.RowCount = 2;
            this.doubleBufferedTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.doubleBufferedTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.doubleBufferedTableLayoutPanel1.Size = new System.Drawing.Size(455, 75);
            this.doubleBufferedTableLayoutPanel1.TabIndex = 0;
            // 
            // c_PasswordTxt
            // 
            this.c_PasswordTxt.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.c_PasswordTxt.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.c_PasswordTxt.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c_PasswordTxt.ForeColor = System.Drawing.Color.Black;
            this.c_PasswordTxt.Location = new System.Drawing.Point(106, 40);
            this.c_PasswordTxt.Name = "c_PasswordTxt";
            this.c_PasswordTxt.PasswordChar = '*';
            this.c_PasswordTxt.Size = new System.Drawing.Size(300, 23);
            this.c_PasswordTxt.TabIndex = 1;
            this.c_PasswordTxt.Tag = "General_Password";
            // 
            // c_UsernameTxt
            // 
            this.c_UsernameTxt.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.c_UsernameTxt.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.c_UsernameTxt.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c_UsernameTxt.ForeColor = System.Drawing.Color.Black;
            this.c_UsernameTxt.Location = new System.Drawing.Point(106, 3);
            this.c_UsernameTxt.Name = "c_UsernameTxt";
            this.c_UsernameTxt.Size = new System.Drawing.Size(300, 23);
            this.c_UsernameTxt.TabIndex = 0;
            this.c_UsernameTxt.Tag = "General_Username";
            // 
            // c_UserNameLbl
            // 
            this.c_UserNameLbl.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.c_UserNameLbl.AutoSize = true;
            this.c_UserNameLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c_UserNameLbl.ForeColor = System.Drawing.Color.White;
            this.c_UserNameLbl.Location = new System.Drawing.Point(3, 2);
            this.c_UserNameLbl.Name = "c_UserNameLbl";
            this.c_UserNameLbl.Size = new System.Drawing.Size(97, 24);
            this.c_UserNameLbl.TabIndex = 2;
            this.c_UserNameLbl.Tag = "General_Username";
            this.c_UserNameLbl.Text = "Username";
            // 
            // c_LoginImg
            // 
            this.c_LoginImg.AccessibleName = this.c_PleaseLoginLbl.AccessibleName;
            this.c_LoginImg.Image = global::Obvorix.UI.Controls.Properties.Resources.ModernUIRightArrow;
            this.c_LoginImg.Location = new System.Drawing.Point(412, 32);
            this.c_LoginImg.Name = "c_LoginImg";
            this.c_LoginImg.Size = new System.Drawing.Size(40, 40);
            this.c_LoginImg.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.c_LoginImg.TabIndex = 5;
            this.c_LoginImg.TabStop = false;
            this.c_LoginImg.Click += new System.EventHandler(this.c_LoginImg_Click);
            this.c_LoginImg.MouseEnter += new System.EventHandler(this.c_LoginImg_MouseEnter);
            this.c_LoginImg.MouseLeave += new System.EventHandler(this.c_LoginImg_MouseLeave);
            // 
            // c_PasswordLbl
            // 
            this.c_PasswordLbl.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.c_PasswordLbl.AutoSize = true;
            this.c_PasswordLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c_PasswordLbl.ForeColor = System.Drawing.Color.White;
            this.c_PasswordLbl.Location = new System.Drawing.Point(3, 40);
            this.c_PasswordLbl.Name = "c_PasswordLbl";
            this.c_PasswordLbl.Size = new System.Drawing.Size(92, 24);
            this.c_PasswordLbl.TabIndex = 3;
            this.c_PasswordLbl.Tag = "General_Password";
            this.c_PasswordLbl.Text = "Password";
            // 
            // LoginFrm
            // 
            this.AccessibleName = "Console Login";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(92)))), ((int)(((byte)(132)))));
            this.ClientSize = new System.Drawing.Size(1008, 729);
            this.ControlBox = false;
            this.Controls.Add(this.c_ContentPnl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = false;
            this.Location = new System.Drawing.Point(0, 0);
            this.MaximizeBox = false;
            this.Name = "ObvorixLoginFrm";
            this.Text = "Obvorix Login";
            this.TopMost = false;
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Controls.SetChildIndex(this.c_ContentPnl, 0);
            this.c_ContentPnl.ResumeLayout(false);
            this.c_ContentPnl.PerformLayout();
            this.c_RegistrationLayoutPnl.ResumeLayout(false);
            this.c_RegistrationLayoutPnl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c_NewUserImg)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.doubleBufferedTableLayoutPanel1.ResumeLayout(false);
            this.doubleBufferedTableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c_LoginImg)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
