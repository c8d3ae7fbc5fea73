/*
 * Converts face template records between the database FaceTemp, the StdUDiskModel.FaceTemp record
 * and the PullSDK ObjFaceTemp, whose template travels as Base64 text. MergeDBFace packs several
 * database records into one: it lays each out as a fixed-size byte image inside a single Template
 * and marks the result with FaceId 50. DBFace2StdUFace and DBFace2PullFace test for that marker
 * and unpack such records through SplitDBFace2StdUFace. Each single-record overload wraps its
 * argument in a one-item list and calls the list overload, so all mapping rules live in the list
 * versions.
 */
using OBMEVAN.Data.Model;
using StdUDiskModel = OBMEVAN.Data.Model.StdUDiskModel;
using System.Collections.Generic;
using System;

namespace OBMEVAN.MachinesManager.UDisk
{
    /// <summary>
    /// Holds only static methods and no state, so calls need no instance and no particular order.
    /// </summary>
    public class FaceDataConverter
    {
        /// <summary>
        /// 合并数据库格式的人脸面板到一条记录中
        /// </summary>
        public static FaceTemp MergeDBFace(List<FaceTemp> lstFace)
        {
            // A null or empty list yields null rather than an empty merged record.
            if (lstFace == null || lstFace.Count <= 0)
                return null;
            // This is the stride of each packed record. arrAll is Count times this value, so three
            // faces take 7728 bytes, and record i is copied starting at offset i times this value.
            // Array.Copy throws if the bytes from Struct2Bytes are longer than the space left in
            // arrAll.
            int structSize = 2560 + 16;
            byte[] arrPart, arrAll = new byte[lstFace.Count * structSize];
            FaceTemp MergedFace, PartFace;
            for (int i = 0; i < lstFace.Count; i++)
            {
                PartFace = lstFace[i];
                // Each database record is narrowed into the struct fields. Casts run unchecked by
                // default, so out-of-range ints wrap instead of failing.
                arrPart = StructureHelper.Struct2Bytes<StdUDiskModel.FaceTemp>(
                    new StdUDiskModel.FaceTemp()
                {
                    ActiveTime = (uint)PartFace.ActiveTime,
                    Face = PartFace.Template,
                    FaceID = (byte)PartFace.FaceId,
                    PIN = (ushort)PartFace.UserId,
                    Reserve = (ushort)PartFace.Reserve,
                    Size = (ushort)PartFace.Size,
                    Valid = (byte)PartFace.Valid,
                    VfCount = (uint)PartFace.VFCOUNT
                });
                Array.Copy(arrPart, 0, arrAll, i * structSize, arrPart.Length);
            }

            MergedFace = new FaceTemp();
            // Size now counts the whole packed array, not a single template.
            MergedFace.Size = arrAll.Length;
            // Header fields come from the first record only; the other records keep their own
            // values only inside the packed bytes.
            MergedFace.UserId = lstFace[0].UserId;
            MergedFace.Pin = lstFace[0].Pin;
            // FaceId 50 is the value DBFace2StdUFace and DBFace2PullFace test to decide that
            // Template must be unpacked, so any record carrying this id is treated as merged.
            MergedFace.FaceId = 50;
            MergedFace.Valid = lstFace[0].Valid;
            MergedFace.Reserve = lstFace[0].Reserve;
            MergedFace.ActiveTime = lstFace[0].ActiveTime;
            MergedFace.VFCOUNT = lstFace[0].VFCOUNT;
            MergedFace.Template = arrAll;
            return MergedFace;
        }

        /// <summary>
        /// 把数据库的合并人脸，拆分成通用面板列表
        /// </summary>
        public static List<StdUDiskModel.FaceTemp> SplitDBFace2StdUFace(FaceTemp MergedFace)
        {
            // Null input, or a record without a Template, yields null rather than an empty list.
            if (MergedFace == null || MergedFace.Template == null)
                return null;
            List<StdUDiskModel.FaceTemp> lstSPFace = new List<StdUDiskModel.FaceTemp>();
            // The packed Template is read back into struct records. If that yields null or no
            // items, an empty list is returned.
            List<StdUDiskModel.FaceTemp> lstStdFace = StructureHelper.Bytes2StructList<StdUDiskModel.FaceTemp>(MergedFace.Template);
            if (lstStdFace != null && lstStdFace.Count > 0)
            {
                byte[] buff;
                StdUDiskModel.FaceTemp TempFace;
                for (int i = 0; i < lstStdFace.Count; i++)
                {
                    TempFace = lstStdFace[i];
                    // Every part takes the merged record's UserId as its PIN, overriding the value
                    // held in its packed bytes.
                    TempFace.PIN = (ushort)MergedFace.UserId;//重新设置PIN
                    if (TempFace.Face != null)//按Size去掉多余的空格数据
                    {
                        // Face is cut down to Size so trailing filler is dropped. If Size exceeds
                        // the array length, the whole array is kept. For example, a longer Face
                        // with Size 1200 becomes exactly 1200 bytes.
                        buff =  new byte[(TempFace.Size <= TempFace.Face.Length) ? TempFace.Size : TempFace.Face.Length];
                        Array.Copy(TempFace.Face, buff, buff.Length);
                        TempFace.Face = buff;
                    }
                    lstSPFace.Add(TempFace);
                }
            }
            return lstSPFace;
        }

        /// <summary>
        /// 把通用面板格式的人脸数据转换为数据库的人脸数据格式
        /// </summary>
        public static FaceTemp StdUFace2DBFace(StdUDiskModel.FaceTemp UFace)
        {
            List<FaceTemp> lstFace;
            List<StdUDiskModel.FaceTemp> lstUFace = new List<StdUDiskModel.FaceTemp>();
            lstUFace.Add(UFace);
            lstFace = FaceDataConverter.StdUFace2DBFace(lstUFace);
            if (lstFace == null || !(lstFace.Count > 0))
                return null;
            return lstFace[0];
        }

        /// <summary>
        /// 把通用面板格式的人脸数据列表转换为数据库的人脸数据格式
        /// </summary>
        public static List<FaceTemp> StdUFace2DBFace(List<StdUDiskModel.FaceTemp> lstUFace)
        {
            // A null list returns null, but an empty list returns an empty list.
            if (lstUFace == null)
                return null;
            FaceTemp TempFace;
            List<FaceTemp> lstFace = new List<FaceTemp>();
            StdUDiskModel.FaceTemp UFace;
            for (int i = 0; i < lstUFace.Count; i++)
            {
                UFace = lstUFace[i];
                TempFace = new FaceTemp();
                TempFace.ActiveTime = (int)UFace.ActiveTime;
                TempFace.FaceId = (int)UFace.FaceID;
                TempFace.Reserve = (int)UFace.Reserve;
                TempFace.Size = (int)UFace.Size;
                // Template references the same array as the struct's Face rather than a copy, so
                // changes through one are visible through the other.
                TempFace.Template = UFace.Face;
                // Only UserId is filled from PIN; Pin is not set on this path.
                TempFace.UserId = (int)UFace.PIN;
                TempFace.Valid = (int)UFace.Valid;
                TempFace.VFCOUNT = (int)UFace.VfCount;
                TempFace.Size = (int)UFace.Size;
                // Records from this conversion get FaceType 1, while PullFace2DBFace sets 0.
                TempFace.FaceType = (byte)1;
                lstFace.Add(TempFace);
            }
            return lstFace;
        }

        /// <summary>
        /// 把数据库格式的人脸数据 转换成通用格式的人脸数据。如果FaceId为50，则需要进行拆分
        /// </summary>
        public static List<StdUDiskModel.FaceTemp> DBFace2StdUFace(FaceTemp dbFace)
        {
            if (dbFace == null)
                return null;
            List<FaceTemp> lstFace=new List<FaceTemp>();
            lstFace.Add(dbFace);
            List<StdUDiskModel.FaceTemp> lstUFace = DBFace2StdUFace(lstFace);
            return lstUFace;
        }

        /// <summary>
        /// 把数据库的人脸列表，转换为通用面板格式的人脸数据列表，如果FaceId为50，则需要进行拆分即解合并
        /// </summary>
        public static List<StdUDiskModel.FaceTemp> DBFace2StdUFace(List<FaceTemp> lstFace)
        {
            if (lstFace == null)
                return null;
            FaceTemp dbFace;
            List<StdUDiskModel.FaceTemp> lstUFace = new List<StdUDiskModel.FaceTemp>();
            StdUDiskModel.FaceTemp UFace;
            for (int i = 0; i < lstFace.Count; i++)
            {
                dbFace = lstFace[i];
                // Merged records expand to one struct per packed part. Other records map field by
                // field with narrowing casts.
                if (dbFace.FaceId == 50)//合并的，要拆分
                {
                    lstUFace.AddRange(FaceDataConverter.SplitDBFace2StdUFace(dbFace));
                }
                else
                {
                    UFace = new StdUDiskModel.FaceTemp();
                    UFace.ActiveTime = (uint)dbFace.ActiveTime;
                    UFace.FaceID = (byte)dbFace.FaceId;
                    UFace.PIN = (ushort)dbFace.UserId;
                    UFace.Reserve = (ushort)dbFace.Reserve;
                    UFace.Size = (ushort)dbFace.Size;
                    UFace.Valid = (byte)dbFace.Valid;
                    UFace.VfCount = (uint)dbFace.VFCOUNT;
                    // Face references the database Template array directly, with no trimming to
                    // Size.
                    UFace.Face = dbFace.Template;
                    lstUFace.Add(UFace);
                }
            }
            return lstUFace;
        }

        /// <summary>
        /// 把数据库的人脸，转换为Pull接口格式的人脸数据列表，如果FaceId为50，则需要进行拆分即解合并
        /// </summary>
        public static List<OBMEVAN.Data.Model.PullSDK.ObjFaceTemp> DBFace2PullFace(FaceTemp dbFace)
        {
            if (dbFace == null)
                return null;
            List<FaceTemp> lstFace = new List<FaceTemp>();
            lstFace.Add(dbFace);
            List<OBMEVAN.Data.Model.PullSDK.ObjFaceTemp> lstPullFace = DBFace2PullFace(lstFace);
            return lstPullFace;
        }

        /// <summary>
        /// 把数据库的人脸列表，转换为Pull接口格式的人脸数据列表，如果FaceId为50，则需要进行拆分即解合并
        /// </summary>
        public static List<OBMEVAN.Data.Model.PullSDK.ObjFaceTemp> DBFace2PullFace(List<FaceTemp> lstFace)
        {
            if (lstFace == null)
                return null;
            List<OBMEVAN.Data.Model.PullSDK.ObjFaceTemp> lstPullFace = new List<OBMEVAN.Data.Model.PullSDK.ObjFaceTemp>();
            FaceTemp dbFace;
            OBMEVAN.Data.Model.PullSDK.ObjFaceTemp PullFace;
            StdUDiskModel.FaceTemp StdUFace;
            List<StdUDiskModel.FaceTemp> lstStdUFace;
            ushort usFaceSize;

            for (int i = 0; i < lstFace.Count; i++)
            {
                dbFace = lstFace[i];
                // Merged records are first unpacked, so each part already has its Face trimmed to
                // its own Size. A null result from the split adds nothing for this record.
                if (dbFace.FaceId == 50)//合并的，要拆分
                {
                    lstStdUFace = FaceDataConverter.SplitDBFace2StdUFace(dbFace);
                    if (lstStdUFace != null)
                    {
                        for (int j = 0; j < lstStdUFace.Count; j++)
                        {
                            StdUFace = lstStdUFace[j];
                            PullFace = new OBMEVAN.Data.Model.PullSDK.ObjFaceTemp();
                            PullFace.FaceID = (int)StdUFace.FaceID;
                            PullFace.Valid = (int)StdUFace.Valid;
                            PullFace.Size = (int)StdUFace.Size;
                            PullFace.ActiveTime = (int)StdUFace.ActiveTime;
                            // Pin comes from the database record, not from the PIN written into
                            // the split parts.
                            PullFace.Pin = dbFace.Pin;
                            PullFace.Reserved = (int)StdUFace.Reserve;
                            PullFace.VfCount = (int)StdUFace.VfCount;
                            // The whole Face is encoded first, then replaced below by a trimmed
                            // copy when the array is long enough.
                            PullFace.Face = (StdUFace.Face == null) ? null : Convert.ToBase64String(StdUFace.Face);

                            usFaceSize = StdUFace.Size;
                            // Sizes above 3000 have their two bytes swapped before use, and the
                            // cast drops bits above 16. For example, 3082 (0x0C0A) becomes 2572
                            // (0x0A0C).
                            if (usFaceSize > 3000)
                                usFaceSize = (ushort)(usFaceSize >> 8 | usFaceSize << 8);
                            // Only when the array holds at least usFaceSize bytes is Face replaced
                            // by its first usFaceSize bytes and Size set to that count. Otherwise
                            // the full-array Base64 and the original Size stay.
                            if (StdUFace.Face != null && StdUFace.Face.Length >= usFaceSize)
                            {
                                byte[] arrFace = new byte[usFaceSize];
                                Array.Copy(StdUFace.Face, arrFace, arrFace.Length);
                                PullFace.Face = Convert.ToBase64String(arrFace);
                                PullFace.Size = usFaceSize;
                            }
                            lstPullFace.Add(PullFace);
                        }
                    }
                }
                else
                {
                    PullFace = new OBMEVAN.Data.Model.PullSDK.ObjFaceTemp();
                    PullFace.FaceID = dbFace.FaceId;
                    PullFace.Valid = dbFace.Valid;
                    PullFace.Size = dbFace.Size;
                    PullFace.ActiveTime = dbFace.ActiveTime;
                    PullFace.Pin = dbFace.Pin;
                    PullFace.Reserved = dbFace.Reserve;
                    PullFace.VfCount = dbFace.VFCOUNT;
                    PullFace.Face = (dbFace.Template == null) ? null : Convert.ToBase64String(dbFace.Template);

                    // The same swap and trim are applied here, but Size keeps the database value
                    // even when Face is trimmed. The ushort cast wraps Size values above 65535.
                    usFaceSize = (ushort)dbFace.Size;
                    if (usFaceSize > 3000)
                        usFaceSize = (ushort)(usFaceSize >> 8 | usFaceSize << 8);
                    if (dbFace.Template != null && dbFace.Template.Length >= usFaceSize)
                    {
                        byte[] arrFace = new byte[usFaceSize];
                        Array.Copy(dbFace.Template, arrFace, arrFace.Length);
                        PullFace.Face = Convert.ToBase64String(arrFace);
                    }

                    lstPullFace.Add(PullFace);
                }
            }
            return lstPullFace;
        }

        /// <summary>
        /// 把Pull接口格式的人脸数据转换成数据库格式的人脸数据
        /// </summary>
        public static FaceTemp PullFace2DBFace(OBMEVAN.Data.Model.PullSDK.ObjFaceTemp PullFace)
        {
            if (PullFace == null)
                return null;
            List<FaceTemp> lstdbFace;
            List<OBMEVAN.Data.Model.PullSDK.ObjFaceTemp> lstPullFace=new List<OBMEVAN.Data.Model.PullSDK.ObjFaceTemp>();
            lstPullFace.Add(PullFace);
            lstdbFace = PullFace2DBFace(lstPullFace);
            if (lstdbFace != null && lstdbFace.Count > 0)
                return lstdbFace[0];
            return null;
        }

        /// <summary>
        /// Unlike the other list overloads, a null or empty input returns an empty list instead of
        /// null.
        /// </summary>
        public static List<FaceTemp> PullFace2DBFace(List<OBMEVAN.Data.Model.PullSDK.ObjFaceTemp> lstPullFace)
        {
            FaceTemp dbFace;
            OBMEVAN.Data.Model.PullSDK.ObjFaceTemp PullFace;
            List<FaceTemp> lstdbFace=new List<FaceTemp>();
            if (lstPullFace == null || lstPullFace.Count <= 0)
                return lstdbFace;
            for (int i=0; i< lstPullFace.Count;i++)
            {
                PullFace=lstPullFace[i];
                dbFace = new FaceTemp();
                dbFace.ActiveTime = PullFace.ActiveTime;
                dbFace.FaceId = PullFace.FaceID;
                // FaceType 0 distinguishes records built from Pull data from those made by
                // StdUFace2DBFace, which sets 1.
                dbFace.FaceType = (byte)0;
                // Pin is copied but UserId is left unset, the reverse of StdUFace2DBFace.
                dbFace.Pin = PullFace.Pin;
                dbFace.Reserve = PullFace.Reserved;
                dbFace.Size = (int)PullFace.Size;
                // Face must be valid Base64. Otherwise Convert.FromBase64String throws
                // FormatException, and the exception ends the whole list conversion.
                dbFace.Template = (PullFace.Face == null) ? null : Convert.FromBase64String(PullFace.Face);
                dbFace.Valid = PullFace.Valid;
                dbFace.VFCOUNT = PullFace.VfCount;
                lstdbFace.Add(dbFace);
            }
            return lstdbFace;
        }
    }
}
