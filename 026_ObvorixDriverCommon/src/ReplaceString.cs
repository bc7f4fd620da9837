using Newtonsoft.Json;

namespace Obvorix.Driver.Common
{
    public static class ReplaceString
    {
        /// <summary>
        /// The value's text escaped for use between the quotes of a JSON string.
        /// </summary>
        public static string StringLiteral(object value)
        {
            var quoted = JsonConvert.ToString(value?.ToString() ?? "");
            return quoted.Substring(1, quoted.Length - 2);
        }
    }
}
