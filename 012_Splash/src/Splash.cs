/*
 * Borderless form that shows one status line over a marquee progress bar, either as a program's
 * main window or started from another thread. ShowSplashScreen runs the form on a new STA
 * background thread and stores it as the static instance. CurrentMessage and CloseSplashScreen
 * then reach that instance from any thread by marshalling onto the form's thread. The message,
 * instance and pending-close flag are statics guarded by one lock object. A close that arrives
 * before the form's handle exists is held until the form is first shown.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;

namespace Splash
{
     /// <summary>
     /// Borderless splash form. The static members let other threads open one instance on bridator own
     /// UI thread, change bridator message and close it.
     /// </summary>
     public class Splash : Form
     {
          /// <summary>
          /// Read by Splash_Shown, so a message set before the form appears is the one it displays.
          /// </summary>
          private static      string   _currentMessage = "Loading, please wait...";
          private static      Splash   _instance;
          private static      object   lockObj = new object();
          /// <summary>
          /// Set when a close arrives before the form can be invoked, and cleared by each
          /// ShowSplashScreen call.
          /// </summary>
          private static      bool     _closeRequested;
          private             IContainer components;
          private delegate    void     CloseDelegate();
          protected           ProgressBar _progressBar;
          public              Label label1;

          public static string CurrentMessage
          {
               set
               {
                    lock (lockObj)
                    {
                         // Stores a copy of the text; a null value throws here. The label is
                         // updated only for a form started through ShowSplashScreen, because only
                         // that path sets the instance.
                         _currentMessage = new string(value.ToCharArray());
                         if (_instance != null)
                              _instance.SetStatusText(_currentMessage);
                    }
               }
          }

          private string SetStatusText(string message)
          {
               // From another thread, the call re-enters itself on the form's thread through
               // Invoke, which blocks the caller until the label is set.
               if (InvokeRequired)
                    return (string) Invoke((Func<string>) delegate { return SetStatusText(message); });

               _instance.label1.Text             = message;
               _instance._progressBar.Style = ProgressBarStyle.Marquee;

               return message;
          }

          public Splash()
          {
               InitializeComponent();
          }

          /// <summary>
          /// Runs when the form is first displayed. It replaces the designer text with the stored
          /// message, then carries out an early close request, but only for the form held as the
          /// instance.
          /// </summary>
          private void Splash_Shown(object sender, EventArgs e)
          {
               BringToFront();
               Activate();
               label1.Text   = _currentMessage;
               Cursor = Cursors.AppStarting;
               bool closeNow;
               lock (lockObj)
                    closeNow = _closeRequested && _instance == this;
               if (closeNow)
                    CloseFormInternal();
          }


          public static void ShowSplashScreen()
          {
               try
               {
                    // make sure it's only launched once.
                    if (_instance != null)
                         return;

                    // Clears a leftover request so the new form is not closed as soon as it is
                    // shown.
                    lock (lockObj)
                         _closeRequested = false;

                    // The form gets bridator own thread and message loop so the caller stays free. As a
                    // background thread it does not keep the process alive.
                    var t = new Thread(() =>
                                       {
                                            // The instance is assigned on the new thread, so right
                                            // after Start it can still be null, and a close
                                            // request made then is deferred.
                                            _instance   = new Splash();
                                            Application.Run(_instance);
                                       }){IsBackground = true};
                    // Windows Forms needs a single-threaded apartment, and the state must be set
                    // before Start.
                    if (t.GetApartmentState() != ApartmentState.STA)
                         t.SetApartmentState(ApartmentState.STA);

                    t.Start();
               }
               catch (Exception e)
               {
                    // Failures go to the Windows Application event log as an information entry
                    // with event ID 101 instead of reaching the caller.
                    using (var log = new EventLog("Application"))
                    {
                         log.Source = "EllaRenSplash";
                         log.WriteEntry(
                              $"Unhandled {e.GetType().Name} exception is preventing the Console Splash page from being shown. Details:\r\n{e.Message}\r\n{e.StackTrace}" +
                              $"\r\n\r\nInnerException:\r\n{e.InnerException?.Message}\r\n{e.InnerException?.StackTrace}", EventLogEntryType.Information, 101, 0);
                    }
               }
          }


          public static void CloseSplashScreen()
          {
               try
               {
                    // Closing runs on the form's own thread, and Invoke blocks until the form is
                    // closed and disposed. When the form is not ready yet, the request is kept and
                    // carried out once the form is shown.
                    lock (lockObj)
                    {
                         // Invoke throws on a form whose window handle does not exist yet, so this
                         // case is recorded instead.
                         if (_instance == null || !_instance.IsHandleCreated)
                         {
                              _closeRequested = true;
                              return;
                         }
                    }
                    _instance?.Invoke(new CloseDelegate(CloseFormInternal));
               }
               catch (Exception e)
               {
                    // Errors are only written to the console; the caller never sees them.
                    Console.WriteLine(e);
               }
          }

          private static void CloseFormInternal()
          {
               // Must run on the form's thread. Closing ends that thread's message loop, and
               // clearing the field lets ShowSplashScreen start a new form later.
               _instance.Close();
               _instance.Dispose();
               _instance = null;
          }
          /// <summary>
          ///     Clean up any resources being used.
          /// </summary>
          /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
          protected override void Dispose(bool disposing)
          {
               // Releases designer components before the base form frees its window.
               if (disposing && (components != null))
                    components.Dispose();
               base.Dispose(disposing);
          }

          #region Windows Form Designer generated code

          /// <summary>
          ///     Required method for Designer support - do not modify
          ///     the contents of this method with the code editor.
          /// </summary>
          private void InitializeComponent()
          {
               var resources = new System.ComponentModel.ComponentResourceManager(typeof(Splash));
               _progressBar = new ProgressBar();
               label1 = new Label();
               SuspendLayout();
               // 
               // _progressBar
               // 
               _progressBar.Location            = new System.Drawing.Point(103, 222);
               _progressBar.MarqueeAnimationSpeed = 10;
               _progressBar.Name                = "_progressBar";
               _progressBar.Size                = new System.Drawing.Size(407, 5);
               _progressBar.Style               = ProgressBarStyle.Marquee;
               _progressBar.TabIndex            = 2;
               // 
               // label1
               // 
               label1.BackColor             = System.Drawing.Color.Transparent;
               label1.Font                  = new System.Drawing.Font("Segoe UI Semilight", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
               label1.ForeColor             = System.Drawing.Color.White;
               label1.Location              = new System.Drawing.Point(103, 180);
               label1.Name                  = "label1";
               label1.Size                  = new System.Drawing.Size(407, 25);
               label1.TabIndex              = 0;
               label1.Tag                   = "General_PleaseWait_Loading";
               label1.Text                  = "Loading, please wait ...";
               label1.TextAlign             = System.Drawing.ContentAlignment.MiddleCenter;
               label1.UseCompatibleTextRendering = true;
               label1.UseWaitCursor         = true;
               // 
               // Splash
               // 
               AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
               AutoScaleMode       = AutoScaleMode.Font;
               BackColor           = System.Drawing.SystemColors.ControlDark;
               BackgroundImage     = Properties.Resources.ConsoleBG;
               ClientSize          = new System.Drawing.Size(625, 264);
               ControlBox          = false;
               Controls.Add(label1);
               Controls.Add(_progressBar);
               FormBorderStyle = FormBorderStyle.None;
               Icon            = (System.Drawing.Icon) resources.GetObject("$this.Icon");
               MaximizeBox     = false;
               MinimizeBox     = false;
               Name            = "Splash";
               StartPosition   = FormStartPosition.CenterScreen;
               Text            = "Obvorix Console 8";
               Shown           += Splash_Shown;
               ResumeLayout(false);
          }

          #endregion
     }
}
