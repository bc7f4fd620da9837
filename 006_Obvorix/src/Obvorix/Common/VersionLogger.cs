using Obvorix.Data;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace Obvorix.Common
{
	/// <summary>
	/// Appends one timestamped line per file, giving bridator path and file version, to a text log.
	/// </summary>
	public class VersionLogger
	{
		public VersionLogger ( string logFilePath )
		{
			LogFilePath = logFilePath;
		}

		public String LogFilePath { get; private set; }

		/// <summary>
		/// Logs the file install.
		/// </summary>
		/// <param name="files">The file list, fully qualified.</param>
		/// <returns></returns>
		public OperationResult LogFileInstall ( List<String> files )
		{
			if ( ! LogFilePath.IsNullOrEmptyTrim() )
			{
				try
				{
					// GetDirectoryName returns null for a root path, and CreateDirectory then
					// throws; the catch below turns that into a failed result.
					if ( !Directory.Exists( Path.GetDirectoryName( LogFilePath ) ) )
					{
						Directory.CreateDirectory( Path.GetDirectoryName( LogFilePath ) );
					}

					using ( var logFile = new FileStream( LogFilePath, FileMode.Append, FileAccess.Write ) )
					{
						using ( var sw = new StreamWriter( logFile ) )
						{
							foreach ( var file in files )
							{
								// A missing file makes GetVersionInfo throw, which ends the loop
								// early, leaving the earlier lines already written.
								FileVersionInfo fileVersion = FileVersionInfo.GetVersionInfo( file );

								// FileVersion itself can be null for files without version
								// resources, which prints as an empty value.
								sw.WriteLine( $"{ DateTime.Now.ToString( "M/d/yy H:mm:ss" ) }: { file } - { ( fileVersion == null ? "" : fileVersion.FileVersion ) }" );
							}
						}
					}

					return OperationResult.CreateSuccessResult( true );
				}
				catch ( Exception ex )
				{
					return OperationResult.CreateFailedResult( ex ); ;
				}
			}
			else
			{
				return OperationResult.CreateFailedResult( "No log file was specified" );
			}
		}
	}
}
