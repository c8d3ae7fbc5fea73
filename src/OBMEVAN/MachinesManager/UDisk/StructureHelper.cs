/*
 * Converts marshalable structures to and from raw bytes through an unmanaged buffer, and converts
 * strings to and from text made of '0' and '1' characters. The list versions lay records end to
 * end at offsets that are multiples of Marshal.SizeOf(T) and split them back the same way. The
 * bit-string pair goes through UTF-16 little-endian bytes, with eight bit characters per byte,
 * most significant bit first.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System;

namespace OBMEVAN.MachinesManager.UDisk
{
    public class StructureHelper
    {
        /// <summary>
        /// 结构转换为byte[]
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="struc"></param>
        /// <returns></returns>
        public static byte[] Struct2Bytes<T>(T struc)
        {
            // Marshal.SizeOf gives the unmanaged size of T, which can differ from its managed
            // size.
            int size = Marshal.SizeOf(typeof(T));
            return Struct2Bytes<T>(struc, size);
        }
        /// <summary>
        /// The unmanaged buffer always holds the whole structure StructureToPtr writes;
        /// a smaller Size truncates the copied bytes.
        /// </summary>
        public static byte[] Struct2Bytes<T>(T struc, int Size)
        {
            int size = Size;
            IntPtr buffer = Marshal.AllocHGlobal(Math.Max(size, Marshal.SizeOf(typeof(T))));
            Marshal.StructureToPtr(struc, buffer, false);
            byte[] datas = new byte[size];
            Marshal.Copy(buffer, datas, 0, size);
            Marshal.FreeHGlobal(buffer);
            return datas;
        }
        public static byte[] Struct2Bytes<T>(List<T> lstStruc)
        {
            T struc;
            int size = Marshal.SizeOf(typeof(T));
            // Three 8-byte records give a 24-byte array with record i at offset i*8; an empty list
            // gives an empty array.
            int length = lstStruc.Count * size;
            byte[] datas;
            byte[] lstBytes = new byte[length];
            for (int i = 0; i < lstStruc.Count; i++)
            {
                struc = lstStruc[i];
                datas = Struct2Bytes<T>(struc);
                Array.Copy(datas, 0, lstBytes, i * size, datas.Length);
            }

            return lstBytes;
        }
        /// <summary>
        /// byte[]转换为结构
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="datas"></param>
        /// <returns></returns>
        public static T Bytes2Struct<T>(byte[] datas)
        {
            int size = Marshal.SizeOf(typeof(T));

            // Input shorter than T yields default(T) instead of throwing; bytes past the first
            // size are ignored.
            if (size > datas.Length)
            {
                return default(T);
            }

            IntPtr buffer = Marshal.AllocHGlobal(size);
            Marshal.Copy(datas, 0, buffer, size);
            object structure = Marshal.PtrToStructure(buffer, typeof(T));
            Marshal.FreeHGlobal(buffer);

            return (T)structure;
        }
        public static List<T> Bytes2StructList<T>(byte[] datas)
        {
            int size = Marshal.SizeOf(typeof(T));
            // Integer division drops a trailing partial record: 20 bytes with an 8-byte T give two
            // records, and the last 4 bytes are ignored.
            int length = datas.Length / size;
            List<T> list = new List<T>();
            byte[] datasBase;
            T struc;
            for (int i = 0; i < length; i++)
            {
                // A new array is needed for each record because Bytes2Struct always reads from
                // index 0.
                datasBase = new byte[size];
                Array.Copy(datas, i * size, datasBase, 0, size);
                struc = Bytes2Struct<T>(datasBase);

                list.Add(struc);
            }
            return list;
        }

        public static string ByteToStr(string s)
        {
            // The repeated group keeps one capture per 8-bit run, but only within the first match,
            // so only the first unbroken run of binary digits is read and leftover bits short of
            // eight are dropped; "0100000100000000" gives bytes 0x41, 0x00, which decode to "A".
            CaptureCollection cs = Regex.Match(s, "([01]{8})+").Groups[1].Captures;
            byte[] bytes = new byte[cs.Count];
            for (int i = 0; i < cs.Count; i++)
            {
                bytes[i] = Convert.ToByte(cs[i].Value, 2);
            }
            return Encoding.Unicode.GetString(bytes, 0, bytes.Length);
        }
        /// <summary>
        /// Each byte becomes exactly eight characters, padded on the left, so 5 becomes "00000101".
        /// </summary>
        public static string ByteToString(byte[] inputBytes)
        {
            StringBuilder stringBuilder = new StringBuilder(inputBytes.Length * 8);
            foreach (byte thebyte in inputBytes)
                stringBuilder.Append(Convert.ToString(thebyte, 2).PadLeft(8, '0'));
            return stringBuilder.ToString();
        }

        public static string StrToByte(string s)
        {
            // Each UTF-16 code unit gives two bytes, low byte first, so "A" becomes
            // "0100000100000000", and ByteToStr turns that back into "A".
            byte[] bytes = Encoding.Unicode.GetBytes(s);
            StringBuilder stringBuilder = new StringBuilder(bytes.Length * 8);
            foreach (byte thebyte in bytes)
                stringBuilder.Append(Convert.ToString(thebyte, 2).PadLeft(8, '0'));
            return stringBuilder.ToString();
        }
    }
}
