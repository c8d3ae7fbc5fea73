/*
 * Stores and reads face template rows in the FaceTemp table and implements IFaceTemp. Single-row
 * reads, inserts, deletes and flag updates run SQL through the static DbHelperOleDb helper. The
 * batch insert and both updates instead open an ADODB recordset through DbHelperADODB and write
 * fields one record at a time. DataConvert turns a result row into a FaceTemp model, and GetModel
 * relies on it. Several methods take caller-built SQL fragments (filters, column lists,
 * comma-separated pins or ids) and append them as given, so callers must pass text that is valid
 * SQL for this table.
 */
using System;
using System.Data;
using System.Text;
using System.Data.OleDb;
using OBMEVAN.Data.IDAL;
using OBMEVAN.Data.DBUtility;
using System.Collections.Generic;

namespace OBMEVAN.Data.OleDbDAL
{

	/// <summary>
	/// 数据访问类:FaceTemp
	/// </summary>
	public class FaceTempDal:IFaceTemp
	{
		
		/// <summary>
		/// Asks DbHelperOleDb.GetMaxID for the largest TEMPLATEID in FaceTemp; what comes back for
		/// an empty table is decided by that helper.
		/// </summary>
		public int GetMaxId()
		{
			return DbHelperOleDb.GetMaxID("TEMPLATEID", "FaceTemp"); 
		}
		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int TEMPLATEID)
		{
			// Counts the rows with the given id, and DbHelperOleDb.Exists turns that count into
			// the boolean result.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from FaceTemp");
			strSql.Append(" where TEMPLATEID=@TEMPLATEID");
			OleDbParameter[] parameters = {
					new OleDbParameter("@TEMPLATEID", OleDbType.Integer,4)			};
			parameters[0].Value = TEMPLATEID;

			return DbHelperOleDb.Exists(strSql.ToString(),parameters);
		}


		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(OBMEVAN.Data.Model.FaceTemp model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into FaceTemp(");
            // SIZE and FACEID are bracketed so the provider reads them as column names; TEMPLATEID
            // is not supplied, so the insert never sets it.
            strSql.Append("USERNO,[SIZE],pin,[FACEID],VALID,RESERVE,ACTIVETIME,VFCOUNT,TEMPLATE,FaceType)");
			strSql.Append(" values (");
            strSql.Append("@USERNO,@SIZE,@pin,@FACEID,@VALID,@RESERVE,@ACTIVETIME,@VFCOUNT,@TEMPLATE,@FaceType)");
			// OLE DB binds these parameters by position, not by name, so the array order must
			// match the placeholder order in the values list; reorder both together.
			OleDbParameter[] parameters = {
					new OleDbParameter("@USERNO", OleDbType.VarChar,24),
					new OleDbParameter("@SIZE", OleDbType.Integer,4),
					new OleDbParameter("@pin", OleDbType.Integer,4),
					new OleDbParameter("@FACEID", OleDbType.Integer,4),
					new OleDbParameter("@VALID", OleDbType.Integer,4),
					new OleDbParameter("@RESERVE", OleDbType.Integer,4),
					new OleDbParameter("@ACTIVETIME", OleDbType.Integer,4),
					new OleDbParameter("@VFCOUNT", OleDbType.Integer,4),
                    new OleDbParameter("@TEMPLATE", OleDbType.Binary),
					new OleDbParameter("@FaceType", OleDbType.TinyInt)
                                            };

            // UserId goes to the VarChar USERNO parameter, and Pin, held as text on the model,
            // goes to an Integer parameter, so Pin must contain numeric text for the insert to
            // run.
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

            return DbHelperOleDb.ExecuteSql(strSql.ToString(), parameters);
        }
        /// <summary>
        /// 批量增加数据
        /// </summary>
        public void Add(List<OBMEVAN.Data.Model.FaceTemp> list)
        {
            // A null or empty list returns before any connection is opened.
            if (list == null || list.Count < 1)
            {
                return;
            }
            DbHelperADODB helper = new DbHelperADODB();
            helper.Open();
            // Opening the whole table as a recordset (adCmdTable) lets rows be appended without
            // SQL; the field names match the columns used by the single-row Add.
            ADODB.Recordset _rs = helper.GetRecordSet("FaceTemp", ADODB.CommandTypeEnum.adCmdTable);
            foreach (var model in list)
            {
                // Each model gets its own AddNew/Update pair, so each row is written as its Update
                // runs, and rows before a failing model are already in the table.
                _rs.AddNew(Type.Missing, Type.Missing);
                _rs.Fields["UserNo"].Value = model.UserId;
                _rs.Fields["Size"].Value = model.Size;
                _rs.Fields["Pin"].Value = model.Pin;
                _rs.Fields["FaceId"].Value = model.FaceId;
                _rs.Fields["Valid"].Value = model.Valid;
                _rs.Fields["Reserve"].Value = model.Reserve;
                _rs.Fields["ActiveTime"].Value = model.ActiveTime;
                _rs.Fields["VFCOUNT"].Value = model.VFCOUNT;
                _rs.Fields["Template"].Value = model.Template;
                _rs.Fields["FaceType"].Value = model.FaceType;
                _rs.Update(Type.Missing, Type.Missing);
            }
            _rs.Close();
            helper.Close();
        }

        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(OBMEVAN.Data.Model.FaceTemp model)
        {
            DbHelperADODB helper = new DbHelperADODB();
            helper.Open();

            // TemplateId is an int, so the concatenated text is a plain number. When at least one
            // record matches, only the current (first) record is rewritten and true is returned;
            // with no match nothing is written and the result is false.
            ADODB.Recordset _rs = helper.GetRecordSet("Select * from FaceTemp Where TemplateId=" + model.TemplateId, ADODB.CommandTypeEnum.adCmdText);
            if (_rs.RecordCount > 0)
            {
                _rs.Fields["UserNo"].Value = model.UserId;
                _rs.Fields["Size"].Value = model.Size;
                _rs.Fields["Pin"].Value = model.Pin;
                _rs.Fields["FaceId"].Value = model.FaceId;
                _rs.Fields["Valid"].Value = model.Valid;
                _rs.Fields["Reserve"].Value = model.Reserve;
                _rs.Fields["ActiveTime"].Value = model.ActiveTime;
                _rs.Fields["VFCOUNT"].Value = model.VFCOUNT;
                _rs.Fields["Template"].Value = model.Template;
                _rs.Fields["FaceType"].Value = model.FaceType;
                _rs.Update(Type.Missing, Type.Missing);
                _rs.Close();
                helper.Close();
                return true;
            }
            else
            {
                _rs.Close();
                helper.Close();
                return false;
            }
        }
        /// <summary>
        /// Updates many rows through one recordset over the whole table, matching each model by
        /// TemplateId; models without a matching row are skipped, and the caller gets no per-model
        /// result.
        /// </summary>
        public void Update(List<OBMEVAN.Data.Model.FaceTemp> list)
        {
            if (list == null || list.Count < 1) return;
            DbHelperADODB helper = new DbHelperADODB();
            helper.Open();

            ADODB.Recordset _rs = helper.GetRecordSet("FaceTemp", ADODB.CommandTypeEnum.adCmdTable);
            foreach (var model in list)
            {
                // Find searches forward from the current record, so the cursor goes back to the
                // first record before every search; without this, a model whose row lies before
                // the previous match would not be found. MoveFirst is skipped when the table has
                // no records.
                if (_rs.RecordCount > 0)
                {
                    _rs.MoveFirst();
                }
                _rs.Find(string.Format("TemplateId={0}", model.TemplateId), 0, ADODB.SearchDirectionEnum.adSearchForward, Type.Missing);
                // EOF after Find means no record matched, so that model is skipped and nothing is
                // written for it.
                if (_rs.EOF) continue;
                _rs.Fields["UserNo"].Value = model.UserId;
                _rs.Fields["Size"].Value = model.Size;
                _rs.Fields["Pin"].Value = model.Pin;
                _rs.Fields["FaceId"].Value = model.FaceId;
                _rs.Fields["Valid"].Value = model.Valid;
                _rs.Fields["Reserve"].Value = model.Reserve;
                _rs.Fields["ActiveTime"].Value = model.ActiveTime;
                _rs.Fields["VFCOUNT"].Value = model.VFCOUNT;
                _rs.Fields["Template"].Value = model.Template;
                _rs.Fields["FaceType"].Value = model.FaceType;
                _rs.Update(Type.Missing, Type.Missing);
            }
            _rs.Close();
            helper.Close();
        }
        


		/// <summary>
		/// 删除一条数据
		/// </summary>
		public bool Delete(int TEMPLATEID)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from FaceTemp ");
            strSql.Append(" where TEMPLATEID=@TEMPLATEID");
            OleDbParameter[] parameters = {
					new OleDbParameter("@TEMPLATEID", OleDbType.Integer,4)			};
			parameters[0].Value = TEMPLATEID;

			int rows=DbHelperOleDb.ExecuteSql(strSql.ToString(),parameters);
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
            // The base condition 0>1 is always false, so rows are deleted only when strWhere adds
            // its own clause, typically starting with OR; an empty strWhere deletes nothing.
            // Example: " or pin=5" gives "delete from FaceTemp where 0>1 or pin=5".
            strSql.Append("delete from FaceTemp where 0>1 ");
            strSql.Append(strWhere);
            int rows = DbHelperOleDb.ExecuteSql(strSql.ToString());
            if (rows > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Deletes each template whose pin appears in the comma-separated PinList, inserted as
        /// given, e.g. "3,7" becomes "pin in (3,7)". A null or blank list counts as success without
        /// touching the database. Any non-negative row count returns true, so deleting zero rows
        /// still succeeds.
        /// </summary>
        public bool DeleteByPinList(string PinList)
        {
            if (PinList == null || "" == PinList.Trim())
            {
                return true;
            }
            StringBuilder strSql=new StringBuilder();
            strSql.Append("delete from FaceTemp where pin in ("+PinList+")");
            int i= DbHelperOleDb.ExecuteSql(strSql.ToString());
            return i >= 0;
        }

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
        public OBMEVAN.Data.Model.FaceTemp DataConvert(DataRow dr)
        {
            // A column is copied only when its text is non-empty; DBNull converts to an empty
            // string, so a null column leaves that property at its default. The row must contain
            // every column read here, which GetModel's select list provides.
            OBMEVAN.Data.Model.FaceTemp mode = new OBMEVAN.Data.Model.FaceTemp();
            if (dr["TEMPLATEID"] != null && dr["TEMPLATEID"].ToString() != "")
            {
                mode.TemplateId = int.Parse(dr["TEMPLATEID"].ToString());
            }
            if (dr["UserNo"] != null && dr["UserNo"].ToString() != "")
            {
                // UserNo is parsed as an int, so a non-numeric value throws a FormatException
                // here.
                mode.UserId = int.Parse(dr["UserNo"].ToString());
            }
            if (dr["Size"] != null && dr["Size"].ToString() != "")
            {
                mode.Size = int.Parse(dr["Size"].ToString());
            }
            if (dr["Pin"] != null && dr["Pin"].ToString() != "")
            {
                // Pin is kept as text, not parsed.
                mode.Pin = dr["Pin"].ToString();
            }
            if (dr["FaceId"] != null && dr["FaceId"].ToString() != "")
            {
                mode.FaceId = int.Parse(dr["FaceId"].ToString());
            }
            if (dr["Valid"] != null && dr["Valid"].ToString() != "")
            {
                mode.Valid = int.Parse(dr["Valid"].ToString());
            }
            if (dr["Reserve"] != null && dr["Reserve"].ToString() != "")
            {
                mode.Reserve = int.Parse(dr["Reserve"].ToString());
            }
            if (dr["ActiveTime"] != null && dr["ActiveTime"].ToString() != "")
            {
                mode.ActiveTime = int.Parse(dr["ActiveTime"].ToString());
            }
            if (dr["VFCOUNT"] != null && dr["VFCOUNT"].ToString() != "")
            {
                mode.VFCOUNT = int.Parse(dr["VFCOUNT"].ToString());
            }
            if (dr["Template"] != null && dr["Template"].ToString() != "")
            {
                // A binary cell already holds a byte array, so it is cast directly; the empty-text
                // check only filters out DBNull, because a byte array's ToString is its type name.
                mode.Template = (byte[])dr["Template"];
            }
            if (dr["FaceType"] != null && dr["FaceType"].ToString() != "")
            {
                mode.FaceType = byte.Parse(dr["FaceType"].ToString());
            }
            return mode;
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public OBMEVAN.Data.Model.FaceTemp GetModel(int TEMPLATEID)
        {
            // DataConvert reads each of these columns by name, so dropping one from this list
            // makes the conversion throw.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select TEMPLATEID,UserNo,[Size],Pin,[FaceId],Valid,Reserve,ActiveTime,VFCOUNT,Template,FaceType from FaceTemp ");
            strSql.Append(" where TEMPLATEID=@TEMPLATEID");
            OleDbParameter[] parameters = {
					new OleDbParameter("@TEMPLATEID", OleDbType.Integer,4)			};
            parameters[0].Value = TEMPLATEID;

            OBMEVAN.Data.Model.FaceTemp model = new OBMEVAN.Data.Model.FaceTemp();
            DataSet ds = DbHelperOleDb.Query(strSql.ToString(), parameters);
            // Returns null when the query yields no dataset, no table or no row; otherwise only
            // the first row is converted.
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
            strSql.Append("select TEMPLATEID,UserNo,[Size],Pin,[FaceId],Valid,Reserve,ActiveTime,VFCOUNT,Template,FaceType ");
			strSql.Append(" FROM FaceTemp ");
			// strWhere must not be null; a blank string selects the whole table, and anything else
			// is appended after WHERE as given.
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return DbHelperOleDb.Query(strSql.ToString());
		}

        /// <summary>
        /// 获取每个人员的面部模板数量
        /// </summary>
        /// <returns></returns>
        public Dictionary<int, int> GetUserId_FaceTempCountDic(string Filter)
        {
            Dictionary<int,int> dic=new Dictionary<int,int>();
            StringBuilder strSql = new StringBuilder();
            // Counts templates for each UserNo. Filter is placed before GROUP BY, so it restricts
            // rows before they are counted.
            strSql.Append("Select Count(TEMPLATEID) as TemplateCount,UserNo From FaceTemp ");
            if (Filter != null && Filter.Trim() != "")
            {
                strSql.Append("where " + Filter);
            }
            strSql.Append(" Group by UserNo ");
            DataTable dt = DbHelperOleDb.Query(strSql.ToString()).Tables[0];
            foreach (DataRow dr in dt.Rows)
            {
                int no, count;
                // Groups whose count or UserNo does not parse as an int are skipped, e.g. the
                // group for a NULL UserNo, whose text is empty.
                if (!int.TryParse(dr["TemplateCount"].ToString(), out count))
                {
                    continue;
                }
                if (!int.TryParse(dr["UserNo"].ToString(), out no))
                {
                    continue;
                }
                dic.Add(no, count);
            }

            return dic;
        }

        /// <summary>
        /// 清除所有数据
        /// </summary>
        public void InitTable()
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from FaceTemp");
            // Removes every row of FaceTemp; the affected-row count is not used.
            int r = Data.DBUtility.DbHelperOleDb.ExecuteSql(strSql.ToString());
        }

        /// <summary>
        /// 一次性返回所有面部模板信息
        /// </summary>
        /// <returns></returns>
        public Dictionary<int, Dictionary<int, int>> GetPIN_FaceIdDic()
        {
            // Builds pin → (TemplateId → FaceId) maps. Rows are read ordered by pin then faceid,
            // and within one pin a template is added only if its faceid is not present yet, so the
            // first row returned for each faceid wins. Example: (TemplateId, pin, faceid) rows
            // (5,1,0), (6,1,0), (7,1,1) give {1: {5:0, 7:1}}.
            Dictionary<int, Dictionary<int, int>> dicRet = new Dictionary<int, Dictionary<int, int>>();
            string commandText = "Select TemplateId,pin,faceid from FaceTemp order by pin,faceid";
            DataSet ds = DbHelperOleDb.Query(commandText);
            if (ds == null || ds.Tables.Count < 1)
            {
                return dicRet;
            }
            DataTable dtTmp = ds.Tables[0];
            int templateId,pin,faceId;
            Dictionary<int, int> dicTmp;
            foreach (DataRow dr in dtTmp.Rows)
            {
                // The TryParse results are not checked: a value that does not parse becomes 0, so
                // such rows land under pin 0 or are stored with template id or face id 0.
                int.TryParse(dr["TemplateId"].ToString(), out templateId);
                int.TryParse(dr["pin"].ToString(),out pin);
                int.TryParse(dr["faceId"].ToString(), out faceId);
                if (!dicRet.ContainsKey(pin))
                {
                    dicTmp = new Dictionary<int, int>();
                    dicTmp.Add(templateId, faceId);
                    dicRet.Add(pin, dicTmp);
                }
                else
                {
                    dicTmp = dicRet[pin];
                    if (!dicTmp.ContainsValue(faceId))
                    {
                        dicTmp.Add(templateId, faceId);
                    }
                    dicRet[pin] = dicTmp;
                }
            }
            return dicRet;
        }

        /// <summary>
        /// 获取指定字段数据
        /// </summary>
        public DataTable GetFields(string Fields, string strWhere)
        {
            // Fields becomes the column list as given, e.g. "pin,faceid". A null or empty strWhere
            // leaves out the WHERE clause. The first table of the result is returned directly.
            string commandText = "Select {0} from FaceTemp {1}";
            DataSet ds = DbHelperOleDb.Query(string.Format(commandText,Fields,string.IsNullOrEmpty(strWhere)?"":" where "+strWhere));
            return ds.Tables[0];
        }

        /// <summary>
        /// 更新StateMigrationFlag
        /// </summary>
        /// <returns></returns>
        public bool Update_StateMigrationFlag(int TEMPLATEID)
        {
            // Marks one template by setting StateMigrationFlag to '1'; the result is true only
            // when a row changed, so an unknown id gives false.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update FaceTemp set StateMigrationFlag='1' ");
            strSql.Append(" where TEMPLATEID=@TEMPLATEID");
            OleDbParameter[] parameters = {
					new OleDbParameter("@TEMPLATEID", OleDbType.Integer,4)			};
            parameters[0].Value = TEMPLATEID;

            int rows = DbHelperOleDb.ExecuteSql(strSql.ToString(), parameters);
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
            // Joins the ids with commas and removes the trailing comma, e.g. [3, 8, 9] gives
            // "3,8,9", which becomes the IN list for TEMPLATEID.
            StringBuilder sb = new StringBuilder();
            string pins = string.Empty;
            if (lists != null && lists.Count > 0)
            {
                for (int i = 0; i < lists.Count; i++)
                {
                    sb.Append(lists[i].ToString()).Append(",");
                }
                if (sb.ToString().Length > 0)
                {
                    sb.Remove(sb.Length - 1, 1);
                }
                pins = sb.ToString();
                StringBuilder strSql = new StringBuilder();
                strSql.Append("update FaceTemp set StateMigrationFlag='1' ");
                strSql.Append(" where TEMPLATEID in (" + pins + ")");
                int rows = DbHelperOleDb.ExecuteSql(strSql.ToString());
                // Any non-negative row count returns true, even when no id matched; a null or
                // empty list returns false without running a query.
                return rows >= 0;
            }
            return false;
        }
	}
}
