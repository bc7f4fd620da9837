/*
 * Role codes with fixed, non-sequential numbers; no member is 0, so a default value names no role.
 */
namespace Obvorix.Data.Enums
{
    public enum ObvorixRoles
    {
        TestCandidate = 1,
        
        Proctor = 3,
        
        OrgAdmin = 23,
        
        OrgMember = 76,
        
        ObvorixEmployee = 7,
        
        GlobalCandidate = 313,

        QA = 394
    }
}
