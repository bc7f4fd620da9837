namespace Obvorix.Data.Enums
{
    public enum LanType
    {
        StandAlone,
        Host,
        Client,
        Master = Host
    }
}
