namespace Obvorix.Data.Enums
{
    public enum PathwayActivities
    {
        Unknown,
        Study,
        Practice,
        Certify
    }
}
