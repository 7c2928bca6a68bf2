/*
 * Extension methods that turn JSON text into objects and objects into JSON with Newtonsoft.Json.
 * The three converters return a default token, an empty string or null instead of throwing on bad
 * input. SetPaging uses ToObject to read paging totals from JSON text into an ApiResponse.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SYBEZO.Core.Models;

namespace SYBEZO.Core.Helpers
{
    public static class Extentions
    {
        /// <summary>
        /// To OAuthToken
        /// </summary> 
        public static OAuthToken ToOAuthToken(this string token)
        {
            // Null or empty input gives a new default token rather than null. Malformed JSON gets
            // the same result in the catch below.
            if (string.IsNullOrEmpty(token))
                return new OAuthToken();

            try
            {
                return JsonConvert.DeserializeObject<OAuthToken>(token);
            }
            catch (Exception)
            {
                return new OAuthToken();
            }
        }


        public static string ToJsonString(this object obj)
        {
            if (obj == null)
                return String.Empty;

            // A serialization failure, such as a reference loop, is reported as an empty string.
            // The caller cannot tell this apart from a null input.
            try
            {
                return JsonConvert.SerializeObject(obj);
            }
            catch (Exception)
            {
                return String.Empty;
            }
        }

        public static T ToObject<T>(this string json)  where T : class
        {
            // Unlike ToOAuthToken, whitespace-only text also counts as empty here. Both this case
            // and a parse error give null.
            if (string.IsNullOrWhiteSpace(json))
                return (T)null;

            try
            {
                return JsonConvert.DeserializeObject<T>(json);
            }
            catch (Exception)
            {
                return (T)null;
            }
        }

        /// <summary>
        /// Set Paging to API response
        /// </summary>
        public static ApiResponse<T> SetPaging<T>(this ApiResponse<T> resp, string paging)
        {
            // ToObject<JObject> gives null for blank or invalid paging text, and resp is then
            // returned unchanged.
            var obj = ToObject<JObject>(paging);
            if (obj == null)
                return resp;

            JToken outValue;
            // Each key is optional. For example {"TotalPages":3} sets TotalPages to 3 and leaves
            // TotalCount as it was. TryGetValue with a plain string key matches case-sensitively.
            if (obj.TryGetValue("TotalPages", out outValue))
                resp.TotalPages = outValue.ToObject<int>();

            if (obj.TryGetValue("TotalCount", out outValue))
                resp.TotalCount = outValue.ToObject<int>();

            return resp;
        }
    }
}
