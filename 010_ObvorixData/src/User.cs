/*
 * Holds a user's credentials, candidate records, roles, current role, test requirements, session
 * id, token and in-progress exams, with queries over RoleInfo. Every query treats a null or empty
 * RoleInfo as having no roles and answers false or 0.
 */
using Obvorix.Data.Enums;
using Obvorix.Data.Exams;
using System.Collections.Generic;
using System.Linq;

namespace Obvorix.Data
{
    public class User
    {
        public ProtectedCredentials UserCredentials { get; set; }
        public List<Candidate> UserInfo { get; set; }
        public List<TELBEZORole> RoleInfo { get; set; }
        public TELBEZORole CurrentRole { get; set; }
        /// <summary>
        /// Initialized so TestRequirements is non-null on a new object, unlike the lists, which
        /// stay null until set.
        /// </summary>
        public TestRequirements TestRequirements { get; set; } = new TestRequirements();
        public string SessionID { get; set; }
        public string Token { get; set; }
        public bool AllowExamDelivery { get; set; }
        public List<InProgressExam> InProgressExams { get; set; }

        public bool IsInRole(int RoleID)
        {
            if (this.RoleInfo == null || this.RoleInfo.Count <= 0)
                return false;

            foreach (TELBEZORole role in this.RoleInfo)
            {
                if (role.RoleID == RoleID)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// True when any role entry is center-valid, belongs to CenterID and is OrgAdmin or
        /// OrgMember.
        /// </summary>
        public bool IsAdministrator(string CenterID)
        {
            if (this.RoleInfo == null || this.RoleInfo.Count <= 0)
                return false;

            return this.RoleInfo.Where(p => p.IsCenterRoleValid && p.CustomerID == CenterID && (p.RoleID == (int)ObvorixRoles.OrgAdmin || p.RoleID == (int)ObvorixRoles.OrgMember)).Count() > 0 ? true : false;
        }

        public int GetAdministratorCenterCount()
        {
            var centerCount = 0;
            if (this.RoleInfo == null || this.RoleInfo.Count <= 0)
                return centerCount;

            // Counts qualifying role entries, not distinct centers: an OrgAdmin and an OrgMember
            // entry for the same center count as 2.
            centerCount = this.RoleInfo.Where(p => p.IsCenterRoleValid && (p.RoleID == (int)ObvorixRoles.OrgAdmin || p.RoleID == (int)ObvorixRoles.OrgMember)).Count();
            return centerCount;
        }

        public bool IsTestCandidate()
        {
            if (this.RoleInfo == null || this.RoleInfo.Count <= 0)
                return false;

            // Unlike the admin checks, this one does not consult IsCenterRoleValid; a
            // TestCandidate or GlobalCandidate role is enough.
            return this.RoleInfo.Where(p => p.RoleID == (int)ObvorixRoles.TestCandidate || p.RoleID == (int)ObvorixRoles.GlobalCandidate).Count() > 0 ? true : false;
        }

    }
}
