using System.Drawing;
using System.Globalization;
using System.Resources;

namespace EllaRen.Properties
{
    /// <summary>
    /// The console's tile images (blank placeholders) and font (Resources.resx).
    /// </summary>
    internal static class Resources
    {
        private static ResourceManager _resourceManager;

        internal static ResourceManager ResourceManager => _resourceManager ?? (_resourceManager = new ResourceManager("EllaRen.Properties.Resources", typeof(Resources).Assembly));

        internal static CultureInfo Culture { get; set; }

        internal static Bitmap CCDiagnosticsLogo => (Bitmap)ResourceManager.GetObject("CCDiagnosticsLogo", Culture);
        internal static Bitmap CCOfflineLogo_white => (Bitmap)ResourceManager.GetObject("CCOfflineLogo_white", Culture);
        internal static Bitmap Download => (Bitmap)ResourceManager.GetObject("Download", Culture);
        internal static Bitmap Export => (Bitmap)ResourceManager.GetObject("Export", Culture);
        internal static Bitmap ModernCandidateSupportIcon => (Bitmap)ResourceManager.GetObject("ModernCandidateSupportIcon", Culture);
        internal static Bitmap ModernInventoryIcon => (Bitmap)ResourceManager.GetObject("ModernInventoryIcon", Culture);
        internal static Bitmap ModernPathwayIcon => (Bitmap)ResourceManager.GetObject("ModernPathwayIcon", Culture);
        internal static Bitmap ModernPoliciesIcon => (Bitmap)ResourceManager.GetObject("ModernPoliciesIcon", Culture);
        internal static Bitmap ModernSupportIcon => (Bitmap)ResourceManager.GetObject("ModernSupportIcon", Culture);
        internal static Bitmap ModernUILeftArrow => (Bitmap)ResourceManager.GetObject("ModernUILeftArrow", Culture);
        internal static Bitmap ModernUpdatesIcon => (Bitmap)ResourceManager.GetObject("ModernUpdatesIcon", Culture);
        internal static Bitmap Tutorial => (Bitmap)ResourceManager.GetObject("Tutorial", Culture);
        internal static byte[] segoeuisl => (byte[])ResourceManager.GetObject("segoeuisl", Culture);
    }
}
