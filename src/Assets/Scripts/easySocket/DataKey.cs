/*
 * A map key that holds either an int or a string, tagged by Type. Equality and the hash look only
 * at the field the tag selects, so int key 5 and string key "5" are different keys.
 */
using System;

namespace DraveRia
{
    // TinyCodec map的键：int 或 string，按值比较（用作Dictionary的键）
    public class DataKey : IEquatable<DataKey>
    {
        public enum DataKeyType
        {
            KTP_INT,
            KTP_STR
        }

        public DataKeyType Type;
        public int i_key;
        public string s_key;

        public DataKey(int key)
        {
            Type = DataKeyType.KTP_INT;
            i_key = key;
        }

        public DataKey(string key)
        {
            Type = DataKeyType.KTP_STR;
            s_key = key;
        }

        public static explicit operator DataKey(string key)
        {
            return new DataKey(key);
        }

        public bool Equals(DataKey other)
        {
            // A null other is unequal, and string keys compare by value with ==.
            return other != null && Type == other.Type && (Type == DataKeyType.KTP_INT ? i_key == other.i_key : s_key == other.s_key);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as DataKey);
        }

        public override int GetHashCode()
        {
            // A null string key hashes without throwing, and two null string keys are equal.
            return Type == DataKeyType.KTP_INT ? i_key.GetHashCode() : (s_key ?? "").GetHashCode();
        }
    }
}
