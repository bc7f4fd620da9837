/*
 * Turns any sequence into a DataTable through reflection, with one column per public instance
 * property and one row per item, and adds a Control.Invoke overload that takes an Action.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Windows.Forms;

namespace Obvorix.Common.Windows
{
	public static class Extensions
	{
		public static DataTable ToDataTable<T> ( this IEnumerable<T> source )
		{
			if ( source == null )
			{
				throw new ArgumentNullException( "Source cannot be null" );
			}

			PropertyInfo[] properties = typeof( T ).GetProperties( BindingFlags.Public | BindingFlags.Instance );

			var table = new DataTable();
			foreach ( var prop in properties )
			{
				Type type = prop.PropertyType;
				// DataTable columns do not accept Nullable<T>, so an int? property becomes an int
				// column.
				if ( type.IsGenericType && type.GetGenericTypeDefinition() == typeof( Nullable<> ) )
				{
					type = type.GetGenericArguments()[0];
				}
				table.Columns.Add( prop.Name, type );
			}

			foreach ( T item in source )
			{
				DataRow row = table.NewRow();

				foreach ( PropertyInfo prop in properties )
				{
					// Null property values are stored as DBNull.Value, which a DataRow uses for
					// empty cells.
					row[prop.Name] = prop.GetValue( item, null ) ?? DBNull.Value;
				}

				table.Rows.Add( row );
			}
			return table;
		}

		public static void Invoke ( this Control control, Action action )
		{
			control.Invoke( ( Delegate )action );
		}
	}
}
