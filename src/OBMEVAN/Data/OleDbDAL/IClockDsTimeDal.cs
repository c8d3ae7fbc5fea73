/*
 * Reads and writes rows of the iclock_dstime table through the static DbHelperOleDb helper and
 * maps them to the IClockDsTime model. Add and Update send the eleven data columns as positional
 * OLE DB parameters, while id is used only to locate rows. DataConvert builds a model from a row,
 * and GetModel applies it to the first row of an id lookup. change_time, create_time and
 * delete_time are handled as dates, while start_time and end_time stay text throughout.
 */
using System;
using System.Data;
using System.Text;
using System.Data.OleDb;
using OBMEVAN.Data.IDAL;
using OBMEVAN.Data.DBUtility;
namespace OBMEVAN.Data.OleDbDAL
{
    /// <summary>
    /// 数据访问类:IClockDsTime
    /// </summary>
    public class IClockDsTimeDal : IIClockDsTime
    {
        public IClockDsTimeDal()
        { }
        #region  BasicMethod

        /// <summary>
        /// 获取最大值
        /// </summary>
        public int GetMaxId()
        {
            return DbHelperOleDb.GetMaxID("id", "iclock_dstime");
        }
        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(int id)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from iclock_dstime");
            // Placeholders carry a p_ prefix that the column names lack; OLE DB binds them by
            // position, so the names do not need to match.
            strSql.Append(" where id=@p_id");
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.Integer,4)			};
            parameters[0].Value = id;

            return DbHelperOleDb.Exists(strSql.ToString(), parameters);
        }


        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(OBMEVAN.Data.Model.IClockDsTime model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into iclock_dstime(");
            // Every column except id is inserted, so this method never supplies the key; the int
            // returned is whatever ExecuteSql returns.
            strSql.Append("change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,dst_name,mode,start_time,end_time)");
            strSql.Append(" values (");
            strSql.Append("@p_change_operator,@p_change_time,@p_create_operator,@p_create_time,@p_delete_operator,@p_delete_time,@p_status,@p_dst_name,@p_mode,@p_start_time,@p_end_time)");
            // The array must follow the placeholder order in the values clause; change_time,
            // create_time and delete_time are bound as Date, while start_time and end_time go in
            // as VarChar of 50 like the operator and name fields.
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_change_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_change_time", OleDbType.Date),
					new OleDbParameter("@p_create_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_create_time", OleDbType.Date),
					new OleDbParameter("@p_delete_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_delete_time", OleDbType.Date),
					new OleDbParameter("@p_status", OleDbType.Integer,4),
					new OleDbParameter("@p_dst_name", OleDbType.VarChar,50),
					new OleDbParameter("@p_mode", OleDbType.Integer,4),
					new OleDbParameter("@p_start_time", OleDbType.VarChar,50),
					new OleDbParameter("@p_end_time", OleDbType.VarChar,50)};
            parameters[0].Value = model.change_operator;
            parameters[1].Value = model.change_time;
            parameters[2].Value = model.create_operator;
            parameters[3].Value = model.create_time;
            parameters[4].Value = model.delete_operator;
            parameters[5].Value = model.delete_time;
            parameters[6].Value = model.status;
            parameters[7].Value = model.dst_name;
            parameters[8].Value = model.mode;
            parameters[9].Value = model.start_time;
            parameters[10].Value = model.end_time;

            return DbHelperOleDb.ExecuteSql(strSql.ToString(), parameters);
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(OBMEVAN.Data.Model.IClockDsTime model)
        {
            StringBuilder strSql = new StringBuilder();
            // All eleven data columns are set from the model, so a caller must pass a complete
            // model, not just the fields it wants changed.
            strSql.Append("update iclock_dstime set ");
            strSql.Append("change_operator=@p_change_operator,");
            strSql.Append("change_time=@p_change_time,");
            strSql.Append("create_operator=@p_create_operator,");
            strSql.Append("create_time=@p_create_time,");
            strSql.Append("delete_operator=@p_delete_operator,");
            strSql.Append("delete_time=@p_delete_time,");
            strSql.Append("status=@p_status,");
            strSql.Append("dst_name=@p_dst_name,");
            strSql.Append("mode=@p_mode,");
            strSql.Append("start_time=@p_start_time,");
            strSql.Append("end_time=@p_end_time");
            strSql.Append(" where id=@p_id");
            // @p_id comes last to match its place in the where clause after the eleven set
            // columns.
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_change_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_change_time", OleDbType.Date),
					new OleDbParameter("@p_create_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_create_time", OleDbType.Date),
					new OleDbParameter("@p_delete_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_delete_time", OleDbType.Date),
					new OleDbParameter("@p_status", OleDbType.Integer,4),
					new OleDbParameter("@p_dst_name", OleDbType.VarChar,50),
					new OleDbParameter("@p_mode", OleDbType.Integer,4),
					new OleDbParameter("@p_start_time", OleDbType.VarChar,50),
					new OleDbParameter("@p_end_time", OleDbType.VarChar,50),
					new OleDbParameter("@p_id", OleDbType.Integer,4)};
            parameters[0].Value = model.change_operator;
            parameters[1].Value = model.change_time;
            parameters[2].Value = model.create_operator;
            parameters[3].Value = model.create_time;
            parameters[4].Value = model.delete_operator;
            parameters[5].Value = model.delete_time;
            parameters[6].Value = model.status;
            parameters[7].Value = model.dst_name;
            parameters[8].Value = model.mode;
            parameters[9].Value = model.start_time;
            parameters[10].Value = model.end_time;
            parameters[11].Value = model.id;

            // True only when at least one row matched the id; an id that matches nothing gives
            // false.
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

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool Delete(int id)
        {

            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from iclock_dstime ");
            strSql.Append(" where id=@p_id");
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.Integer,4)			};
            parameters[0].Value = id;

            // True when at least one row with this id was removed.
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
        /// <summary>
        /// 批量删除数据
        /// </summary>
        public bool DeleteList(string idlist)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from iclock_dstime ");
            // idlist is inserted as written and must be a comma-separated list of integers, for
            // example "2,5" giving where id in (2,5).
            strSql.Append(" where id in (" + idlist + ")  ");
            int rows = DbHelperOleDb.ExecuteSql(strSql.ToString());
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
        /// 得到一个对象实体
        /// </summary>
        public OBMEVAN.Data.Model.IClockDsTime DataConvert(DataRow dr)
        {
            OBMEVAN.Data.Model.IClockDsTime model = new OBMEVAN.Data.Model.IClockDsTime();
            // A column is copied only when it is not null and its text is not empty, so database
            // nulls leave the model's default; all twelve columns must exist in the row or the
            // indexer throws.
            if (dr["id"] != null && dr["id"].ToString() != "")
            {
                model.id = int.Parse(dr["id"].ToString());
            }
            if (dr["change_operator"] != null && dr["change_operator"].ToString() != "")
            {
                model.change_operator = dr["change_operator"].ToString();
            }
            if (dr["change_time"] != null && dr["change_time"].ToString() != "")
            {
                // Date columns go through ToString and then DateTime.Parse, both using the current
                // culture, so the round trip depends on that culture.
                model.change_time = DateTime.Parse(dr["change_time"].ToString());
            }
            if (dr["create_operator"] != null && dr["create_operator"].ToString() != "")
            {
                model.create_operator = dr["create_operator"].ToString();
            }
            if (dr["create_time"] != null && dr["create_time"].ToString() != "")
            {
                model.create_time = DateTime.Parse(dr["create_time"].ToString());
            }
            if (dr["delete_operator"] != null && dr["delete_operator"].ToString() != "")
            {
                model.delete_operator = dr["delete_operator"].ToString();
            }
            if (dr["delete_time"] != null && dr["delete_time"].ToString() != "")
            {
                model.delete_time = DateTime.Parse(dr["delete_time"].ToString());
            }
            if (dr["status"] != null && dr["status"].ToString() != "")
            {
                // status and mode go through int.Parse, which throws on text that is not an
                // integer.
                model.status = int.Parse(dr["status"].ToString());
            }
            if (dr["dst_name"] != null && dr["dst_name"].ToString() != "")
            {
                model.dst_name = dr["dst_name"].ToString();
            }
            if (dr["mode"] != null && dr["mode"].ToString() != "")
            {
                model.mode = int.Parse(dr["mode"].ToString());
            }
            if (dr["start_time"] != null && dr["start_time"].ToString() != "")
            {
                // start_time and end_time keep the column's text and are not parsed as dates.
                model.start_time = dr["start_time"].ToString();
            }
            if (dr["end_time"] != null && dr["end_time"].ToString() != "")
            {
                model.end_time = dr["end_time"].ToString();
            }
            return model;
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public OBMEVAN.Data.Model.IClockDsTime GetModel(int id)
        {

            StringBuilder strSql = new StringBuilder();
            strSql.Append("select  ");
            strSql.Append(" id,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,dst_name,mode,start_time,end_time ");
            strSql.Append(" from iclock_dstime ");
            // id is an int, so only its digits reach the SQL; id 7 gives where id=7.
            strSql.Append(" where id=" + id + "");
            // Only the first matching row becomes a model; a null DataSet, a missing table or an
            // empty table gives null.
            DataSet ds = DbHelperOleDb.Query(strSql.ToString());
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
            strSql.Append("select id,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,dst_name,mode,start_time,end_time ");
            strSql.Append(" FROM iclock_dstime ");
            // strWhere is trimmed, so it must not be null; an empty or blank string returns all
            // rows, and otherwise it follows where as written.
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return DbHelperOleDb.Query(strSql.ToString());
        }

        /// <summary>
        /// 删除iclock_dstime表数据
        /// </summary>
        public void InitTable()
        {
            StringBuilder strSql = new StringBuilder();
            // The statement has no condition, so every row is removed, and the row count is
            // discarded.
            strSql.Append("delete from iclock_dstime");
            int rows = DbHelperOleDb.ExecuteSql(strSql.ToString());
        }
        #endregion  BasicMethod
    }
}
