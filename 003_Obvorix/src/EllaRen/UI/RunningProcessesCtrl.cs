using System;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using Obvorix.Data.Exams;

namespace EllaRen.UI
{
    /// <summary>
    /// Lists the running processes of a program's exam applications (the products' ProcessName),
    /// which must be closed before an exam starts. Its button ends them and raises
    /// RunningProcessesCtrlEvent with ProcessesEnded.
    /// </summary>
    public class RunningProcessesCtrl : UserControl
    {
        public enum RunningProcessesCtrlEventType
        {
            ProcessesEnded
        }

        public delegate void RunningProcessesCtrlDelegate(RunningProcessesCtrlEventType type, object obj);

        public event RunningProcessesCtrlDelegate RunningProcessesCtrlEvent;

        private readonly ListBox _processList = new ListBox { Dock = DockStyle.Fill, DisplayMember = "ProcessName" };
        private readonly TELBEZOFormButton _endBtn = new TELBEZOFormButton { Dock = DockStyle.Bottom, AutoSize = true, FlatStyle = FlatStyle.Flat, Tag = "Label_EndProcess", Text = "End Process" };

        public RunningProcessesCtrl()
        {
            Controls.Add(_processList);
            Controls.Add(_endBtn);
            _endBtn.Click += c_EndBtn_Click;
        }

        /// <summary>
        /// Fills the list again and returns how many processes it holds.
        /// </summary>
        public int CheckRunningProcesses(Program program)
        {
            _processList.Items.Clear();
            var names = program?.Suites.SelectMany(suite => suite.InstalledProducts).Select(product => product.ProcessName)
                .Where(name => !string.IsNullOrEmpty(name)).Distinct() ?? Enumerable.Empty<string>();
            foreach (string name in names)
            {
                _processList.Items.AddRange(Process.GetProcessesByName(name));
            }
            return _processList.Items.Count;
        }

        private void c_EndBtn_Click(object sender, EventArgs e)
        {
            foreach (Process process in _processList.Items)
            {
                try
                {
                    process.Kill();
                    process.WaitForExit(5000);
                }
                catch (Exception)
                {
                    // Already gone, or not ours to end: the next check lists it again if it runs.
                }
            }
            RunningProcessesCtrlEvent?.Invoke(RunningProcessesCtrlEventType.ProcessesEnded, null);
        }
    }
}
