namespace EllaRen.Controls
{
    partial class ConsoleSettingsConnectionControl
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
            this.c_ObvorixLbl = new EllaRen.UI.ClearTypeLabel();
            this.c_RemoteSettingsLbl = new EllaRen.UI.ClearTypeLabel();
            this.clearTypeLabel2 = new EllaRen.UI.ClearTypeLabel();
            this.c_ListenForConnectionsPortLbl = new EllaRen.UI.ClearTypeLabel();
            this.c_ListenForConnectionsOnPortTxt = new EllaRen.UI.ClearTypeTextBox();
            this.c_ProxyAddressLbl = new EllaRen.UI.ClearTypeLabel();
            this.c_ProxyPortLbl = new EllaRen.UI.ClearTypeLabel();
            this.c_ProxyUsernameLbl = new EllaRen.UI.ClearTypeLabel();
            this.c_ProxyPasswordLbl = new EllaRen.UI.ClearTypeLabel();
            this.c_ConfirmProxyPasswordLbl = new EllaRen.UI.ClearTypeLabel();
            this.c_ProxyAddressTxt = new EllaRen.UI.ClearTypeTextBox();
            this.c_ProxyPortTxt = new EllaRen.UI.ClearTypeTextBox();
            this.c_ProxyUsernameTxt = new EllaRen.UI.ClearTypeTextBox();
            this.c_ProxyPasswordTxt = new EllaRen.UI.ClearTypeTextBox();
            this.c_ConfirmProxyPasswordTxt = new EllaRen.UI.ClearTypeTextBox();
            this.c_ConnectionPnl = new System.Windows.Forms.TableLayoutPanel();
            this.c_ConnectThroughLANLbl = new EllaRen.UI.ClearTypeLabel();
            this.c_DisconnectedLbl = new EllaRen.UI.ClearTypeLabel();
            this.c_ConnectThroughLANRadio = new EllaRen.UI.ClearTypeRadioButton();
            this.c_DisconnectedRadio = new EllaRen.UI.ClearTypeRadioButton();
            this.c_DirectConnectRadio = new EllaRen.UI.ClearTypeRadioButton();
            this.c_DirectConnectLbl = new EllaRen.UI.ParentWrappingHorizontalLabel();
            this.c_AllowRemoteConnectionsPnl = new System.Windows.Forms.TableLayoutPanel();
            this.c_AllowRemoteConnectionsChk = new EllaRen.UI.ClearTypeCheckBox();
            this.c_AllowRemoteConnectionsLbl = new EllaRen.UI.ClearTypeLabel();
            this.c_UseProxyPnl = new System.Windows.Forms.TableLayoutPanel();
            this.c_UseProxyServerChk = new EllaRen.UI.ClearTypeCheckBox();
            this.c_UseProxyServerLbl = new EllaRen.UI.ClearTypeLabel();
            this.clearTypeLabel1 = new EllaRen.UI.ClearTypeLabel();
            this.clearTypeLabel3 = new EllaRen.UI.ClearTypeLabel();
            this.c_ConnectThroughLANAddressTxt = new EllaRen.UI.ClearTypeTextBox();
            this.c_ConnectThroughLANPortTxt = new EllaRen.UI.ClearTypeTextBox();
            this.c_MainLayoutPnl.SuspendLayout();
            this.c_ConnectionPnl.SuspendLayout();
            this.c_AllowRemoteConnectionsPnl.SuspendLayout();
            this.c_UseProxyPnl.SuspendLayout();
            this.SuspendLayout();
            // 
            // c_MainLayoutPnl
            // 
            this.c_MainLayoutPnl.AutoSize = true;
            this.c_MainLayoutPnl.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.c_MainLayoutPnl.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(3)))), ((int)(((byte)(61)))), ((int)(((byte)(107)))));
            this.c_MainLayoutPnl.ColumnCount = 4;
            this.c_MainLayoutPnl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.c_MainLayoutPnl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.c_MainLayoutPnl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.c_MainLayoutPnl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.c_MainLayoutPnl.Controls.Add(this.c_ObvorixLbl, 0, 0);
            this.c_MainLayoutPnl.Controls.Add(this.c_RemoteSettingsLbl, 0, 15);
            this.c_MainLayoutPnl.Controls.Add(this.clearTypeLabel2, 0, 7);
            this.c_MainLayoutPnl.Controls.Add(this.c_ListenForConnectionsPortLbl, 1, 17);
            this.c_MainLayoutPnl.Controls.Add(this.c_ListenForConnectionsOnPortTxt, 2, 17);
            this.c_MainLayoutPnl.Controls.Add(this.c_ProxyAddressLbl, 1, 9);
            this.c_MainLayoutPnl.Controls.Add(this.c_ProxyPortLbl, 1, 10);
            this.c_MainLayoutPnl.Controls.Add(this.c_ProxyUsernameLbl, 1, 11);
            this.c_MainLayoutPnl.Controls.Add(this.c_ProxyPasswordLbl, 1, 12);
            this.c_MainLayoutPnl.Controls.Add(this.c_ConfirmProxyPasswordLbl, 1, 13);
            this.c_MainLayoutPnl.Controls.Add(this.c_ProxyAddressTxt, 2, 9);
            this.c_MainLayoutPnl.Controls.Add(this.c_ProxyPortTxt, 2, 10);
            this.c_MainLayoutPnl.Controls.Add(this.c_ProxyUsernameTxt, 2, 11);
            this.c_MainLayoutPnl.Controls.Add(this.c_ProxyPasswordTxt, 2, 12);
            this.c_MainLayoutPnl.Controls.Add(this.c_ConfirmProxyPasswordTxt, 2, 13);
            this.c_MainLayoutPnl.Controls.Add(this.c_ConnectionPnl, 1, 1);
            this.c_MainLayoutPnl.Controls.Add(this.c_AllowRemoteConnectionsPnl, 1, 16);
            this.c_MainLayoutPnl.Controls.Add(this.c_UseProxyPnl, 1, 8);
            this.c_MainLayoutPnl.Controls.Add(this.clearTypeLabel1, 1, 4);
            this.c_MainLayoutPnl.Controls.Add(this.clearTypeLabel3, 1, 5);
            this.c_MainLayoutPnl.Controls.Add(this.c_ConnectThroughLANAddressTxt, 2, 4);
            this.c_MainLayoutPnl.Controls.Add(this.c_ConnectThroughLANPortTxt, 2, 5);
            this.c_MainLayoutPnl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c_MainLayoutPnl.Location = new System.Drawing.Point(0, 0);
            this.c_MainLayoutPnl.Name = "c_MainLayoutPnl";
            this.c_MainLayoutPnl.RowCount = 18;
            this.c_MainLayoutPnl.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.c_MainLayoutPnl.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.c_MainLayoutPnl.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.c_MainLayoutPnl.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.c_MainLayoutPnl.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.c_MainLayoutPnl.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.c_MainLayoutPnl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.c_MainLayoutPnl.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.c_MainLayoutPnl.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.c_MainLayoutPnl.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.c_MainLayoutPnl.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.c_MainLayoutPnl.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.c_MainLayoutPnl.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.c_MainLayoutPnl.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.c_MainLayoutPnl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.c_MainLayoutPnl.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.c_MainLayoutPnl.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.c_MainLayoutPnl.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.c_MainLayoutPnl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.c_MainLayoutPnl.Size = new System.Drawing.Size(539, 416);
            this.c_MainLayoutPnl.TabIndex = 0;
            // 
            // c_ObvorixLbl
            // 
            this.c_ObvorixLbl.AutoSize = true;
            this.c_MainLayoutPnl.SetColumnSpan(this.c_ObvorixLbl, 3);
            this.c_ObvorixLbl.Font = new System.Drawing.Font("Segoe WP SemiLight", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c_ObvorixLbl.ForeColor = System.Drawing.Color.White;
            this.c_ObvorixLbl.Location = new System.Drawing.Point(3, 0);
            this.c_ObvorixLbl.MinimumSize = new System.Drawing.Size(200, 0);
            this.c_ObvorixLbl.Name = "c_ObvorixLbl";
            this.c_ObvorixLbl.Size = new System.Drawing.Size(200, 25);
            this.c_ObvorixLbl.TabIndex = 0;
            this.c_ObvorixLbl.Text = "Obvorix";
            // 
            // c_RemoteSettingsLbl
            // 
            this.c_RemoteSettingsLbl.AutoSize = true;
            this.c_MainLayoutPnl.SetColumnSpan(this.c_RemoteSettingsLbl, 3);
            this.c_RemoteSettingsLbl.Font = new System.Drawing.Font("Segoe WP SemiLight", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c_RemoteSettingsLbl.ForeColor = System.Drawing.Color.White;
            this.c_RemoteSettingsLbl.Location = new System.Drawing.Point(3, 338);
            this.c_RemoteSettingsLbl.MinimumSize = new System.Drawing.Size(200, 0);
            this.c_RemoteSettingsLbl.Name = "c_RemoteSettingsLbl";
            this.c_RemoteSettingsLbl.Size = new System.Drawing.Size(200, 25);
            this.c_RemoteSettingsLbl.TabIndex = 4;
            this.c_RemoteSettingsLbl.Tag = "Settings_Connection_RemoteSettings_Label_Title";
            this.c_RemoteSettingsLbl.Text = "remote settings";
            // 
            // clearTypeLabel2
            // 
            this.clearTypeLabel2.AutoSize = true;
            this.c_MainLayoutPnl.SetColumnSpan(this.clearTypeLabel2, 3);
            this.clearTypeLabel2.Font = new System.Drawing.Font("Segoe WP SemiLight", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.clearTypeLabel2.ForeColor = System.Drawing.Color.White;
            this.clearTypeLabel2.Location = new System.Drawing.Point(3, 151);
            this.clearTypeLabel2.MinimumSize = new System.Drawing.Size(200, 0);
            this.clearTypeLabel2.Name = "clearTypeLabel2";
            this.clearTypeLabel2.Size = new System.Drawing.Size(200, 25);
            this.clearTypeLabel2.TabIndex = 6;
            this.clearTypeLabel2.Tag = "OrgAdminSettings_ExamWizard_Title_Proxy";
            this.clearTypeLabel2.Text = "proxy";
            // 
            // c_ListenForConnectionsPortLbl
            // 
            this.c_ListenForConnectionsPortLbl.AutoSize = true;
            this.c_ListenForConnectionsPortLbl.Font = new System.Drawing.Font("Segoe UI Semilight", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c_ListenForConnectionsPortLbl.ForeColor = System.Drawing.Color.White;
            this.c_ListenForConnectionsPortLbl.Location = new System.Drawing.Point(53, 390);
            this.c_ListenForConnectionsPortLbl.MinimumSize = new System.Drawing.Size(200, 0);
            this.c_ListenForConnectionsPortLbl.Name = "c_ListenForConnectionsPortLbl";
            this.c_ListenForConnectionsPortLbl.Padding = new System.Windows.Forms.Padding(25, 0, 0, 0);
            this.c_ListenForConnectionsPortLbl.Size = new System.Drawing.Size(200, 21);
            this.c_ListenForConnectionsPortLbl.TabIndex = 8;
            this.c_ListenForConnectionsPortLbl.Tag = "Settings_Connection_RemoteSettings_Label_ListenOnPort";
            this.c_ListenForConnectionsPortLbl.Text = "listen on port";
            // 
            // c_ListenForConnectionsOnPortTxt
            // 
            this.c_ListenForConnectionsOnPortTxt.Location = new System.Drawing.Point(286, 393);
            this.c_ListenForConnectionsOnPortTxt.Name = "c_ListenForConnectionsOnPortTxt";
            this.c_ListenForConnectionsOnPortTxt.Size = new System.Drawing.Size(100, 20);
            this.c_ListenForConnectionsOnPortTxt.TabIndex = 9;
            // 
            // c_ProxyAddressLbl
            // 
            this.c_ProxyAddressLbl.AutoSize = true;
            this.c_ProxyAddressLbl.Font = new System.Drawing.Font("Segoe UI Semilight", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c_ProxyAddressLbl.ForeColor = System.Drawing.Color.White;
            this.c_ProxyAddressLbl.Location = new System.Drawing.Point(53, 203);
            this.c_ProxyAddressLbl.MinimumSize = new System.Drawing.Size(200, 0);
            this.c_ProxyAddressLbl.Name = "c_ProxyAddressLbl";
            this.c_ProxyAddressLbl.Padding = new System.Windows.Forms.Padding(25, 0, 0, 0);
            this.c_ProxyAddressLbl.Size = new System.Drawing.Size(200, 21);
            this.c_ProxyAddressLbl.TabIndex = 11;
            this.c_ProxyAddressLbl.Tag = "Label_Proxy_ServerAddress";
            this.c_ProxyAddressLbl.Text = "address";
            // 
            // c_ProxyPortLbl
            // 
            this.c_ProxyPortLbl.AutoSize = true;
            this.c_ProxyPortLbl.Font = new System.Drawing.Font("Segoe UI Semilight", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c_ProxyPortLbl.ForeColor = System.Drawing.Color.White;
            this.c_ProxyPortLbl.Location = new System.Drawing.Point(53, 229);
            this.c_ProxyPortLbl.MinimumSize = new System.Drawing.Size(200, 0);
            this.c_ProxyPortLbl.Name = "c_ProxyPortLbl";
            this.c_ProxyPortLbl.Padding = new System.Windows.Forms.Padding(25, 0, 0, 0);
            this.c_ProxyPortLbl.Size = new System.Drawing.Size(200, 21);
            this.c_ProxyPortLbl.TabIndex = 12;
            this.c_ProxyPortLbl.Tag = "Label_Proxy_ServerPort";
            this.c_ProxyPortLbl.Text = "port";
            // 
            // c_ProxyUsernameLbl
            // 
            this.c_ProxyUsernameLbl.AutoSize = true;
            this.c_ProxyUsernameLbl.Font = new System.Drawing.Font("Segoe UI Semilight", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c_ProxyUsernameLbl.ForeColor = System.Drawing.Color.White;
            this.c_ProxyUsernameLbl.Location = new System.Drawing.Point(53, 255);
            this.c_ProxyUsernameLbl.MinimumSize = new System.Drawing.Size(200, 0);
            this.c_ProxyUsernameLbl.Name = "c_ProxyUsernameLbl";
            this.c_ProxyUsernameLbl.Padding = new System.Windows.Forms.Padding(25, 0, 0, 0);
            this.c_ProxyUsernameLbl.Size = new System.Drawing.Size(200, 21);
            this.c_ProxyUsernameLbl.TabIndex = 13;
            this.c_ProxyUsernameLbl.Tag = "General_Username";
            this.c_ProxyUsernameLbl.Text = "username";
            // 
            // c_ProxyPasswordLbl
            // 
            this.c_ProxyPasswordLbl.AutoSize = true;
            this.c_ProxyPasswordLbl.Font = new System.Drawing.Font("Segoe UI Semilight", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c_ProxyPasswordLbl.ForeColor = System.Drawing.Color.White;
            this.c_ProxyPasswordLbl.Location = new System.Drawing.Point(53, 281);
            this.c_ProxyPasswordLbl.MinimumSize = new System.Drawing.Size(200, 0);
            this.c_ProxyPasswordLbl.Name = "c_ProxyPasswordLbl";
            this.c_ProxyPasswordLbl.Padding = new System.Windows.Forms.Padding(25, 0, 0, 0);
            this.c_ProxyPasswordLbl.Size = new System.Drawing.Size(200, 21);
            this.c_ProxyPasswordLbl.TabIndex = 14;
            this.c_ProxyPasswordLbl.Tag = "General_Password";
            this.c_ProxyPasswordLbl.Text = "password";
            // 
            // c_ConfirmProxyPasswordLbl
            // 
            this.c_ConfirmProxyPasswordLbl.AutoSize = true;
            this.c_ConfirmProxyPasswordLbl.Font = new System.Drawing.Font("Segoe UI Semilight", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c_ConfirmProxyPasswordLbl.ForeColor = System.Drawing.Color.White;
            this.c_ConfirmProxyPasswordLbl.Location = new System.Drawing.Point(53, 307);
            this.c_ConfirmProxyPasswordLbl.MinimumSize = new System.Drawing.Size(200, 0);
            this.c_ConfirmProxyPasswordLbl.Name = "c_ConfirmProxyPasswordLbl";
            this.c_ConfirmProxyPasswordLbl.Padding = new System.Windows.Forms.Padding(25, 0, 0, 0);
            this.c_ConfirmProxyPasswordLbl.Size = new System.Drawing.Size(200, 21);
            this.c_ConfirmProxyPasswordLbl.TabIndex = 15;
            this.c_ConfirmProxyPasswordLbl.Tag = "General_Confirm";
            this.c_ConfirmProxyPasswordLbl.Text = "confirm";
            // 
            // c_ProxyAddressTxt
            // 
            this.c_ProxyAddressTxt.Location = new System.Drawing.Point(286, 206);
            this.c_ProxyAddressTxt.Name = "c_ProxyAddressTxt";
            this.c_ProxyAddressTxt.Size = new System.Drawing.Size(250, 20);
            this.c_ProxyAddressTxt.TabIndex = 16;
            // 
            // c_ProxyPortTxt
            // 
            this.c_ProxyPortTxt.Location = new System.Drawing.Point(286, 232);
            this.c_ProxyPortTxt.Name = "c_ProxyPortTxt";
            this.c_ProxyPortTxt.Size = new System.Drawing.Size(100, 20);
            this.c_ProxyPortTxt.TabIndex = 17;
            // 
            // c_ProxyUsernameTxt
            // 
            this.c_ProxyUsernameTxt.Location = new System.Drawing.Point(286, 258);
            this.c_ProxyUsernameTxt.Name = "c_ProxyUsernameTxt";
            this.c_ProxyUsernameTxt.Size = new System.Drawing.Size(250, 20);
            this.c_ProxyUsernameTxt.TabIndex = 18;
            // 
            // c_ProxyPasswordTxt
            // 
            this.c_ProxyPasswordTxt.Location = new System.Drawing.Point(286, 284);
            this.c_ProxyPasswordTxt.Name = "c_ProxyPasswordTxt";
            this.c_ProxyPasswordTxt.PasswordChar = '*';
            this.c_ProxyPasswordTxt.Size = new System.Drawing.Size(250, 20);
            this.c_ProxyPasswordTxt.TabIndex = 19;
            // 
            // c_ConfirmProxyPasswordTxt
            // 
            this.c_ConfirmProxyPasswordTxt.Location = new System.Drawing.Point(286, 310);
            this.c_ConfirmProxyPasswordTxt.Name = "c_ConfirmProxyPasswordTxt";
            this.c_ConfirmProxyPasswordTxt.PasswordChar = '*';
            this.c_ConfirmProxyPasswordTxt.Size = new System.Drawing.Size(250, 20);
            this.c_ConfirmProxyPasswordTxt.TabIndex = 20;
            // 
            // c_ConnectionPnl
            // 
            this.c_ConnectionPnl.AutoSize = true;
            this.c_ConnectionPnl.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.c_ConnectionPnl.ColumnCount = 2;
            this.c_ConnectionPnl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.c_ConnectionPnl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.c_ConnectionPnl.Controls.Add(this.c_ConnectThroughLANLbl, 1, 2);
            this.c_ConnectionPnl.Controls.Add(this.c_DisconnectedLbl, 1, 1);
            this.c_ConnectionPnl.Controls.Add(this.c_ConnectThroughLANRadio, 0, 2);
            this.c_ConnectionPnl.Controls.Add(this.c_DisconnectedRadio, 0, 1);
            this.c_ConnectionPnl.Controls.Add(this.c_DirectConnectRadio, 0, 0);
            this.c_ConnectionPnl.Controls.Add(this.c_DirectConnectLbl, 1, 0);
            this.c_ConnectionPnl.Location = new System.Drawing.Point(53, 28);
            this.c_ConnectionPnl.Name = "c_ConnectionPnl";
            this.c_ConnectionPnl.RowCount = 3;
            this.c_ConnectionPnl.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.c_ConnectionPnl.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.c_ConnectionPnl.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.c_ConnectionPnl.Size = new System.Drawing.Size(226, 63);
            this.c_ConnectionPnl.TabIndex = 21;
            // 
            // c_ConnectThroughLANLbl
            // 
            this.c_ConnectThroughLANLbl.AutoSize = true;
            this.c_ConnectThroughLANLbl.Font = new System.Drawing.Font("Segoe UI Semilight", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c_ConnectThroughLANLbl.ForeColor = System.Drawing.Color.White;
            this.c_ConnectThroughLANLbl.Location = new System.Drawing.Point(23, 42);
            this.c_ConnectThroughLANLbl.MinimumSize = new System.Drawing.Size(200, 0);
            this.c_ConnectThroughLANLbl.Name = "c_ConnectThroughLANLbl";
            this.c_ConnectThroughLANLbl.Size = new System.Drawing.Size(200, 21);
            this.c_ConnectThroughLANLbl.TabIndex = 1;
            this.c_ConnectThroughLANLbl.Tag = "Settings_Connection_Obvorix_Label_ConnectUsingLANHost";
            this.c_ConnectThroughLANLbl.Text = "connect through LAN";
            // 
            // c_DisconnectedLbl
            // 
            this.c_DisconnectedLbl.AutoSize = true;
            this.c_DisconnectedLbl.Font = new System.Drawing.Font("Segoe UI Semilight", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c_DisconnectedLbl.ForeColor = System.Drawing.Color.White;
            this.c_DisconnectedLbl.Location = new System.Drawing.Point(23, 21);
            this.c_DisconnectedLbl.MinimumSize = new System.Drawing.Size(200, 0);
            this.c_DisconnectedLbl.Name = "c_DisconnectedLbl";
            this.c_DisconnectedLbl.Size = new System.Drawing.Size(200, 21);
            this.c_DisconnectedLbl.TabIndex = 1;
            this.c_DisconnectedLbl.Tag = "Settings_Connection_Obvorix_Label_Disconnected";
            this.c_DisconnectedLbl.Text = "disconnected";
            // 
            // c_ConnectThroughLANRadio
            // 
            this.c_ConnectThroughLANRadio.AutoSize = true;
            this.c_ConnectThroughLANRadio.Location = new System.Drawing.Point(3, 45);
            this.c_ConnectThroughLANRadio.Name = "c_ConnectThroughLANRadio";
            this.c_ConnectThroughLANRadio.Size = new System.Drawing.Size(14, 13);
            this.c_ConnectThroughLANRadio.TabIndex = 0;
            this.c_ConnectThroughLANRadio.TabStop = true;
            this.c_ConnectThroughLANRadio.UseVisualStyleBackColor = true;
            // 
            // c_DisconnectedRadio
            // 
            this.c_DisconnectedRadio.AutoSize = true;
            this.c_DisconnectedRadio.Location = new System.Drawing.Point(3, 24);
            this.c_DisconnectedRadio.Name = "c_DisconnectedRadio";
            this.c_DisconnectedRadio.Size = new System.Drawing.Size(14, 13);
            this.c_DisconnectedRadio.TabIndex = 0;
            this.c_DisconnectedRadio.TabStop = true;
            this.c_DisconnectedRadio.UseVisualStyleBackColor = true;
            // 
            // c_DirectConnectRadio
            // 
            this.c_DirectConnectRadio.AutoSize = true;
            this.c_DirectConnectRadio.Location = new System.Drawing.Point(3, 3);
            this.c_DirectConnectRadio.Name = "c_DirectConnectRadio";
            this.c_DirectConnectRadio.Size = new System.Drawing.Size(14, 13);
            this.c_DirectConnectRadio.TabIndex = 0;
            this.c_DirectConnectRadio.TabStop = true;
            this.c_DirectConnectRadio.UseVisualStyleBackColor = true;
            // 
            // c_DirectConnectLbl
            // 
            this.c_DirectConnectLbl.AutoSize = true;
            this.c_DirectConnectLbl.Font = new System.Drawing.Font("Segoe UI Semilight", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c_DirectConnectLbl.ForeColor = System.Drawing.Color.White;
            this.c_DirectConnectLbl.Location = new System.Drawing.Point(23, 0);
            this.c_DirectConnectLbl.MinimumSize = new System.Drawing.Size(200, 0);
            this.c_DirectConnectLbl.Name = "c_DirectConnectLbl";
            this.c_DirectConnectLbl.Size = new System.Drawing.Size(200, 21);
            this.c_DirectConnectLbl.TabIndex = 1;
            this.c_DirectConnectLbl.Tag = "Settings_Connection_Obvorix_Label_DirectConnect";
            this.c_DirectConnectLbl.Text = "direct connect";
            // 
            // c_AllowRemoteConnectionsPnl
            // 
            this.c_AllowRemoteConnectionsPnl.AutoSize = true;
            this.c_AllowRemoteConnectionsPnl.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.c_AllowRemoteConnectionsPnl.ColumnCount = 2;
            this.c_AllowRemoteConnectionsPnl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.c_AllowRemoteConnectionsPnl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.c_AllowRemoteConnectionsPnl.Controls.Add(this.c_AllowRemoteConnectionsChk, 0, 0);
            this.c_AllowRemoteConnectionsPnl.Controls.Add(this.c_AllowRemoteConnectionsLbl, 1, 0);
            this.c_AllowRemoteConnectionsPnl.Location = new System.Drawing.Point(53, 366);
            this.c_AllowRemoteConnectionsPnl.Name = "c_AllowRemoteConnectionsPnl";
            this.c_AllowRemoteConnectionsPnl.RowCount = 1;
            this.c_AllowRemoteConnectionsPnl.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.c_AllowRemoteConnectionsPnl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 21F));
            this.c_AllowRemoteConnectionsPnl.Size = new System.Drawing.Size(227, 21);
            this.c_AllowRemoteConnectionsPnl.TabIndex = 25;
            // 
            // c_AllowRemoteConnectionsChk
            // 
            this.c_AllowRemoteConnectionsChk.AutoSize = true;
            this.c_AllowRemoteConnectionsChk.Location = new System.Drawing.Point(3, 3);
            this.c_AllowRemoteConnectionsChk.Name = "c_AllowRemoteConnectionsChk";
            this.c_AllowRemoteConnectionsChk.Size = new System.Drawing.Size(15, 14);
            this.c_AllowRemoteConnectionsChk.TabIndex = 0;
            this.c_AllowRemoteConnectionsChk.UseVisualStyleBackColor = true;
            // 
            // c_AllowRemoteConnectionsLbl
            // 
            this.c_AllowRemoteConnectionsLbl.AutoSize = true;
            this.c_AllowRemoteConnectionsLbl.Font = new System.Drawing.Font("Segoe UI Semilight", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c_AllowRemoteConnectionsLbl.ForeColor = System.Drawing.Color.White;
            this.c_AllowRemoteConnectionsLbl.Location = new System.Drawing.Point(24, 0);
            this.c_AllowRemoteConnectionsLbl.MinimumSize = new System.Drawing.Size(200, 0);
            this.c_AllowRemoteConnectionsLbl.Name = "c_AllowRemoteConnectionsLbl";
            this.c_AllowRemoteConnectionsLbl.Size = new System.Drawing.Size(200, 21);
            this.c_AllowRemoteConnectionsLbl.TabIndex = 1;
            this.c_AllowRemoteConnectionsLbl.Tag = "Settings_Connection_RemoteSettings_Label_AllowRemoteConnections";
            this.c_AllowRemoteConnectionsLbl.Text = "allow remote connections";
            // 
            // c_UseProxyPnl
            // 
            this.c_UseProxyPnl.AutoSize = true;
            this.c_UseProxyPnl.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.c_UseProxyPnl.ColumnCount = 2;
            this.c_UseProxyPnl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.c_UseProxyPnl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.c_UseProxyPnl.Controls.Add(this.c_UseProxyServerChk, 0, 0);
            this.c_UseProxyPnl.Controls.Add(this.c_UseProxyServerLbl, 1, 0);
            this.c_UseProxyPnl.Location = new System.Drawing.Point(53, 179);
            this.c_UseProxyPnl.Name = "c_UseProxyPnl";
            this.c_UseProxyPnl.RowCount = 1;
            this.c_UseProxyPnl.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.c_UseProxyPnl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 21F));
            this.c_UseProxyPnl.Size = new System.Drawing.Size(227, 21);
            this.c_UseProxyPnl.TabIndex = 24;
            // 
            // c_UseProxyServerChk
            // 
            this.c_UseProxyServerChk.AutoSize = true;
            this.c_UseProxyServerChk.Location = new System.Drawing.Point(3, 3);
            this.c_UseProxyServerChk.Name = "c_UseProxyServerChk";
            this.c_UseProxyServerChk.Size = new System.Drawing.Size(15, 14);
            this.c_UseProxyServerChk.TabIndex = 0;
            this.c_UseProxyServerChk.UseVisualStyleBackColor = true;
            // 
            // c_UseProxyServerLbl
            // 
            this.c_UseProxyServerLbl.AutoSize = true;
            this.c_UseProxyServerLbl.Font = new System.Drawing.Font("Segoe UI Semilight", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c_UseProxyServerLbl.ForeColor = System.Drawing.Color.White;
            this.c_UseProxyServerLbl.Location = new System.Drawing.Point(24, 0);
            this.c_UseProxyServerLbl.MinimumSize = new System.Drawing.Size(200, 0);
            this.c_UseProxyServerLbl.Name = "c_UseProxyServerLbl";
            this.c_UseProxyServerLbl.Size = new System.Drawing.Size(200, 21);
            this.c_UseProxyServerLbl.TabIndex = 1;
            this.c_UseProxyServerLbl.Tag = "Label_Proxy_UseProxy";
            this.c_UseProxyServerLbl.Text = "use a proxy";
            // 
            // clearTypeLabel1
            // 
            this.clearTypeLabel1.AutoSize = true;
            this.clearTypeLabel1.Font = new System.Drawing.Font("Segoe UI Semilight", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.clearTypeLabel1.ForeColor = System.Drawing.Color.White;
            this.clearTypeLabel1.Location = new System.Drawing.Point(53, 94);
            this.clearTypeLabel1.MinimumSize = new System.Drawing.Size(200, 0);
            this.clearTypeLabel1.Name = "clearTypeLabel1";
            this.clearTypeLabel1.Padding = new System.Windows.Forms.Padding(25, 0, 0, 0);
            this.clearTypeLabel1.Size = new System.Drawing.Size(200, 21);
            this.clearTypeLabel1.TabIndex = 26;
            this.clearTypeLabel1.Tag = "Label_Proxy_ServerAddress";
            this.clearTypeLabel1.Text = "address";
            // 
            // clearTypeLabel3
            // 
            this.clearTypeLabel3.AutoSize = true;
            this.clearTypeLabel3.Font = new System.Drawing.Font("Segoe UI Semilight", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.clearTypeLabel3.ForeColor = System.Drawing.Color.White;
            this.clearTypeLabel3.Location = new System.Drawing.Point(53, 120);
            this.clearTypeLabel3.MinimumSize = new System.Drawing.Size(200, 0);
            this.clearTypeLabel3.Name = "clearTypeLabel3";
            this.clearTypeLabel3.Padding = new System.Windows.Forms.Padding(25, 0, 0, 0);
            this.clearTypeLabel3.Size = new System.Drawing.Size(200, 21);
            this.clearTypeLabel3.TabIndex = 27;
            this.clearTypeLabel3.Tag = "Label_Proxy_ServerPort";
            this.clearTypeLabel3.Text = "port";
            // 
            // c_ConnectThroughLANAddressTxt
            // 
            this.c_ConnectThroughLANAddressTxt.Location = new System.Drawing.Point(286, 97);
            this.c_ConnectThroughLANAddressTxt.Name = "c_ConnectThroughLANAddressTxt";
            this.c_ConnectThroughLANAddressTxt.Size = new System.Drawing.Size(250, 20);
            this.c_ConnectThroughLANAddressTxt.TabIndex = 28;
            // 
            // c_ConnectThroughLANPortTxt
            // 
            this.c_ConnectThroughLANPortTxt.Location = new System.Drawing.Point(286, 123);
            this.c_ConnectThroughLANPortTxt.Name = "c_ConnectThroughLANPortTxt";
            this.c_ConnectThroughLANPortTxt.Size = new System.Drawing.Size(100, 20);
            this.c_ConnectThroughLANPortTxt.TabIndex = 29;
            // 
            // ConsoleSettingsConnectionControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.c_MainLayoutPnl);
            this.Name = "ConsoleSettingsConnectionControl";
            this.Size = new System.Drawing.Size(539, 416);
            this.c_MainLayoutPnl.ResumeLayout(false);
            this.c_MainLayoutPnl.PerformLayout();
            this.c_ConnectionPnl.ResumeLayout(false);
            this.c_ConnectionPnl.PerformLayout();
            this.c_AllowRemoteConnectionsPnl.ResumeLayout(false);
            this.c_AllowRemoteConnectionsPnl.PerformLayout();
            this.c_UseProxyPnl.ResumeLayout(false);
            this.c_UseProxyPnl.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel c_MainLayoutPnl;
        private UI.ClearTypeLabel c_ObvorixLbl;
        private UI.ClearTypeLabel c_RemoteSettingsLbl;
        private UI.ClearTypeLabel clearTypeLabel2;
        private UI.ClearTypeLabel c_ListenForConnectionsPortLbl;
        private UI.ClearTypeTextBox c_ListenForConnectionsOnPortTxt;
        private UI.ClearTypeLabel c_ProxyAddressLbl;
        private UI.ClearTypeLabel c_ProxyPortLbl;
        private UI.ClearTypeLabel c_ProxyUsernameLbl;
        private UI.ClearTypeLabel c_ProxyPasswordLbl;
        private UI.ClearTypeLabel c_ConfirmProxyPasswordLbl;
        private UI.ClearTypeTextBox c_ProxyAddressTxt;
        private UI.ClearTypeTextBox c_ProxyPortTxt;
        private UI.ClearTypeTextBox c_ProxyUsernameTxt;
        private UI.ClearTypeTextBox c_ProxyPasswordTxt;
        private UI.ClearTypeTextBox c_ConfirmProxyPasswordTxt;
        private System.Windows.Forms.TableLayoutPanel c_ConnectionPnl;
        private UI.ClearTypeRadioButton c_DirectConnectRadio;
        private UI.ParentWrappingHorizontalLabel c_DirectConnectLbl;
        private System.Windows.Forms.TableLayoutPanel c_AllowRemoteConnectionsPnl;
        private UI.ClearTypeCheckBox c_AllowRemoteConnectionsChk;
        private UI.ClearTypeLabel c_AllowRemoteConnectionsLbl;
        private System.Windows.Forms.TableLayoutPanel c_UseProxyPnl;
        private UI.ClearTypeCheckBox c_UseProxyServerChk;
        private UI.ClearTypeLabel c_UseProxyServerLbl;
        private UI.ClearTypeRadioButton c_ConnectThroughLANRadio;
        private UI.ClearTypeLabel c_ConnectThroughLANLbl;
        private UI.ClearTypeRadioButton c_DisconnectedRadio;
        private UI.ClearTypeLabel c_DisconnectedLbl;
        private UI.ClearTypeLabel clearTypeLabel1;
        private UI.ClearTypeLabel clearTypeLabel3;
        private UI.ClearTypeTextBox c_ConnectThroughLANAddressTxt;
        private UI.ClearTypeTextBox c_ConnectThroughLANPortTxt;
    }
}
