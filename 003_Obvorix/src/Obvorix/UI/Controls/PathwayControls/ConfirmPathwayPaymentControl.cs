/*
 * Shows a modal dialog where the user picks how a candidate exam is paid for: from inventory, by
 * voucher, or by user license. For vouchers and licenses it fills a second list from the codes
 * assigned in the current candidate exam data, or lets the user type a code. On OK it normalises
 * the code, checks its format locally and then checks it through ConsoleAPI. Opening runs OnShown,
 * then LoadPaymentInfo, then SelectDefaultPaymentMethod. The payment list's selection handler then
 * calls the loader for the chosen method, which rebinds the code list and restores defaults.
 * PaymentLoaded tells that first pass apart from later changes the user makes. The caller reads
 * VoucherOrLicenseNumber and SelectedPaymentOption once the dialog closes with OK or Cancel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Drawing;
using EllaRen.UI;
using System.Windows.Forms;
using Obvorix.Common;
using Obvorix.Common.Web.Services;
using Obvorix.Data;
using Obvorix.BusinessLogic;
using System.Windows.Forms.VisualStyles;
using Microsoft.Win32;
using Enums = Obvorix.Data.Enums;

namespace Obvorix.UI.Controls.PathwayControls
{
    public class ConfirmPathwayPaymentControl : EllaRen.UI.ModernUIModalPopupFrm
    {
        #region Properties

        /// <summary>
        /// Result for the caller: the formatted code after a successful voucher or license check,
        /// null after Inventory or Cancel, and "" if OK failed validation. During loading it also
        /// holds the stored code that is restored into the text box.
        /// </summary>
        public string VoucherOrLicenseNumber { get; set; }
        /// <summary>
        /// Result for the caller; None after Cancel. OK sets it before validation, so it is already
        /// updated even when the dialog stays open.
        /// </summary>
        public Enums.PaymentOptions SelectedPaymentOption { get; set; }
        #endregion

        #region Private Properties
        /// <summary>
        /// False during the first load inside OnShown and true afterwards, because nothing resets
        /// it. LoadDefaultVoucherOrLicenseInfo and LoadInventoryInfo restore stored defaults only
        /// while it is false, and reset the fields once it is true.
        /// </summary>
        bool PaymentLoaded { get; set; }
        /// <summary>
        /// Last payment-list index the selection handler acted on. A selection event with the same
        /// index does not reload the code list.
        /// </summary>
        private int SelectedIndex { get; set; }
        /// <summary>
        /// True when the code list holds real assigned codes behind a "select" prompt at index 0.
        /// In that case index 0 means the user types a code in the text box.
        /// </summary>
        private bool AssignedVoucherOrLicense { get; set; }
        #endregion

        #region Constructors
        public ConfirmPathwayPaymentControl()
            : base()
        {
            // Text is set after InitializeComponent so the localised header replaces the
            // designer's default title.
            InitializeComponent();
            this.Text = LocalizationManager.localStrings.Label_PaymentMethod_Header;
        }
        #endregion

        #region Event Handlers

        protected override void OnShown(EventArgs e)
        {
            // Loading here rather than in the constructor reads CandidateExamData at the moment
            // the dialog is displayed.
            base.OnShown(e);
            // Reset to -1 so the first selection raised while the list is bound always passes the
            // index-change guard and loads bridator detail section.
            SelectedIndex = -1;
            LoadPaymentInfo();
            // Set only after LoadPaymentInfo, so every load triggered while binding and selecting
            // the default is treated as the first load.
            PaymentLoaded = true;

            // Set link labels (ok/cancel)
            c_OKBtn.SetColors();
            c_CancelBtn.SetColors();
            c_PaymentMethodList.Select(); c_PaymentMethodList.Focus();
        }

        private void LoadPaymentInfo()
        {
            // Results are cleared first, so values left from an earlier showing of the same form
            // are not returned.
            VoucherOrLicenseNumber = null;
            SelectedPaymentOption = Enums.PaymentOptions.None;
            Dictionary<int, string> PaymentOptionsData = new Dictionary<int, string>();

            // The keys must equal the int values of Enums.PaymentOptions.
            // SelectDefaultPaymentMethod and the selection handler compare against int casts of
            // that enum.
            PaymentOptionsData.Add(0, LocalizationManager.localStrings.Label_PaymentMethod_Inventory);
            PaymentOptionsData.Add(1, LocalizationManager.localStrings.Label_PaymentMethod_Voucher);
            PaymentOptionsData.Add(3, LocalizationManager.localStrings.Label_PaymentMethod_UserLicense);

            c_PaymentMethodList.DataSource = new BindingSource(PaymentOptionsData, null);
            c_PaymentMethodList.DisplayMember = "Value";
            c_PaymentMethodList.ValueMember = "Key";
            // Runs after ValueMember is set to "Key", which its SelectedValue assignment depends
            // on.
            SelectDefaultPaymentMethod();

        }


        /// <summary>
        /// Called last by the voucher and license loaders, after the code list has been rebound. It
        /// sets the code list selection, the text box and which controls are enabled.
        /// </summary>
        private void LoadDefaultVoucherOrLicenseInfo()
        {

            c_VoucherNumber.Text = "";

            // First load: restore what CandidateExamData already holds.
            if (!PaymentLoaded)
            {
                if (TELBEZOApplicationSettings.Instance.CandidateExamData != null)
                {
                    c_VoucherNumber.Enabled = true;
                    c_AssignedVoucherOrLicenseList.Enabled = true;

                    if (!String.IsNullOrEmpty(TELBEZOApplicationSettings.Instance.CandidateExamData.VoucherOrLicenseNumber))
                    {
                        VoucherOrLicenseNumber = TELBEZOApplicationSettings.Instance.CandidateExamData.VoucherOrLicenseNumber;
                        // Setting this re-enters the payment selection handler. If the stored
                        // option is the one being loaded, the index guard stops a second load.
                        c_PaymentMethodList.SelectedValue = (Int32)TELBEZOApplicationSettings.Instance.CandidateExamData.PaymentOption;
                        // FindString matches items whose text starts with the stored code. A miss
                        // returns -1, and the prompt at index 0 is selected instead.
                        var VoucherOrLicenseIndex = c_AssignedVoucherOrLicenseList.FindString(VoucherOrLicenseNumber);

                        if (VoucherOrLicenseIndex >= 0)
                        {
                            c_AssignedVoucherOrLicenseList.SelectedIndex = VoucherOrLicenseIndex;
                        }
                        else
                        {
                            c_AssignedVoucherOrLicenseList.SelectedIndex = 0;

                        }
                        c_VoucherNumber.Text = VoucherOrLicenseNumber;
                    }
                    else
                    {
                        c_AssignedVoucherOrLicenseList.SelectedIndex = 0;
                    }
                }
                else
                {
                    // Without candidate exam data, only inventory can be used, so code entry is
                    // disabled.
                    c_PaymentMethodList.SelectedValue = (Int32)Enums.PaymentOptions.Inventory;
                    c_AssignedVoucherOrLicenseList.SelectedIndex = 0;
                    c_VoucherNumber.Text = "";
                    c_VoucherNumber.Enabled = false;
                    c_AssignedVoucherOrLicenseList.Enabled = false;
                }
                if (c_AssignedVoucherOrLicenseList.Items.Count > 0)
                {
                    c_AssignedVoucherOrLicenseList.SelectedIndex = 0;
                }
            }
            else
            {
                // A later switch by the user: re-enable entry only when real assigned codes are
                // listed, and go back to the prompt item.
                if (AssignedVoucherOrLicense)
                {
                    c_VoucherNumber.Enabled = true;
                    c_AssignedVoucherOrLicenseList.Enabled = true;

                }
                c_AssignedVoucherOrLicenseList.SelectedIndex = 0;
                // Cleared so that the code-list handler, which copies this field into the text box
                // for index 0, shows no code from the earlier method.
                VoucherOrLicenseNumber = "";
            }
        }


        private void LoadVoucherInfo()
        {
            Dictionary<int, string> VoucherData = new Dictionary<int, string>();
            // The prompt is added under key -1 first so it lands at index 0, which the OK handlers
            // and the code-list handler treat as "type a code". Dictionary.Add throws on a
            // repeated key, so two vouchers sharing an ID, or a voucher whose ID is -1, stop the
            // load.
            if (!TELBEZOApplicationSettings.Instance.CandidateExamData.IsNull(c => c.CandidateExamAssociation.Vouchers) && TELBEZOApplicationSettings.Instance.CandidateExamData.CandidateExamAssociation.Vouchers.Length > 0)
            {

                VoucherData.Add(-1, LocalizationManager.localStrings.Label_PaymentMethod_Voucher_SelectVoucher);
                foreach (var item in TELBEZOApplicationSettings.Instance.CandidateExamData.CandidateExamAssociation.Vouchers)
                {
                    VoucherData.Add(item.VoucherID, item.VoucherString);
                }
                AssignedVoucherOrLicense = true;
            }
            else
            {
                // No assigned vouchers: the list shows one disabled placeholder and the user can
                // only type a code.
                PopulateNotAssignedVoucherOrLicense(ref VoucherData, LocalizationManager.localStrings.Label_PaymentMethod_Voucher_NoAssignedVouchers);
            }

            PopulateVoucherOrLicenseDropDown(VoucherData);
            c_VoucherNumberLbl.Text = LocalizationManager.localStrings.Label_PaymentMethod_Voucher_VoucherNumber + LocalizationManager.localStrings.General_Colon;
            c_AssignedVoucherLbl.Text = LocalizationManager.localStrings.Label_PaymentMethod_AssignedVouchers + LocalizationManager.localStrings.General_Colon;
            LoadDefaultVoucherOrLicenseInfo();
        }

        /// <summary>
        /// Same flow as LoadVoucherInfo, with assigned user licenses keyed by LicenseUserID and
        /// license wording on the labels.
        /// </summary>
        private void LoadUserLicenseInfo()
        {
            Dictionary<int, string> UserLicenseData = new Dictionary<int, string>();

            if (!TELBEZOApplicationSettings.Instance.CandidateExamData.IsNull(c => c.CandidateExamAssociation.UserLicenses) && TELBEZOApplicationSettings.Instance.CandidateExamData.CandidateExamAssociation.UserLicenses.Length > 0)
            {
                UserLicenseData.Add(-1, LocalizationManager.localStrings.Label_PaymentMethod_UserLicense_SelectLicense);
                foreach (var item in TELBEZOApplicationSettings.Instance.CandidateExamData.CandidateExamAssociation.UserLicenses)
                {
                    UserLicenseData.Add(item.LicenseUserID, item.LicenseString);
                }
                AssignedVoucherOrLicense = true;
            }
            else
            {
                PopulateNotAssignedVoucherOrLicense(ref UserLicenseData, LocalizationManager.localStrings.Label_PaymentMethod_UserLicense_NoAssignedLicenses);
            }

            PopulateVoucherOrLicenseDropDown(UserLicenseData);
            c_VoucherNumberLbl.Text = LocalizationManager.localStrings.Label_PaymentMethod_UserLicense_EnterLicense + LocalizationManager.localStrings.General_Colon;
            c_AssignedVoucherLbl.Text = LocalizationManager.localStrings.Label_PaymentMethod_UserLicense_AssignedLicenses + LocalizationManager.localStrings.General_Colon;
            LoadDefaultVoucherOrLicenseInfo();
        }

        /// <summary>
        /// On the first load this only disables code entry. After a user switch it also clears the
        /// text, sets the result option and removes any code selection.
        /// </summary>
        private void LoadInventoryInfo()
        {
            c_VoucherNumber.Enabled = false;
            c_AssignedVoucherOrLicenseList.Enabled = false;
            AssignedVoucherOrLicense = false;

            if (PaymentLoaded)
            {
                c_VoucherNumber.Text = "";

                SelectedPaymentOption = Enums.PaymentOptions.Inventory;

                if (c_AssignedVoucherOrLicenseList.SelectedIndex != -1)
                {
                    // Setting -1 raises the code-list handler. With AssignedVoucherOrLicense now
                    // false, that handler copies the empty list text into the disabled text box.
                    c_AssignedVoucherOrLicenseList.SelectedIndex = -1;
                }
            }
        }

        /// <summary>
        /// The code-list handler is detached while the data source and members change, so selection
        /// events raised during binding do not overwrite the text box or its enabled state.
        /// </summary>
        private void PopulateVoucherOrLicenseDropDown(Dictionary<int, string> VoucherOrLicense)
        {
            c_AssignedVoucherOrLicenseList.SelectedIndexChanged -= new EventHandler(c_AssignedVoucherList_SelectedIndexChanged);
            c_AssignedVoucherOrLicenseList.DataSource = new BindingSource(VoucherOrLicense, null);
            c_AssignedVoucherOrLicenseList.DisplayMember = "Value";
            c_AssignedVoucherOrLicenseList.ValueMember = "Key";
            c_AssignedVoucherOrLicenseList.SelectedIndexChanged += new EventHandler(c_AssignedVoucherList_SelectedIndexChanged);
        }

        /// <summary>
        /// Adds the single -1 placeholder and leaves only the text box usable.
        /// AssignedVoucherOrLicense becomes false, so index 0 is not treated as a prompt.
        /// </summary>
        private void PopulateNotAssignedVoucherOrLicense(ref Dictionary<int, string> noVoucherOrLicense, string NotAssignedValue)
        {
            noVoucherOrLicense.Add(-1, NotAssignedValue);
            c_VoucherNumber.Enabled = true;
            c_AssignedVoucherOrLicenseList.Enabled = false;
            AssignedVoucherOrLicense = false;
        }

        /// <summary>
        /// Falls back to Inventory unless the stored option is UserLicense, or Voucher with a
        /// stored code. For example, PaymentOption Voucher with an empty VoucherOrLicenseNumber
        /// selects Inventory.
        /// </summary>
        private void SelectDefaultPaymentMethod()
        {
            var DefaultSelectedIndex = Enums.PaymentOptions.Inventory;
            if (TELBEZOApplicationSettings.Instance.CandidateExamData != null)
            {
                if (TELBEZOApplicationSettings.Instance.CandidateExamData.PaymentOption != Enums.PaymentOptions.None)
                {
                    if (TELBEZOApplicationSettings.Instance.CandidateExamData.PaymentOption == Enums.PaymentOptions.UserLicense || (TELBEZOApplicationSettings.Instance.CandidateExamData.PaymentOption == Enums.PaymentOptions.Voucher && !String.IsNullOrEmpty(TELBEZOApplicationSettings.Instance.CandidateExamData.VoucherOrLicenseNumber)))
                    {
                        DefaultSelectedIndex = TELBEZOApplicationSettings.Instance.CandidateExamData.PaymentOption;
                        VoucherOrLicenseNumber = TELBEZOApplicationSettings.Instance.CandidateExamData.VoucherOrLicenseNumber;
                    }

                }
            }
            // Assigning SelectedValue raises the payment selection handler, which loads the
            // matching voucher, license or inventory section.
            c_PaymentMethodList.SelectedValue = (Int32)(DefaultSelectedIndex);
            c_PaymentMethodList.Focus();
        }

        /// <summary>
        /// Returns true only when the code passes the local format check and the API call returns a
        /// non-null result with ErrorCode 0. Format and API errors show a message box; other
        /// failures return false silently.
        /// </summary>
        private bool IsVoucherOrLicenseValid(String VoucherOrLicenseText, Enums.PaymentOptions PaymentOption, out String UpdatedString)
        {
            // Upper-casing lets typed lowercase codes match. Trim drops surrounding spaces before
            // the length checks.
            var FormattedString = VoucherOrLicenseText.ToUpper().Trim();

            var UpdatedTestCenter = TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.CurrentTestCenter;

            // Starts as the raw input, so a caller whose code fails the format check gets bridator own
            // text back unchanged. It becomes the formatted string only once the format check
            // passes.
            UpdatedString = VoucherOrLicenseText;

            if (PaymentOption == Enums.PaymentOptions.Voucher)
            {
                // A 16-character voucher with no dashes gets dashes every four characters, so
                // ABCD1234EFGH5678 becomes ABCD-1234-EFGH-5678. Input that already has dashes is
                // passed to the regex unchanged.
                if (FormattedString.Length == 16 && FormattedString.IndexOf('-') < 0)
                {
                    FormattedString = FormattedString.Substring(0, 4) + "-" + FormattedString.Substring(4, 4) + "-" + FormattedString.Substring(8, 4) + "-" + FormattedString.Substring(12);
                }
                if (!System.Text.RegularExpressions.Regex.IsMatch(FormattedString, "^[0-9A-Za-z]{4}-[0-9A-Za-z]{4}-[0-9A-Za-z]{4}-[0-9A-Za-z]{4}$"))
                {
                    ShowMessageBox(LocalizationManager.localStrings.Error_Voucher_InvalidVoucher);
                    return false;

                }
            }
            else if (PaymentOption == Enums.PaymentOptions.UserLicense)
            {
                // An 11-character license with no dashes is split 3-4-4, so ABC12345678 becomes
                // ABC-1234-5678.
                if (FormattedString.Length == 11 && FormattedString.IndexOf('-') < 0)
                {
                    FormattedString = FormattedString.Substring(0, 3) + "-" + FormattedString.Substring(3, 4) + "-" + FormattedString.Substring(7);
                }

                if (!System.Text.RegularExpressions.Regex.IsMatch(FormattedString, "^[0-9A-Za-z]{3}-[0-9A-Za-z]{4}-[0-9A-Za-z]{4}$"))
                {
                    ShowMessageBox(LocalizationManager.localStrings.Error_UserLicense_InvalidUserLicense);
                    return false;

                }
            }
            else
                return false;

            UpdatedString = FormattedString;

            // The customer ID is -1 when there is no current test centre, and 0 when bridator ID can't
            // be converted. The candidate ID falls back to -1, and so does the exam version ID
            // when there is no exam version.
            int customerId = UpdatedTestCenter == null ? -1 : UpdatedTestCenter.CustomerID.ToIntegerOrDefault(0);
            int CandidateID = TELBEZOApplicationSettings.Instance.AuthenticatedUser.UserInfo[0].CandidateID.ToIntegerOrDefault(-1);
            int ExamVersionID = !TELBEZOApplicationSettings.Instance.CandidateExamData.IsNull(d => d.ExamVersion) ? TELBEZOApplicationSettings.Instance.CandidateExamData.ExamVersion.ExamVersionID : -1;


            // This result is assigned but the return value depends only on apiResult.
            OperationResult result = OperationResult.CreateFailedResult("Defaulting to failure");

            APIResult apiResult = null;

            if (PaymentOption == Enums.PaymentOptions.Voucher)
            {
                // Only voucher validation sends the test centre's customer ID; license validation
                // does not.
                apiResult = ConsoleAPI.ValidateVoucher(CandidateID, customerId, ExamVersionID, FormattedString, TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.SystemConfiguration.TELBEZOLanguageCode);

            }
            else if (PaymentOption == Enums.PaymentOptions.UserLicense)
            {
                apiResult = ConsoleAPI.ValidateUserLicense(CandidateID, ExamVersionID, FormattedString, TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.SystemConfiguration.TELBEZOLanguageCode);
            }

            if (apiResult == null)
            {
                return false;
            }
            else if (apiResult.StatusInfo.ErrorCode != 0)
            {
                ShowMessageBox(apiResult.StatusInfo.FriendlyMessage);
                return false;
            }

            return true;
        }
        #endregion


        #region OK/Cancel Button Event Handlers
        /// <summary>
        /// Uses the selected assigned code when the code list is past its index-0 prompt, and
        /// otherwise the typed text. The dialog closes with OK only for Inventory or a code that
        /// validates; otherwise it stays open.
        /// </summary>
        private void c_OKBtn_Click(object sender, EventArgs e)
        {
            var confirmDetails = false;
            VoucherOrLicenseNumber = "";
            Enums.PaymentOptions PaymentMethodOption = Enums.PaymentOptions.None;

            // SelectedValue is the bound int key, and its string form is parsed back into the
            // enum.
            if (Enums.PaymentOptions.TryParse(c_PaymentMethodList.SelectedValue.ToString(), out PaymentMethodOption))
            {
                SelectedPaymentOption = PaymentMethodOption;

                if (PaymentMethodOption == Enums.PaymentOptions.Voucher || PaymentMethodOption == Enums.PaymentOptions.UserLicense)
                {
                    var UpdatedString = "";
                    if (c_AssignedVoucherOrLicenseList.SelectedIndex > 0)
                    {
                        UpdatedString = c_AssignedVoucherOrLicenseList.Text;
                    }
                    else
                    {
                        UpdatedString = c_VoucherNumber.Text;
                    }

                    if (IsVoucherOrLicenseValid(UpdatedString, PaymentMethodOption, out UpdatedString))
                    {
                        VoucherOrLicenseNumber = UpdatedString;
                        confirmDetails = true;
                    }

                }
                else
                {
                    VoucherOrLicenseNumber = null;
                    confirmDetails = true;
                }
            }

            if (confirmDetails)
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        /// <summary>
        /// Repeats the OK click logic for the Return key, so a change to one handler must also be
        /// made in the other.
        /// </summary>
        private void c_OKBtn_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                var confirmDetails = false;
                VoucherOrLicenseNumber = "";
                Enums.PaymentOptions PaymentMethodOption = Enums.PaymentOptions.None;

                if (Enums.PaymentOptions.TryParse(c_PaymentMethodList.SelectedValue.ToString(), out PaymentMethodOption))
                {
                    SelectedPaymentOption = PaymentMethodOption;

                    if (PaymentMethodOption == Enums.PaymentOptions.Voucher || PaymentMethodOption == Enums.PaymentOptions.UserLicense)
                    {
                        var UpdatedString = "";
                        if (c_AssignedVoucherOrLicenseList.SelectedIndex > 0)
                        {
                            UpdatedString = c_AssignedVoucherOrLicenseList.Text;
                        }
                        else
                        {
                            UpdatedString = c_VoucherNumber.Text;
                        }

                        if (IsVoucherOrLicenseValid(UpdatedString, PaymentMethodOption, out UpdatedString))
                        {
                            
                            VoucherOrLicenseNumber = UpdatedString;
                            confirmDetails = true;
                        }

                    }
                    else
                    {
                        VoucherOrLicenseNumber = null;
                        confirmDetails = true;
                    }
                }

                if (confirmDetails)
                {
                    DialogResult = DialogResult.OK;
                    Close();
                }
            }
        }

        /// <summary>
        /// Cancel always clears both results, so the caller cannot mistake a cancelled dialog for a
        /// chosen method.
        /// </summary>
        private void c_CancelBtn_Click(object sender, EventArgs e)
        {
            this.VoucherOrLicenseNumber = null;
            SelectedPaymentOption = Enums.PaymentOptions.None;
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Return-key twin of the Cancel click handler.
        /// </summary>
        private void c_CancelBtn_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.VoucherOrLicenseNumber = null;
                SelectedPaymentOption = Enums.PaymentOptions.None;
                DialogResult = DialogResult.Cancel;
                Close();
            }
        }
        #endregion



        /// <summary>
        /// Index 0 in a list of real assigned codes is the prompt, so typing is allowed and the
        /// remembered code is put back. Any other selection, including the placeholder of an
        /// unassigned list or -1, locks the text box and mirrors the list text into it.
        /// </summary>
        private void c_AssignedVoucherList_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (c_AssignedVoucherOrLicenseList.SelectedIndex == 0 && AssignedVoucherOrLicense)
            {
                c_VoucherNumber.Enabled = true;
                c_VoucherNumber.Text = VoucherOrLicenseNumber;
            }
            else
            {
                c_VoucherNumber.Enabled = false;
                c_VoucherNumber.Text = c_AssignedVoucherOrLicenseList.Text;
            }
        }

        /// <summary>
        /// Any value other than the voucher or license key, including the Inventory key, loads the
        /// inventory section.
        /// </summary>
        private void c_PaymentMethodList_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox comboBox = (ComboBox)sender;
            if (SelectedIndex != comboBox.SelectedIndex)
            {
                SelectedIndex = comboBox.SelectedIndex;
                if (c_PaymentMethodList.SelectedValue.ToString() == ((Int32)(Enums.PaymentOptions.Voucher)).ToString())
                {
                    LoadVoucherInfo();
                }
                else if (c_PaymentMethodList.SelectedValue.ToString() == ((Int32)(Enums.PaymentOptions.UserLicense)).ToString())
                {
                    LoadUserLicenseInfo();
                }
                else
                {

                    LoadInventoryInfo();
                }
            }
        }

        /// <summary>
        /// Disposes the designer component container when it exists, then defers to the base form.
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
        /// Builds a three-column, six-row table: payment method row, code list row, text box row
        /// and the OK and Cancel link labels in the last row. The text box forces upper-case
        /// typing.
        /// </summary>
        private void InitializeComponent()
        {
            this.c_PaymentMethodPanel = new System.Windows.Forms.TableLayoutPanel();
            this.c_PaymentMethodLbl = new System.Windows.Forms.Label();
            this.c_PaymentMethodList = new System.Windows.Forms.ComboBox();
            this.c_AssignedVoucherLbl = new System.Windows.Forms.Label();
            this.c_VoucherNumberLbl = new System.Windows.Forms.Label();
            this.c_AssignedVoucherOrLicenseList = new System.Windows.Forms.ComboBox();
            this.c_VoucherNumber = new System.Windows.Forms.TextBox();
            this.c_OKBtn = new EllaRen.UI.TELBEZOLinkLabel();
            this.c_CancelBtn = new EllaRen.UI.TELBEZOLinkLabel();
            this.c_PaymentMethodPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // c_PaymentMethodPanel
            // 
            this.c_PaymentMethodPanel.AutoSize = true;
            this.c_PaymentMethodPanel.BackColor = System.Drawing.Color.Transparent;
            this.c_PaymentMethodPanel.ColumnCount = 3;
            this.c_PaymentMethodPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.c_PaymentMethodPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.c_PaymentMethodPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 150F));
            this.c_PaymentMethodPanel.Controls.Add(this.c_PaymentMethodLbl, 0, 0);
            this.c_PaymentMethodPanel.Controls.Add(this.c_PaymentMethodList, 1, 0);
            this.c_PaymentMethodPanel.Controls.Add(this.c_AssignedVoucherLbl, 0, 2);
            this.c_PaymentMethodPanel.Controls.Add(this.c_VoucherNumberLbl, 0, 3);
            this.c_PaymentMethodPanel.Controls.Add(this.c_AssignedVoucherOrLicenseList, 1, 2);
            this.c_PaymentMethodPanel.Controls.Add(this.c_VoucherNumber, 1, 3);
            this.c_PaymentMethodPanel.Controls.Add(this.c_OKBtn, 1, 5);
            this.c_PaymentMethodPanel.Controls.Add(this.c_CancelBtn, 2, 5);
            this.c_PaymentMethodPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c_PaymentMethodPanel.Location = new System.Drawing.Point(0, 0);
            this.c_PaymentMethodPanel.Name = "c_PaymentMethodPanel";
            this.c_PaymentMethodPanel.RowCount = 6;
            this.c_PaymentMethodPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.c_PaymentMethodPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.c_PaymentMethodPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.c_PaymentMethodPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.c_PaymentMethodPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.c_PaymentMethodPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 38F));
            this.c_PaymentMethodPanel.Size = new System.Drawing.Size(439, 168);
            this.c_PaymentMethodPanel.TabIndex = 0;
            // 
            // c_PaymentMethodLbl
            // 
            this.c_PaymentMethodLbl.AutoSize = true;
            this.c_PaymentMethodLbl.Font = new System.Drawing.Font("Segoe UI Semilight", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c_PaymentMethodLbl.ForeColor = System.Drawing.Color.White;
            this.c_PaymentMethodLbl.Location = new System.Drawing.Point(3, 0);
            this.c_PaymentMethodLbl.Name = "c_PaymentMethodLbl";
            this.c_PaymentMethodLbl.Size = new System.Drawing.Size(130, 21);
            this.c_PaymentMethodLbl.TabIndex = 2;
            this.c_PaymentMethodLbl.Tag = "Label_PaymentMethod,General_Colon";
            this.c_PaymentMethodLbl.Text = "payment method:";
            // 
            // c_PaymentMethodList
            // 
            this.c_PaymentMethodPanel.SetColumnSpan(this.c_PaymentMethodList, 2);
            this.c_PaymentMethodList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.c_PaymentMethodList.DropDownWidth = 250;
            this.c_PaymentMethodList.Font = new System.Drawing.Font("Segoe UI Semilight", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c_PaymentMethodList.FormattingEnabled = true;
            this.c_PaymentMethodList.Location = new System.Drawing.Point(186, 3);
            this.c_PaymentMethodList.Name = "c_PaymentMethodList";
            this.c_PaymentMethodList.Size = new System.Drawing.Size(250, 29);
            this.c_PaymentMethodList.TabIndex = 0;
            this.c_PaymentMethodList.SelectedIndexChanged += new System.EventHandler(this.c_PaymentMethodList_SelectedIndexChanged);
            // 
            // c_AssignedVoucherLbl
            // 
            this.c_AssignedVoucherLbl.AutoSize = true;
            this.c_AssignedVoucherLbl.Font = new System.Drawing.Font("Segoe UI Semilight", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c_AssignedVoucherLbl.ForeColor = System.Drawing.Color.White;
            this.c_AssignedVoucherLbl.Location = new System.Drawing.Point(3, 60);
            this.c_AssignedVoucherLbl.Name = "c_AssignedVoucherLbl";
            this.c_AssignedVoucherLbl.Size = new System.Drawing.Size(140, 21);
            this.c_AssignedVoucherLbl.TabIndex = 4;
            this.c_AssignedVoucherLbl.Tag = "Label_PaymentMethod_AssignedVouchers,General_Colon";
            this.c_AssignedVoucherLbl.Text = "assigned vouchers:";
            // 
            // c_VoucherNumberLbl
            // 
            this.c_VoucherNumberLbl.AutoSize = true;
            this.c_VoucherNumberLbl.Font = new System.Drawing.Font("Segoe UI Semilight", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c_VoucherNumberLbl.ForeColor = System.Drawing.Color.White;
            this.c_VoucherNumberLbl.Location = new System.Drawing.Point(3, 95);
            this.c_VoucherNumberLbl.Name = "c_VoucherNumberLbl";
            this.c_VoucherNumberLbl.Size = new System.Drawing.Size(177, 21);
            this.c_VoucherNumberLbl.TabIndex = 6;
            this.c_VoucherNumberLbl.Tag = "Label_PaymentMethod_VoucherNumber,General_Colon";
            this.c_VoucherNumberLbl.Text = "enter a voucher number:";
            // 
            // c_AssignedVoucherOrLicenseList
            // 
            this.c_PaymentMethodPanel.SetColumnSpan(this.c_AssignedVoucherOrLicenseList, 2);
            this.c_AssignedVoucherOrLicenseList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.c_AssignedVoucherOrLicenseList.Font = new System.Drawing.Font("Segoe UI Semilight", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c_AssignedVoucherOrLicenseList.FormattingEnabled = true;
            this.c_AssignedVoucherOrLicenseList.Location = new System.Drawing.Point(186, 63);
            this.c_AssignedVoucherOrLicenseList.Name = "c_AssignedVoucherOrLicenseList";
            this.c_AssignedVoucherOrLicenseList.Size = new System.Drawing.Size(250, 29);
            this.c_AssignedVoucherOrLicenseList.TabIndex = 1;
            this.c_AssignedVoucherOrLicenseList.SelectedIndexChanged += new System.EventHandler(this.c_AssignedVoucherList_SelectedIndexChanged);
            // 
            // c_VoucherNumber
            // 
            this.c_VoucherNumber.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.c_PaymentMethodPanel.SetColumnSpan(this.c_VoucherNumber, 2);
            this.c_VoucherNumber.Font = new System.Drawing.Font("Segoe UI Semilight", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c_VoucherNumber.Location = new System.Drawing.Point(186, 98);
            this.c_VoucherNumber.Name = "c_VoucherNumber";
            this.c_VoucherNumber.Size = new System.Drawing.Size(250, 29);
            this.c_VoucherNumber.TabIndex = 2;
            // 
            // c_OKBtn
            // 
            this.c_OKBtn.AccessibleName = " link link";
            this.c_OKBtn.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.c_OKBtn.AutoSize = true;
            this.c_OKBtn.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(230)))), ((int)(((byte)(247)))));
            this.c_OKBtn.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.c_OKBtn.Font = new System.Drawing.Font("Segoe UI Semilight", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c_OKBtn.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.c_OKBtn.IsLink = true;
            this.c_OKBtn.Location = new System.Drawing.Point(198, 138);
            this.c_OKBtn.Margin = new System.Windows.Forms.Padding(0);
            this.c_OKBtn.MinimumSize = new System.Drawing.Size(75, 0);
            this.c_OKBtn.Name = "c_OKBtn";
            this.c_OKBtn.ReadOnly = true;
            this.c_OKBtn.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.c_OKBtn.ShowMouseFocus = true;
            this.c_OKBtn.Size = new System.Drawing.Size(75, 21);
            this.c_OKBtn.TabIndex = 3;
            this.c_OKBtn.Tag = "General_Ok";
            this.c_OKBtn.Text = "ok";
            this.c_OKBtn.Click += new System.EventHandler(this.c_OKBtn_Click);
            this.c_OKBtn.KeyDown += new System.Windows.Forms.KeyEventHandler(this.c_OKBtn_KeyDown);
            // 
            // c_CancelBtn
            // 
            this.c_CancelBtn.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.c_CancelBtn.AutoSize = true;
            this.c_CancelBtn.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.c_CancelBtn.Font = new System.Drawing.Font("Segoe UI Semilight", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c_CancelBtn.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.c_CancelBtn.IsLink = true;
            this.c_CancelBtn.Location = new System.Drawing.Point(326, 138);
            this.c_CancelBtn.Margin = new System.Windows.Forms.Padding(0);
            this.c_CancelBtn.MinimumSize = new System.Drawing.Size(75, 0);
            this.c_CancelBtn.Name = "c_CancelBtn";
            this.c_CancelBtn.ReadOnly = true;
            this.c_CancelBtn.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.c_CancelBtn.ShowMouseFocus = true;
            this.c_CancelBtn.Size = new System.Drawing.Size(75, 21);
            this.c_CancelBtn.TabIndex = 4;
            this.c_CancelBtn.Tag = "General_Cancel";
            this.c_CancelBtn.Text = "cancel";
            this.c_CancelBtn.EnableAutoDragDrop = true;
            this.c_CancelBtn.Click += new System.EventHandler(this.c_CancelBtn_Click);
            this.c_CancelBtn.KeyDown += new System.Windows.Forms.KeyEventHandler(this.c_CancelBtn_KeyDown);
            // 
            // ConfirmPathwayPaymentControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(439, 168);
            this.Controls.Add(this.c_PaymentMethodPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "ConfirmPathwayPaymentControl";
            this.Opacity = 1D;
            this.Text = "payment method selection";
            this.c_PaymentMethodPanel.ResumeLayout(false);
            this.c_PaymentMethodPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #region Designer Variables

        private System.ComponentModel.IContainer components = null;
        private TableLayoutPanel c_PaymentMethodPanel;
        private Label c_PaymentMethodLbl;
        private Label c_AssignedVoucherLbl;
        private Label c_VoucherNumberLbl;
        /// <summary>
        /// Shared by voucher and license modes; its items and labels are swapped by the two
        /// loaders.
        /// </summary>
        private ComboBox c_AssignedVoucherOrLicenseList;
        /// <summary>
        /// Typed entry field, also used to mirror the selected assigned code.
        /// </summary>
        private TextBox c_VoucherNumber;
        private ComboBox c_PaymentMethodList;
        /// <summary>
        /// Link labels used as buttons; each handles both Click and the Return key.
        /// </summary>
        private TELBEZOLinkLabel c_OKBtn;
        private TELBEZOLinkLabel c_CancelBtn;
        #endregion
    }
}
