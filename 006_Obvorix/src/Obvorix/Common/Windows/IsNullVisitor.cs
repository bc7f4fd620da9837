using System.Linq.Expressions;
using System.Reflection;

namespace Obvorix.Common.Windows
{
	/// <summary>
	/// Visitor pattern helper for validating if a parameter or bridator property is null.
	/// </summary>
	public class IsNullVisitor : ExpressionVisitor
	{
		public bool IsNull { get; set; }

		public object CurrentObject;

		protected override Expression VisitMember ( MemberExpression node )
		{
			// Visiting the inner expression first walks a chain like a.B.C from the root outward,
			// so CurrentObject must be set to the root value before visiting.
			base.VisitMember( node );
			if ( CheckNull() )
			{
				return node;
			}
			// Only properties are supported; a field member throws an InvalidCastException here.
			var p = ( PropertyInfo )node.Member;
			CurrentObject = p.GetValue( CurrentObject, null );
			CheckNull();
			return node;
		}

		private bool CheckNull ( )
		{
			if ( CurrentObject == null )
			{
				IsNull = true;
			}
			return IsNull;
		}
	}
}
