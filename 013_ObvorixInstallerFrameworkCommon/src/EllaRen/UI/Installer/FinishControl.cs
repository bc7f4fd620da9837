namespace EllaRen.UI.Installer
{
    /// <summary>
    /// The last page: the header and one body label.
    /// </summary>
    public class FinishControl : HeaderControl
    {
        private readonly System.Windows.Forms.Label labelBody;

        public FinishControl()
        {
            labelBody = AddBodyLabel();
        }

        public string BodyText { get => labelBody.Text; set => labelBody.Text = value; }
    }
}
