using System.Windows.Forms;

namespace EllaRen.UI
{
    /// <summary>
    /// Base of the framework's user controls: localization on request (the localizer then calls
    /// OnLocalizationsApplied) and the framework's message box, owned by the control's form.
    /// </summary>
    public class TELBEZOFrameworkBaseControl : UserControl
    {
        public virtual void OnLocalizationsApplied()
        {
        }

        protected void RequestControlLocalization()
        {
            RequestControlLocalization(this);
        }

        protected void RequestControlLocalization(Control control)
        {
            if (!DesignMode)
            {
                TELBEZOControlLocalizationManager.ControlLocalize(control);
            }
        }

        protected DialogResult ShowMessageBox(string message, MessageBox.MessageButtonOptions buttons = MessageBox.MessageButtonOptions.OK)
        {
            return TELBEZOCommonUIBusinessFunctionality.ShowMessageBox(message, string.Empty, MessageBox.MessageTypes.INFORMATION, buttons, this);
        }
    }
}
