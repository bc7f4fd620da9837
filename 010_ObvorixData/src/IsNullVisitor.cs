/*
 * Walks a member-access chain and records in IsNull whether any link evaluates to null, starting
 * from the object placed in CurrentObject before Visit is called.
 */
using System.Linq.Expressions;
using System.Reflection;

namespace Obvorix.Data
{
    class IsNullVisitor: ExpressionVisitor
    {
        public bool IsNull { get; set; }

        public object CurrentObject;

        protected override Expression VisitMember(MemberExpression node)
        {
            // The base call visits the inner expression first, so properties resolve from the root
            // outward; every member must be a property, or the cast below throws.
            var result = base.VisitMember(node);
            if (CheckNull()) return node;
            var p = (PropertyInfo) node.Member;
            CurrentObject = p.GetValue(CurrentObject, null);
            CheckNull();
            return node;
        }

        bool CheckNull()
        {
            if (CurrentObject == null)
            {
                IsNull = true;
            }
            return IsNull;
        }
    }
}
