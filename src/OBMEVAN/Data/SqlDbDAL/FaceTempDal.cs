/*
 * Reads and writes rows of the FaceTemp table, where each row holds a face template blob with its
 * user number, pin, face id and counters. Single-row inserts, deletes, lookups and flag updates go
 * through DbHelperSQL, either as parameterised SQL or as SQL text. The list insert and both
 * updates instead open an ADODB recordset through DbHelperADODB, set fields by name and call
 * Update on each row, then close the recordset and the connection. DataConvert turns a DataRow
 * from GetModel into a FaceTemp model. Other helpers return raw DataSets or tables, or build keyed
 * dictionaries of per-user counts and pin-to-face mappings.
 */
using System;
using System.Data;
using System.Text;
using System.Reflection;
using System.Data.SqlClient;
using OBMEVAN.Data.IDAL;
using OBMEVAN.Data.DBUtility;
using ADODB;
using System.Collections.Generic;

namespace OBMEVAN.Data.SqlDbDAL
{
    /// <summary>
    /// 数据访问类:FaceTemp
    /// </summary>
    public class FaceTempDal : IFaceTemp
    {
        public FaceTempDal()
        { }
        #region  BasicMethod
        /// <summary>
        /// 得到最大ID
        /// </summary>
        public int GetMaxId()
        {
            return OBMEVAN.Data.DBUtility.DbHelperSQL.GetMaxID("TEMPLATEID", "FaceTemp");
        }

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(int TEMPLATEID)
        {
            StringBuilder strSql = new StringBuilder();
            // count(1) counts the rows with this TEMPLATEID, and DbHelperSQL.Exists turns that
            // count into the bool result.
            strSql.Append("select count(1) from FaceTemp");
            strSql.Append(" where TEMPLATEID=@TEMPLATEID");
            SqlParameter[] parameters = {
					new SqlParameter("@TEMPLATEID", SqlDbType.Int,4)			};
            parameters[0].Value = TEMPLATEID;

            return OBMEVAN.Data.DBUtility.DbHelperSQL.Exists(strSql.ToString(), parameters);
        }


        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(OBMEVAN.Data.Model.FaceTemp model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into FaceTemp(");
            // TEMPLATEID is not in the column list, so the model's TemplateId is never written by
            // this insert.
            strSql.Append("USERNO,[SIZE],pin,[FACEID],VALID,RESERVE,ACTIVETIME,VFCOUNT,TEMPLATE,FaceType)");
            strSql.Append(" values (");
            strSql.Append("@USERNO,@SIZE,@pin,@FACEID,@VALID,@RESERVE,@ACTIVETIME,@VFCOUNT,@TEMPLATE,@FaceType)");
            SqlParameter[] parameters = {
					new SqlParameter("@USERNO", SqlDbType.NVarChar,24),
					new SqlParameter("@SIZE", SqlDbType.Int,4),
					new SqlParameter("@pin", SqlDbType.Int,4),
					new SqlParameter("@FACEID", SqlDbType.Int,4),
					new SqlParameter("@VALID", SqlDbType.Int,4),
					new SqlParameter("@RESERVE", SqlDbType.Int,4),
					new SqlParameter("@ACTIVETIME", SqlDbType.Int,4),
					new SqlParameter("@VFCOUNT", SqlDbType.Int,4),
					new SqlParameter("@TEMPLATE", SqlDbType.Binary),
					new SqlParameter("@FaceType", SqlDbType.TinyInt)};
            // The parameters must stay in the same order as the array above. USERNO goes as
            // NVarChar(24) from model.UserId, and the template blob goes as Binary.
            parameters[0].Value = model.UserId;
            parameters[1].Value = model.Size;
            parameters[2].Value = model.Pin;
            parameters[3].Value = model.FaceId;
            parameters[4].Value = model.Valid;
            parameters[5].Value = model.Reserve;
            parameters[6].Value = model.ActiveTime;
            parameters[7].Value = model.VFCOUNT;
            parameters[8].Value = model.Template;
            parameters[9].Value = model.FaceType;
            return DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
        }
        /// <summary>
        /// 增加一组数据
        /// </summary>
        public void Add(List<OBMEVAN.Data.Model.FaceTemp> list)
        {
            // A null or empty list does nothing and opens no connection.
            if (list != null && list.Count > 0)
            {
                DbHelperADODB dbHelper = new DbHelperADODB();
                dbHelper.Open();
                // The whole FaceTemp table is opened as a recordset only to append to it; no
                // existing row is changed.
                Recordset rs = dbHelper.GetRecordSet("FaceTemp", CommandTypeEnum.adCmdTable);
                foreach (var model in list)
                {
                    // AddNew starts a blank row and Update writes it, so each model is stored as
                    // soon as its loop pass ends. No transaction wraps the loop, so rows written
                    // before a failing one stay in the table.
                    rs.AddNew(Missing.Value, Missing.Value);
                    rs.Fields["UserNo"].Value = model.UserId;
                    rs.Fields["Size"].Value = model.Size;
                    rs.Fields["Pin"].Value = model.Pin;
                    rs.Fields["FaceId"].Value = model.FaceId;
                    rs.Fields["Valid"].Value = model.Valid;
                    rs.Fields["Reserve"].Value = model.Reserve;
                    rs.Fields["ActiveTime"].Value = model.ActiveTime;
                    rs.Fields["VFCOUNT"].Value = model.VFCOUNT;
                    rs.Fields["Template"].Value = model.Template;
                    rs.Fields["FaceType"].Value = model.FaceType;

                    rs.Update(Missing.Value, Missing.Value);
                }
                // The recordset is closed before the connection that backs it.
                rs.Close();
                dbHelper.Close();
            }
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(OBMEVAN.Data.Model.FaceTemp model)
        {
            // This method edits through an ADODB recordset selected by TemplateId, so only
            // matching rows are loaded and the current one is changed in place.
            DbHelperADODB dbHelper = new DbHelperADODB();
            dbHelper.Open();
            Recordset rs = dbHelper.GetRecordSet("Select * from FaceTemp Where TemplateId="+model.TemplateId, CommandTypeEnum.adCmdText);
            // RecordCount decides the result: true after the fields are written, false when no row
            // has that TemplateId. Both branches close the recordset and the connection before
            // returning.
            if (rs.RecordCount > 0)
            {
                rs.Fields["UserNo"].Value = model.UserId;
                rs.Fields["Size"].Value = model.Size;
                rs.Fields["Pin"].Value = model.Pin;
                rs.Fields["FaceId"].Value = model.FaceId;
                rs.Fields["Valid"].Value = model.Valid;
                rs.Fields["Reserve"].Value = model.Reserve;
                rs.Fields["ActiveTime"].Value = model.ActiveTime;
                rs.Fields["VFCOUNT"].Value = model.VFCOUNT;
                rs.Fields["Template"].Value = model.Template;
                rs.Fields["FaceType"].Value = model.FaceType;

                rs.Update(Missing.Value, Missing.Value);
                rs.Close();
                dbHelper.Close();
                return true;
            }
            else
            {
                rs.Close();
                dbHelper.Close();
                return false;
            }
        }
        /// <summary>
        /// 更新一组数据
        /// </summary>
        public void Update(List<OBMEVAN.Data.Model.FaceTemp> list)
        {
            // A null or empty list returns without opening a connection.
            if (list != null && list.Count > 0)
            {
                DbHelperADODB dbHelper = new DbHelperADODB();
                dbHelper.Open();
                // The whole table is loaded once and each model is located in it with Find, so one
                // connection serves the entire list.
                Recordset rs = dbHelper.GetRecordSet("FaceTemp", CommandTypeEnum.adCmdTable);
                foreach (var model in list)
                {
                    // Find searches forward from the current row, so the cursor is rewound for
                    // each model; otherwise a TemplateId lying before the previous match would not
                    // be found. The guard keeps MoveFirst from being called on an empty recordset.
                    if (rs.RecordCount > 0)
                    {
                        rs.MoveFirst();
                    }
                    rs.Find(string.Format("TemplateId={0}", model.TemplateId), 0, SearchDirectionEnum.adSearchForward, Missing.Value);
                    // Find leaves the cursor at EOF when no row matches, so a model whose
                    // TemplateId is not in the table is skipped rather than inserted.
                    if (!rs.EOF)
                    {
                        rs.Fields["UserNo"].Value = model.UserId;
                        rs.Fields["Size"].Value = model.Size;
                        rs.Fields["Pin"].Value = model.Pin;
                        rs.Fields["FaceId"].Value = model.FaceId;
                        rs.Fields["Valid"].Value = model.Valid;
                        rs.Fields["Reserve"].Value = model.Reserve;
                        rs.Fields["ActiveTime"].Value = model.ActiveTime;
                        rs.Fields["VFCOUNT"].Value = model.VFCOUNT;
                        rs.Fields["Template"].Value = model.Template;
                        rs.Fields["FaceType"].Value = model.FaceType;
                        rs.Update(Missing.Value, Missing.Value);
                    }

                }
                rs.Close();
                dbHelper.Close();
            }
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool Delete(int TEMPLATEID)
        {

            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from FaceTemp ");
            strSql.Append(" where TEMPLATEID=@TEMPLATEID");
            SqlParameter[] parameters = {
					new SqlParameter("@TEMPLATEID", SqlDbType.Int,4)			};
            parameters[0].Value = TEMPLATEID;

            int rows = DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
            // Returns true only when the delete removed at least one row.
            if (rows > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// 批量删除数据
        /// </summary>
        public bool DeleteList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            // 0>1 is always false, so rows are removed only through conditions that strWhere adds
            // with OR, e.g. " or TEMPLATEID in (3,8)". An empty strWhere deletes nothing and
            // returns false.
            strSql.Append("delete from FaceTemp where 0>1 ");
            strSql.Append(strWhere);
            int rows = DbHelperSQL.ExecuteSql(strSql.ToString());
            if (rows > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 根据人员PIN列表批量删除数据
        /// </summary>
        public bool DeleteByPinList(string PinList)
        {
            // A null or blank list returns true without touching the database.
            if (PinList == null || "" == PinList.Trim())
                return true;

            StringBuilder strSql = new StringBuilder();
            // PinList is placed verbatim as the IN list, e.g. "12,15" gives pin in (12,15).
            strSql.Append("delete from FaceTemp where pin in (" + PinList + ")");
            int rows = DbHelperSQL.ExecuteSql(strSql.ToString());
            // Any non-negative count is reported as success, including 0 when no pin matched.
            return rows >= 0;
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public OBMEVAN.Data.Model.FaceTemp DataConvert(DataRow dr)
        {
            // Each column is copied only when its text is non-empty. DBNull converts to an empty
            // string, so null columns leave the model's default values. int.Parse and byte.Parse
            // throw if the text is not a number, so UserNo must hold digits even though Add writes
            // it as NVarChar.
            OBMEVAN.Data.Model.FaceTemp model = new OBMEVAN.Data.Model.FaceTemp();
            if (dr["TEMPLATEID"] != null && dr["TEMPLATEID"].ToString() != "")
            {
                model.TemplateId = int.Parse(dr["TEMPLATEID"].ToString());
            }
            if (dr["UserNo"] != null && dr["UserNo"].ToString() != "")
            {
                model.UserId = int.Parse(dr["UserNo"].ToString());
            }
            if (dr["Size"] != null && dr["Size"].ToString() != "")
            {
                model.Size = int.Parse(dr["Size"].ToString());
            }
            if (dr["Pin"] != null && dr["Pin"].ToString() != "")
            {
                // Pin is kept as text in the model, unlike the numeric columns around it.
                model.Pin = dr["Pin"].ToString();
            }
            if (dr["FaceId"] != null && dr["FaceId"].ToString() != "")
            {
                model.FaceId = int.Parse(dr["FaceId"].ToString());
            }
            if (dr["Valid"] != null && dr["Valid"].ToString() != "")
            {
                model.Valid = int.Parse(dr["Valid"].ToString());
            }
            if (dr["Reserve"] != null && dr["Reserve"].ToString() != "")
            {
                model.Reserve = int.Parse(dr["Reserve"].ToString());
            }
            if (dr["ActiveTime"] != null && dr["ActiveTime"].ToString() != "")
            {
                model.ActiveTime = int.Parse(dr["ActiveTime"].ToString());
            }
            if (dr["VFCOUNT"] != null && dr["VFCOUNT"].ToString() != "")
            {
                model.VFCOUNT = int.Parse(dr["VFCOUNT"].ToString());
            }
            if (dr["Template"] != null && dr["Template"].ToString() != "")
            {
                // Template is cast straight to byte[] rather than parsed; the ToString check only
                // screens out DBNull.
                model.Template = (byte[])dr["Template"];
            }
            if (dr["FaceType"] != null && dr["FaceType"].ToString() != "")
            {
                model.FaceType = byte.Parse(dr["FaceType"].ToString());
            }
            return model;
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public OBMEVAN.Data.Model.FaceTemp GetModel(int TEMPLATEID)
        {

            StringBuilder strSql = new StringBuilder();
            strSql.Append("select TEMPLATEID,UserNo,Size,Pin,[FaceId],Valid,Reserve,ActiveTime,VFCOUNT,Template,FaceType from FaceTemp ");
            strSql.Append(" where TEMPLATEID=@TEMPLATEID");
            SqlParameter[] parameters = {
					new SqlParameter("@TEMPLATEID", SqlDbType.Int,4)			};
            parameters[0].Value = TEMPLATEID;

            OBMEVAN.Data.Model.FaceTemp model = new OBMEVAN.Data.Model.FaceTemp();
            // Only the first returned row is converted. Null comes back when the query yields no
            // DataSet, no table or no row.
            DataSet ds = DbHelperSQL.Query(strSql.ToString(), parameters);
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        return DataConvert(ds.Tables[0].Rows[0]);
                    }
                }
            }
            return null;

        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select TEMPLATEID,UserNo,Size,Pin,[FaceId],Valid,Reserve,ActiveTime,VFCOUNT,Template,FaceType ");
            strSql.Append(" FROM FaceTemp ");
            // strWhere must not be null because Trim is called on it; a blank string returns every
            // row.
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return DbHelperSQL.Query(strSql.ToString());
        }

        /// <summary>
        /// 获取人员UserID对应存储的人脸数dictionary
        /// </summary>
        /// <param name="Filter">获取条件,如查询deletetag='N'的该字段传 ("deletetag='N'")</param>
        /// <returns>key为用户UserID，value为人脸数</returns>
        public Dictionary<int, int> GetUserId_FaceTempCountDic(string Filter)
        {
            Dictionary<int, int> dictionary = new Dictionary<int, int>();
            StringBuilder strSql = new StringBuilder();
            // Grouping by UserNo makes each result row one user with the number of templates
            // stored for that user. Filter goes before GROUP BY, so it limits rows, not groups.
            // For example, three rows with UserNo 7 and one with UserNo 9 give {7:3, 9:1}.
            strSql.Append("Select Count(TEMPLATEID) as TemplateCount,UserNo From FaceTemp ");
            if (Filter != null && Filter.Trim() != "")
            {
                strSql.Append("where " + Filter);
            }
            strSql.Append(" Group by UserNo ");
            System.Data.DataTable dataTable = DbHelperSQL.Query(strSql.ToString()).Tables[0];
            int userId, TemplateCount;
            foreach (DataRow row in dataTable.Rows)
            {
                // A row whose count or UserNo does not parse as an int is skipped instead of
                // failing the whole call.
                if (!int.TryParse(row["TemplateCount"].ToString(), out TemplateCount))
                {
                    continue;
                }
                else
                {
                    if (!int.TryParse(row["UserNo"].ToString(), out userId))
                    {
                        continue;
                    }
                }
                dictionary.Add(userId, TemplateCount);
            }
            return dictionary;
        }
            /// <summary>
        /// 初始化人脸模板表,表被抹除
        /// </summary>
        public void InitTable()
        {
            StringBuilder strSql = new StringBuilder();
            // TRUNCATE removes every row of FaceTemp at once; the returned count is not used.
            strSql.Append("truncate table FaceTemp");
            int rows = DbHelperSQL.ExecuteSql(strSql.ToString());
        }

        /// <summary>
        /// Builds a map of pin to (TemplateId to FaceId). Rows arrive sorted by pin then faceid,
        /// and a face id already present under a pin is not added again, so only the first
        /// TemplateId seen for each pin and face pair is kept. For example, rows (10,5,1), (11,5,1)
        /// and (12,5,2) give {5:{10:1, 12:2}}.
        /// </summary>
        public Dictionary<int, Dictionary<int, int>> GetPIN_FaceIdDic() {

            Dictionary<int, Dictionary<int, int>> dictionary = new Dictionary<int, Dictionary<int, int>>();
            string strSql = "Select TemplateId,pin,faceid from FaceTemp order by pin,faceid";
            DataSet dataSet = DbHelperSQL.Query(strSql);
            // No DataSet or no table yields an empty dictionary rather than null.
            if (dataSet == null ||  !(dataSet.Tables.Count > 0)) {
                return dictionary;
            }
            DataTable dataTable = dataSet.Tables[0];
            int DBTemplateId, pin, faceid;
            Dictionary<int, int> lastDictionary;

            foreach (DataRow row in dataTable.Rows)
            {
                // Values that fail to parse become 0, so such rows land under pin 0, face id 0 or
                // TemplateId 0.
                int.TryParse(row["TemplateId"].ToString(), out DBTemplateId);
                int.TryParse(row["pin"].ToString(), out pin);
                int.TryParse(row["faceId"].ToString(), out faceid);
                if (!dictionary.ContainsKey(pin))
                {
                    lastDictionary = new Dictionary<int, int>();
                    lastDictionary.Add(DBTemplateId, faceid);
                    dictionary.Add(pin, lastDictionary);
                }
                else {
                    lastDictionary = dictionary[pin];
                    if(!lastDictionary.ContainsValue(faceid))
                    {
                        lastDictionary.Add(DBTemplateId, faceid);
                    }
                    
                    dictionary[pin] = lastDictionary;
                }
            }
            return dictionary;
        }

        /// <summary>
        /// 按给定条件和字段获取人员对应的人脸数据
        /// </summary>
        /// <param name="Fields">字段名</param>
        /// <param name="strWhere">条件语句</param>
        /// <returns>数据集</returns>
        public System.Data.DataTable GetFields(string Fields, string strWhere)
        {
            string strSql = "Select {0} from FaceTemp {1}";
            // Fields is placed verbatim in the select list, e.g. "pin,faceid". A null or empty
            // strWhere omits the WHERE clause, and only the first table of the result is returned.
            DataSet dataSet = DbHelperSQL.Query(string.Format(strSql, Fields, string.IsNullOrEmpty(strWhere)?"":(" where " + strWhere)));
            return dataSet.Tables[0];
        }

        /// <summary>
        /// 更新迁移标志
        /// </summary>
        public bool Update_StateMigrationFlag(int TEMPLATEID)
        {
            StringBuilder strSql = new StringBuilder();
            // Sets the migration flag to '1' for one template; the method returns true only when a
            // row matched.
            strSql.Append("update FaceTemp set StateMigrationFlag='1' ");
            strSql.Append(" where TEMPLATEID=@TEMPLATEID ");
            SqlParameter[] parameters = {
					new SqlParameter("@TEMPLATEID", SqlDbType.Int,4)
			};
            parameters[0].Value = TEMPLATEID;
            int rows = DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
            if (rows > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        public bool UpdateList_StateMigrationFlag(List<int> lists)
        {
            string strids = string.Empty;
            // A null or empty list returns false without running a query.
            if ((lists == null) || (lists.Count <= 0))
                return false;
            else
            {
                StringBuilder sb = new StringBuilder();

                // Joins the ids with commas and then drops the trailing one, so [3,8,15] becomes
                // "3,8,15" for the IN list.
                for (int i = 0; i < lists.Count; i++)
                {
                    sb.Append(lists[i].ToString()).Append(",");
                }
                if (sb.ToString().Length > 0)
                    sb.Remove(sb.Length - 1, 1);
                strids = sb.ToString();

                StringBuilder strSql1 = new StringBuilder();
                strSql1.Append("update FaceTemp set StateMigrationFlag='1' ");
                strSql1.Append(" where TEMPLATEID in (" + strids + ")");
                int rows = DbHelperSQL.ExecuteSql(strSql1.ToString());
                // Any non-negative count is reported as success, so ids that match nothing still
                // return true.
                return rows >= 0;
            }
        }
        #endregion  BasicMethod
    }
}
