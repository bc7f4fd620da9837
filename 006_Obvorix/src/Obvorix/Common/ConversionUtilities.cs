using System;

namespace Obvorix.Common
{
    public class ConversionUtilities
    {
        /// <summary>
        /// Attempts to convert a string to a DateTime value 
        /// </summary>
        /// <param name="Source">The string containing a datetime</param>
        /// <param name="ValueIfNullOrEmpty">The value returned when the string is null or empty</param>
        /// <returns>The converted datetime, or ValueIfNullOrEmpty when the string is null or empty</returns>
        public static DateTime? AttemptConvertDateTime(string Source, DateTime? ValueIfNullOrEmpty)
        {
            // Only null or empty falls back. Whitespace or unparseable text reaches
            // Convert.ToDateTime and throws FormatException.
            if (string.IsNullOrEmpty(Source)) return ValueIfNullOrEmpty;
            else return Convert.ToDateTime(Source);
        }
    }
}
