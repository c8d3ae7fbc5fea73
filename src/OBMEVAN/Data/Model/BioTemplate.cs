/*
 * Converts biometric templates between PullSDK objects and this flat record, and back into a
 * PullSDK command line. The FpTmpV9, FpTmpV10, FingerVein and FaceTmp methods fill an existing
 * instance from other model types. The three static Analytical methods turn PullSDK result lists
 * into new items appended to a caller's list. ToPullCmdString goes the other way: it builds an
 * ObjBioTemplate through the private converter and then formats it. BioType 1, 2 and 7 mark
 * fingerprint, face and finger vein data here.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace OBMEVAN.Data.Model
{
    public class BioTemplate
    {
        public Int32 ID { get; set; }
        public Int32 UserID { get; set; }
        public String BadgeNumber { get; set; }
        public String CreateOperator { get; set; }
        public DateTime? CreateTime { get; set; }
        public String ValidFlag { get; set; }
        public String IsDuress { get; set; }
        public Int32 BioType { get; set; }
        public String Version { get; set; }
        public Int32? DataFormat { get; set; }
        public Int32 TemplateNO { get; set; }
        public Int32 TemplateNOIndex { get; set; }
        public int? nOldType { get; set; }
        public String TemplateData { get; set; }

        public BioTemplate Copy()
        {
            return (BioTemplate)this.MemberwiseClone();
        }

        /// <summary>
        /// 截取模板关键内容生成请求指令字符串
        /// </summary>
        /// <returns></returns>
        public string ToPullCmdString()
        {
            PullSDK.ObjBioTemplate objTemp = BioTemplate2ObjBioTemplate();

            StringBuilder st = new StringBuilder();
            // When TemplateData is null nothing is appended and an empty string is returned.
            // Otherwise the result is tab-separated key=value fields ended by CRLF. For example,
            // BadgeNumber "1", Version "10.0" and TemplateNO 6 give Pin=1, MajorVer=10, MinorVer=0
            // and No=6, and the line ends with Tmp=<data>.
            if (objTemp.Tmp != null)
            {
                st.Append(string.Format("Pin={0}\t", objTemp.Pin));
                st.Append(string.Format("Valid={0}\t", objTemp.Valid));
                st.Append(string.Format("Duress={0}\t", objTemp.Duress));
                st.Append(string.Format("Type={0}\t", objTemp.Type));
                st.Append(string.Format("MajorVer={0}\t", objTemp.MajorVer));
                st.Append(string.Format("MinorVer={0}\t", objTemp.MinorVer));
                st.Append(string.Format("Format={0}\t", objTemp.Format));
                st.Append(string.Format("No={0}\t", objTemp.No));
                st.Append(string.Format("Index={0}\t", objTemp.Index));
                st.Append(string.Format("Tmp={0}\r\n", objTemp.Tmp));
            }
            if (st != null && st.Length > 0 && st[st.Length - 1] == '\t')
            {
                st.Remove(st.Length - 1, 1);
            }

            return st.ToString();
        }
        /// <summary>
        /// 将BioTemplate转换成PullSDK的ObjBioTemplate对象
        /// </summary>
        /// <returns></returns>
        private PullSDK.ObjBioTemplate BioTemplate2ObjBioTemplate()
        {
            PullSDK.ObjBioTemplate objBioTemplate = new PullSDK.ObjBioTemplate();
            objBioTemplate.Pin = this.BadgeNumber;
            objBioTemplate.Type = this.BioType;
            // int.TryParse sets its out value to 0 when parsing fails, so a null or non-numeric
            // ValidFlag or IsDuress becomes 0 instead of throwing.
            int validFlag = 0;
            int.TryParse(this.ValidFlag, out validFlag);
            objBioTemplate.Valid = validFlag;
            int IsDuress = 0;
            int.TryParse(this.IsDuress, out IsDuress);
            objBioTemplate.Duress = IsDuress;
            objBioTemplate.No = this.TemplateNO;
            objBioTemplate.Index = this.TemplateNOIndex;
            objBioTemplate.Tmp = this.TemplateData;

            // Version is split on dots. "10.0" gives major 10 and minor 0, and "7" gives major 7
            // with minor 0 through the else branch. A null Version or a non-numeric part makes
            // Split or Convert.ToInt32 throw, and any parts after the second are ignored.
            string[] ver = this.Version.Split('.');
            objBioTemplate.MajorVer = Convert.ToInt32(ver[0]);
            if (ver.Length >= 2)
            {
                objBioTemplate.MinorVer = Convert.ToInt32(ver[1]);
            }
            else
            {
                objBioTemplate.MinorVer = 0;
            }

            return objBioTemplate;
        }

        /// <summary>
        /// Fills this instance from a version 9 fingerprint Template. TEMPLATE3 becomes the base64
        /// TemplateData, Version becomes "9.0", BioType becomes 1 and TemplateNOIndex becomes 0.
        /// IsDuress is "1" only when Flag converts to 3. ID, CreateOperator and CreateTime keep
        /// their current values.
        /// </summary>
        public void FpTmpV9To2Biotemplate(Template tmpV9)
        {
            BadgeNumber = tmpV9.Pin;
            UserID = tmpV9.USERID; ;
            ValidFlag = tmpV9.Valid.ToString();
            TemplateNO = tmpV9.FINGERID;
            TemplateNOIndex = 0;
            DataFormat = 0;
            BioType = 1;
            IsDuress = Convert.ToInt32(tmpV9.Flag).Equals(3) ? "1" : "0";
            DataFormat = 0;
            Version = "9.0";
            nOldType = 0;
            TemplateData = Convert.ToBase64String(tmpV9.TEMPLATE3);
        }

        /// <summary>
        /// Same mapping as the version 9 method, except that it reads TEMPLATE4 and writes Version
        /// "10.0".
        /// </summary>
        public void FpTmpV10To2Biotemplate(Template tmpV10)
        {
            BadgeNumber = tmpV10.Pin;
            UserID = tmpV10.USERID; ;
            ValidFlag = tmpV10.Valid.ToString();
            TemplateNO = tmpV10.FINGERID;
            TemplateNOIndex = 0;
            DataFormat = 0;
            BioType = 1;
            IsDuress = Convert.ToInt32(tmpV10.Flag).Equals(3) ? "1" : "0";
            DataFormat = 0;
            Version = "10.0";
            nOldType = 0;
            TemplateData = Convert.ToBase64String(tmpV10.TEMPLATE4);
        }

        /// <summary>
        /// Maps a FingerVein record with BioType 7 and Version "3.0". ValidFlag is forced to "1",
        /// and IsDuress takes the text of DuressFlag as is rather than testing for 3 as the
        /// fingerprint methods do.
        /// </summary>
        public void FingerVeinToBiotemplate(FingerVein fingerVein)
        {
            BadgeNumber = fingerVein.Pin;
            UserID = fingerVein.UserID;
            IsDuress = fingerVein.DuressFlag.ToString();
            TemplateNO = fingerVein.FingerID;
            TemplateNOIndex = fingerVein.Fv_ID_Index;
            ValidFlag = "1";
            Version = "3.0";
            BioType = 0x07;
            DataFormat = 0;
            nOldType = 0;
            TemplateData = Convert.ToBase64String(fingerVein.Template);
        }

        /// <summary>
        /// Maps a face template with BioType 2 and Version "7". The face id goes into
        /// TemplateNOIndex while TemplateNO stays 0, duress is always "0", and the numeric FaceType
        /// is kept in nOldType.
        /// </summary>
        public void FaceTmpToBiotemplate(FaceTemp faceTemp)
        {
            BadgeNumber = faceTemp.Pin;
            UserID = faceTemp.UserId;
            IsDuress = "0";
            TemplateNO = 0;
            TemplateNOIndex = faceTemp.FaceId;
            ValidFlag = faceTemp.Valid.ToString();
            Version = "7";
            BioType = 0x02;
            DataFormat = 0;
            nOldType = (int)faceTemp.FaceType;
            TemplateData = Convert.ToBase64String(faceTemp.Template);
        }

        /// <summary>
        /// 解析PullSDK返回的指纹模板数据
        /// </summary>
        /// <param name="objFPTempList"></param>
        /// <param name="FpVersion"></param>
        /// <param name="bioTemplateList"></param>
        /// <returns></returns>
        public static bool AnalyticalFingerPrintTemplate(List<PullSDK.ObjTemplateV10> objFPTempList, int FpVersion, ref List<BioTemplate> bioTemplateList)
        {
            try
            {
                // A null list passed by ref is replaced first, so the caller gets a list back even
                // when a later step fails. Existing items are kept and new ones are appended.
                bioTemplateList = bioTemplateList ?? new List<BioTemplate>();

                foreach (var objFPTemp in objFPTempList)
                {
                    // Entries with a null, empty or whitespace Pin are dropped without counting as
                    // a failure.
                    if (string.IsNullOrWhiteSpace(objFPTemp.Pin)) continue;
                    BioTemplate biotemp = new BioTemplate();
                    biotemp.BadgeNumber = objFPTemp.Pin;
                    biotemp.ValidFlag = "1";
                    // Duress comes from Valid: only a Valid value of 3 marks the template as
                    // duress, and ValidFlag itself is fixed at "1".
                    biotemp.IsDuress = (short)objFPTemp.Valid == 3 ? "1" : "0";
                    biotemp.BioType = 1;
                    // Any FpVersion other than 10 is labelled "9". Both labels parse later with
                    // minor version 0.
                    if (FpVersion==10)
                        biotemp.Version = "10";
                    else
                        biotemp.Version = "9";
                    biotemp.DataFormat = 0;
                    biotemp.TemplateNO = (int)objFPTemp.FingerID;
                    biotemp.TemplateNOIndex = 0;
                    biotemp.nOldType = 0;
                    biotemp.TemplateData = objFPTemp.Template;
                    bioTemplateList.Add(biotemp);
                }
            }
            catch
            {
                // Any exception, including one from a null source list or a null entry, ends the
                // loop and returns false. Items added before it stay in bioTemplateList.
                return false;
            }


            return true;
        }

        /// <summary>
        /// 解析PullSDK返回的面部模板数据
        /// </summary>
        /// <param name="objFaceTempList"></param>
        /// <param name="bioTemplateList"></param>
        /// <returns></returns>
        public static bool AnalyticalFaceTemplate(List<PullSDK.ObjFaceTemp> objFaceTempList, ref List<BioTemplate> bioTemplateList)
        {
            try
            {
                bioTemplateList = bioTemplateList ?? new List<BioTemplate>();

                foreach (var face in objFaceTempList)
                {
                    if (string.IsNullOrWhiteSpace(face.Pin)) continue;
                    BioTemplate biotemp = new BioTemplate();
                    // For FaceID 50 the base64 Face text holds several fixed-size records, and
                    // each becomes its own BioTemplate. Any other id maps one face to one
                    // template, with the text passed through unchanged.
                    if (face.FaceID == 50) // FaceID是50时，从terminal读取出来的值需要特别处理
                    {
                        int TEMPLATE_DATA_LENGTH = 2560;
                        int SINGLE_TEMPLATE_DATA_LENGTH = 2576;
                        int SINGLE_TEMPLATE_DATA_DESC_LENGTH = 20;
                        int position = 0;
                        byte[] bTempFace;
                        byte[] bTempValue = Convert.FromBase64String(face.Face);
                        while (bTempValue.Length > position)
                        {
                            BioTemplate bioTemplate = new BioTemplate();
                            bTempFace = new byte[TEMPLATE_DATA_LENGTH];
                            // Each record is 2576 bytes. Its first two bytes give the data size
                            // big-endian, byte 4 gives the face index, and the data starts at
                            // offset 16 (20 minus 4). Bytes 0x09 and 0x00 give 9*256+0 = 2304, so
                            // 2304 bytes are copied into a 2560-byte buffer and its last 256 bytes
                            // stay zero. Sizes above 2560 are cut to 2560.
                            int tmpSixeLen = (((int)bTempValue[position]) * 256) + bTempValue[position + 1];
                            Array.Copy(bTempValue, position + SINGLE_TEMPLATE_DATA_DESC_LENGTH - 4, bTempFace, 0, tmpSixeLen < TEMPLATE_DATA_LENGTH ? tmpSixeLen : TEMPLATE_DATA_LENGTH);
                            bioTemplate.BadgeNumber = face.Pin;
                            bioTemplate.ValidFlag = face.Valid.ToString();
                            bioTemplate.IsDuress = "0";
                            bioTemplate.BioType = 2;
                            bioTemplate.Version = "7";
                            bioTemplate.DataFormat = 0;
                            bioTemplate.TemplateNO = 0;
                            bioTemplate.TemplateNOIndex = bTempValue[position + 4];
                            bioTemplate.nOldType = 0;
                            bioTemplate.TemplateData = Convert.ToBase64String(bTempFace);
                            // The position advances by the full record length even when fewer
                            // bytes were copied, which keeps the next read aligned. If the decoded
                            // data ends partway through a record, the index read or Array.Copy
                            // throws, and false is returned with the earlier records already
                            // added.
                            position += SINGLE_TEMPLATE_DATA_LENGTH;
                            bioTemplateList.Add(bioTemplate);

                        }
                    }
                    else
                    {

                        biotemp.BadgeNumber = face.Pin;
                        biotemp.ValidFlag = face.Valid.ToString();
                        biotemp.IsDuress = "0";
                        biotemp.BioType = 2;
                        biotemp.Version = "7";
                        biotemp.DataFormat = 0;
                        biotemp.TemplateNO = 0;
                        biotemp.TemplateNOIndex = face.FaceID;
                        biotemp.nOldType = 0;
                        biotemp.TemplateData = face.Face;
                        bioTemplateList.Add(biotemp);
                    }

                }
            }
            catch
            {
                return false;
            }


            return true;
        }

        /// <summary>
        /// 解析PullSDK返回的手静脉数据
        /// </summary>
        /// <param name="objFVTempList"></param>
        /// <param name="bioTemplateList"></param>
        /// <returns></returns>
        public static bool AnalyticalFingerVeinTemplate(List<PullSDK.ObjFVTemplate> objFVTempList, ref List<BioTemplate> bioTemplateList)
        {
            try
            {
                bioTemplateList = bioTemplateList ?? new List<BioTemplate>();

                foreach (var fv in objFVTempList)
                {
                    // Finger vein entries are keyed on Pin2, not Pin, and are skipped when it is
                    // blank.
                    if (string.IsNullOrWhiteSpace(fv.Pin2)) continue;
                    BioTemplate biotemp = new BioTemplate();
                    biotemp.BadgeNumber = fv.Pin2;
                    biotemp.ValidFlag = "1";
                    // As with fingerprints, only a Duress value of 3 maps to "1". BioType 7 and
                    // Version "3.0" match FingerVeinToBiotemplate, and an exception gives false
                    // with the earlier items kept.
                    biotemp.IsDuress = fv.Duress == 3 ? "1" : "0";
                    biotemp.BioType = 7;
                    biotemp.Version = "3.0";
                    biotemp.DataFormat = 0;
                    biotemp.TemplateNO = fv.FingerID;
                    biotemp.TemplateNOIndex = fv.Fv_ID_Index;
                    biotemp.nOldType = 0;
                    biotemp.TemplateData = fv.Fv;
                    bioTemplateList.Add(biotemp);
                }
            }
            catch
            {
                return false;
            }


            return true;
        }
    }
}
