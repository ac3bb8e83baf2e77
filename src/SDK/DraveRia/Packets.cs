/*
 * Defines fixed-size wire structs whose explicit offsets and Pack = 1 pin every field's byte
 * position, so fields may sit unaligned. The three Tiny structs share a 5-byte head: a type byte,
 * then four bytes that overlap as an int, a float or a length.
 */
using System.Runtime.InteropServices;

namespace DraveRia
{
    /// <summary>
    /// Offsets run end to end: a 4-byte magic, four single bytes, keylen at 8, a 2-byte random at
    /// 9, a 64-byte key from 11 to 74, a 2-byte error at 75 and magic2 from 77 to 80, for 81 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 1, Size = 81)]
    public unsafe struct HandShakePack
    {
        [FieldOffset(0)]
        public uint magic;
        [FieldOffset(4)]
        public byte version;
        [FieldOffset(5)]
        public byte codec;
        [FieldOffset(6)]
        public byte compress;
        [FieldOffset(7)]
        public byte crypto;
        [FieldOffset(8)]
        public byte keylen;
        [FieldOffset(9)]
        public ushort random;
        [FieldOffset(11)]
        public fixed byte key[64];
        [FieldOffset(75)]
        public ushort error;
        [FieldOffset(77)]
        public uint magic2;
    }

    [StructLayout(LayoutKind.Explicit, Pack = 1, Size = 5)]
    internal unsafe struct TinyHeader
    {
        [FieldOffset(0)]
        public byte type;
        [FieldOffset(1)]
        private fixed byte _dummy[4];
        /// <summary>
        /// i_val, f_val and i_len overlay the same bytes 1 to 4, so writing one overwrites the
        /// others.
        /// </summary>
        [FieldOffset(1)]
        public int i_val;
        [FieldOffset(1)]
        public float f_val;
        [FieldOffset(1)]
        public int i_len;
    }

    [StructLayout(LayoutKind.Explicit, Pack = 1, Size = 18)]
    internal unsafe struct TinyHeartBeat
    {
        [FieldOffset(0)]
        public byte type;
        [FieldOffset(1)]
        private fixed byte _dummy[4];
        [FieldOffset(1)]
        public int i_val;
        [FieldOffset(1)]
        public float f_val;
        [FieldOffset(1)]
        public int i_len;
        [FieldOffset(5)]
        public byte _isack;
        /// <summary>
        /// _seq takes bytes 6 to 9 and _ts bytes 10 to 17, ending exactly at Size 18.
        /// </summary>
        [FieldOffset(6)]
        public int _seq;
        [FieldOffset(10)]
        public long _ts;
    }

    [StructLayout(LayoutKind.Explicit, Pack = 1, Size = 7)]
    internal unsafe struct TinyTank
    {
        [FieldOffset(0)]
        public byte type;
        [FieldOffset(1)]
        private fixed byte _dummy[4];
        [FieldOffset(1)]
        public int i_val;
        [FieldOffset(1)]
        public float f_val;
        [FieldOffset(1)]
        public int i_len;
        [FieldOffset(5)]
        public short _size;
    }
}
