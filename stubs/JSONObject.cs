// Stand-in for the JSONObject library (global JSONObject class): a JSON value wrapper whose parsing is handed to Newtonsoft.Json.
// A missing key read through this[string] gives an empty null-type JSONObject (str == null), never null.
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class JSONObject
{
    private readonly JToken token; // null for a missing value or unparsable text

    public JSONObject(string json)
    {
        token = Parse(json);
    }

    private JSONObject(JToken token)
    {
        this.token = token;
    }

    private static JToken Parse(string json)
    {
        if (json == null) return null;
        try
        {
            using (var reader = new JsonTextReader(new System.IO.StringReader(json)) { DateParseHandling = DateParseHandling.None })
            {
                JToken t = JToken.ReadFrom(reader, new JsonLoadSettings { CommentHandling = CommentHandling.Ignore });
                while (reader.Read())
                    if (reader.TokenType != JsonToken.Comment) return null;
                return t;
            }
        }
        catch (JsonException)
        {
            return null;
        }
    }

    public int Count
    {
        get
        {
            if (token is JObject o) return o.Count;
            if (token is JArray a) return a.Count;
            return 0;
        }
    }

    public List<string> keys
    {
        get
        {
            if (token is JObject o) return o.Properties().Select(p => p.Name).ToList();
            return new List<string>();
        }
    }

    public string str
    {
        get
        {
            if (token == null) return null;
            switch (token.Type)
            {
                case JTokenType.String:
                    return (string)token;
                case JTokenType.Integer:
                case JTokenType.Float:
                case JTokenType.Boolean:
                    return token.ToString(Formatting.None);
                default:
                    return null;
            }
        }
    }

    public JSONObject GetField(string name)
    {
        if (token is JObject o && name != null && o.TryGetValue(name, out JToken child))
            return new JSONObject(child);
        return null;
    }

    public JSONObject this[string key]
    {
        // A missing key gives an empty JSONObject here, whereas the library's indexer passes on
        // GetField's null.
        get { return GetField(key) ?? new JSONObject((JToken)null); }
    }

    public JSONObject this[int index]
    {
        get
        {
            if (token is JArray a && index >= 0 && index < a.Count) return new JSONObject(a[index]);
            if (token is JObject o && index >= 0 && index < o.Count) return new JSONObject(o.Properties().ElementAt(index).Value);
            // An index past the end also gives an empty JSONObject here, where the library's
            // indexer returns null.
            return new JSONObject((JToken)null);
        }
    }

    public override string ToString()
    {
        return token == null ? "null" : token.ToString(Formatting.None);
    }
}
