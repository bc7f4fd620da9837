// Stand-in for the mshtml interop assembly: only the interface type that the code names. There is
// no Internet Explorer document engine to reach through it.
namespace mshtml
{
    public interface IHTMLDocument2
    {
    }
}
