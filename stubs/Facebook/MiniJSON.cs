// Stand-in for MiniJSON as shipped with the Facebook SDK (Facebook.MiniJSON.Json): parsing and writing are handed to Newtonsoft.Json.
// Deserialize gives Dictionary<string,object>, List<object>, string, long, double, bool or null (null on invalid input).
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Facebook.MiniJSON
{
    public static class Json
    {
        public static object Deserialize(string json)
        {
            if (json == null) return null;
            JToken token;
            try
            {
                token = Parse(json);
            }
            catch (JsonException)
            {
                return null;
            }
            return Convert(token);
        }

        // Strings stay strings (no date guessing); extra text after the value is invalid.
        private static JToken Parse(string json)
        {
            using (var reader = new JsonTextReader(new System.IO.StringReader(json)) { DateParseHandling = DateParseHandling.None })
            {
                var settings = new JsonLoadSettings { CommentHandling = CommentHandling.Ignore };
                JToken token = JToken.ReadFrom(reader, settings);
                while (reader.Read())
                    if (reader.TokenType != JsonToken.Comment) throw new JsonReaderException("extra text after the JSON value");
                return token;
            }
        }

        private static object Convert(JToken token)
        {
            switch (token.Type)
            {
                case JTokenType.Object:
                    var dict = new Dictionary<string, object>();
                    foreach (var p in ((JObject)token).Properties()) dict[p.Name] = Convert(p.Value);
                    return dict;
                case JTokenType.Array:
                    var list = new List<object>();
                    foreach (var item in (JArray)token) list.Add(Convert(item));
                    return list;
                case JTokenType.Integer:
                    var v = ((JValue)token).Value;
                    if (v is long l) return l;
                    if (v is System.Numerics.BigInteger big) return (double)big;
                    return System.Convert.ToInt64(v, System.Globalization.CultureInfo.InvariantCulture);
                case JTokenType.Float:
                    return System.Convert.ToDouble(((JValue)token).Value, System.Globalization.CultureInfo.InvariantCulture);
                case JTokenType.Boolean:
                    return (bool)token;
                case JTokenType.Null:
                case JTokenType.Undefined:
                    return null;
                default:
                    // strings, and anything else (dates, guids, uris) as their text
                    return (string)token;
            }
        }
    }
}
