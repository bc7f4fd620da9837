namespace CompassLocal.Installer.Controls
{
    // The wizard pages the console installer shares (013, EllaRen.UI.Installer), under the names
    // this installer's form gives them.
    public class DoubleBufferedPanel : EllaRen.UI.DoubleBufferedPanel
    {
        public DoubleBufferedPanel(System.ComponentModel.IContainer container) : base(container)
        {
        }
    }

    public class WelcomeControl : EllaRen.UI.Installer.WelcomeControl
    {
    }

    public class FileSelectControl : EllaRen.UI.Installer.FileSelectControl
    {
    }

    public class ProgressControl : EllaRen.UI.Installer.ProgressControl
    {
    }

    public class FinishControl : EllaRen.UI.Installer.FinishControl
    {
    }

    public class ErrorControl : EllaRen.UI.Installer.ErrorControl
    {
    }
}
