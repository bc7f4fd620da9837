/*
 * Shows a modal dialog where a candidate picks or types an exam group, checks it with the server
 * and hands the chosen group back through the ExamGroup property. When shown, LoadInfo fills the
 * drop-down from the candidate's assigned groups in the application settings and pre-fills any
 * group the candidate already has. The checkbox, list selection, Validate link and OK link all
 * lead into ValidateExamGroup, which takes the group number from the list when a real entry is
 * picked and otherwise from the text box. OK closes the dialog only when validation passes, and
 * Cancel clears ExamGroup before closing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Obvorix.BusinessLogic;
using Obvorix.Common;
using Obvorix.Common.Web.Services;
using EllaRen.UI;
using Obvorix.Data;
using Newtonsoft.Json;

namespace Obvorix.UI.Controls.PathwayControls
{
    public class ConfirmPathwayExamGroupControl : ModernUIModalPopupFrm
    {
        private System.ComponentModel.IContainer components;

        private TableLayoutPanel c_ExamGroupPnl;
        private Label c_ExamGroupNote1;
        private Label c_ExamGroupNote2;
        private CheckBox c_ExamGroupChk;
        private Label c_AssignedExamGroupLbl;
        private TextBox c_ExamGroupNumber;
        private Label c_ExamGroupLbl;
        private ComboBox c_AssignedExamGroupList;
        private TELBEZOLinkLabel c_ValidateBtn;
        private TELBEZOLinkLabel c_CancelBtn;
        private TELBEZOLinkLabel c_OKBtn;
        private Label c_ExamGroupName;
        private Label c_ExamGroupNameLbl;
        private Label c_TeacherLbl;
        private Label c_Teacher;        

        /// <summary>
        /// Set only by the OK and Cancel handlers. It is null after Cancel, and also null after OK
        /// when no group number above zero was given.
        /// </summary>
        public ExamGroup ExamGroup
        {
            get;
            set;
        }

        public ConfirmPathwayExamGroupControl()
        {
            InitializeComponent();

            // Runs after InitializeComponent so the localized header replaces the designer's fixed
            // caption.
            this.Text = LocalizationManager.localStrings.Label_ExamGroup_Header;

            // This must follow InitializeComponent, which sets AutoSize to true. Turning it off
            // keeps the panel at bridator designed size.
            c_ExamGroupPnl.AutoSize = false;
            c_ExamGroupPnl.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // LoadInfo reads application settings and binds data, so it is skipped when the form
            // is drawn in the designer.
            if (!this.DesignMode)
            {
                LoadInfo();
            }

            c_ValidateBtn.SetColors();
            c_OKBtn.SetColors();
            c_CancelBtn.SetColors();

            c_AssignedExamGroupList.Select();
            c_AssignedExamGroupList.Focus();
        }

        private void LoadInfo()
        {
            // Keys are ClassroomIDs, and -1 marks the placeholder at index 0. Dictionary.Add
            // throws ArgumentException if two assigned groups share a ClassroomID.
            Dictionary<int, string> examGroupList = new Dictionary<int, string>();
            if (!TELBEZOApplicationSettings.Instance.CandidateExamData.IsNull(c => c.CandidateExamAssociation.ExamGroups)
                && TELBEZOApplicationSettings.Instance.CandidateExamData.CandidateExamAssociation.ExamGroups.Length > 0)
            {
                examGroupList.Add(-1, LocalizationManager.localStrings.Label_ExamGroup_SelectExamGroup);
                foreach (ExamGroup eg in TELBEZOApplicationSettings.Instance.CandidateExamData.CandidateExamAssociation.ExamGroups)
                {
                    // For example, ClassroomID 1234 named "Algebra" shows as "1234 - Algebra".
                    examGroupList.Add(eg.ClassroomID, string.Format("{0} - {1}", eg.ClassroomID, eg.Name));
                }
            }
            else
            {
                // With no assigned groups the list holds only this entry, so SelectedIndex stays 0
                // and validation always reads the text box.
                examGroupList.Add(-1, LocalizationManager.localStrings.Label_ExamGroup_NoAssignedExamGroups);
            }
       
            this.c_AssignedExamGroupList.DataSource = new BindingSource(examGroupList, null);
            // DisplayMember and ValueMember name the Value and Key properties of the KeyValuePair
            // items that the BindingSource exposes.
            c_AssignedExamGroupList.DisplayMember = "Value";
            c_AssignedExamGroupList.ValueMember = "Key";

            if (!TELBEZOApplicationSettings.Instance.CandidateExamData.IsNull(c => c.ExamGroup)
                && TELBEZOApplicationSettings.Instance.CandidateExamData.ExamGroup.ClassroomID != 0)
            {
                // Checked is set before the text fields because a change fires
                // c_ExamGroupChk_CheckedChanged, which clears the number box and resets the list.
                // Filling the box first would get it wiped.
                this.c_ExamGroupChk.Checked = true;
                this.c_ExamGroupNumber.Enabled = true;
                this.c_AssignedExamGroupList.Enabled = true;

                this.c_ExamGroupNumber.Text = TELBEZOApplicationSettings.Instance.CandidateExamData.ExamGroup.ClassroomID.ToString();
                this.c_ExamGroupName.Text = TELBEZOApplicationSettings.Instance.CandidateExamData.ExamGroup.Name;
                this.c_Teacher.Text = string.Format("{0} {1}", TELBEZOApplicationSettings.Instance.CandidateExamData.ExamGroup.TeacherFirstname,
                                                                TELBEZOApplicationSettings.Instance.CandidateExamData.ExamGroup.TeacherLastname);
                this.c_TeacherLbl.Visible = true;
                this.c_ExamGroupNameLbl.Visible = true;
            }
            else
            {
                this.c_ExamGroupChk.Checked = false;
                this.c_ExamGroupNumber.Enabled = false;
                this.c_AssignedExamGroupList.Enabled = false;

                this.c_ExamGroupNumber.Text = "";
                this.c_ExamGroupName.Text = "";
                this.c_Teacher.Text = "";
                this.c_TeacherLbl.Visible = false;
                this.c_ExamGroupNameLbl.Visible = false;
            }
        }

        /// <summary>
        /// Returns true in two cases: a number of zero or below, which means no group and leaves
        /// examGroup null, or a group the server confirms, which sets examGroup. A null result or a
        /// non-zero ErrorCode returns false. The name and teacher labels are cleared whenever no
        /// group was confirmed.
        /// </summary>
        private bool ValidateExamGroup(bool showMessage, out ExamGroup examGroup)
        {
            bool isValid = false;
            examGroup = null;

            bool reset = true;
            int examGroupNumber;
            TELBEZORole role = TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.CurrentTestCenter;
            // Index 0 always holds the placeholder, so only a higher index is a real assigned
            // group.
            if (c_AssignedExamGroupList.SelectedIndex > 0)
            {
                examGroupNumber = c_AssignedExamGroupList.SelectedValue.ToIntegerOrDefault(-1);
            }
            else
            {
                examGroupNumber = c_ExamGroupNumber.Text.ToIntegerOrDefault(-1);
            }

            // Non-positive numbers skip the server call and count as "no group". For example, an
            // empty box, if it converts to the -1 default, passes validation with a null group.
            if(examGroupNumber > 0)
            {
                // A missing role or ExamVersion sends -1 for that argument, and the call still
                // goes ahead.
                int customerId = role == null ? -1 : role.CustomerID.ToIntegerOrDefault(-1);
                int examVersionId = TELBEZOApplicationSettings.Instance.CandidateExamData.IsNull(c => c.ExamVersion) ? -1 : TELBEZOApplicationSettings.Instance.CandidateExamData.ExamVersion.ExamVersionID;
                APIResult result = ConsoleAPI.ValidateExamGroup(customerId, examGroupNumber, examVersionId, TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.SystemConfiguration.TELBEZOLanguageCode);

                if (result != null)
                {
                    if (result.StatusInfo.ErrorCode != 0)
                    {
                        if (showMessage)
                        {
                            ShowMessageBox(result.StatusInfo.FriendlyMessage);
                        }
                    }
                    else
                    {
                        // Data is read dynamically, and its Classrooms member is turned back into
                        // JSON text, parsed as a list, and its first item taken. An empty list
                        // makes the [0] index throw.
                        examGroup = JsonConvert.DeserializeObject<List<ExamGroup>>(((dynamic)result.Data).Classrooms.ToString())[0];

                        if (examGroup != null)
                        {
                            this.c_ExamGroupName.Text = examGroup.Name;
                            this.c_Teacher.Text = string.Format("{0} {1}", examGroup.TeacherFirstname, examGroup.TeacherLastname);
                            this.c_TeacherLbl.Visible = true;
                            this.c_ExamGroupNameLbl.Visible = true;

                            isValid = true;
                            reset = false;
                        }
                    }
                }
            }
            else
            {
                isValid = true;
            }

            if (reset)
            {
                this.c_ExamGroupName.Text = "";
                this.c_Teacher.Text = "";
                this.c_TeacherLbl.Visible = false;
                this.c_ExamGroupNameLbl.Visible = false;
            }

            return isValid;
        }

        private void c_AssignedExamGroupList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The number box is usable only while the placeholder is selected. Picking an assigned
            // group clears the box and validates silently, which fills in that group's name and
            // teacher.
            this.c_ExamGroupNumber.Enabled = this.c_AssignedExamGroupList.SelectedIndex == 0;
            this.c_ExamGroupNumber.Text = "";
            ExamGroup eg;
            ValidateExamGroup(false, out eg);
        }

        private void c_OKBtn_Click(object sender, EventArgs e)
        {
            ExamGroup eg;
            // Passes true so the server's friendly message explains a rejected number, and the
            // dialog stays open on failure.
            if (ValidateExamGroup(true, out eg))
            {
                ExamGroup = eg;
                DialogResult = System.Windows.Forms.DialogResult.OK;
                Close();
            }
        }

        private void c_CancelBtn_Click(object sender, EventArgs e)
        {
            ExamGroup = null;
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
            Close();
        }

        private void c_ExamGroupChk_CheckedChanged(object sender, EventArgs e)
        {
            // Unchecking clears the box and returns the list to the placeholder, so a later OK
            // sees no number and returns a null group.
            this.c_ExamGroupNumber.Enabled = this.c_ExamGroupChk.Checked;
            this.c_AssignedExamGroupList.Enabled = this.c_ExamGroupChk.Checked;
            this.c_ExamGroupNumber.Text = "";
            if (c_AssignedExamGroupList.Items.Count > 0)
            {
                c_AssignedExamGroupList.SelectedIndex = 0;
            }
        }

        private void c_ValidateBtn_Click(object sender, EventArgs e)
        {
            ExamGroup eg;
            ValidateExamGroup(true, out eg);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out a 4-column table at 40/20/20/20 percent with 10 rows, held to 725 pixels wide
        /// by equal minimum and maximum sizes. OK, Cancel, Validate, the checkbox and the list are
        /// wired to their handlers here.
        /// </summary>
        private void InitializeComponent()
        {
            this.c_ExamGroupPnl = new TableLayoutPanel();
            this.c_ExamGroupNote1 = new Label();
            this.c_OKBtn = new TELBEZOLinkLabel();
            this.c_CancelBtn = new TELBEZOLinkLabel();
            this.c_ExamGroupNote2 = new Label();
            this.c_ExamGroupChk = new CheckBox();
            this.c_AssignedExamGroupLbl = new Label();
            this.c_AssignedExamGroupList = new ComboBox();
            this.c_ExamGroupLbl = new Label();
            this.c_ExamGroupNumber = new TextBox();
            this.c_ValidateBtn = new TELBEZOLinkLabel();
            this.c_ExamGroupName = new Label();
            this.c_ExamGroupNameLbl = new Label();
            this.c_TeacherLbl = new Label();
            this.c_Teacher = new Label();
            this.c_ExamGroupPnl.SuspendLayout();
            this.SuspendLayout();
            // 
            // c_ExamGroupPnl
            // 
            this.c_ExamGroupPnl.AutoSize = true;
            this.c_ExamGroupPnl.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.c_ExamGroupPnl.ColumnCount = 4;
            this.c_ExamGroupPnl.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 40F));
            this.c_ExamGroupPnl.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 20F));
            this.c_ExamGroupPnl.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 20F));
            this.c_ExamGroupPnl.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 20F));
            this.c_ExamGroupPnl.Controls.Add(this.c_ExamGroupNote1, 0, 0);
            this.c_ExamGroupPnl.Controls.Add(this.c_OKBtn, 2, 9);
            this.c_ExamGroupPnl.Controls.Add(this.c_CancelBtn, 3, 9);
            this.c_ExamGroupPnl.Controls.Add(this.c_ExamGroupNote2, 0, 2);
            this.c_ExamGroupPnl.Controls.Add(this.c_ExamGroupChk, 0, 4);
            this.c_ExamGroupPnl.Controls.Add(this.c_AssignedExamGroupLbl, 0, 5);
            this.c_ExamGroupPnl.Controls.Add(this.c_AssignedExamGroupList, 1, 5);
            this.c_ExamGroupPnl.Controls.Add(this.c_ExamGroupLbl, 0, 6);
            this.c_ExamGroupPnl.Controls.Add(this.c_ExamGroupNumber, 1, 6);
            this.c_ExamGroupPnl.Controls.Add(this.c_ValidateBtn, 2, 6);
            this.c_ExamGroupPnl.Controls.Add(this.c_ExamGroupName, 1, 7);
            this.c_ExamGroupPnl.Controls.Add(this.c_ExamGroupNameLbl, 0, 7);
            this.c_ExamGroupPnl.Controls.Add(this.c_TeacherLbl, 0, 8);
            this.c_ExamGroupPnl.Controls.Add(this.c_Teacher, 1, 8);
            this.c_ExamGroupPnl.Location = new Point(2, 3);
            this.c_ExamGroupPnl.MaximumSize = new Size(725, 0);
            this.c_ExamGroupPnl.MinimumSize = new Size(725, 0);
            this.c_ExamGroupPnl.Name = "c_ExamGroupPnl";
            this.c_ExamGroupPnl.RowCount = 10;
            this.c_ExamGroupPnl.RowStyles.Add(new RowStyle());
            this.c_ExamGroupPnl.RowStyles.Add(new RowStyle(SizeType.Absolute, 25F));
            this.c_ExamGroupPnl.RowStyles.Add(new RowStyle());
            this.c_ExamGroupPnl.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.c_ExamGroupPnl.RowStyles.Add(new RowStyle());
            this.c_ExamGroupPnl.RowStyles.Add(new RowStyle());
            this.c_ExamGroupPnl.RowStyles.Add(new RowStyle());
            this.c_ExamGroupPnl.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            this.c_ExamGroupPnl.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            this.c_ExamGroupPnl.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            this.c_ExamGroupPnl.Size = new Size(725, 376);
            this.c_ExamGroupPnl.TabIndex = 0;
            // 
            // c_ExamGroupNote1
            // 
            this.c_ExamGroupNote1.AutoSize = true;
            this.c_ExamGroupPnl.SetColumnSpan(this.c_ExamGroupNote1, 4);
            this.c_ExamGroupNote1.Font = new Font("Segoe UI Semilight", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.c_ExamGroupNote1.ForeColor = Color.White;
            this.c_ExamGroupNote1.Location = new Point(3, 0);
            this.c_ExamGroupNote1.MaximumSize = new Size(725, 0);
            this.c_ExamGroupNote1.MinimumSize = new Size(0, 70);
            this.c_ExamGroupNote1.Name = "c_ExamGroupNote1";
            this.c_ExamGroupNote1.Size = new Size(219, 70);
            this.c_ExamGroupNote1.TabIndex = 0;
            this.c_ExamGroupNote1.Tag = "Label_ExamGroup_Disclaimer2";
            this.c_ExamGroupNote1.Text = "if you would like to associate...";
            // 
            // c_OKBtn
            // 
            this.c_OKBtn.AutoSize = true;
            this.c_OKBtn.BorderStyle = BorderStyle.None;
            this.c_OKBtn.Dock = DockStyle.Fill;
            this.c_OKBtn.Font = new Font("Segoe UI Semilight", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.c_OKBtn.ForeColor = Color.FromArgb(255, 192, 0);
            this.c_OKBtn.IsLink = true;
            this.c_OKBtn.Location = new Point(435, 346);
            this.c_OKBtn.Margin = new Padding(0);
            this.c_OKBtn.MinimumSize = new Size(75, 0);
            this.c_OKBtn.Name = "c_OKBtn";
            this.c_OKBtn.ReadOnly = true;
            this.c_OKBtn.ScrollBars = RichTextBoxScrollBars.None;
            this.c_OKBtn.ShowMouseFocus = true;
            this.c_OKBtn.Size = new Size(145, 30);
            this.c_OKBtn.TabIndex = 3;
            this.c_OKBtn.Tag = "General_Ok";
            this.c_OKBtn.Text = "ok";
            this.c_OKBtn.Click += new EventHandler(this.c_OKBtn_Click);
            // 
            // c_CancelBtn
            // 
            this.c_CancelBtn.AutoSize = true;
            this.c_CancelBtn.BorderStyle = BorderStyle.None;
            this.c_CancelBtn.Dock = DockStyle.Fill;
            this.c_CancelBtn.Font = new Font("Segoe UI Semilight", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.c_CancelBtn.ForeColor = Color.FromArgb(255, 192, 0);
            this.c_CancelBtn.IsLink = true;
            this.c_CancelBtn.Location = new Point(580, 346);
            this.c_CancelBtn.Margin = new Padding(0);
            this.c_CancelBtn.MinimumSize = new Size(75, 0);
            this.c_CancelBtn.Name = "c_CancelBtn";
            this.c_CancelBtn.ReadOnly = true;
            this.c_CancelBtn.ScrollBars = RichTextBoxScrollBars.None;
            this.c_CancelBtn.ShowMouseFocus = true;
            this.c_CancelBtn.Size = new Size(145, 30);
            this.c_CancelBtn.TabIndex = 4;
            this.c_CancelBtn.Tag = "General_Cancel";
            this.c_CancelBtn.Text = "cancel";
            this.c_CancelBtn.Click += new EventHandler(this.c_CancelBtn_Click);
            // 
            // c_ExamGroupNote2
            // 
            this.c_ExamGroupNote2.AutoSize = true;
            this.c_ExamGroupPnl.SetColumnSpan(this.c_ExamGroupNote2, 4);
            this.c_ExamGroupNote2.Font = new Font("Segoe UI Semilight", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.c_ExamGroupNote2.ForeColor = Color.White;
            this.c_ExamGroupNote2.Location = new Point(3, 95);
            this.c_ExamGroupNote2.MaximumSize = new Size(725, 0);
            this.c_ExamGroupNote2.MinimumSize = new Size(725, 70);
            this.c_ExamGroupNote2.Name = "c_ExamGroupNote2";
            this.c_ExamGroupNote2.Size = new Size(725, 70);
            this.c_ExamGroupNote2.TabIndex = 1;
            this.c_ExamGroupNote2.Tag = "Label_ExamGroup_Disclaimer";
            this.c_ExamGroupNote2.Text = "by joining an exam group...";
            // 
            // c_ExamGroupChk
            // 
            this.c_ExamGroupChk.AutoSize = true;
            this.c_ExamGroupPnl.SetColumnSpan(this.c_ExamGroupChk, 4);
            this.c_ExamGroupChk.Font = new Font("Segoe UI Semilight", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.c_ExamGroupChk.ForeColor = Color.White;
            this.c_ExamGroupChk.Location = new Point(3, 188);
            this.c_ExamGroupChk.MaximumSize = new Size(725, 0);
            this.c_ExamGroupChk.Name = "c_ExamGroupChk";
            this.c_ExamGroupChk.Size = new Size(440, 25);
            this.c_ExamGroupChk.TabIndex = 4;
            this.c_ExamGroupChk.Tag = "Label_ExamGroup_ExamGroupQuestion";
            this.c_ExamGroupChk.Text = "i would like to associate my exam results to an exam group? ";
            this.c_ExamGroupChk.UseVisualStyleBackColor = true;
            this.c_ExamGroupChk.CheckedChanged += new EventHandler(this.c_ExamGroupChk_CheckedChanged);
            // 
            // c_AssignedExamGroupLbl
            // 
            this.c_AssignedExamGroupLbl.AutoSize = true;
            this.c_AssignedExamGroupLbl.Font = new Font("Segoe UI Semilight", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.c_AssignedExamGroupLbl.ForeColor = Color.White;
            this.c_AssignedExamGroupLbl.Location = new Point(3, 216);
            this.c_AssignedExamGroupLbl.Name = "c_AssignedExamGroupLbl";
            this.c_AssignedExamGroupLbl.Size = new Size(174, 21);
            this.c_AssignedExamGroupLbl.TabIndex = 9;
            this.c_AssignedExamGroupLbl.Tag = "Label_ExamGroup_PreRegistered,General_Colon";
            this.c_AssignedExamGroupLbl.Text = "registered exam groups:";
            // 
            // c_AssignedExamGroupList
            // 
            this.c_ExamGroupPnl.SetColumnSpan(this.c_AssignedExamGroupList, 3);
            this.c_AssignedExamGroupList.DropDownStyle = ComboBoxStyle.DropDownList;
            this.c_AssignedExamGroupList.DropDownWidth = 400;
            this.c_AssignedExamGroupList.Font = new Font("Segoe UI Semilight", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.c_AssignedExamGroupList.FormattingEnabled = true;
            this.c_AssignedExamGroupList.Location = new Point(293, 219);
            this.c_AssignedExamGroupList.Name = "c_AssignedExamGroupList";
            this.c_AssignedExamGroupList.Size = new Size(312, 29);
            this.c_AssignedExamGroupList.TabIndex = 0;
            this.c_AssignedExamGroupList.SelectedIndexChanged += new EventHandler(this.c_AssignedExamGroupList_SelectedIndexChanged);
            // 
            // c_ExamGroupLbl
            // 
            this.c_ExamGroupLbl.AutoSize = true;
            this.c_ExamGroupLbl.Font = new Font("Segoe UI Semilight", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.c_ExamGroupLbl.ForeColor = Color.White;
            this.c_ExamGroupLbl.Location = new Point(3, 251);
            this.c_ExamGroupLbl.Name = "c_ExamGroupLbl";
            this.c_ExamGroupLbl.Size = new Size(169, 21);
            this.c_ExamGroupLbl.TabIndex = 10;
            this.c_ExamGroupLbl.Tag = "Label_ExamGroup_Join,General_Colon";
            this.c_ExamGroupLbl.Text = "join a new exam group:";
            // 
            // c_ExamGroupNumber
            // 
            this.c_ExamGroupNumber.Font = new Font("Segoe UI Semilight", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.c_ExamGroupNumber.Location = new Point(293, 254);
            this.c_ExamGroupNumber.Name = "c_ExamGroupNumber";
            this.c_ExamGroupNumber.Size = new Size(139, 29);
            this.c_ExamGroupNumber.TabIndex = 1;
            // 
            // c_ValidateBtn
            // 
            this.c_ValidateBtn.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left));
            this.c_ValidateBtn.AutoSize = true;
            this.c_ValidateBtn.BorderStyle = BorderStyle.None;
            this.c_ExamGroupPnl.SetColumnSpan(this.c_ValidateBtn, 2);
            this.c_ValidateBtn.Font = new Font("Segoe UI Semilight", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.c_ValidateBtn.ForeColor = Color.FromArgb(255, 192, 0);
            this.c_ValidateBtn.IsLink = true;
            this.c_ValidateBtn.Location = new Point(445, 251);
            this.c_ValidateBtn.Margin = new Padding(10, 0, 0, 0);
            this.c_ValidateBtn.Name = "c_ValidateBtn";
            this.c_ValidateBtn.ReadOnly = true;
            this.c_ValidateBtn.ScrollBars = RichTextBoxScrollBars.None;
            this.c_ValidateBtn.ShowMouseFocus = true;
            this.c_ValidateBtn.Size = new Size(62, 35);
            this.c_ValidateBtn.TabIndex = 2;
            this.c_ValidateBtn.Tag = "General_Validate";
            this.c_ValidateBtn.Text = "validate";
            this.c_ValidateBtn.Click += new EventHandler(this.c_ValidateBtn_Click);
            // 
            // c_ExamGroupName
            // 
            this.c_ExamGroupName.AutoSize = true;
            this.c_ExamGroupPnl.SetColumnSpan(this.c_ExamGroupName, 3);
            this.c_ExamGroupName.Font = new Font("Segoe UI Semilight", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.c_ExamGroupName.ForeColor = Color.White;
            this.c_ExamGroupName.Location = new Point(293, 286);
            this.c_ExamGroupName.Name = "c_ExamGroupName";
            this.c_ExamGroupName.Size = new Size(48, 21);
            this.c_ExamGroupName.TabIndex = 14;
            this.c_ExamGroupName.Tag = "Label_ExamGroup_Join,General_Colon";
            this.c_ExamGroupName.Text = "name";
            // 
            // c_ExamGroupNameLbl
            // 
            this.c_ExamGroupNameLbl.AutoSize = true;
            this.c_ExamGroupNameLbl.Font = new Font("Segoe UI Semilight", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.c_ExamGroupNameLbl.ForeColor = Color.White;
            this.c_ExamGroupNameLbl.Location = new Point(3, 286);
            this.c_ExamGroupNameLbl.Name = "c_ExamGroupNameLbl";
            this.c_ExamGroupNameLbl.Padding = new Padding(15, 0, 0, 0);
            this.c_ExamGroupNameLbl.Size = new Size(152, 21);
            this.c_ExamGroupNameLbl.TabIndex = 15;
            this.c_ExamGroupNameLbl.Tag = "Label_ExamGroupName,General_Colon";
            this.c_ExamGroupNameLbl.Text = "exam group name:";
            // 
            // c_TeacherLbl
            // 
            this.c_TeacherLbl.AutoSize = true;
            this.c_TeacherLbl.Font = new Font("Segoe UI Semilight", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.c_TeacherLbl.ForeColor = Color.White;
            this.c_TeacherLbl.Location = new Point(3, 316);
            this.c_TeacherLbl.Name = "c_TeacherLbl";
            this.c_TeacherLbl.Padding = new Padding(15, 0, 0, 0);
            this.c_TeacherLbl.Size = new Size(121, 21);
            this.c_TeacherLbl.TabIndex = 16;
            this.c_TeacherLbl.Tag = "Label_ExamGroupTeacher,General_Colon";
            this.c_TeacherLbl.Text = "teacher name:";
            // 
            // c_Teacher
            // 
            this.c_Teacher.AutoSize = true;
            this.c_ExamGroupPnl.SetColumnSpan(this.c_Teacher, 3);
            this.c_Teacher.Font = new Font("Segoe UI Semilight", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.c_Teacher.ForeColor = Color.White;
            this.c_Teacher.Location = new Point(293, 316);
            this.c_Teacher.Name = "c_Teacher";
            this.c_Teacher.Size = new Size(60, 21);
            this.c_Teacher.TabIndex = 17;
            this.c_Teacher.Tag = "Label_ExamGroup_Join,General_Colon";
            this.c_Teacher.Text = "teacher";
            // 
            // ConfirmPathwayExamGroupControl
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(730, 382);
            this.Controls.Add(this.c_ExamGroupPnl);
            this.Location = new Point(0, 0);
            this.MinimumSize = new Size(100, 39);
            this.Name = "ConfirmPathwayExamGroupControl";
            this.Opacity = 1D;
            this.Tag = "";
            this.Text = " exam group selection";
            this.c_ExamGroupPnl.ResumeLayout(false);
            this.c_ExamGroupPnl.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
