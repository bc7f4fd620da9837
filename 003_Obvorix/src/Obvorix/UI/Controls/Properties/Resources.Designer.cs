using System.Drawing;
using System.Globalization;
using System.Resources;

namespace Obvorix.UI.Controls.Properties
{
    /// <summary>
    /// The library's images, icon and font (Resources.resx). Product images are looked up by name
    /// through ResourceManager.
    /// </summary>
    internal static class Resources
    {
        private static ResourceManager _resourceManager;

        internal static ResourceManager ResourceManager => _resourceManager ?? (_resourceManager = new ResourceManager("Obvorix.UI.Controls.Properties.Resources", typeof(Resources).Assembly));

        internal static CultureInfo Culture { get; set; }

        internal static Bitmap ConsoleRunningBackground => (Bitmap)ResourceManager.GetObject("ConsoleRunningBackground", Culture);
        internal static Bitmap EditPencil => (Bitmap)ResourceManager.GetObject("EditPencil", Culture);
        internal static Bitmap ExclamationSolid => (Bitmap)ResourceManager.GetObject("ExclamationSolid", Culture);
        internal static Bitmap Home1 => (Bitmap)ResourceManager.GetObject("Home1", Culture);
        internal static Bitmap LAN_Client => (Bitmap)ResourceManager.GetObject("LAN_Client", Culture);
        internal static Bitmap LAN_Server => (Bitmap)ResourceManager.GetObject("LAN_Server", Culture);
        internal static Bitmap LAN_Status => (Bitmap)ResourceManager.GetObject("LAN_Status", Culture);
        internal static Bitmap ModernSupportIcon => (Bitmap)ResourceManager.GetObject("ModernSupportIcon", Culture);
        internal static Bitmap ModernUICog => (Bitmap)ResourceManager.GetObject("ModernUICog", Culture);
        internal static Bitmap ModernUILeftArrow => (Bitmap)ResourceManager.GetObject("ModernUILeftArrow", Culture);
        internal static Bitmap ModernUINewUser => (Bitmap)ResourceManager.GetObject("ModernUINewUser", Culture);
        internal static Bitmap ModernUIRightArrow => (Bitmap)ResourceManager.GetObject("ModernUIRightArrow", Culture);
        internal static Bitmap ModernUIRightArrow_Hover => (Bitmap)ResourceManager.GetObject("ModernUIRightArrow_Hover", Culture);
        internal static Bitmap ObvorixHeader => (Bitmap)ResourceManager.GetObject("ObvorixHeader", Culture);
        internal static Bitmap Service => (Bitmap)ResourceManager.GetObject("Service", Culture);
        internal static Bitmap ServiceStop => (Bitmap)ResourceManager.GetObject("ServiceStop", Culture);
        internal static Bitmap StandAlone => (Bitmap)ResourceManager.GetObject("StandAlone", Culture);
        internal static Icon ellaren_icon => (Icon)ResourceManager.GetObject("ellaren_icon", Culture);
        internal static byte[] segoeuisl => (byte[])ResourceManager.GetObject("segoeuisl", Culture);
    }
}
