/*
 * Reads and writes rows of the acc_monitor_log table for the IAccMonitorLog interface. Most
 * methods build SQL text and hand it to the static DbHelperOleDb helper, either with an
 * OleDbParameter array or with values joined into the string. The list overload of Add instead
 * opens its own DbHelperADODB connection and appends rows through an ADODB recordset, one row at a
 * time. GetModel maps its single result row to a model through DataConvert. GetList and
 * GetList_ByPage select the same column list and sort it by time, newest first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Data.OleDb;
using OBMEVAN.Data.IDAL;
using OBMEVAN.Data.DBUtility;
namespace OBMEVAN.Data.OleDbDAL
{
	/// <summary>
	/// 数据访问类:AccMonitorLog
	/// </summary>
	public class AccMonitorLogDal:IAccMonitorLog
	{
		public AccMonitorLogDal()

		{}
		#region  BasicMethod

		/// <summary>
		/// 得到最大ID
		/// </summary>
		public int GetMaxId()
		{
		// Hands the column and table names to DbHelperOleDb.GetMaxID, so the result is whatever
		// that helper computes for the id column of acc_monitor_log.
		return DbHelperOleDb.GetMaxID("id", "acc_monitor_log"); 
		}

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int id)
		{
			// The id reaches the query only through the parameter, never through the SQL text; the
			// result is true when the helper's count check finds a matching row.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from acc_monitor_log");
			strSql.Append(" where id=@p_id");
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.Integer,4)			};
			parameters[0].Value = id;

			return DbHelperOleDb.Exists(strSql.ToString(),parameters);
		}


		#endregion  BasicMethod
        #region  ExtensionMethod
        /// <summary>
        /// 批量增加数据
        /// </summary>
        public int Add(List<OBMEVAN.Data.Model.AccMonitorLog> list)
        {
            // A null or empty list returns 1 without opening a connection, so callers cannot tell
            // this case apart from a single successful insert by the return value alone.
            if (list ==null|| list.Count <= 0)
            {
                return 1;
            }

            // Both handles are declared outside the try block so the outer catch can see whether
            // the connection was ever created before closing it.
            DbHelperADODB dbhelper = null;
            ADODB.Recordset rs = null;
            int maxCount;
            // Counts only rows whose Update succeeded. For example, 5 items where the third throws
            // during field assignment give addCount 4.
            int addCount = 0;
            try
            {
                //连接数据库
                dbhelper = new DbHelperADODB();
                dbhelper.Open();

                //获取空的记录集
                rs = dbhelper.GetRecordSet("acc_monitor_log", ADODB.CommandTypeEnum.adCmdTable);

                maxCount = list.Count;
                for (int i = 0; i < maxCount; i++)
                {
                    try
                    {
                        // Type.Missing fills the optional COM arguments, so AddNew starts an empty
                        // row that the field assignments below fill in.
                        rs.AddNew(Type.Missing, Type.Missing);

                        rs.Fields["change_operator"].Value = list[i].change_operator;
                        rs.Fields["change_time"].Value = list[i].change_time;
                        rs.Fields["create_operator"].Value = list[i].create_operator;
                        rs.Fields["create_time"].Value = list[i].create_time;
                        rs.Fields["delete_operator"].Value = list[i].delete_operator;
                        rs.Fields["delete_time"].Value = list[i].delete_time;
                        rs.Fields["status"].Value = list[i].status;
                        rs.Fields["log_tag"].Value = list[i].log_tag;
                        rs.Fields["time"].Value = list[i].time;
                        // Null pin, card_no, description and event_point_name values are written
                        // as empty strings. The other fields are passed through exactly as the
                        // model holds them.
                        rs.Fields["pin"].Value = list[i].pin == null ? "" : list[i].pin;

                        rs.Fields["card_no"].Value = list[i].card_no==null ? "" : list[i].card_no;
                        rs.Fields["device_id"].Value = list[i].device_id;
                        rs.Fields["device_sn"].Value = list[i].device_sn;
                        rs.Fields["device_name"].Value = list[i].device_name;
                        rs.Fields["verified"].Value = list[i].verified;
                        rs.Fields["state"].Value = list[i].state;
                        rs.Fields["event_type"].Value = list[i].event_type;
                        rs.Fields["description"].Value = list[i].description == null ? "" : list[i].description;

                        rs.Fields["event_point_type"].Value = list[i].event_point_type;
                        rs.Fields["event_point_id"].Value = list[i].event_point_id;
                        rs.Fields["event_point_name"].Value = list[i].event_point_name==null ? "" : list[i].event_point_name;

                        // Commits the pending row. Only after this succeeds is the row counted.
                        rs.Update(Type.Missing, Type.Missing);
                        addCount++;
                    }

                    catch (System.Exception)
                    {
                        // Discards the half-filled row so the next AddNew starts clean. The
                        // failure of one item does not stop the loop, and the exception is
                        // dropped.
                        rs.CancelUpdate();
                    }
                }
                // The recordset is closed before the connection. The count is returned only after
                // both are released.
                rs.Close();
                rs = null;
                dbhelper.Close();
                return addCount;
            }

            catch (System.Exception)
            {
                // Any failure outside the per-row catch, such as opening the connection or the
                // recordset, ends the whole batch with -1. Rows already committed by Update stay
                // in the table.
                if (dbhelper != null)
                {
                    dbhelper.Close();   //如果dbhelper对象已经创建，关闭它
                }
                return -1;
            }
        }

        /// <summary>
        /// 批量增加数据
        /// </summary>
        public int AddMulti(List<OBMEVAN.Data.Model.AccMonitorLog> list)
        {
            throw new NotSupportedException();
        }

        /// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(OBMEVAN.Data.Model.AccMonitorLog model)
		{
			// The column list, the placeholder list and the parameter array below must stay in the
			// same order. OleDb binds parameters by position rather than by name, so inserting or
			// moving one column means changing all three together.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into acc_monitor_log(");
			strSql.Append("[change_operator],[change_time],[create_operator],[create_time],[delete_operator],[delete_time],[status],[log_tag],[time],[pin],[card_no],[device_id],[device_sn],[device_name],[verified],[state],event_type,description,event_point_type,event_point_id,event_point_name)");
			strSql.Append(" values (");
			strSql.Append("@p_change_operator,@p_change_time,@p_create_operator,@p_create_time,@p_delete_operator,@p_delete_time,@p_status,@p_log_tag,@p_time,@p_pin,@p_card_no,@p_device_id,@p_device_sn,@p_device_name,@p_verified,@p_state,@p_event_type,@p_description,@p_event_point_type,@p_event_point_id,@p_event_point_name)");
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_change_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_change_time", OleDbType.Date),
					new OleDbParameter("@p_create_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_create_time", OleDbType.Date),
					new OleDbParameter("@p_delete_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_delete_time", OleDbType.Date),
					new OleDbParameter("@p_status", OleDbType.Integer,4),
					new OleDbParameter("@p_log_tag", OleDbType.Integer,4),
					new OleDbParameter("@p_time", OleDbType.Date),
					new OleDbParameter("@p_pin", OleDbType.VarChar,50),
					new OleDbParameter("@p_card_no", OleDbType.VarChar,50),
					new OleDbParameter("@p_device_id", OleDbType.Integer,4),
					new OleDbParameter("@p_device_sn", OleDbType.VarChar,50),
					new OleDbParameter("@p_device_name", OleDbType.VarChar,50),
					new OleDbParameter("@p_verified", OleDbType.Integer,4),
					new OleDbParameter("@p_state", OleDbType.VarChar,50),
					new OleDbParameter("@p_event_type", OleDbType.VarChar,50),
					new OleDbParameter("@description", OleDbType.VarChar),
                    new OleDbParameter("@p_event_point_type", OleDbType.Integer,4),
                    new OleDbParameter("@p_event_point_id", OleDbType.Integer,4),
                    new OleDbParameter("@p_event_point_name", OleDbType.VarChar,50)
                    };
			// Index i of this block fills the i-th placeholder in the VALUES list; description
			// sits at index 17 and event_point_name is last at 20.
			parameters[0].Value = model.change_operator;
			parameters[1].Value = model.change_time;
			parameters[2].Value = model.create_operator;
			parameters[3].Value = model.create_time;
			parameters[4].Value = model.delete_operator;
			parameters[5].Value = model.delete_time;
			parameters[6].Value = model.status;
			parameters[7].Value = model.log_tag;
			parameters[8].Value = model.time;
			parameters[9].Value = model.pin;
			parameters[10].Value = model.card_no;
			parameters[11].Value = model.device_id;
			parameters[12].Value = model.device_sn;
			parameters[13].Value = model.device_name;
			parameters[14].Value = model.verified;
			parameters[15].Value = model.state;
			parameters[16].Value = model.event_type;
			parameters[17].Value = model.description;
            parameters[18].Value = model.event_point_type;
            parameters[19].Value = model.event_point_id;
            parameters[20].Value = model.event_point_name;

			// Returns the helper's result for the insert directly, which callers receive as the
			// outcome of the single-row add.
			return DbHelperOleDb.ExecuteSql(strSql.ToString(),parameters);
        }
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(OBMEVAN.Data.Model.AccMonitorLog model)
		{
			// Rewrites every column except id from the model. A field left at its default in the
			// model overwrites the stored value as well.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update acc_monitor_log set ");
			strSql.Append("change_operator=@p_change_operator,");
			strSql.Append("change_time=@p_change_time,");
			strSql.Append("create_operator=@p_create_operator,");
			strSql.Append("create_time=@p_create_time,");
			strSql.Append("delete_operator=@p_delete_operator,");
			strSql.Append("delete_time=@p_delete_time,");
			strSql.Append("status=@p_status,");
			strSql.Append("log_tag=@p_log_tag,");
			strSql.Append("time=@p_time,");
			strSql.Append("pin=@p_pin,");
			strSql.Append("card_no=@p_card_no,");
			strSql.Append("device_id=@p_device_id,");
			strSql.Append("device_sn=@p_device_sn,");
			strSql.Append("device_name=@p_device_name,");
			strSql.Append("verified=@p_verified,");
			strSql.Append("state=@p_state,");
			strSql.Append("event_type=@p_event_type,");
			strSql.Append("description=@p_description,");
            strSql.Append("event_point_type=@p_event_point_type,");
            strSql.Append("event_point_id=@p_event_point_id,");
            strSql.Append("event_point_name=@p_event_point_name");
			strSql.Append(" where id=@p_id");
			// The parameter order follows the SET clause, and @p_id comes last to match the WHERE
			// clause, because binding is positional.
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_change_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_change_time", OleDbType.Date),
					new OleDbParameter("@p_create_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_create_time", OleDbType.Date),
					new OleDbParameter("@p_delete_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_delete_time", OleDbType.Date),
					new OleDbParameter("@p_status", OleDbType.Integer,4),
					new OleDbParameter("@p_log_tag", OleDbType.Integer,4),
					new OleDbParameter("@p_time", OleDbType.Date),
					new OleDbParameter("@p_pin", OleDbType.VarChar,50),
					new OleDbParameter("@p_card_no", OleDbType.VarChar,50),
					new OleDbParameter("@p_device_id", OleDbType.Integer,4),
					new OleDbParameter("@p_device_sn", OleDbType.VarChar,50),
					new OleDbParameter("@p_device_name", OleDbType.VarChar,50),
					new OleDbParameter("@p_verified", OleDbType.Integer,4),
					new OleDbParameter("@p_state", OleDbType.VarChar,50),
					new OleDbParameter("@p_event_type", OleDbType.VarChar,50),
					new OleDbParameter("@p_description", OleDbType.VarChar),
                    new OleDbParameter("@p_event_point_type", OleDbType.Integer,4),
                    new OleDbParameter("@p_event_point_id", OleDbType.Integer,4),
                    new OleDbParameter("@p_event_point_name", OleDbType.VarChar,50),
					new OleDbParameter("@p_id", OleDbType.Integer,4)};
			parameters[0].Value = model.change_operator;
			parameters[1].Value = model.change_time;
			parameters[2].Value = model.create_operator;
			parameters[3].Value = model.create_time;
			parameters[4].Value = model.delete_operator;
			parameters[5].Value = model.delete_time;
			parameters[6].Value = model.status;
			parameters[7].Value = model.log_tag;
			parameters[8].Value = model.time;
			parameters[9].Value = model.pin;
			parameters[10].Value = model.card_no;
			parameters[11].Value = model.device_id;
			parameters[12].Value = model.device_sn;
			parameters[13].Value = model.device_name;
			parameters[14].Value = model.verified;
			parameters[15].Value = model.state;
			parameters[16].Value = model.event_type;
			parameters[17].Value = model.description;
            parameters[18].Value = model.event_point_type;
            parameters[19].Value = model.event_point_id;
            parameters[20].Value = model.event_point_name;
            parameters[21].Value = model.id;

			// Any positive result means the row with model.id existed and was updated. Zero means
			// no row had that id.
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
		/// 删除一条数据
		/// </summary>
		public bool Delete(int id)
		{
			
			// Deletes at most the row with this id, bound as an integer parameter. The method
			// returns false when no row matched.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from acc_monitor_log ");
			strSql.Append(" where id=@p_id");
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.Integer,4)			};
			parameters[0].Value = id;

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
		/// 删除所有数据
		/// </summary>
		public bool DeleteAll()
		{
			
			// Clears the whole table. It returns false when the table was already empty, even
			// though the statement ran.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from acc_monitor_log");
			int rows=DbHelperOleDb.ExecuteSql(strSql.ToString());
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
		public bool DeleteList(string idlist )
		{
			// Keeps only the pieces that parse as integers and re-serialises them, so only digits
			// and commas reach the SQL text. For example, "3, x,7" yields ids 3 and 7 and the
			// clause "id in (3,7)".
			List<string> ids = new List<string>();
			foreach (string item in (idlist ?? "").Split(','))
			{
				int idValue;
				if (int.TryParse(item.Trim(), out idValue))
				{
					ids.Add(idValue.ToString());
				}
			}
			// A null or empty input, or one with no integer pieces at all, returns false without
			// touching the database.
			if (ids.Count == 0)
			{
				return false;
			}
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from acc_monitor_log ");
			strSql.Append(" where id in ("+string.Join(",", ids) + ")  ");
			int rows=DbHelperOleDb.ExecuteSql(strSql.ToString());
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
		/// 自定义Where UID批量删除数据
		/// </summary>
		public int Delete(string where)
		{
			// The caller's text is appended verbatim as the WHERE clause. A null or blank value
			// leaves no WHERE clause, so every row is deleted. The return value is the helper's
			// row count.
			StringBuilder strSql = new StringBuilder();
			strSql.Append("delete from acc_monitor_log ");
            if (where != null && where.Trim() != "")
			{
                strSql.Append(" where " + where);
			}
            int rows = DbHelperOleDb.ExecuteSql(strSql.ToString());
            return rows;
		}


		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public OBMEVAN.Data.Model.AccMonitorLog DataConvert(DataRow dr)
		{
			// Each column is copied only when it is neither null nor an empty string.
			// DBNull.ToString() returns "", so NULL columns leave the model's default value in
			// place. The row must contain every column named here, or the DataRow indexer throws.
			OBMEVAN.Data.Model.AccMonitorLog model=new OBMEVAN.Data.Model.AccMonitorLog();
				if(dr["id"]!=null && dr["id"].ToString()!="")
				{
					model.id=int.Parse(dr["id"].ToString());
				}
				if(dr["change_operator"]!=null && dr["change_operator"].ToString()!="")
				{
					model.change_operator=dr["change_operator"].ToString();
				}
                if (dr["description"] != null && dr["description"].ToString() != "")
                {
                    model.description = dr["description"].ToString();
                }
				// Dates are read back by parsing their ToString text with DateTime.Parse, so the
				// text format and the parse culture have to agree, which they do when both run in
				// the same culture.
				if(dr["change_time"]!=null && dr["change_time"].ToString()!="")
				{
					model.change_time=DateTime.Parse(dr["change_time"].ToString());
				}
				if(dr["create_operator"]!=null && dr["create_operator"].ToString()!="")
				{
					model.create_operator=dr["create_operator"].ToString();
				}
				if(dr["create_time"]!=null && dr["create_time"].ToString()!="")
				{
					model.create_time=DateTime.Parse(dr["create_time"].ToString());
				}
				if(dr["delete_operator"]!=null && dr["delete_operator"].ToString()!="")
				{
					model.delete_operator=dr["delete_operator"].ToString();
				}
				if(dr["delete_time"]!=null && dr["delete_time"].ToString()!="")
				{
					model.delete_time=DateTime.Parse(dr["delete_time"].ToString());
				}
				// Numeric columns go through int.Parse, which throws on any non-integer text, so a
				// malformed value aborts the whole conversion rather than skipping that field.
				if(dr["status"]!=null && dr["status"].ToString()!="")
				{
					model.status=int.Parse(dr["status"].ToString());
				}
				if(dr["log_tag"]!=null && dr["log_tag"].ToString()!="")
				{
					model.log_tag=int.Parse(dr["log_tag"].ToString());
				}
				if(dr["time"]!=null && dr["time"].ToString()!="")
				{
					model.time=DateTime.Parse(dr["time"].ToString());
				}
				if(dr["pin"]!=null && dr["pin"].ToString()!="")
				{
					model.pin=dr["pin"].ToString();
				}
				if(dr["card_no"]!=null && dr["card_no"].ToString()!="")
				{
					model.card_no=dr["card_no"].ToString();
				}
				if(dr["device_id"]!=null && dr["device_id"].ToString()!="")
				{
					model.device_id=int.Parse(dr["device_id"].ToString());
				}
				if(dr["device_sn"]!=null && dr["device_sn"].ToString()!="")
				{
					model.device_sn=dr["device_sn"].ToString();
				}
				if(dr["device_name"]!=null && dr["device_name"].ToString()!="")
				{
					model.device_name=dr["device_name"].ToString();
				}
				if(dr["verified"]!=null && dr["verified"].ToString()!="")
				{
					model.verified=int.Parse(dr["verified"].ToString());
				}
				// The state column is parsed into an integer here, while the insert and update
				// methods bind state as VarChar 50, so stored values must be integer text for this
				// read to succeed.
				if(dr["state"]!=null && dr["state"].ToString()!="")
				{
					model.state=int.Parse(dr["state"].ToString());
				}
				if(dr["event_type"]!=null && dr["event_type"].ToString()!="")
				{
					model.event_type=int.Parse(dr["event_type"].ToString());
                }
			    if(dr["event_point_type"]!=null && dr["event_point_type"].ToString()!="")
			    {
			        model.event_point_type=int.Parse(dr["event_point_type"].ToString());
			    }
			    if(dr["event_point_id"]!=null && dr["event_point_id"].ToString()!="")
			    {
			        model.event_point_id=int.Parse(dr["event_point_id"].ToString());
			    }
			    if(dr["event_point_name"]!=null && dr["event_point_name"].ToString()!="")
			    {
			        model.event_point_name=dr["event_point_name"].ToString();
			    }

			return model;
        }
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public OBMEVAN.Data.Model.AccMonitorLog GetModel(int id)
		{
			
			// The selected columns match those DataConvert reads. The id is an int, so the
			// concatenated WHERE clause holds only its digits.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  ");
			strSql.Append(" id,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,log_tag,time,pin,card_no,device_id,device_sn,device_name,verified,state,event_type,description,event_point_type,event_point_id,event_point_name ");
			strSql.Append(" from acc_monitor_log ");
			strSql.Append(" where id="+id+"" );
			DataSet ds=DbHelperOleDb.Query(strSql.ToString());

			// Returns null when the query yields no data set, no table or no row. Otherwise only
			// the first row is converted.
			if(ds!=null)
			{
				if(ds.Tables.Count>0)
				{
					if(ds.Tables[0].Rows.Count>0)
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
			// strWhere must not be null, because Trim is called on it. An empty or blank value
			// returns every row, newest time first.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select id,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,log_tag,time,pin,card_no,device_id,device_sn,device_name,verified,state,event_type,description,event_point_type,event_point_id,event_point_name ");
			strSql.Append(" FROM acc_monitor_log ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			strSql.Append(" order by time desc  ");
			return DbHelperOleDb.Query(strSql.ToString());
		}
        public void InitTable()
        {
            // Runs the same whole-table delete as DeleteAll but reports nothing back to the
            // caller.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from acc_monitor_log");
            int rows = DbHelperOleDb.ExecuteSql(strSql.ToString());
        }
        public void InitTableTmp()
        {
            // Clears acc_monitor_logTmp rather than acc_monitor_log, using the same helper call as
            // InitTable.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from acc_monitor_logTmp");
            int rows = DbHelperOleDb.ExecuteSql(strSql.ToString());
        }

		/// <summary>
		/// 分页获取数据列表,
        /// 本分页方法缺陷：
        /// 1) 如果时间排序不是严格递增/递减，本方法无法分页，且UI界面的页容量设置不生效。（考勤不能设置页容量、页码）
		/// </summary>
        /// <param name="strWhere">条件</param>
		public DataSet GetList_ByPage(int pageSize, int currentPage, string strWhere)
		{
            // Page numbers of zero or below are treated as page 1, so the else branch further down
            // only ever sees page 2 or later.
            if (currentPage <= 1)
            {
                currentPage = 1;
            }

			StringBuilder strSql=new StringBuilder();
			StringBuilder tempSql=new StringBuilder();
			// This is the full filtered and sorted query. Both branches below wrap it, so the
			// filter applies to every page.
			tempSql.Append("select id,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,log_tag,time,pin,card_no,device_id,device_sn,device_name,verified,state,event_type,description,event_point_type,event_point_id,event_point_name ");
            tempSql.Append(" FROM acc_monitor_log ");
			if(strWhere.Trim()!="")
			{
				tempSql.Append(" where "+strWhere);
			}
			tempSql.Append(" order by time desc  ");
            //如果是第一页，则是取第一页的pageSize条记录
            if (currentPage <= 1) 
            {
                // The first page is simply the newest pageSize rows of the sorted query.
                strSql.AppendFormat("select top {0} * from  ",pageSize);
                strSql.Append("(");
                strSql.Append(tempSql.ToString());
                strSql.Append(") order by time desc  ");
            }//否则取（currentPage-1）*pageSize后的pageSize条记录
			else
			{
                // Later pages skip past the rows of earlier pages by time instead of by position.
                // With pageSize 20 and currentPage 3, the inner query takes the newest 40 rows and
                // re-sorts them ascending. Its top 1 time is the 40th row's time, and the outer
                // query returns the 20 newest rows older than that, which are rows 41 to 60.
                strSql.AppendFormat(" select top {0} * from ({1} ) where time <(select top 1 time  from (select top {2} * from ({3})) order by  time asc)",pageSize,tempSql.ToString(),pageSize*(currentPage-1),tempSql.ToString());
			}
			
			// The result holds at most pageSize rows in the same newest-first order as GetList.
			return DbHelperOleDb.Query(strSql.ToString());
		}
		/// <summary>
		/// 获取记录总数
		/// </summary>
		public int GetRecordCount(string where)
		{
			// A null or empty where counts every row. Otherwise the caller's text is appended as
			// the WHERE clause.
			StringBuilder strSql=new StringBuilder();
            strSql.Append("select count(id) as CountNum from acc_monitor_log");
			if (!string.IsNullOrEmpty(where))
			{
                strSql.Append(" where " + where);
			}
			DataSet ds = DbHelperOleDb.Query(strSql.ToString());
            // Reads the CountNum alias from the first row. Text that does not parse as an integer,
            // an exception while reading it, or an empty table all end in 0.
            if (ds.Tables[0] != null && ds.Tables[0].Rows.Count > 0)
			{
				try
				{
					int counNum;
					if (int.TryParse(ds.Tables[0].Rows[0]["CountNum"].ToString(), out counNum))
					{
						return counNum;
					}
					else
					{
						return 0;
					}
				}
				catch
				{ }
			}
			return 0;
		}
		#endregion  ExtensionMethod
	}
}
