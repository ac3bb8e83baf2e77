using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

/// <summary>
/// 网络消息的json对象（Newtonsoft的JToken封装）：AddField成对象，Add成数组，空对象输出"null"
/// 发送端把long/decimal写成字符串（JsonNumberConverter），所以数字也可以从字符串读取
/// </summary>
public class JSONObject
{
    private JToken token;

    public JSONObject() { }

    public JSONObject(string json)
    {
        // Null or empty text leaves token null, so Count is 0, the lists are empty and ToString
        // gives "null".
        if (string.IsNullOrEmpty(json)) return;
        // DateParseHandling.None keeps strings that look like ISO dates as JTokenType.String, so
        // GetString returns their text unchanged.
        using (JsonTextReader reader = new JsonTextReader(new StringReader(json)) { DateParseHandling = DateParseHandling.None })
        {
            token = JToken.ReadFrom(reader);
        }
    }

    private JSONObject(JToken token)
    {
        this.token = token;
    }

    public static JSONObject GetJson(object obj)
    {
        // A null obj becomes a JSON null value, which prints "null" just as an empty instance
        // does.
        return new JSONObject(obj == null ? JValue.CreateNull() : JToken.FromObject(obj));
    }

    #region 写入
    public void AddField(string key, JToken value)
    {
        if (!(token is JObject)) token = new JObject();
        // A null value is stored as an explicit JSON null. An existing key is overwritten, so when
        // a key is set twice the last value is kept.
        token[key] = value ?? JValue.CreateNull();
    }

    public void AddField(string key, JSONObject value)
    {
        AddField(key, value == null ? null : value.token);
    }

    public void SetField(string key, JToken value)
    {
        AddField(key, value);
    }

    public void SetField(string key, JSONObject value)
    {
        AddField(key, value);
    }

    public void Add(JSONObject value)
    {
        // A null wrapper or an empty one is added as a JSON null, so it still counts as an array
        // element.
        if (!(token is JArray)) token = new JArray();
        ((JArray)token).Add(value == null || value.token == null ? JValue.CreateNull() : value.token);
    }

    public void Clear()
    {
        token = null;
    }
    #endregion

    #region 读取
    public bool ContainsKey(string key)
    {
        return token is JObject && ((JObject)token).ContainsKey(key);
    }

    private JToken Get(string key)
    {
        // Calling ContainsKey first means that a token which is not an object, or a missing key,
        // gives null without reaching the token's string indexer.
        return ContainsKey(key) ? token[key] : null;
    }

    public JSONObject GetField(string key)
    {
        JToken t = Get(key);
        return t == null ? null : new JSONObject(t);
    }

    public int Count
    {
        get { return token is JContainer ? ((JContainer)token).Count : 0; }
    }

    public JSONObject this[int index]
    {
        // The whole list is rebuilt on each access, so a loop over n items builds the list n
        // times. An index out of range throws.
        get { return list[index]; }
    }

    public List<JSONObject> list
    {
        get { return ToArrayJson(); }
    }

    public string GetString(string key)
    {
        JToken t = Get(key);
        if (t == null) return null;
        // A token that is not a string comes back as compact JSON text: 12 gives "12", true gives
        // "true" and a JSON null gives "null".
        return t.Type == JTokenType.String ? (string)t : t.ToString(Formatting.None);
    }

    public int GetInt(string key)
    {
        // The cast to int truncates the long, so in the default unchecked context 4294967297
        // becomes 1.
        return (int)ToLong(Get(key));
    }

    public long GetInt64(string key)
    {
        return ToLong(Get(key));
    }

    public double GetDouble(string key)
    {
        return ToDouble(Get(key));
    }

    public T DeserializeObject<T>()
    {
        return token == null ? default(T) : token.ToObject<T>();
    }

    public List<JSONObject> ToArrayJson()
    {
        List<JSONObject> ret = new List<JSONObject>();
        if (token is JArray)
            foreach (JToken t in token) ret.Add(new JSONObject(t));
        else if (token is JObject)
            foreach (JProperty p in ((JObject)token).Properties()) ret.Add(new JSONObject(p.Value));
        return ret;
    }

    public List<int> ToArrayInt()
    {
        return ToArrayJson().ConvertAll(j => (int)ToLong(j.token));
    }

    public List<long> ToArrayInt64()
    {
        return ToArrayJson().ConvertAll(j => ToLong(j.token));
    }

    public List<double> ToArrayDouble()
    {
        return ToArrayJson().ConvertAll(j => ToDouble(j.token));
    }

    //数字可能是数值也可能是字符串
    private static long ToLong(JToken t)
    {
        long l;
        if (t != null && t.Type != JTokenType.Float && long.TryParse(t.ToString(), NumberStyles.Integer, CultureInfo.InvariantCulture, out l))
            return l;
        return (long)ToDouble(t);
    }

    private static double ToDouble(JToken t)
    {
        // Null, a JSON null and a blank string all read as 0. Any other string that is not a
        // number makes the cast throw.
        if (t == null || t.Type == JTokenType.Null || (t.Type == JTokenType.String && ((string)t).Trim() == "")) return 0;
        return (double)t;
    }
    #endregion

    public override string ToString()
    {
        return token == null ? "null" : token.ToString(Formatting.None);
    }
}
