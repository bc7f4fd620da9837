using System;
using System.IO;
using System.Reflection;

namespace Obvorix.Common
{
	/// <summary>
	/// Common utility functions for using reflection to determine
	/// executing directory and listing files
	/// </summary>
	public class ReflectionUtilities
	{
		/// <summary>
		/// This method determines the currently executing directory. This is the directory
		/// of the executing assembly
		/// </summary>
		/// <returns>String representing a directory</returns>
		public static String GetCurrentExecutingDirectory ( )
		{
			// Location is empty for assemblies loaded from a byte array, and then the empty string
			// is returned as is.
			string FullPath = Assembly.GetExecutingAssembly().Location;

			if ( String.IsNullOrEmpty( FullPath ) )
			{
				return FullPath;
			}

			return Path.GetDirectoryName( FullPath );
		}

		/// <summary>
		/// Returns all file names in the specified directory
		/// </summary>
		/// <param name="DirectoryToList">The directory to list.</param>
		/// <param name="Recurse">if set to <c>true</c> [recurse].</param>
		/// <returns></returns>
		public static String[] GetDirectoryFiles ( String DirectoryToList, bool Recurse )
		{
			// The recursive branch walks every subdirectory, so a large tree can take a long time
			// or throw on a folder it cannot read.
			if ( Recurse )
			{
				return Directory.GetFiles( DirectoryToList, "*.*", SearchOption.AllDirectories );
			}
			else
			{
				return Directory.GetFiles( DirectoryToList );
			}
		}
	}
}
