/*
 * Converts between byte arrays and uppercase hex text, and builds reversed copies of byte arrays.
 * All methods are static and share no state.
 */
using System.Text;

namespace OBMEVAN.Utils
{
    public class HexHelper
    {
        /// <summary>
        /// 字节数组转换成Hex格式字符子
        /// </summary>
        /// <param name="bytArray">数据</param>
        /// <param name="startIndex">开始索引</param>
        /// <param name="length">长度</param>
        /// <returns></returns>
        public static string Bytes2HexString(byte[] bytArray, int startIndex, int length)
        {
            StringBuilder sbOuter = new StringBuilder();
            if (bytArray != null)
            {
                // Each byte becomes exactly two uppercase digits with no separator, so {0x0A,
                // 0xFF} gives "0AFF". A null array gives an empty string. The caller must keep
                // startIndex + length inside the array.
                for (int i = 0; i < length; i++)
                {
                    sbOuter.Append(bytArray[startIndex + i].ToString("X2"));
                }
            }
            return sbOuter.ToString();
        }

        /// <summary>
        /// 字节数组转换成Hex格式字符子
        /// </summary>
        /// <param name="bytArray">数据</param>
        /// <returns></returns>
        public static string Bytes2HexString(byte[] bytArray)
        {
            return HexHelper.Bytes2HexString(bytArray, 0, bytArray.Length);
        }

        /// <summary>
        /// Hex格式字符串转换成Hex格式字节数组
        /// </summary>
        /// <param name="HexStr"></param>
        /// <returns></returns>
        public static byte[] HexString2Bytes(string HexStr)
        {
            //过滤空格
            HexStr = HexStr.Replace(" ", "");

            if (HexStr.Length % 2 != 0)//不是偶数
            {
                // An odd digit count gets a 0 inserted before the last digit, so "ABC" becomes
                // "AB0C" and yields {0xAB, 0x0C}.
                HexStr = HexStr.Insert(HexStr.Length - 1, "0");
            }
            byte[] bytResult = new byte[HexStr.Length / 2];
            for (int i = 0; i < bytResult.Length; i++)
            {
                // Convert.ToByte with base 16 accepts either letter case and throws
                // FormatException on any pair that is not hex.
                bytResult[i] = System.Convert.ToByte(HexStr.Substring(i * 2, 2), 16);
            }

            return bytResult;
        }

        /// <summary>
        /// 反转字节数据
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static byte[] ReverseBytes(byte[] data)
        {
            if (data == null)
                return null;

            // The input array is left unchanged, so {1, 2, 3} yields a new array {3, 2, 1}.
            byte[] newData = new byte[data.Length];
            for (int i = 0; i < data.Length; i++)
            {
                newData[newData.Length - 1 - i] = data[i];
            }

            return newData;
        }
    }
}
