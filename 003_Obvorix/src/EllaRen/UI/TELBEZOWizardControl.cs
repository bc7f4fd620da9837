/*
 * Builds a Windows Forms wizard from the pages of a headerless tab control: each page becomes a
 * step label or button in a navigation strip, and Back, Next and Cancel buttons move between
 * pages. At load, the design-time placeholder page is removed, the bottom buttons and the step
 * strip are built from the public options, and page 0 is activated. SetActivePage enables the
 * buttons, selects the tab, recolours each step as done, current or pending, and raises
 * OnSetActivePage. Button clicks ask subscribers of TELBEZOWizardControlEvent first and skip the
 * move when a subscriber returns false. The designer class lets the tab control and its pages be
 * edited on the design surface.
 */
namespace EllaRen.UI
{
    using Obvorix.BusinessLogic;
    using Obvorix.Common;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Windows.Forms.Design;

    /// <summary>
    /// Exposes the inner tab control and bridator pages to the designer, so pages and their contents can
    /// be edited on the wizard at design time.
    /// </summary>
    internal class TELBEZOWizardControlDesigner : ParentControlDesigner
    {
        /// <summary>
        /// Registers the inner tab control, and each page present when the designer initializes, as
        /// designable children so they can be selected and edited on the surface.
        /// </summary>
        public override void Initialize(IComponent component)
        {
            base.Initialize(component);

            HeaderlessTabControl wizardTabCtrl = (this.Control as TELBEZOWizardControl).WizardTabCtrl;
            this.EnableDesignMode(wizardTabCtrl, "WizardTabControl");
            foreach (TabPage page in wizardTabCtrl.TabPages)
            {
                this.EnableDesignMode(page, page.Name);
            }
        }
    }

    [Designer(typeof(TELBEZOWizardControlDesigner))]
    public class TELBEZOWizardControl : TELBEZOFrameworkBaseControl
    {
        /// <summary>
        /// OnBack, OnNext and OnCancel are raised before the action and let a handler veto it. The
        /// matching OnAfter types are raised once the action has gone ahead. OnSetActivePage is
        /// raised by SetActivePage.
        /// </summary>
        public enum TELBEZOWizardControlEventType
        {
            OnBack,
            OnAfterBack,
            OnNext,
            OnAfterNext,
            OnCancel,
            OnAfterCancel,
            OnSetActivePage
        }

        /// <summary>
        /// Handlers return false to veto OnBack, OnNext or OnCancel, and the result for every other
        /// event type is ignored. With several subscribers, only the last handler's return value
        /// reaches the caller, as with any multicast delegate.
        /// </summary>
        public delegate bool TELBEZOWizardControlDelegate(TELBEZOWizardControlEventType type, object obj);

        public event TELBEZOWizardControlDelegate TELBEZOWizardControlEvent;

        /// <summary>
        /// Indexes into c_MainLayoutPnl.RowStyles, so the order must match the five rows built in
        /// InitializeComponent, where BottomNavigation is row 3 with an absolute height of 35.
        /// </summary>
        private enum MainLayoutRows
        {
            TopSpacer,
            Navigation,
            MainContent,
            BottomNavigation,
            BottomSpacer
        }

        /// <summary>
        /// Holds the step label or button made for one tab page; PageNavigationData keeps these in
        /// page order, so entry i belongs to TabPages[i].
        /// </summary>
        private struct StepData
        {
            public Control StepControl;
        }

        /// <summary>
        /// Used as the mouse-over background of step buttons when ButtonsInsteadOfLabels is set.
        /// </summary>
        public Color HoverBackColor { get; set; }
        public Color HoverForeColor { get; set; }
        /// <summary>
        /// A positive value gives each step in a horizontal strip an absolute column width, and
        /// zero keeps auto sizing; FixedButtonHeight does the same for rows in a vertical strip.
        /// </summary>
        public int FixedButtonWidth { get; set; }
        public int FixedButtonHeight { get; set; }
        /// <summary>
        /// These step options are read when the step strip is rebuilt, at load and on AddTab or
        /// RemoveTab, so changes made later take effect only at the next rebuild.
        /// </summary>
        public bool ButtonsInsteadOfLabels { get; set; }
        public bool ShowButtonNumbers { get; set; }
        /// <summary>
        /// The Show*Button flags are read once in OnLoad, which also wires the click handlers, so
        /// they must be set before the control loads.
        /// </summary>
        public bool ShowBackButton { get; set; }
        public bool ShowNextButton { get; set; }
        public bool ShowCancelButton { get; set; }
        /// <summary>
        /// When true, the Cancel button reads Finish on the last page, but clicking it still raises
        /// the cancel events.
        /// </summary>
        public bool SetCancelAsFinishAtEnd { get; set; }
        public bool CanClickLabels { get; set; }
        /// <summary>
        /// Colour pairs applied by SetActivePage to steps before, at and after the active page.
        /// </summary>
        public Color CompletedStepColor { get; set; }
        public Color CompletedStepBackColor { get; set; }
        public Color CurrentStepColor { get; set; }
        public Color CurrentStepBackColor { get; set; }
        public Color PendingStepColor { get; set; }
        public Color PendingStepBackColor { get; set; }
        /// <summary>
        /// Index of the active tab page, written only when SetActivePage gets past its checks; Back
        /// and Next move relative to it.
        /// </summary>
        private int CurrentPage { get; set; }
        /// <summary>
        /// Height of the bottom button row captured from the designer layout, restored when any
        /// bottom button is shown.
        /// </summary>
        private float InitialBottomNavigationHeight { get; set; }
        /// <summary>
        /// Rebuilt by ConfigureButtonNavigationArea and null until the first build, in which case
        /// SetActivePage neither selects the tab nor recolours steps.
        /// </summary>
        private List<StepData> PageNavigationData { get; set; }
        /// <summary>
        /// When set, the step strip is placed in this control instead of the built-in top or side
        /// panel, and the host's existing children are removed.
        /// </summary>
        public Control NavigationHostControl { get; set; }


        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private TableLayoutPanel c_MainLayoutPnl;
        private HeaderlessTabControl c_WizardTabCtrl;
        private TabPage tabPage1;
        private TableLayoutPanel c_BottomNavigationPnl;
        private Panel c_SideNavigationPnl;
        private TELBEZOFormButton c_BackBtn;
        private TELBEZOFormButton c_NextBtn;
        private TELBEZOFormButton c_CancelBtn;
        private System.Windows.Forms.Label label3;
        private DoubleBufferedPanel c_TopNavigationPnl;

        public TELBEZOWizardControl()
        {
            // This call is required by the Windows Forms designer.
            InitializeComponent();
            // All three bottom buttons are shown unless the caller turns them off before load.
            ShowNextButton = ShowCancelButton = ShowBackButton = true;
            // Must follow InitializeComponent, because it reads the row height set by the designer
            // layout.
            InitialBottomNavigationHeight = c_MainLayoutPnl.RowStyles[(int)MainLayoutRows.BottomNavigation].Height;
            CompletedStepColor = Obvorix.Common.ObvorixTestCenterFrameworkDefines.TextDisabledBlue;
            CompletedStepBackColor = Color.Transparent;
            CurrentStepColor = Color.White;
            CurrentStepBackColor = Color.Transparent;
            PendingStepColor = Obvorix.Common.ObvorixTestCenterFrameworkDefines.TextDarkBlue;
            PendingStepBackColor = Color.Transparent;
            ShowButtonNumbers = true;
            ButtonsInsteadOfLabels = false;
            CanClickLabels = false;
            HoverBackColor = HoverForeColor = Color.Transparent;
            FixedButtonHeight = FixedButtonWidth = 0;
            SetCancelAsFinishAtEnd = true;
        }

        ~TELBEZOWizardControl()
        {
        }

        /// <summary>
        /// Content serialization lets the designer write out the pages added to the inner tab
        /// control, not just a reference to it.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public HeaderlessTabControl WizardTabCtrl
        {
            get
            {
                return c_WizardTabCtrl;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // At design time the placeholder page and the designer layout are left in place so the
            // designer can show them.
            if (!DesignMode)
            {
                //Fix the UI layout issues
                this.Visible = false;

                //Remove the design-time placeholder page
                WizardTabCtrl.TabPages.RemoveAt(0);

                //Set our bottom navigation area 
                ConfigureBottomNavigationArea();

                //Set our navigation area per the selections made
                ConfigureButtonNavigationArea();

                //Set the current active page in the tab strip
                CurrentPage = 0;
                // Runs after ConfigureButtonNavigationArea, because SetActivePage needs
                // PageNavigationData to select the tab and colour the steps.
                SetActivePage(CurrentPage);
                this.Visible = true;
            }
        }

        public override void OnLocalizationsApplied()
        {
            base.OnLocalizationsApplied();
        }

        /// <summary>
        /// Rebuilds the step strip from scratch and resets the active page to the first one instead
        /// of adjusting the old index.
        /// </summary>
        public void RemoveTab(TabPage Tab)
        {
            WizardTabCtrl.TabPages.Remove(Tab);

            ConfigureButtonNavigationArea();
            CurrentPage = 0;
            SetActivePage(CurrentPage);
        }

        /// <summary>
        /// The new tab is appended, so the current index still names the same page; SetActivePage
        /// then recolours the rebuilt strip.
        /// </summary>
        public void AddTab(TabPage tab)
        {
            WizardTabCtrl.TabPages.Add(tab);

            ConfigureButtonNavigationArea();
            SetActivePage(CurrentPage);
        }

        public void SetActivePage(int PageNumber)
        {
            // Only an existing page can be made active.
            if( PageNumber < 0 || PageNumber >= WizardTabCtrl.TabPages.Count )
            {
                // An out-of-range number leaves the buttons, the selection and CurrentPage
                // unchanged and raises no event.
                return;
            }

            // The first-page test runs before the last-page test, so a one-page wizard keeps Next
            // enabled and shows Cancel rather than Finish.
            if(PageNumber == 0 )
            {
                c_BackBtn.Enabled = false;
                c_NextBtn.Enabled = true;
                c_CancelBtn.Text = LocalizationManager.localStrings.General_Cancel;
            }
            else if( PageNumber == WizardTabCtrl.TabPages.Count - 1 )
            {
                c_NextBtn.Enabled = false;
                c_BackBtn.Enabled = true;
                if(SetCancelAsFinishAtEnd)
                {
                    c_CancelBtn.Text = LocalizationManager.localStrings.General_Finish;
                }
                else
                {
                    c_CancelBtn.Text = LocalizationManager.localStrings.General_Cancel;
                }
            }
            else
            {
                c_BackBtn.Enabled = c_NextBtn.Enabled = true;
                c_CancelBtn.Text = LocalizationManager.localStrings.General_Cancel;
            }

            // For page 1 of 3, step 0 gets the completed colours, step 1 gets the current colours
            // in bold, and step 2 gets the pending colours.
            for (int i = 0; i < WizardTabCtrl.TabPages.Count; ++i)
            {
                if (PageNavigationData != null && PageNavigationData.Count > 0)
                {
                    StepData data =  PageNavigationData[i];

                    //Set the wizard to our page
                    try
                    {
                        WizardTabCtrl.SelectedTab = WizardTabCtrl.TabPages[PageNumber];

                        // A transparent page takes the parent's colour. The wizard then copies the
                        // page colour so bridator frame matches the page.
                        if (WizardTabCtrl.SelectedTab.BackColor == Color.Transparent && this.Parent != null)
                        {
                            WizardTabCtrl.SelectedTab.BackColor = this.Parent.BackColor;
                        }
                        this.BackColor = WizardTabCtrl.SelectedTab.BackColor;
                    }
                    catch
                    {
                        // If selecting or colouring the tab throws, the method stops here without
                        // updating CurrentPage or raising OnSetActivePage.
                        return;
                    }

                    if (data.StepControl != null)
                    {
                        if (i < PageNumber)
                        {
                            data.StepControl.ForeColor = CompletedStepColor;
                            data.StepControl.BackColor = CompletedStepBackColor;
                            // GetFont is called with the step's current face and size, so only the
                            // style changes between regular and bold.
                            data.StepControl.Font = TELBEZOApplicationSettings.Instance.TELBEZOLocalizationManager.GetFont(data.StepControl.Font.Name, FontStyle.Regular, data.StepControl.Font.Size);
                        }
                        else if (i == PageNumber)
                        {
                            data.StepControl.ForeColor = CurrentStepColor;
                            data.StepControl.BackColor = CurrentStepBackColor;
                            data.StepControl.Font = TELBEZOApplicationSettings.Instance.TELBEZOLocalizationManager.GetFont(data.StepControl.Font.Name, FontStyle.Bold, data.StepControl.Font.Size);
                        }
                        else
                        {
                            data.StepControl.ForeColor = PendingStepColor;
                            data.StepControl.BackColor = PendingStepBackColor;
                            data.StepControl.Font = TELBEZOApplicationSettings.Instance.TELBEZOLocalizationManager.GetFont(data.StepControl.Font.Name, FontStyle.Regular, data.StepControl.Font.Size);
                        }
                    }
                }
            }

            // CurrentPage is stored before the event so handlers that read it see the new page;
            // the index is also passed as the event object, and the handler's return value is
            // ignored.
            CurrentPage = PageNumber;
			
			if(TELBEZOWizardControlEvent != null)
			   TELBEZOWizardControlEvent(TELBEZOWizardControlEventType.OnSetActivePage, CurrentPage);
        }

        private void ConfigureButtonNavigationArea()
        {
            // A fresh list and panel are made on each call; steps and click handlers from an
            // earlier build are not reused.
            PageNavigationData = new List<StepData>();
            WizardTabCtrl.Padding = new Point(0, 0);
            WizardTabCtrl.Margin = new Padding(0, 0, 0, 0);

            TableLayoutPanel navigationPnl = new TableLayoutPanel();
            navigationPnl.AutoSize = true;
            navigationPnl.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            navigationPnl.Dock = DockStyle.Fill;
            navigationPnl.Margin = new Padding(0, 0, 0, 0);
            navigationPnl.Padding = new Padding(0, 0, 0, 0);
            c_SideNavigationPnl.Visible = false;
            c_TopNavigationPnl.Visible = false;

            bool GoVertical = true;
            // With a host, orientation follows its shape: a 600x80 host is wider than tall, so
            // steps run in one row, while a square or tall host stacks them. Without a host, top
            // or bottom tab alignment uses the top panel, and left or right alignment uses the
            // side panel.
            if (NavigationHostControl != null)
            {
                if( NavigationHostControl.Width > NavigationHostControl.Height)
                {
                    GoVertical = false;
                }
                else
                {
                    GoVertical = true;
                }
                // Clearing the host removes any strip from an earlier build before the new one is
                // added.
                NavigationHostControl.Controls.Clear();
                NavigationHostControl.Controls.Add(navigationPnl);
                if (NavigationHostControl.BackgroundImage != null)
                {
                    navigationPnl.BackgroundImage = NavigationHostControl.BackgroundImage;
                }
            }
            else if( WizardTabCtrl.Alignment == TabAlignment.Top || WizardTabCtrl.Alignment == TabAlignment.Bottom)
            {
                GoVertical = false;
                c_TopNavigationPnl.Controls.Clear();
                c_TopNavigationPnl.Controls.Add(navigationPnl);
                c_TopNavigationPnl.Visible = true;
            }
            else 
            {
                GoVertical = true;
                c_SideNavigationPnl.Controls.Clear();
                c_SideNavigationPnl.Controls.Add(navigationPnl);
                c_SideNavigationPnl.Visible = true;
            }
            navigationPnl.Controls.Clear();
            // FixedSize stops the panel from adding cells on bridator own, so the counts set below must
            // cover every step plus the trailing filler cell.
            navigationPnl.GrowStyle = TableLayoutPanelGrowStyle.FixedSize;
            navigationPnl.Padding = new Padding(0, 0, 0, 0);
            navigationPnl.Margin = new Padding(0, 0, 0, 0);

            if (GoVertical)
            {
                navigationPnl.RowStyles.Clear();
                // Three pages give three step cells plus the filler, for a count of four.
                navigationPnl.RowCount = WizardTabCtrl.TabPages.Count + 1;
                navigationPnl.ColumnCount = 1;
                navigationPnl.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            }
            else
            {
                navigationPnl.ColumnStyles.Clear();
                navigationPnl.GrowStyle = TableLayoutPanelGrowStyle.FixedSize;
                navigationPnl.ColumnCount = WizardTabCtrl.TabPages.Count + 1;
                navigationPnl.RowCount = 1;
                navigationPnl.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            }

            // index follows the page position and picks each step's grid cell, so step i lands in
            // row or column i.
            int index = 0;
            StepData data;
            foreach( TabPage page in WizardTabCtrl.TabPages)
            {
                if (!ButtonsInsteadOfLabels)
                {
                    Label label = new Label();
                    data.StepControl = label;

                    label.BorderStyle = BorderStyle.None;
                    label.TextAlign = ContentAlignment.MiddleLeft;
                }
                else
                {
                    Button button = new Button();
                    data.StepControl = button;

                    button.FlatStyle = FlatStyle.Flat;
                    button.FlatAppearance.BorderSize = 0;
                    // Pressed and checked backgrounds stay transparent, and the mouse-over colour
                    // is then replaced by HoverBackColor.
                    button.FlatAppearance.MouseOverBackColor = 
                    button.FlatAppearance.MouseDownBackColor = 
                    button.FlatAppearance.CheckedBackColor = Color.Transparent;
                    button.TextAlign = ContentAlignment.MiddleLeft;
                    button.FlatAppearance.MouseOverBackColor = HoverBackColor;
                }

                if (data.StepControl != null)
                {
                    // The struct is copied into the list here; the properties set afterwards go
                    // through the shared control reference, so they still reach the stored entry.
                    PageNavigationData.Add(data);
                    data.StepControl.AutoSize = true;
                    data.StepControl.Dock = DockStyle.Fill;
                    data.StepControl.Text = page.Text;
                    data.StepControl.BackColor = Color.Transparent;
                    data.StepControl.Padding = new Padding(0, 0, 0, 0);
                    if (ShowButtonNumbers)
                    {
                        // Step numbers are one-based. The third step (index 2) gets "General_3,.
                        // ," followed by the page's own tag.
                        data.StepControl.Tag = "General_" + (index + 1).ToString() + ",. ," + page.Tag;
                    }
                    else
                    {
                        data.StepControl.Tag = page.Tag;
                    }

                    if (CanClickLabels)
				    {
                        // Copies the step index into a fresh local for each step, so each click
                        // handler keeps bridator own page number. Capturing the shared 'index' would
                        // send every click to the final value, which is the page count.
                        int CurrentPage = index;
                        data.StepControl.Click += delegate(object sender, EventArgs e)
                    	{
                        	SetActivePage(CurrentPage);
                    	};
                    }

                    if (GoVertical)
                    {
                        // In a vertical strip each step gets a small margin around it, while
                        // horizontal steps get none.
                        data.StepControl.Margin = new Padding(5, 3, 5, 3);
                        navigationPnl.RowStyles.Add(new RowStyle(SizeType.AutoSize));
                        navigationPnl.Controls.Add(data.StepControl, 0, index);
                        if (FixedButtonHeight > 0)
                        {
                            navigationPnl.RowStyles[index].SizeType = SizeType.Absolute;
                            navigationPnl.RowStyles[index].Height = FixedButtonHeight;
                        }
                    }
                    else
                    {
                        data.StepControl.Margin = new Padding(0, 0, 0, 0);
                        navigationPnl.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
                        navigationPnl.Controls.Add(data.StepControl, index, 0);
                        // The 40 is replaced by FixedButtonWidth when that value is positive.
                        navigationPnl.ColumnStyles[index].Width = 40;
                        if (FixedButtonWidth > 0)
                        {
                            navigationPnl.ColumnStyles[index].SizeType = SizeType.Absolute;
                            navigationPnl.ColumnStyles[index].Width = FixedButtonWidth;
                        }
                    }
                }

                ++index;
            }

            if (GoVertical)
            {
                // The trailing cell takes the remaining space at 100 percent, which keeps the
                // steps packed at the start. RowCount - 1 points at this style because one style
                // was added per page before it.
                navigationPnl.RowStyles.Add(new RowStyle(SizeType.Percent));
                navigationPnl.RowStyles[navigationPnl.RowCount - 1].Height = 100;
            }
            else
            {
                navigationPnl.ColumnStyles.Add(new ColumnStyle(SizeType.Percent));
                navigationPnl.ColumnStyles[navigationPnl.ColumnCount - 1].Width = 100;
            }

            //Apply localization
            RequestControlLocalization();
            RequestControlLocalization(navigationPnl);
        }

        private void ConfigureBottomNavigationArea()
        {
            c_BackBtn.Visible = ShowBackButton;
            c_NextBtn.Visible = ShowNextButton;
            c_CancelBtn.Visible = ShowCancelButton;

            // Handlers are attached only to the buttons that are shown. This runs only from
            // OnLoad, so each click is wired once.
            if(ShowBackButton)
                c_BackBtn.Click += new System.EventHandler(c_BackBtn_Click);
            if(ShowNextButton)
                c_NextBtn.Click += new System.EventHandler(c_NextBtn_Click);
            if(ShowCancelButton)
                c_CancelBtn.Click += new System.EventHandler(c_CancelBtn_Click);

            // With all three buttons hidden, the row collapses to zero height; otherwise the
            // height captured in the constructor is restored.
            if(!ShowBackButton && !ShowNextButton && !ShowCancelButton)
            {
                c_BottomNavigationPnl.Visible = false;
                c_MainLayoutPnl.RowStyles[(int)MainLayoutRows.BottomNavigation].Height = 0;
            }
            else
            {
                c_BottomNavigationPnl.Visible = true;
                c_MainLayoutPnl.RowStyles[(int)MainLayoutRows.BottomNavigation].Height = InitialBottomNavigationHeight;
            }
        }

        private void c_CancelBtn_Click(object sender, EventArgs e)
        {
            if (TELBEZOWizardControlEvent != null)
            {
                // A false return from OnCancel stops OnAfterCancel. The wizard itself never closes
                // or changes page on Cancel, so with no subscribers the click does nothing.
                if (!TELBEZOWizardControlEvent(TELBEZOWizardControlEventType.OnCancel, null))
                {
                    return;
                }
                TELBEZOWizardControlEvent(TELBEZOWizardControlEventType.OnAfterCancel, null);
            }
        }

        private void c_NextBtn_Click(object sender, EventArgs e)
        {
            if(TELBEZOWizardControlEvent != null)
            {
                if(!TELBEZOWizardControlEvent(TELBEZOWizardControlEventType.OnNext, null))
                    return;
            }

            // If this is called on the last page, SetActivePage ignores the out-of-range index,
            // but OnAfterNext is still raised.
            SetActivePage(CurrentPage + 1);

            if (TELBEZOWizardControlEvent != null)
            {
                TELBEZOWizardControlEvent(TELBEZOWizardControlEventType.OnAfterNext, null);
            }
        }

        private void c_BackBtn_Click(object sender, EventArgs e)
        {
            if (TELBEZOWizardControlEvent != null)
            {
                if(!TELBEZOWizardControlEvent(TELBEZOWizardControlEventType.OnBack, null))
                    return;
            }

            // From page 0 the index -1 is rejected by SetActivePage, leaving the page unchanged
            // while OnAfterBack is still raised.
            SetActivePage(CurrentPage - 1);

            if (TELBEZOWizardControlEvent != null)
            {
                TELBEZOWizardControlEvent(TELBEZOWizardControlEventType.OnAfterBack, null);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; the base Control disposal takes care
            // of the child controls.
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TELBEZOWizardControl));
            this.c_MainLayoutPnl = new System.Windows.Forms.TableLayoutPanel();
            this.c_WizardTabCtrl = new EllaRen.UI.HeaderlessTabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.label3 = new System.Windows.Forms.Label();
            this.c_BottomNavigationPnl = new System.Windows.Forms.TableLayoutPanel();
            this.c_BackBtn = new EllaRen.UI.TELBEZOFormButton();
            this.c_NextBtn = new EllaRen.UI.TELBEZOFormButton();
            this.c_CancelBtn = new EllaRen.UI.TELBEZOFormButton();
            this.c_SideNavigationPnl = new System.Windows.Forms.Panel();
            this.c_TopNavigationPnl = new EllaRen.UI.DoubleBufferedPanel(this.components);
            this.c_MainLayoutPnl.SuspendLayout();
            this.c_WizardTabCtrl.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.c_BottomNavigationPnl.SuspendLayout();
            this.SuspendLayout();
            // 
            // c_MainLayoutPnl
            // 
            this.c_MainLayoutPnl.ColumnCount = 3;
            this.c_MainLayoutPnl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.c_MainLayoutPnl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.c_MainLayoutPnl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.c_MainLayoutPnl.Controls.Add(this.c_WizardTabCtrl, 1, 2);
            this.c_MainLayoutPnl.Controls.Add(this.c_BottomNavigationPnl, 1, 3);
            this.c_MainLayoutPnl.Controls.Add(this.c_SideNavigationPnl, 0, 2);
            this.c_MainLayoutPnl.Controls.Add(this.c_TopNavigationPnl, 1, 1);
            this.c_MainLayoutPnl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c_MainLayoutPnl.Location = new System.Drawing.Point(0, 0);
            this.c_MainLayoutPnl.Name = "c_MainLayoutPnl";
            this.c_MainLayoutPnl.RowCount = 5;
            this.c_MainLayoutPnl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.c_MainLayoutPnl.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.c_MainLayoutPnl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.c_MainLayoutPnl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.c_MainLayoutPnl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.c_MainLayoutPnl.Size = new System.Drawing.Size(772, 469);
            this.c_MainLayoutPnl.TabIndex = 0;
            // 
            // c_WizardTabCtrl
            // 
            this.c_WizardTabCtrl.Controls.Add(this.tabPage1);
            this.c_WizardTabCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c_WizardTabCtrl.Location = new System.Drawing.Point(9, 14);
            this.c_WizardTabCtrl.Name = "c_WizardTabCtrl";
            this.c_WizardTabCtrl.SelectedIndex = 0;
            this.c_WizardTabCtrl.Size = new System.Drawing.Size(740, 407);
            this.c_WizardTabCtrl.TabIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.label3);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(732, 381);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "First Page";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            this.label3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label3.Location = new System.Drawing.Point(3, 3);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(726, 375);
            this.label3.TabIndex = 5;
            this.label3.Text = resources.GetString("label3.Text");
            // 
            // c_BottomNavigationPnl
            // 
            this.c_BottomNavigationPnl.AutoSize = true;
            this.c_BottomNavigationPnl.ColumnCount = 4;
            this.c_BottomNavigationPnl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.c_BottomNavigationPnl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.c_BottomNavigationPnl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.c_BottomNavigationPnl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.c_BottomNavigationPnl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.c_BottomNavigationPnl.Controls.Add(this.c_BackBtn, 1, 0);
            this.c_BottomNavigationPnl.Controls.Add(this.c_NextBtn, 2, 0);
            this.c_BottomNavigationPnl.Controls.Add(this.c_CancelBtn, 3, 0);
            this.c_BottomNavigationPnl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c_BottomNavigationPnl.Location = new System.Drawing.Point(9, 427);
            this.c_BottomNavigationPnl.Name = "c_BottomNavigationPnl";
            this.c_BottomNavigationPnl.RowCount = 1;
            this.c_BottomNavigationPnl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.c_BottomNavigationPnl.Size = new System.Drawing.Size(740, 29);
            this.c_BottomNavigationPnl.TabIndex = 1;
            // 
            // c_BackBtn
            // 
            this.c_BackBtn.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.c_BackBtn.AutoSize = true;
            this.c_BackBtn.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.c_BackBtn.BackColor = System.Drawing.Color.Transparent;
            this.c_BackBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c_BackBtn.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(163)))), ((int)(((byte)(59)))));
            this.c_BackBtn.Location = new System.Drawing.Point(523, 3);
            this.c_BackBtn.Name = "c_BackBtn";
            this.c_BackBtn.Size = new System.Drawing.Size(65, 23);
            this.c_BackBtn.TabIndex = 0;
            this.c_BackBtn.Tag = "General_Back";
            this.c_BackBtn.Text = "BackBtn";
            this.c_BackBtn.UseVisualStyleBackColor = false;
            // 
            // c_NextBtn
            // 
            this.c_NextBtn.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.c_NextBtn.AutoSize = true;
            this.c_NextBtn.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.c_NextBtn.BackColor = System.Drawing.Color.Transparent;
            this.c_NextBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c_NextBtn.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(163)))), ((int)(((byte)(59)))));
            this.c_NextBtn.Location = new System.Drawing.Point(594, 3);
            this.c_NextBtn.Name = "c_NextBtn";
            this.c_NextBtn.Size = new System.Drawing.Size(62, 23);
            this.c_NextBtn.TabIndex = 1;
            this.c_NextBtn.Tag = "General_Next";
            this.c_NextBtn.Text = "NextBtn";
            this.c_NextBtn.UseVisualStyleBackColor = false;
            // 
            // c_CancelBtn
            // 
            this.c_CancelBtn.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.c_CancelBtn.AutoSize = true;
            this.c_CancelBtn.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.c_CancelBtn.BackColor = System.Drawing.Color.Transparent;
            this.c_CancelBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c_CancelBtn.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(163)))), ((int)(((byte)(59)))));
            this.c_CancelBtn.Location = new System.Drawing.Point(662, 3);
            this.c_CancelBtn.Name = "c_CancelBtn";
            this.c_CancelBtn.Size = new System.Drawing.Size(75, 23);
            this.c_CancelBtn.TabIndex = 2;
            this.c_CancelBtn.Tag = "General_Cancel";
            this.c_CancelBtn.Text = "CancelBtn";
            this.c_CancelBtn.UseVisualStyleBackColor = false;
            // 
            // c_SideNavigationPnl
            // 
            this.c_SideNavigationPnl.AutoSize = true;
            this.c_SideNavigationPnl.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.c_SideNavigationPnl.BackColor = System.Drawing.Color.Transparent;
            this.c_SideNavigationPnl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c_SideNavigationPnl.Location = new System.Drawing.Point(3, 14);
            this.c_SideNavigationPnl.Name = "c_SideNavigationPnl";
            this.c_SideNavigationPnl.Size = new System.Drawing.Size(1, 407);
            this.c_SideNavigationPnl.TabIndex = 2;
            // 
            // c_TopNavigationPnl
            // 
            this.c_TopNavigationPnl.AutoSize = true;
            this.c_TopNavigationPnl.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.c_TopNavigationPnl.BackColor = System.Drawing.Color.Transparent;
            this.c_TopNavigationPnl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c_TopNavigationPnl.Location = new System.Drawing.Point(9, 8);
            this.c_TopNavigationPnl.Name = "c_TopNavigationPnl";
            this.c_TopNavigationPnl.Size = new System.Drawing.Size(740, 1);
            this.c_TopNavigationPnl.TabIndex = 3;
            // 
            // TELBEZOWizardControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.c_MainLayoutPnl);
            this.Name = "TELBEZOWizardControl";
            this.Size = new System.Drawing.Size(772, 469);
            this.c_MainLayoutPnl.ResumeLayout(false);
            this.c_MainLayoutPnl.PerformLayout();
            this.c_WizardTabCtrl.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.c_BottomNavigationPnl.ResumeLayout(false);
            this.c_BottomNavigationPnl.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
