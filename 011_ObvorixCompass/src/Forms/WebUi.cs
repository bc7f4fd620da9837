/*
 * Holds one shared static WebFrm reference for other code.
 */
namespace Obvorix.Compass.Forms
{
    public static class WebUi
    {
        public static WebFrm MainWebFrm;
    }
}
