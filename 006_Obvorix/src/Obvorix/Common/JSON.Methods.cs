/*
 * Wraps Newtonsoft.Json to serialize objects and to turn JSON from a file, a string or a
 * MemoryStream into objects. File and stream overloads read the text and pass it to the typed
 * string overload, which falls back to an untyped parse when typed deserialization throws.
 */
using Newtonsoft.Json;
using System;
using System.IO;
using System.Text;

namespace Obvorix.Common
{
    public static class JSONMethods
    {
        public static string
            SerializeObject(
            object ObjectToSerialize
        )
        {
            return JsonConvert.SerializeObject(
                ObjectToSerialize
            );
        }

        public static object
            DeserializeObject(
            Type TypeOfObject,
            FileInfo FileToLoad
        )
        {
            // A missing file yields null instead of an exception.
            if (!FileToLoad.Exists)
            {
                return null;
            }
            string JSONData = File.ReadAllText(
                FileToLoad.FullName
            );
            return DeserializeObject(
                TypeOfObject,
                JSONData
            );
        }

        public static object
            DeserializeObject(
            string jsonData
        )
        {
            if (string.IsNullOrEmpty(jsonData))
            {
                return null;
            }
            // If this parse throws, the untyped parse in the catch is tried once, and any
            // exception from it reaches the caller.
            try
            {
                return JsonConvert.DeserializeAnonymousType<object>(
                    jsonData
                    , null
                );
            }
            catch (Exception)
            {
                return JsonConvert.DeserializeObject(jsonData);
            }
        }

        public static object
            DeserializeObject(
            Type TypeOfObject,
            string JSONData
        )
        {
            if (string.IsNullOrEmpty(JSONData))
            {
                return null;
            }
            // When conversion to TypeOfObject throws, the text is parsed without a type, so the
            // result can be another type, such as a JObject, and callers should check it.
            try
            {
                return JsonConvert.DeserializeObject(
                    JSONData,
                    TypeOfObject
                );
            } catch (Exception)
            {
                return JsonConvert.DeserializeObject(
                    JSONData
                );
            }
        }

        public static object DeserializeObject(
            Type TypeOfObject,
            MemoryStream JSONData
        )
        {
            string JSONString = ConvertMemoryStreamToJSON(
                JSONData
            );
            if (string.IsNullOrEmpty(JSONString))
            {
                return null;
            }
            return DeserializeObject(
                TypeOfObject,
                JSONString
            );
        }

        /// <summary>
        /// ToArray copies the whole buffer regardless of Position, so the stream need not be
        /// rewound before the call.
        /// </summary>
        public static string
            ConvertMemoryStreamToJSON(
            this MemoryStream JSONData
        )
        {
            if (JSONData == null)
            {
                return null;
            }
            // Tries UTF-16 little-endian first; the UTF-8 bytes of {"a":1} decoded this way pair
            // up into characters that are not braces, so no '{' is found and the bytes are decoded
            // again as UTF-8.
            string JSONString = Encoding.Unicode.GetString(
                JSONData.ToArray()
            );
            if (string.IsNullOrEmpty(JSONString))
            {
                return null;
            }
            int jsonObjPosition = JSONString.IndexOf("{");
            if (jsonObjPosition == -1)
            {
                JSONString = Encoding.UTF8.GetString(
                    JSONData.ToArray()
                );
                if (string.IsNullOrEmpty(JSONString))
                {
                    return null;
                }
            }
            // Strips everything before the first '{', such as a byte-order mark; with no brace the
            // string empties and "" is returned, which DeserializeObject(Type, MemoryStream) turns
            // into null.
            while (JSONString.Length > 0 && JSONString.Substring(0, 1) != "{")
            {
                JSONString = JSONString.Substring(1);
            }
            return JSONString;
        }
    }
}
