namespace EllaRen.UI.Installer
{
    /// <summary>
    /// An error page: the header and one body label for the message.
    /// </summary>
    public class ErrorControl : HeaderControl
    {
        private readonly System.Windows.Forms.Label labelError;

        public ErrorControl()
        {
            labelError = AddBodyLabel();
            labelError.Name = "labelError";
        }

        public string ErrorText { get => labelError.Text; set => labelError.Text = value; }
    }
}
