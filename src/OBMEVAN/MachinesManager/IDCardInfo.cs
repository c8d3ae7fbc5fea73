/*
 * Holds the fixed-size byte blocks of one ID card's text record and decodes each one on demand
 * into a display string. IDReader reads the record from a file into this struct. The fields are
 * sequential byte arrays, so the struct's marshaled size decides how many bytes are read. Each
 * property decodes its bytes as UTF-16, where two bytes make one character. A field that was never
 * filled, as in a default-constructed struct, gives an empty string, or "0000-00-00" for the
 * dates.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace OBMEVAN.MachinesManager
{
    /// <summary>
    /// Pack = 1 lays the ten arrays back to back with no padding, 30+2+4+16+70+36+30+16+16+36 = 256
    /// bytes, and Marshal.SizeOf reports that size to IDReader.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct IDCardInfo
    {
        #region IDCardInfo members
        /// <summary>
        /// SizeConst counts bytes, not characters, so Name holds 15 UTF-16 characters and Gender
        /// holds one.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
        byte[] _Name;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        byte[] _Gender;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        byte[] _MinZu;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        byte[] _BirthDate;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 70)]
        byte[] _Address;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 36)]
        byte[] _IDNumber;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
        byte[] _PublicBy;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        byte[] _ValidDateStart;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        byte[] _ValidDateEnd;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 36)]
        byte[] _Reserved;
        #endregion

        public string Name { get { return _Name == null ? "" : Encoding.Unicode.GetString(_Name).Trim(); } }

        public string Gender { get { return _Gender == null ? "" : Encoding.Unicode.GetString(_Gender).Trim(); } }

        /// <summary>
        /// The 4 bytes decode to a two-character code such as "05", which IDReader.GetMinZuText
        /// turns into a name; unknown codes come back with a prefix and the code itself.
        /// </summary>
        public string MinZu { get { return _MinZu == null ? "" : IDReader.GetMinZuText(Encoding.Unicode.GetString(_MinZu)).Trim(); } }

        public string BirthDate
        {
            get
            {
                if (_BirthDate == null)
                {
                    return "0000-00-00";
                }
                // The 16 bytes decode to 8 characters. Unlike the other fields, the date is not
                // trimmed.
                string tmp = Encoding.Unicode.GetString(_BirthDate);
                if (tmp.Length >= 8)
                {
                    // The insert at 6 runs first so that index 4 still points into the original
                    // digits: "19900102" becomes "199001-02", then "1990-01-02".
                    tmp = tmp.Insert(6, "-").Insert(4, "-");
                }
                return tmp;
            }
        } 

        public string Address
        {
            get
            {
                if (_Address == null)
                {
                    return "";
                }
                else
                    return Encoding.Unicode.GetString(_Address).Trim();
            }
        }

        public string IDNumber
        {
            get
            {
                if (_IDNumber == null)
                {
                    return "";
                }
                else
                    return Encoding.Unicode.GetString(_IDNumber).Trim(); ;
            }
        }

        public string PublicBy
        {
            get
            {
                if (_PublicBy == null)
                {
                    return "";
                }
                else
                    return Encoding.Unicode.GetString(_PublicBy).Trim(); ;
            }
        }
        public string ValidDateStart
        {
            get
            {
                if (_ValidDateStart == null)
                {
                    return "0000-00-00";
                }
                else
                {
                    // Same formatting as BirthDate, so "20150301" is returned as "2015-03-01".
                    string tmp = Encoding.Unicode.GetString(_ValidDateStart);
                    if (tmp.Length >= 8)
                    {
                        tmp = tmp.Insert(6, "-").Insert(4, "-");
                    }
                    return tmp;
                }
            }
        }
        public string ValidDateEnd
        {
            get
            {
                if (_ValidDateEnd == null)
                {
                    return "0000-00-00";
                }
                else
                {
                    string tmp = Encoding.Unicode.GetString(_ValidDateEnd);
                    if (tmp.Length >= 8)
                    {
                        tmp = tmp.Insert(6, "-").Insert(4, "-");
                    }
                    return tmp;
                }
            }
        }
    }
}
