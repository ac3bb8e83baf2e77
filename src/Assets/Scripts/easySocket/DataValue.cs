/*
 * Wraps one decoded value in an object field, and explicit casts unwrap it as int, string, list or
 * map. Map builds the same shape from a JSONObject: it prints it, parses it with Newtonsoft and
 * walks the tokens. Objects become string-keyed maps, arrays become lists, and scalars keep their
 * JValue value.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace DraveRia
{
    // TinyCodec解码出的值：int、float、string、List<DataValue> 或 Dictionary<DataKey, DataValue>
    public class DataValue
    {
        public object value;

        public DataValue(object value)
        {
            this.value = value;
        }

        public static explicit operator int(DataValue v)
        {
            // Convert accepts a boxed long, a double or a numeric string. A double is rounded, and
            // null gives 0.
            return Convert.ToInt32(v.value);
        }

        public static explicit operator string(DataValue v)
        {
            return v.value == null ? null : v.value.ToString();
        }

        public static explicit operator List<DataValue>(DataValue v)
        {
            // This is a direct cast, so a value of any other type throws InvalidCastException.
            return (List<DataValue>)v.value;
        }

        public static explicit operator Dictionary<DataKey, DataValue>(DataValue v)
        {
            return (Dictionary<DataKey, DataValue>)v.value;
        }

        // 服务器用JSON发来的同样结构：对象成Dictionary<DataKey, DataValue>，数组成List<DataValue>
        public static Dictionary<DataKey, DataValue> Map(JSONObject json)
        {
            // Throws InvalidCastException when the JSON's top level is an array or a scalar,
            // because only an object produces a map.
            return (Dictionary<DataKey, DataValue>)FromToken(JToken.Parse(json.ToString()));
        }

        static DataValue FromToken(JToken t)
        {
            if (t is JObject o)
            {
                Dictionary<DataKey, DataValue> map = new Dictionary<DataKey, DataValue>();
                foreach (JProperty p in o.Properties()) map[new DataKey(p.Name)] = FromToken(p.Value);
                return new DataValue(map);
            }
            if (t is JArray a)
            {
                List<DataValue> list = new List<DataValue>();
                foreach (JToken item in a) list.Add(FromToken(item));
                return new DataValue(list);
            }
            // Newtonsoft stores integers as long and decimals as double, which is why the int cast
            // goes through Convert.
            return new DataValue(((JValue)t).Value);
        }
    }
}
