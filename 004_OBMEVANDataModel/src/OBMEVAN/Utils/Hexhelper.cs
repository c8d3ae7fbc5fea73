/*
 * Converts between byte arrays and uppercase hexadecimal text and reverses byte order; the methods
 * are static and share no state, so they can be called in any order.
 */
using System;

namespace OBMEVAN.Utils
{
    internal class HexHelper
    {
        public static string Bytes2HexString(byte[] bytArray, int startIndex, int length)
        {
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            if (bytArray != null)
            {
                for (int i = 0; i < length; i++)
                {
                    // Each byte becomes exactly two uppercase digits, so {0x0A, 0xFF} gives
                    // "0AFF"; startIndex plus length must stay within the array.
                    builder.Append(bytArray[startIndex + i].ToString("X2"));
                }
            }
            return builder.ToString();
        }
        public static string Bytes2HexString(byte[] bytArray)
        {
            return Bytes2HexString(bytArray, 0, bytArray.Length);
        }
        public static byte[] HexString2Bytes(string HexStr)
        {
            HexStr = HexStr.Replace(" ", "");
            if ((HexStr.Length % 2) != 0)
            {
                // For odd-length input a zero goes before the last digit, so "ABC" becomes "AB0C"
                // and yields 0xAB, 0x0C.
                HexStr = HexStr.Insert(HexStr.Length - 1, "0");
            }
            byte[] buffer = new byte[HexStr.Length / 2];
            for (int i = 0; i < buffer.Length; i++)
            {
                buffer[i] = Convert.ToByte(HexStr.Substring(i * 2, 2), 0x10);
            }
            return buffer;
        }
        /// <summary>
        /// 翻转数组，把数组第一个位置的数据放到数组的最后一个位置
        /// </summary>
        public static byte[] ReverseBytes(byte[] data)
        {
            if (data == null) return null;
            // Writes into a new array and leaves the input unchanged, so {1,2,3} returns {3,2,1}.
            byte[] temp = new byte[data.Length];
            for (int i = 0; i < data.Length; i++)
            {
                temp[temp.Length - 1 - i] = data[i];
            }
            return temp;
        }
    }
}
