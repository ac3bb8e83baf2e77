// Stand-in for LitJson (its JsonData and JsonMapper.ToObject), which no registry serves:
// only what the game calls, handing on to Newtonsoft.Json.
using Newtonsoft.Json.Linq;

namespace LitJson
{
    /// <summary>A parsed JSON value.</summary>
    public class JsonData
    {
        readonly JToken token;
        public JsonData(JToken token) { this.token = token; }
        public override string ToString() => token.ToString(Newtonsoft.Json.Formatting.None);
    }

    public static class JsonMapper
    {
        /// <summary>Parses JSON text; text holding no value (empty) gives null.</summary>
        public static JsonData ToObject(string json)
        {
            if (json == null) throw new System.ArgumentNullException(nameof(json));
            return string.IsNullOrWhiteSpace(json) ? null : new JsonData(JToken.Parse(json));
        }
    }
}
