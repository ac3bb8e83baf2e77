/*
 * Helpers for socket messaging: reversing the byte order of 16-, 32- and 64-bit integers, copying
 * marshalable structs to and from byte arrays through unmanaged memory, reading a whole stream,
 * UTF-8 encoding and a millisecond tick count. Every method is static, and the class keeps no
 * state.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace DraveRia
{
    class Utils
    {
        //字节交换
        public static Int16 ReverseBytes(Int16 value)
        {
            // Swaps the two bytes, so 0x1234 becomes 0x3412. The masks are long, so the shifts
            // happen in 64 bits before the cast truncates the result.
            return (Int16)(((value & 0xFFL) << 8) | ((value & 0xFF00L) >> 8));
        }

        public static int ReverseBytes(int value)
        {
            // Moves each of the four bytes to its mirrored position, so 0x11223344 becomes
            // 0x44332211.
            return (int)(((value & 0xFFL) << 24) | ((value & 0xFF00L) << 8) |
                          ((value & 0xFF0000L) >> 8) | ((value & 0xFF000000L) >> 24));
        }

        public static long ReverseBytes(Int64 value)
        {
            // The top byte is taken with an unsigned shift, so a negative input's sign bits are
            // not copied into the lower bytes. For example, 0x0102030405060708 becomes
            // 0x0807060504030201.
            return (long)(((value & 0xFFL) << 56) |
                    ((value & 0xFF00L) << 40) |
                    ((value & 0xFF0000L) << 24) |
                    ((value & 0xFF000000L) << 8) |
                    ((value & 0xFF00000000L) >> 8) |
                    ((value & 0xFF0000000000L) >> 24) |
                    ((value & 0xFF000000000000L) >> 40) |
                    (long)((ulong)value >> 56));
        }

        /// <summary>
        /// 将struct转为byte[]
        /// </summary>
        /// <param name="structObj">结构体的值</param>
        /// <returns>得到的byte数组</returns>
        public static byte[] StructToBytes(object structObj)
        {
            
            // 内存长短
            int size = Marshal.SizeOf(structObj);

            // 分配内存
            IntPtr structPtr = Marshal.AllocHGlobal(size);

            // The unmanaged block is freed in finally, whether marshaling succeeds or throws. Any
            // error is rethrown as a plain Exception that carries only the inner message.
            try
            {
                // 讲数据copy到申请的内存
                Marshal.StructureToPtr(structObj, structPtr, false);

                // 声明byte数组，设置大小
                byte[] bytes = new byte[size];

                // 从指针copy到bytes数组
                Marshal.Copy(structPtr, bytes, 0, size);

                // 返回
                return bytes;
            }
            catch (Exception e)
            {
                throw new Exception("Error in StructToBytes ! " + e.Message);
            } finally
            {
                // 释放内存
                Marshal.FreeHGlobal(structPtr);
            }
        }

        /// <summary>
        /// 将byte数组转为struct结构
        /// </summary>
        /// <typeparam name="T">要返回的结构类型</typeparam>
        /// <param name="bytes">数据源</param>
        /// <param name="startindex">起始索引</param>
        /// <param name="length">长度</param>
        /// <returns>struct的值</returns>
        public static T BytesToStruct<T>(byte[] bytes, int startIndex, int length)
        {
            // 有效性检查
            if (bytes == null)
            {
                // A null or empty array yields default(T) instead of throwing.
                return default(T);
            }
            if (bytes.Length == 0)
            {
                return default(T);
            }

            // 申请指针（大小）
            IntPtr structPtr = Marshal.AllocHGlobal(length);

            // Exactly length bytes starting at startIndex are copied. If that range runs past the
            // end of the array, Marshal.Copy throws, and the error is rewrapped below.
            try
            {
                // 将byte数组从起始索引拷贝到申请的内存地址
                Marshal.Copy(bytes, startIndex, structPtr, length);

                // 把内存地址转换为结构体类型的数据
                T result = (T)Marshal.PtrToStructure(structPtr, typeof(T));

                // 返回
                return result;
            }
            catch (Exception e)
            {
                throw new Exception("Error in BytesToStruct ! " + e.Message);
            }
            finally
            {
                // 释放内存
                Marshal.FreeHGlobal(structPtr);
            }
        }

        /// <summary>
        /// stream转字节流
        /// </summary>
        /// <param name="stream"></param>
        /// <returns></returns>
        public static byte[] StreamToBytes(Stream stream)
        {
            byte[] bytes = new byte[stream.Length];
            // Rewinds first, so the read starts at the beginning of the stream whatever its
            // current position. The stream must support Length and Seek.
            stream.Seek(0, SeekOrigin.Begin);
            stream.Read(bytes, 0, bytes.Length);
            return bytes;
        }

        /// <summary>
        /// 字符串转为UTF8
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static byte[] StringToBytes(string s)
        {
            // Encodes with UTF-8, and GetBytes adds no byte-order mark.
            UTF8Encoding utf8_econding = new UTF8Encoding();
            return utf8_econding.GetBytes(s);
        }

        public static int CurrentTS()
        {
            // Milliseconds since the system started, as a signed int. The value wraps to negative
            // after about 24.9 days of uptime.
            return Environment.TickCount;
        }
    };
}
