using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace BRIDATOR.Plugin
{
    /// <summary>
    /// The browser's side of the Adobe application that talks to WebSocketManager: the secure
    /// browser properties it reads (IAABackupPurgeDays), the lines it logs, and its clean exit,
    /// which brings back the browser window the page hid for it.
    /// </summary>
    public class AdobeApp
    {
        private readonly Form _browserForm;

        public AdobeApp(Form browserForm)
        {
            _browserForm = browserForm;
        }

        public Dictionary<string, string> Properties { get; set; } = new Dictionary<string, string>();

        public string LogPath { get; set; } = @"C:\temp\BELDEZO\";

        public void OnCleanExit()
        {
            Log("Adobe application exited");
            if (_browserForm != null && _browserForm.IsHandleCreated)
            {
                _browserForm.BeginInvoke(new Action(() => _browserForm.WindowState = FormWindowState.Normal));
            }
        }

        public void Log(string msg)
        {
            try
            {
                if (Directory.Exists(LogPath))
                {
                    File.AppendAllText(Path.Combine(LogPath, "log.log"), DateTime.UtcNow.ToString("MM/dd/yyyy hh:mm:ss.ff") + "\tAdobe: " + msg + Environment.NewLine);
                }
            }
            catch { }
        }
    }
}
