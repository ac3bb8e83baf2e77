using System;
using System.Collections.Generic;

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
            return Convert.ToInt32(v.value);
        }

        public static explicit operator string(DataValue v)
        {
            return v.value == null ? null : v.value.ToString();
        }

        public static explicit operator List<DataValue>(DataValue v)
        {
            return (List<DataValue>)v.value;
        }

        public static explicit operator Dictionary<DataKey, DataValue>(DataValue v)
        {
            return (Dictionary<DataKey, DataValue>)v.value;
        }
    }
}
