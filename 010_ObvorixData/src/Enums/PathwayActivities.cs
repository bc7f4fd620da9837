/*
 * Pathway activities where NA and UNDEFINED equal Unknown, while PRACTICE, PracticeTest and List
 * all equal Practice.
 */
namespace Obvorix.Data.Enums
{
    public enum PathwayActivities
    {
        Unknown,
        Study,
        Practice,
        Certify,
        NA = Unknown,
        UNDEFINED = Unknown,
        PRACTICE = Practice,
        PracticeTest = Practice,
        List = Practice,
        CERTIFY = Certify
    }
}
