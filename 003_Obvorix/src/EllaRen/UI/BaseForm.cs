/*
 * Provides a base window that starts transparent and topmost, becomes opaque in OnShown, and on
 * load localizes itself, restores the saved location and window state from
 * TELBEZOApplicationSettings and wires optional Enter/Escape and edge mouse handling. WndProc
 * records the user's minimize, maximize and restore commands into that settings object, and
 * OnLoad, AfterExam and ShowHideForm read them back. ExecuteWaitModeMethod covers the main panels
 * with a marquee panel, runs a delegate on a BackgroundWorker and minimizes the form.
 * LaunchCompleted then runs AfterExam on the UI thread, which restores the form, stores the exam
 * result and moves PathwayWizardFrm to its Results or Confirm page.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Obvorix.BusinessLogic;
using Obvorix.Common;
using Obvorix.Common.Windows;
using log4net;

// ReSharper disable CheckNamespace
namespace EllaRen.UI
{
    /// <summary>
    /// Subclasses get the window behaviour by inheriting, opt in to key handling through the
    /// Provide flags, and override the localization, accept and cancel hooks.
    /// </summary>
    public class BaseForm : Form
    {
        /// <summary>
        /// One logger shared by all instances; it traces which thread the wait-mode steps run on
        /// and records launch errors.
        /// </summary>
        private static readonly ILog Log = LogManager.GetLogger(typeof(BaseForm));

        /// <summary>
        /// Signature for work run in wait mode: DoLaunchBackgroundWork always passes null as the
        /// data, and the returned OperationResult becomes LaunchResult.
        /// </summary>
        public delegate OperationResult WaitModeMethodCallbackDelegate(object optionalCallbackData);

        /// <summary>
        /// Gets/sets whether this form will provide an accept handler override
        /// </summary>
        protected bool ProvideAcceptHandler { get; set; }

        /// <summary>
        /// Gets/sets whether this form will provide an cancel handler override
        /// </summary>
        protected bool ProvideCancelHandler { get; set; }

        /// <summary>
        /// Gets whether the titlebar is showing or not.
        /// </summary>
        protected bool ShowingTitleBar { get; set; }

        /// <summary>
        /// Used to determine whether this form is going to size itself (sometimes this code just fights with
        /// your sizing efforts)
        /// </summary>
        protected bool IsOverridingDefaultSizing { get; set; }


        /// <summary>
        /// Used to store the old autoscroll location and leave it where it was when nothing was around being
        /// visible
        /// </summary>
        protected Point LastAutoScrollPosition { get; set; }

        /// <summary>
        /// Holds the state IsVisible last applied. It starts true, so the constructor's
        /// IsVisible(true) call changes nothing except setting TopMost.
        /// </summary>
        private bool _isVisible = true;

        /// <summary>
        /// Recreated hidden by CreateWaitPanel on every size change. ExecuteWaitModeMethod uses it
        /// without a null check, so it relies on OnSizeChanged having already run CreateWaitPanel.
        /// </summary>
        private TableLayoutPanel _waitPnl = null;

        /// <summary>
        /// Written on the worker thread by DoLaunchBackgroundWork, set to null by LaunchCompleted
        /// when the work threw, and read by AfterExam to choose between the failure and success
        /// paths.
        /// </summary>
        protected OperationResult LaunchResult { get; set; }

        /// <summary>
        /// A new worker is created for each ExecuteWaitModeMethod call and replaces the previous
        /// reference.
        /// </summary>
        private BackgroundWorker _launchWorker;

        public BaseForm()
        {
            // InitializeComponent hooks Activated, Deactivate, ResizeEnd and MouseMove and turns
            // on KeyPreview before the defaults below are set.
            InitializeComponent();

            StartPosition = FormStartPosition.CenterScreen;

            // Defaults: the title bar is treated as hidden, Enter and Escape are not intercepted,
            // and OnLoad and OnSizeChanged apply the saved position and full-screen sizing.
            ShowingTitleBar = false;
            ProvideAcceptHandler = false;
            ProvideCancelHandler = false;
            IsOverridingDefaultSizing = false;

            // Double buffering works together with the composited extended style set in
            // CreateParams.
            DoubleBuffered = true;

            if (!DesignMode)
            {
                // Opacity stays at 0 until OnShown sets it to 1, so position and state changes
                // made during load happen while the form is invisible.
                Opacity = 0;
            }

            IsVisible(true);

        }


        /// <summary>
        /// Rebuilds the hidden wait panel as a grid with the picture in cell (1,1) and a marquee
        /// bar in (1,2). The percentage rows share the height left after the 23 px bar row. For
        /// example, at 723 px the remaining 700 px is split 20:100:20 across a total of 140, giving
        /// rows of 100, 500, 23 and 100 px.
        /// </summary>
        private void CreateWaitPanel()
        {
            if (_waitPnl != null)
            {
                // The old panel is removed from the form and its picture images are disposed
                // before the panel itself, so repeated size changes do not build up panels or
                // images.
                Controls.Remove(_waitPnl);
                foreach (Control c in _waitPnl.Controls)
                    (c as PictureBox)?.Image?.Dispose();
                _waitPnl.Dispose();
                _waitPnl = null;
            }

            _waitPnl = new TableLayoutPanel();
            _waitPnl.Dock = DockStyle.Fill;
            _waitPnl.BackColor = ObvorixTestCenterFrameworkDefines.ModernUI_Color_GenericBlue;

            _waitPnl.RowCount = _waitPnl.ColumnCount = 4;
            _waitPnl.RowStyles.Add(new RowStyle(SizeType.Percent, 20));
            _waitPnl.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
            _waitPnl.RowStyles.Add(new RowStyle(SizeType.Absolute, 23));
            _waitPnl.RowStyles.Add(new RowStyle(SizeType.Percent, 20));

            _waitPnl.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 20));
            _waitPnl.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            _waitPnl.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 20));

            PictureBox top = new PictureBox();
            // Zoom scales the background image to fit its cell while keeping its aspect ratio.
            top.Image = global::Obvorix.UI.Controls.Properties.Resources.ConsoleRunningBackground;
            top.SizeMode = PictureBoxSizeMode.Zoom;
            top.Dock = DockStyle.Fill;

            _waitPnl.Controls.Add(top, 1, 1);

            ProgressBar bar = new ProgressBar();

            bar.Dock = DockStyle.Fill;
            bar.MarqueeAnimationSpeed = 10;
            bar.Step = 10;
            // In Marquee style the bar animates continuously, so the range and step do not show
            // progress.
            bar.Style = ProgressBarStyle.Marquee;
            bar.Minimum = 0;
            bar.Maximum = 100;

            _waitPnl.Controls.Add(bar, 1, 2);

            // The panel is added hidden; only ExecuteWaitModeMethod makes it visible.
            _waitPnl.Visible = false;

            Controls.Add(_waitPnl);
        }

        /// <summary>
        /// TopMost is set to mode on every call, and the rest runs only when the state actually
        /// changes. Showing makes the form borderless and maximized, moves it back on screen and
        /// clears TopMost. Hiding minimizes it and gives it a tool-window border.
        /// </summary>
        private void IsVisible(bool mode)
        {
            TopMost = mode;
            if (mode)
            {
                if (!_isVisible)
                {

                    FormBorderStyle = FormBorderStyle.None;

                    WindowState = FormWindowState.Maximized;

                    // Set width/height
                    WindowsControlUtilities.RestoreWindowToViewable(Handle);

                    // Clearing TopMost after the restore means a form brought back here does not
                    // stay topmost, even though TopMost was set at the start of the call.
                    TopMost = false;
                    WindowState = FormWindowState.Maximized;

                    _isVisible = true;
                }
            }
            else
            {
                if (_isVisible)
                {
                    WindowState = FormWindowState.Minimized;
                    FormBorderStyle = FormBorderStyle.SizableToolWindow;

                    _isVisible = false;
                }
            }
        }

        /// <summary>
        /// Returns as soon as the worker has started and the form has been minimized, not when the
        /// work finishes; the result is handled later by LaunchCompleted and AfterExam.
        /// </summary>
        public void ExecuteWaitModeMethod(WaitModeMethodCallbackDelegate waitDelegate)
        {
            Log.Info($"ExecuteWaitModeMethod - Thread {Thread.CurrentThread.ManagedThreadId}");

            // Calls from another thread are re-run on the UI thread, so the worker is created
            // there and bridator completion event is raised back on it.
            if (Controls[0]?.InvokeRequired ?? InvokeRequired)
            {
                // Invoke blocks the calling thread only until this re-entrant call has started the
                // worker and minimized the form on the UI thread.
                Invoke(new MethodInvoker(() => ExecuteWaitModeMethod(waitDelegate)));
            }
            else
            {
                // The main panels are looked up by key among the form's direct children.
                // Subclasses that lack c_MainPnl or c_MainPnlContainerPnl simply leave them out.
                _waitPnl.Visible = true;

                if (Controls["c_MainPnl"] != null)
                {
                    Controls["c_MainPnl"].Visible = false;
                }

                if (Controls["c_MainPnlContainerPnl"] != null)
                {
                    Controls["c_MainPnlContainerPnl"].Visible = false;
                }

                _launchWorker = new BackgroundWorker();

                // DoWork runs on a thread-pool thread. RunWorkerCompleted is raised through the
                // synchronization context of the thread that calls RunWorkerAsync, which here is
                // the UI thread.
                _launchWorker.DoWork += DoLaunchBackgroundWork;
                _launchWorker.RunWorkerCompleted += LaunchCompleted;

                // The worker starts before the form is minimized and hidden. Bridator completion is
                // posted to the UI thread, so it cannot run until this method has returned.
                _launchWorker.RunWorkerAsync(waitDelegate);


                // IsVisible(false) minimizes the form and gives it a tool-window border.
                // ShowHideForm(false) then hides and minimizes it, which leaves the form hidden
                // and not topmost while the work runs.
                IsVisible(false);

                ShowHideForm(false);
                TopMost = false;
                WindowState = FormWindowState.Minimized;
            }

            Log.Info($"ExecuteWaitModeMethod - Finished in Thread {Thread.CurrentThread.ManagedThreadId}");
        }

        /// <summary>
        /// Runs on the worker thread. An exception thrown by the delegate leaves LaunchResult as it
        /// was and reaches LaunchCompleted through e.Error.
        /// </summary>
        private void DoLaunchBackgroundWork(object sender, DoWorkEventArgs e)
        {
            LaunchResult = ((WaitModeMethodCallbackDelegate)e.Argument).Invoke(null);
        }

        /// <summary>
        /// Clearing LaunchResult on error makes AfterExam take its failure path, the same as for a
        /// null or failed result.
        /// </summary>
        private void LaunchCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                Log.Error("Error in OnLaunchExam", e.Error);
                LaunchResult = null;
            }

            AfterExam();
        }

        /// <summary>
        /// Brings the main panels and the form back, reports failure with a message box or stores
        /// an ExamResultData success in the application settings, chooses the wizard page, then
        /// replays the saved window state and ends maximized.
        /// </summary>
        private void AfterExam()
        {
            Log.Info($"AfterExam - Thread {Thread.CurrentThread.ManagedThreadId}");

            // LaunchCompleted already runs on the UI thread, so this marshalling only matters for
            // callers on other threads.
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(AfterExam));
            }
            else
            {
                if (Controls["c_MainPnl"] != null)
                {
                    Controls["c_MainPnl"].Visible = true;
                    Controls["c_MainPnl"].Refresh();
                }

                if (Controls["c_MainPnlContainerPnl"] != null)
                {
                    Controls["c_MainPnlContainerPnl"].Visible = true;
                    Controls["c_MainPnlContainerPnl"].Refresh();
                }

                // _isVisible is false after ExecuteWaitModeMethod, so this call makes the form
                // borderless and maximized again.
                IsVisible(true);

                WindowsControlUtilities.RestoreWindowToViewable(Handle);
                Show();

                // On failure ResultValue may hold CandidateResults carrying error data; any other
                // value, including a null result, is logged as it stands.
                if (OperationResult.IsResultNullOrFailed(LaunchResult))
                {
                    Obvorix.Data.ExamResults.CandidateResults results =
                        LaunchResult?.ResultValue as Obvorix.Data.ExamResults.CandidateResults;
                    Log.Info(results != null
                        ? $"Error in OnLaunchExam: {results.ExamResultErrorData}"
                        : $"Error in OnLaunchExam: {LaunchResult?.ResultValue}");

                    // The dialog is modal, so the page change below waits until the user dismisses
                    // it.
                    ShowMessageBox(LocalizationManager.localStrings.TestCandidate_Exam_Failed);
                }
                else
                {
                    // Only an ExamResultData value is wrapped into a new CandidateResults on the
                    // shared exam data; any other success value leaves the settings unchanged.
                    Obvorix.Data.ExamResults.ExamResultData results =
                        LaunchResult.ResultValue as Obvorix.Data.ExamResults.ExamResultData;

                    if (results != null)
                    {
                        Obvorix.BusinessLogic.TELBEZOApplicationSettings.Instance.CandidateExamData.CandidateExamResult =
                            new Obvorix.Data.ExamResults.CandidateResults
                                {
                                ExamResult = results
                                };
                    }
                }

                // The same failure test chooses the wizard page: Confirm after hiding the home
                // option, or Results.
                if (OperationResult.IsResultNullOrFailed(LaunchResult))
                {
                    Obvorix.UI.Controls.PathwayControls.PathwayWizardFrm.Instance.ShowHome = false;
                    Obvorix.UI.Controls.PathwayControls.PathwayWizardFrm.Instance.SetCurrentPage(Obvorix.UI.Controls.PathwayControls.PathwayWizardFrm.PathwayPages.Confirm, true);
                }
                else
                {
                    Obvorix.UI.Controls.PathwayControls.PathwayWizardFrm.Instance.SetCurrentPage(Obvorix.UI.Controls.PathwayControls.PathwayWizardFrm.PathwayPages.Results, false);
                }


                // Reapplies the window state the user last chose, as recorded in WndProc.
                if (WindowState != TELBEZOApplicationSettings.Instance.CurrentWindowConfigurationSettings.CurrentUserWindowState)
                {
                    WindowState = TELBEZOApplicationSettings.Instance.CurrentWindowConfigurationSettings
                        .CurrentUserWindowState;
                }


                // Hides and minimizes the form, then replays the saved state through system
                // commands, localizes again and shows it; the assignment below leaves the form
                // maximized whatever state was replayed.
                ShowHideForm(false);
                ShowHideForm(true);

                WindowState = FormWindowState.Maximized;

                BringToFront();

                // Dumps the final window and panel state so a form that failed to reappear can be
                // diagnosed from the log.
                Log.Debug($"AfterExam - finished in thread {Thread.CurrentThread.ManagedThreadId}\r\n" +
                          $"visible: {Visible}\r\n" +
                          $"WindowState: {WindowState}\r\n" +
                          $"TopMost: {TopMost}\r\n" +
                          $"Size: {Size}\r\n" +
                          $"Main Panel Visible: {Controls["c_MainPnl"]?.Visible}\r\n" +
                          $"Main Panel Container Panel Visible: {Controls["c_MainPnlContainerPnl"]?.Visible}\r\n" +
                          $"Max Size: {MaximumSize}\r\n" +
                          $"Max Bounds: {MaximizedBounds}\r\n" +
                          $"Max Box: {MaximizeBox}\r\n");
            }
        }

        /// <summary>
        /// Attaches ChildTextBox_KeyDown to every TextBox under curControl by recursion. It does
        /// nothing when neither Provide flag is set, and controls added after the call are not
        /// wired.
        /// </summary>
        private void WireUpFocusStealingControlPresses(Control curControl)
        {
            if (!ProvideAcceptHandler && !ProvideCancelHandler)
                return;

            if (DesignMode)
                return;

            if (curControl is TextBox)
            {
                curControl.KeyDown += ChildTextBox_KeyDown;
            }

            foreach (Control child in curControl.Controls)
            {
                WireUpFocusStealingControlPresses(child);
            }
        }

        /// <summary>
        /// Hooks the form's MouseMove handler onto descendants whose screen top-left is within 10
        /// px of the screen top, or 20 px or less above the form's bottom edge, so edge detection
        /// still works when children cover the form. For example, with Bottom at 1080 a child at
        /// screen Y 1065 is hooked and one at Y 500 is not.
        /// </summary>
        private void WireUpMouseEventHandlers(Control curControl)
        {
            if (DesignMode)
                return;

            foreach (Control child in curControl.Controls)
            {
                Point p = child.PointToScreen(Point.Empty);
                if (p.X >= 0 && p.Y >= 0)
                {
                    if (p.Y <= 10 || p.Y >= Bottom - 20)
                    {
                        child.MouseMove += TELBEZOFrameworkBaseForm_MouseMove;
                    }
                }

                WireUpMouseEventHandlers(child);
            }
        }

        /// <summary>
        /// Enter counts only while the text box itself has focus; suppressing the key press stops
        /// the Return character from reaching the box. Escape calls OnCancelHandler and then closes
        /// the form with a Cancel result.
        /// </summary>
        private void ChildTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            e.Handled = false;

            if (DesignMode)
                return;

            if (!ProvideAcceptHandler && !ProvideCancelHandler)
                return;

            if (ProvideAcceptHandler && e.KeyCode == Keys.Return && ((Control)sender).Focused)
            {
                e.SuppressKeyPress = true;

                OnAcceptHandler();
                e.Handled = true;
            }
            else if (ProvideCancelHandler && e.KeyCode == Keys.Escape)
            {
                OnCancelHandler();
                DialogResult = DialogResult.Cancel;
                Close();
                e.Handled = true;
            }
        }

        /// <summary>
        /// AcceptButton and CancelButton are cleared on every load outside the designer, even when
        /// neither Provide flag is set, so form-level buttons never react to Enter or Escape.
        /// </summary>
        private void CheckAndWireupAcceptButton()
        {
            if(DesignMode)
                return;

            AcceptButton = null;
            CancelButton = null;

            if (ProvideAcceptHandler || ProvideCancelHandler)
            {
                WireUpFocusStealingControlPresses(this);
            }
        }

        /// <summary>
        /// Runs in OnLoad before the controls are localized.
        /// </summary>
        protected virtual void OnPreLocalization()
        {

        }

        /// <summary>
        /// Runs in OnLoad after localization and after the mouse, Enter and Escape wiring.
        /// </summary>
        protected virtual void OnPostLocalization()
        {

        }

        public virtual void OnLocalizationsApplied()
        {

        }


        /// <summary>
        /// Called when Enter is pressed in a focused, wired text box and ProvideAcceptHandler is
        /// true.
        /// </summary>
        protected virtual void OnAcceptHandler()
        {

        }

        /// <summary>
        /// Called on Escape before DialogResult is set to Cancel and the form closes.
        /// </summary>
        protected virtual void OnCancelHandler()
        {

        }


        /// <summary>
        /// The order matters: the icon is taken from the main form, then come the pre-localization
        /// hook, localization, mouse and key wiring, the post-localization hook, the saved position
        /// and state, and finally the scroll reset.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (!DesignMode)
            {
                // The icon is copied only once the settings object is initialized and has a main
                // form.
                if (TELBEZOApplicationSettings.Instance.IsInitialized
                    && TELBEZOApplicationSettings.Instance.ApplicationMainForm != null)
                    Icon = TELBEZOApplicationSettings.Instance.ApplicationMainForm.Icon;

                OnPreLocalization();

                TELBEZOControlLocalizationManager.ControlLocalize(this);

                WireUpMouseEventHandlers(this);

                CheckAndWireupAcceptButton();

                OnPostLocalization();

                if (!IsOverridingDefaultSizing)
                {
                    // The position comes from the last values stored by the ResizeEnd handler.
                    Location =
                        new Point(TELBEZOApplicationSettings.Instance.CurrentWindowConfigurationSettings.LastXPositionAfterMove,
                            TELBEZOApplicationSettings.Instance.CurrentWindowConfigurationSettings.LastYPositionAfterMove);

                    if (WindowState != TELBEZOApplicationSettings.Instance.CurrentWindowConfigurationSettings.CurrentUserWindowState)
                    {
                        WindowState = TELBEZOApplicationSettings.Instance.CurrentWindowConfigurationSettings.
                            CurrentUserWindowState;
                    }
                }

                AutoScrollPosition = new Point(0, 0);

                try
                {
                    // When a process named Narrator is running, SendKeys queues a Tab keystroke
                    // that moves focus to the next control. Any failure here is swallowed so
                    // loading still finishes.
                    Process[] processes = Process.GetProcessesByName("Narrator");

                    if ((processes?.Length ?? 0) > 0)
                    {
                        SendKeys.Send("{TAB}");
                    }
                }
                catch
                {
                    // ignored
                }

            }
        }


        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);

            // Setting DialogResult to Ignore vetoes closing, which lets a subclass keep the form
            // open through a Close call.
            if (DialogResult == DialogResult.Ignore)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Read when the window handle is created, so the extended style applies to every handle
        /// created outside the designer.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                if (!DesignMode)
                {
                    // Composited painting draws the form and bridator children in one buffered pass,
                    // which reduces flicker on rebuilt panels.
                    CreateParams cp = base.CreateParams;
                    cp.ExStyle |= 0x02000000;   // Turn on WS_EX_COMPOSITED
                    return cp;
                }

                return base.CreateParams;
            }
        }

        /// <summary>
        /// Records the user's window-state choices from system commands into the settings, and
        /// turns scrollbar drags into final-position scrolls, before passing every message on to
        /// the base handler.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (DesignMode)
            {
                base.WndProc(ref m);
                return;
            }

            switch (m.Msg)
            {
                case 0x112:     // WM_SYSCOMMAND

                    // Windows uses the low four bits of the command internally, so they are masked
                    // off; 0xF032, for example, becomes 0xF030.
                    int command = m.WParam.ToInt32() & 0xfff0;

                    if (command == 0xf020)       // SC_MINIMIZE
                    {
                        TELBEZOApplicationSettings.Instance.CurrentWindowConfigurationSettings.CurrentUserWindowState = FormWindowState.Minimized;
                    }
                    else if (command == 0xf030)  // SC_MAXIMIZE
                    {
                        // We do not want to target form size here - let the resizing code handle it
                        TELBEZOApplicationSettings.Instance.CurrentWindowConfigurationSettings.CurrentUserWindowState = FormWindowState.Maximized;
                    }
                    else if (command == 0xF120)  // SC_RESTORE
                    {
                        // Restore size based on previous known sizes.  These will be constantly updated and
                        // stored for this function to consume.
                        if (TELBEZOApplicationSettings.Instance.CurrentWindowConfigurationSettings.CurrentUserWindowState == FormWindowState.Minimized)
                        {
                            // A restore from minimized records Normal only when the form is
                            // exactly 1024 by 768, and Maximized at any other size; a restore from
                            // any other state records Normal. ShowHideForm sends these same
                            // commands, so its minimize-then-restore replay can rewrite a stored
                            // Normal as Maximized.
                            if (Width == 1024 && Height == 768)
                            {
                                TELBEZOApplicationSettings.Instance.CurrentWindowConfigurationSettings.CurrentUserWindowState =
                                    FormWindowState.Normal;
                            }
                            else
                            {
                                TELBEZOApplicationSettings.Instance.CurrentWindowConfigurationSettings.CurrentUserWindowState =
                                    FormWindowState.Maximized;
                            }
                        }
                        else
                        {
                            TELBEZOApplicationSettings.Instance.CurrentWindowConfigurationSettings.CurrentUserWindowState =
                                FormWindowState.Normal;
                        }
                    }

                    break;

                case 0x114:     // WM_HSCROLL
                case 0x115:     // WM_VSCROLL

                    // Treat thumb tracking as a final thumb position
                    if ((m.WParam.ToInt32() & 0xffff) == 5)   // SB_THUMBTRACK
                    {
                        // Only the low word is rewritten and the thumb position in the high word
                        // is kept: for example, 0x00C80005 becomes 0x00C80004, still at position
                        // 200.
                        m.WParam = (IntPtr)((m.WParam.ToInt32() & ~0xffff) | 4);   // SB_THUMBPOSITION
                    }

                    break;
            }

            base.WndProc(ref m);
        }

        /// <summary>
        /// Overrides the parent OnSizeChanged and configures the Screen size based on the Bounds available
        /// </summary>
        /// <param name="e"></param>
        protected override void OnSizeChanged(EventArgs e)
        {
            // The wait panel is rebuilt on every size change, before the IsOverridingDefaultSizing
            // check, so subclasses that size themselves still get one.
            base.OnSizeChanged(e);

            CreateWaitPanel();

            if (IsOverridingDefaultSizing)
                return;

            if (this != null)
            {
                if (Visible && !DesignMode)
                {
                    // The scroll minimum follows the current size before either branch changes
                    // sizing.
                    AutoScrollMinSize = Size;

                    if (WindowState == FormWindowState.Maximized)
                    {
                        // While maximized with the title bar hidden, the utilities put the window
                        // into full-screen mode; a visible title bar leaves it windowed.
                        if (!ShowingTitleBar)
                        {
                            WindowsControlUtilities.ConfigureWindowsFormFullScreenMode(this, true);

                            WindowsControlUtilities.SetWindowFullScreen(Handle);
                        }
                        AutoScroll = false;
                    }
                    else
                    {
                        // set current monitor as the current screen
                        Rectangle r = Screen.FromControl(this).WorkingArea;

                        // For a monitor whose working area is 1920 by 1040, the form becomes 1920
                        // by 1040 and scrolls with a 500 px margin. Assigning Size raises
                        // OnSizeChanged again only when the size differs, and that nested call
                        // sets the same size, so the recursion stops there.
                        Size screenSize = new Size(r.Width, r.Height);

                        WindowsControlUtilities.ConfigureWindowsFormFullScreenMode(this, false);

                        Size = screenSize;
                        AutoScrollMinSize = Size;
                        AutoScroll = true;
                        AutoScrollMargin = new Size(500, 500);
                    }
                }
            }
        }

        protected override void OnMove(EventArgs e)
        {
            base.OnMove(e);
        }

        /// <summary>
        /// The form first becomes visible here, after the base class has raised Shown.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            if (DesignMode)
            {
                _waitPnl.Visible = false;
            }

            base.OnShown(e);

            Opacity = 1.0f;
        }


        /// <summary>
        /// Uses the cursor's screen position rather than e.Location, because the same handler is
        /// attached to child controls whose coordinates differ.
        /// </summary>
        private void TELBEZOFrameworkBaseForm_MouseMove(object sender, MouseEventArgs e)
        {
            if (!DesignMode && WindowState == FormWindowState.Maximized)
            {
                HandleShowFormTitle(Control.MousePosition);
            }
        }

        /// <summary>
        /// ResizeEnd is raised when the user finishes moving or resizing, so the stored screen and
        /// location track the last drag and are read back by OnLoad.
        /// </summary>
        private void TELBEZOFrameworkBaseForm_ResizeEnd(object sender, EventArgs e)
        {
            TELBEZOApplicationSettings.Instance.CurrentWindowConfigurationSettings.CurrentScreen = Screen.FromControl(this);
            TELBEZOApplicationSettings.Instance.CurrentWindowConfigurationSettings.LastXPositionAfterMove = Location.X;
            TELBEZOApplicationSettings.Instance.CurrentWindowConfigurationSettings.LastYPositionAfterMove = Location.Y;
        }


        private void TELBEZOFrameworkBaseForm_Deactivate(object sender, EventArgs e)
        {
            if (DesignMode)
                return;

            RestoreAutoScrollPosition();
        }

        /// <summary>
        /// AutoScrollPosition reads back negative offsets but takes positive ones, so the stored
        /// point is negated before it is applied. For example, a stored (-120, -40) is applied as
        /// (120, 40).
        /// </summary>
        private void TELBEZOFrameworkBaseForm_Activated(object sender, EventArgs e)
        {
            if (DesignMode)
                return;

            if (TELBEZOApplicationSettings.Instance.CurrentWindowConfigurationSettings != null)
            {
                if (TELBEZOApplicationSettings.Instance.CurrentWindowConfigurationSettings.CurrentUserWindowState !=
                    FormWindowState.Maximized)
                {
                    LastAutoScrollPosition = new Point(LastAutoScrollPosition.X * -1,
                        LastAutoScrollPosition.Y * -1);

                    AutoScrollPosition = LastAutoScrollPosition;
                }
            }
        }

        private void RestoreAutoScrollPosition()
        {
        }

        /// <summary>
        /// Every call hides and minimizes the form first; with show set, it replays the saved state
        /// through minimize/restore or minimize/maximize system commands, localizes again, shows
        /// and maximizes. Using Handle here creates the window handle if it does not exist yet.
        /// </summary>
        protected void ShowHideForm(bool show)
        {
            if (IsDisposed || DesignMode)
                return;

            Hide();
            WindowState = FormWindowState.Minimized;

            if (show)
            {
                Hide();
                switch (TELBEZOApplicationSettings.Instance.CurrentWindowConfigurationSettings.CurrentUserWindowState)
                {
                    case FormWindowState.Normal:
                        Obvorix.Common.Windows.Win32Imports.User32.SendMessage(Handle, 0x0112, 0xF020, 0);    // minimize
                        Obvorix.Common.Windows.Win32Imports.User32.SendMessage(Handle, 0x0112, 0xF120, 0);    // restore
                        break;
                    case FormWindowState.Maximized:
                        Obvorix.Common.Windows.Win32Imports.User32.SendMessage(Handle, 0x0112, 0xF020, 0);    // minimize
                        Obvorix.Common.Windows.Win32Imports.User32.SendMessage(Handle, 0x0112, 0xF030, 0);    // maximize
                        break;
                }

                TELBEZOControlLocalizationManager.ControlLocalize(this);

                Show();

                WindowState = FormWindowState.Maximized;

                Refresh();
                _isVisible = true;
                BringToFront();
            }
        }

        /// <summary>
        /// The title bar appears when the cursor is within 10 px of the current screen's top, or at
        /// or below the screen height minus 20. On a screen 1080 px high, Y 5 and Y 1065 show it
        /// and Y 500 hides it again. ShowingTitleBar keeps repeated mouse moves from reapplying the
        /// same mode.
        /// </summary>
        protected void HandleShowFormTitle(Point mouseLocation)
        {
            if(DesignMode || IsOverridingDefaultSizing)
                return;

            Screen currentScreen = Screen.FromControl(this);

            if (mouseLocation.Y <= currentScreen.Bounds.Top + 10 || mouseLocation.Y >= currentScreen.Bounds.Height - 20)
            {
                if (WindowState == FormWindowState.Maximized &&
                    ShowingTitleBar == false)
                {
                    ShowingTitleBar = true;

                    WindowsControlUtilities.ConfigureWindowsFormFullScreenMode(this, false);
                }
            }
            else
            {
                if (ShowingTitleBar)
                {
                    ShowingTitleBar = false;

                    if (WindowState == FormWindowState.Maximized)
                    {
                        WindowsControlUtilities.ConfigureWindowsFormFullScreenMode(this, true);
                    }
                }
            }
        }

        /// <summary>
        /// Generic method to show a message box
        /// </summary>
        /// <param name="message">The message to show</param>
        /// <returns></returns>
        protected DialogResult ShowMessageBox(string message)
        {
            // Shows an information dialog with an OK button and an empty title.
            return ShowMessageBox(message, MessageBox.MessageButtonOptions.OK);
        }

        /// <summary>
        /// Generic method to show a message box
        /// </summary>
        /// <param name="message">The message to show</param>
        /// <param name="buttons">The buttons to show</param>
        /// <returns></returns>
        protected DialogResult ShowMessageBox(string message, MessageBox.MessageButtonOptions buttons)
        {
            return ShowMessageBox(message, string.Empty, MessageBox.MessageTypes.INFORMATION, buttons);
        }

        /// <summary>
        /// Generic message box method for displaying a dialog
        /// </summary>
        /// <param name="message">The message to show</param>
        /// <param name="title">The title to display</param>
        /// <param name="messageType">The type of the messge being shown</param>
        /// <param name="buttons">The buttons to show</param>
        /// <returns></returns>
        protected DialogResult ShowMessageBox(string message, string title, MessageBox.MessageTypes messageType, MessageBox.MessageButtonOptions buttons)
        {
            return ShowMessageBox(message, title, messageType, buttons, null, null);
        }

        /// <summary>
        /// Generic message box method for displaying a dialog
        /// </summary>
        /// <param name="message">The message to show</param>
        /// <param name="title">The title to display</param>
        /// <param name="messageType">The type of the messge being shown</param>
        /// <param name="buttons">The buttons to show</param>
        /// <param name="okText"></param>
        /// <param name="cancelText"></param>
        /// <returns></returns>
        protected DialogResult ShowMessageBox(string message, string title, MessageBox.MessageTypes messageType, MessageBox.MessageButtonOptions buttons, string okText, string cancelText)
        {
            // MessageBox here is the application's own dialog class, created with this form as its
            // parent. A null or empty okText or cancelText keeps the dialog's default captions.
            var msgBoxForm = new MessageBox(message, title, messageType, buttons, this);

            if (!string.IsNullOrEmpty(okText))
            {
                msgBoxForm.OkText = okText;
            }

            if (!string.IsNullOrEmpty(cancelText))
            {
                msgBoxForm.CancelText = cancelText;
            }

            msgBoxForm.TopMost = true;
            msgBoxForm.BringToFront();

            // ShowDialog(this) blocks the caller until the dialog closes and returns the button
            // the user chose.
            return msgBoxForm.ShowDialog(this);
        }

        /// <summary>
        /// Generic message box method for displaying a dialog
        /// </summary>
        /// <param name="message">The message to show</param>
        /// <param name="showIcon">The type of the messge being shown</param>
        /// <returns></returns>
        protected DialogResult ShowWindowsMessageBox(string message, MessageBoxIcon showIcon)
        {
            // Uses the standard Windows message box with the fixed caption Obvorix.
            // DefaultDesktopOnly shows it on the active desktop without an owner window, unlike
            // the ShowMessageBox overloads.
            return System.Windows.Forms.MessageBox.Show(message, "Obvorix", MessageBoxButtons.OK, showIcon, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
        }


        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // TELBEZOFrameworkBaseForm
            // 
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.KeyPreview = true;
            this.Name = "BaseForm";
            this.Activated += new System.EventHandler(this.TELBEZOFrameworkBaseForm_Activated);
            this.Deactivate += new System.EventHandler(this.TELBEZOFrameworkBaseForm_Deactivate);
            this.ResizeEnd += new System.EventHandler(this.TELBEZOFrameworkBaseForm_ResizeEnd);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.TELBEZOFrameworkBaseForm_MouseMove);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
