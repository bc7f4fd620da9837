namespace Common
{
    public static class StringErrorNumberExtension
    {
        /// <summary>
        /// Append the passed errorNumber to the passed string
        /// </summary>
        /// <param name="str">string to extend</param>
        /// <param name="errorNum">string to append</param>
        /// <returns>string containing appended ErrorNumber enum</returns>
        public static string AppendErrorNumber(this string str, ErrorNumber errorNum)
        {
            // Example: "Failed" with an ErrorNumber of 12 gives "Failed [Error code 12]"; the
            // numeric value is shown, not the name.
            return string.Format("{0} [Error code {1}]", str, (int)errorNum);
        }
    }
}
