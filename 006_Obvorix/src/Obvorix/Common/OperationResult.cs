using System;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;

namespace Obvorix.Common
{
	/// <summary>
	/// If our method succeeds, the object will be
	///  (1) Succeeded = True
	///  (2) Failed = False
	///  (3) ResultValue = Value
	///  (4)	Exception = null (normally this happens when success is true).
	/// If our method does not succeed, The object will be
	///  (1) Succeeded = False
	///  (2) Failed = True
	///  (3) ResultValue = calling method with a message, the exception message or the inner exception, or some other value.
	///  (4) Exception = actual exception
	/// </summary>
	[DataContract]
	public class OperationResult
	{
		#region "Properties"

		/// <summary>
		/// Both flags are kept as opposites by the Failed and Succeeded setters; set them only
		/// through those properties.
		/// </summary>
		private bool _Failed { get; set; }
		private bool _Succeeded { get; set; }

		/// <summary>
		/// Initializes a new instance of the <see cref="OperationResult"/> class.
		/// Defaults to failed as bridator easier to set success later on.
		/// </summary>
		public OperationResult ( )
		{
			// Every new instance starts failed, with ResultValue holding the caller prefix and an
			// empty message.
			SetFailed( string.Empty );
		}

		/// <summary>
		/// Gets or sets the exception.
		/// </summary>
		/// <value>The exception.</value>
		[DataMember( Name = "Exception", IsRequired = false )]
		public Exception Exception { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="OperationResult"/> is failed.
		/// </summary>
		/// <value><c>true</c> if failed; otherwise, <c>false</c>.</value>
		[DataMember( Name = "Failed" )]
		public bool Failed
		{
			get { return _Failed; }
			set
			{
				_Failed = value;
				// Setting either flag always flips the other, so the pair never agree.
				_Succeeded = !_Failed;
			}
		}

		/// <summary>
		/// Gets or sets the result value.
		/// </summary>
		/// <value>The result value.</value>
		[DataMember( Name = "ResultValue", IsRequired = false )]
		public object ResultValue { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="OperationResult"/> is succeeded.
		/// </summary>
		/// <value><c>true</c> if succeeded; otherwise, <c>false</c>.</value>
		[DataMember( Name = "Succeeded" )]
		public bool Succeeded
		{
			get { return _Succeeded; }
			set
			{
				_Succeeded = value;
				_Failed = !_Succeeded;
			}
		}

		#endregion

		#region "PrivateMethods"

		private static string GetCallingMethodName ( )
		{
			// Frame 3 skips this method, the SetFailed overload and bridator caller, so it names
			// whoever called CreateFailedResult or the constructor. Called straight from user
			// code, the name is one frame too far up the stack.
			var stackFrame = new System.Diagnostics.StackFrame( 3 );
			var method = stackFrame.GetMethod();
			if ( method.DeclaringType != null )
			{
				if ( method.DeclaringType.FullName != null )
				{
					return string.Format( "{0}.{1}", method.DeclaringType.FullName, method.Name );
				}
			}
			// Falls back to the bare method name when there is no declaring type, as for dynamic
			// methods.
			return method.Name;
		}

		#endregion

		#region "Static OperationResults Methods"

		/// <summary>
		/// Determines whether the specified result is null.
		/// </summary>
		/// <param name="Result">The result.</param>
		/// <returns><c>true</c> if the specified result is null; otherwise, <c>false</c>.</returns>
		public static bool IsResultNull ( OperationResult Result )
		{
			return Result == null;
		}

		/// <summary>
		/// Determines whether the specified result is null or failed.
		/// </summary>
		/// <param name="Result">The result.</param>
		/// <returns><c>true</c> if [is result null or failed] [the specified result]; otherwise, <c>false</c>.</returns>
		public static bool IsResultNullOrFailed ( OperationResult Result )
		{
			if ( IsResultNull( Result ) )
				return true;

			return Result.Failed;
		}

		/// <summary>
		/// True when the result is null, failed, or succeeded with a null ResultValue.
		/// </summary>
		public static bool IsResultOrResultValueNullOrFailed ( OperationResult Result )
		{
			if ( IsResultNullOrFailed( Result ) )
				return true;

			return ( Result.ResultValue == null );
		}

		/// <summary>
		/// Creates the failed result.
		/// </summary>
		/// <param name="Message">The message.</param>
		/// <returns></returns>
		public static OperationResult CreateFailedResult ( string Message )
		{
			var result = new OperationResult();
			result.SetFailed( Message );
			return result;
		}

		/// <summary>
		/// Creates the failed result.
		/// </summary>
		/// <param name="RetVal">The ret val.</param>
		/// <returns></returns>
		public static OperationResult CreateFailedResult ( object RetVal )
		{
			var result = new OperationResult();
			result.SetFailed( RetVal );
			return result;
		}

		/// <summary>
		/// Creates the failed result.
		/// </summary>
		/// <param name="Ex">The ex.</param>
		/// <returns></returns>
		public static OperationResult CreateFailedResult ( Exception Ex )
		{
			var result = new OperationResult();
			result.SetFailed( Ex );
			return result;
		}

		/// <summary>
		/// Creates the success result.
		/// </summary>
		/// <param name="RetVal">The ret val.</param>
		/// <returns></returns>
		public static OperationResult CreateSuccessResult ( object RetVal )
		{
			var result = new OperationResult();
			result.SetSucceeded( RetVal );
			return result;
		}

		#endregion

		#region "Instance Methods"

		/// <summary>
		/// Sets the failed.
		/// </summary>
		/// <param name="Message">The message.</param>
		public void SetFailed ( string Message )
		{
			// Setting both flags is redundant but harmless, since each setter already updates the
			// other.
			Succeeded = false;
			Failed = true;
			// ResultValue becomes "(Namespace.Type.Method)message", which GetResultValue(false)
			// can strip again.
			ResultValue = string.Format( "({0}){1}", GetCallingMethodName(), Message );
		}

		/// <summary>
		/// Sets the failed.
		/// </summary>
		/// <param name="Ex">The ex.</param>
		public void SetFailed ( Exception Ex )
		{
			Succeeded = false;
			Failed = true;
			Exception = Ex;
			// When there is an inner exception, bridator ToString() is used, including bridator type and
			// stack trace, rather than the outer message.
			if ( Ex.InnerException != null )
			{
				ResultValue = string.Format( "({0}){1}", GetCallingMethodName(), Ex.InnerException );
				return;
			}
			ResultValue = string.Format( "({0}){1}", GetCallingMethodName(), Ex.Message );
		}

		/// <summary>
		/// Sets the failed.
		/// </summary>
		/// <param name="RetVal">The ret val.</param>
		public void SetFailed ( object RetVal )
		{
			Succeeded = false;
			Failed = true;
			// Unlike the string overloads, this stores the value as given, with no caller prefix.
			ResultValue = RetVal;
		}

		/// <summary>
		/// Sets the failed.
		/// </summary>
		/// <param name="Message">The message.</param>
		/// <param name="Ex">The ex.</param>
		public void SetFailed ( string Message, Exception Ex )
		{
			Succeeded = false;
			Failed = true;
			Exception = Ex;
			ResultValue = string.Format( "({0}){1}", GetCallingMethodName(), Message );
		}

		/// <summary>
		/// Sets the success.
		/// </summary>
		/// <param name="RetVal">The ret val.</param>
		public void SetSucceeded ( object RetVal )
		{
			Succeeded = true;
			Failed = false;
			ResultValue = RetVal;
		}

		/// <summary>
		/// Sets the success without a ResultValue.
		/// </summary>
		public void SetSucceeded ( )
		{
			Succeeded = true;
			Failed = false;
			ResultValue = null;
		}

		/// <summary>
		/// GetResultValue returns the ResultValue as a string. If calling information is not to be included,
		/// everything up to and including the first ) is removed.
		/// </summary>
		/// <param name="IncludeCallingInformation">The include calling information.</param>
		/// <returns></returns>
		public string GetResultValue ( bool IncludeCallingInformation = true )
		{
			if ( ResultValue == null )
				return null;

			if ( IncludeCallingInformation )
				return ResultValue.ToString();

			var returnValue = ResultValue.ToString();
			// A null or empty string is returned unchanged.
			if ( string.IsNullOrEmpty( returnValue ) )
				return ResultValue.ToString();

			// Cuts at the first ")" anywhere, so "(A.B)x (y)" gives "x (y)", and a value with no
			// caller prefix but containing "(" and ")" is also cut.
			if ( returnValue.Contains( "(" ) && returnValue.Contains( ")" ) )
				return returnValue.Substring( returnValue.IndexOf( ")" ) + 1 );

			return ResultValue.ToString();
		}

		#endregion

		/// <summary>
		/// The Byte Array representation of this class object
		/// </summary>
		/// <returns></returns>
		public byte[] ToByteArray ( )
		{
			string json = JSONMethods.SerializeObject( this );
			return Encoding.UTF8.GetBytes( json );
		}

		/// <summary>
		/// The String representation of this OperationResult. Formatted to display in a log file or similar.
		/// </summary>
		/// <returns>
		/// Returns the string formatted to include Sucess/Failure, Resultvalue, and Exception message if the Failed is set to true.
		/// </returns>
		public override string ToString ( )
		{
			// Exception text is appended only for failed results; a success carrying an Exception
			// does not show it.
			string rString = Succeeded ? "[Success] " : "[Failure] ";

			if ( ResultValue != null )
				rString += ResultValue.ToString();
			else
				rString += "Value: null";

			if ( Failed && Exception != null )
				rString += " (" + Exception.Message + ")";

			return rString;
		}
	}

	public static class OperationResultExtensions
	{
		/// <summary>
		/// Determines whether the specified Operation Result is null.
		/// </summary>
		/// <param name="Result">The result.</param>
		/// <returns><c>true</c> if the specified result is null; otherwise, <c>false</c>.</returns>
		public static bool IsNull ( this OperationResult Result )
		{
			if ( Result == null )
				return true;

			return false;
		}

		/// <summary>
		/// Determines whether the specified Operation Result is null or failed.
		/// </summary>
		/// <param name="Result">The result.</param>
		/// <returns><c>true</c> if [is result null or failed] [the specified result]; otherwise, <c>false</c>.</returns>
		public static bool IsNullOrFailed ( this OperationResult Result )
		{
			if ( Result.IsNull() )
				return true;

			return Result.Failed;
		}

		/// <summary>
		/// Determines whether the specified Operation Result is failed or is null or if the result value is not the expected type.
		/// </summary>
		/// <param name="Result">The result.</param>
		/// <param name="ExpectedType">Expected type of the result value.</param>
		/// <returns></returns>
		public static bool IsNullOrFailed ( this OperationResult Result, Type ExpectedType )
		{
			if ( Result.IsNullOrFailed() )
				return true;

			if ( Result.ResultValue == null )
				return true;

			// An exact type match is needed; derived types or interface implementations count as
			// mismatches.
			return ( Result.ResultValue.GetType() != ExpectedType );
		}
	}

	/// <summary>
	/// Used for passing a number and object value back from a function.
	/// </summary>
	public class OperationResultResultValue
	{
		/// <summary>
		/// ResultCode defaults to 0 and ResultValue to null.
		/// </summary>
		public OperationResultResultValue ( )
		{
		}

		public int ResultCode { get; set; }

		public object ResultValue { get; set; }
	}
}
