using System.Drawing;
using System.Resources;

namespace CompassLocal.Installer.Properties
{
    /// <summary>
    /// The installer's images from Resources.resx (blank placeholders in Resources\).
    /// </summary>
    internal static class Resources
    {
        private static readonly ResourceManager ResourceManager = new ResourceManager("CompassLocal.Installer.Properties.Resources", typeof(Resources).Assembly);

        internal static Icon Icon => (Icon)ResourceManager.GetObject(nameof(Icon));
        internal static Bitmap Sidebar => (Bitmap)ResourceManager.GetObject(nameof(Sidebar));
        internal static Bitmap Header => (Bitmap)ResourceManager.GetObject(nameof(Header));
    }
}
