/*
 * A Newtonsoft.Json converter that writes long and decimal values as JSON strings, so
 * 12345678901234 becomes "12345678901234". It is write-only: CanRead is false, so deserializing
 * uses the default handling.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class JsonNumberConverter : JsonConverter {
    private readonly Type[] _types;

    public JsonNumberConverter(params Type[] types) {
        _types = types;
    }

    public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) {
        var jt = JToken.FromObject(value);

        if (jt.Type == JTokenType.Integer || jt.Type == JTokenType.Float) {
            writer.WriteValue(value.ToString());
        }
        else {
            jt.WriteTo(writer);
        }
    }

    public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer) {
        throw new NotImplementedException("Unnecessary because CanRead is false.The type will skip the converter.");
    }

    public override bool CanRead { get { return false; } }

    public override bool CanConvert(Type objectType) {
        // Only exact long and decimal match; int and nullable long are not converted.
        return objectType == typeof(Int64) || objectType == typeof(decimal);
    }
}
