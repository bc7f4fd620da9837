/*
 * Network roles where several spellings map onto three values: StandAlone 0, Host 1 and Client 2.
 */
namespace Obvorix.Data.Enums
{
    public enum LanType
    {
        StandAlone,
        Host,
        Client,
        Master = Host,
        SERVER = Host,
        CLIENT = Client,
        Server = Host,
        Node = Client,
        None = StandAlone
    }
}
