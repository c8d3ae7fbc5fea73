/*
 * Reads and writes rows of the acc_monitor_log table and maps them to and from the AccMonitorLog
 * model. Single-row inserts, updates, deletes and queries build SQL text and pass it to the static
 * DbHelperSQL helper. The list overload of Add works differently: it opens an ADODB recordset over
 * the table through DbHelperADODB and appends rows one at a time. Query methods return DataSets,
 * and GetModel passes its one row through DataConvert to build a model. The class keeps no state
 * between calls, so its methods can be called in any order. GetList_ByPage and GetRecordCount take
 * the same kind of where fragment, so a page and its total can be computed from one filter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using OBMEVAN.Data.DBUtility;
using OBMEVAN.Data.IDAL;
using OBMEVAN.Data.Model;
using Log;
using ADODB;

namespace OBMEVAN.Data.SqlDbDAL
{
    /// <summary>
    /// 实时监控记录
    /// </summary>
    public class AccMonitorLogDal : IAccMonitorLog
    {
        #region  BasicMethod
        /// <summary>
        /// There is nothing to set up, because every method works through static helpers or local
        /// variables.
        /// </summary>
        public AccMonitorLogDal()
        { }

        public int GetMaxId()
        {
            // Uses DbHelperSQL.GetMaxID on the id column of acc_monitor_log. That helper decides
            // whether the result is the current maximum or a derived value.
            return DbHelperSQL.GetMaxID("id", "acc_monitor_log");
        }

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(int id)
        {
            // Uses count(1) with the id passed as a typed parameter, and DbHelperSQL.Exists turns
            // the returned count into the boolean.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from acc_monitor_log");
            strSql.Append(" where id=@p_id");
            SqlParameter[] parameters = {
					new SqlParameter("@p_id", SqlDbType.Int,4)			};
            parameters[0].Value = id;

            return DbHelperSQL.Exists(strSql.ToString(), parameters);
        }


        /// <summary>
        /// 批量增加数据
        /// </summary>
        /// <returns></returns>
        public int Add(List<OBMEVAN.Data.Model.AccMonitorLog> list)
        {
            // A null or empty list returns 1 straight away, without opening any connection or
            // recordset.
            if (list == null || list.Count <= 0)
            {
                return 1;
            }
            // The helper is declared outside the try so that the outer catch can still close it if
            // Open or GetRecordSet throws.
            DbHelperADODB ado = null;
            ADODB.Recordset ret;
            try
            {
                ado = new DbHelperADODB();
                ado.Open();
                // Opens the whole table as a recordset (adCmdTable), so new rows are appended
                // through AddNew and Update rather than through INSERT text.
                ret = ado.GetRecordSet("acc_monitor_log", ADODB.CommandTypeEnum.adCmdTable);

                // suc counts only the rows whose Update succeeded. For example, with 5 items where
                // item 3 throws, the method logs item 3, cancels it and returns 4.
                int suc = 0;
                for (int i = 0; i < list.Count; i++)
                {
                    // Each row has its own try, so one bad item is logged and skipped instead of
                    // ending the whole batch.
                    try
                    {
                        // AddNew starts a pending row. Type.Missing leaves the optional field-list
                        // and value arguments unset, so the fields are filled one by one below.
                        ret.AddNew(Type.Missing, Type.Missing);
                        ret.Fields["change_operator"].Value = list[i].change_operator;
                        ret.Fields["change_time"].Value = list[i].change_time;
                        ret.Fields["create_operator"].Value = list[i].create_operator;
                        ret.Fields["create_time"].Value = list[i].create_time;
                        ret.Fields["delete_operator"].Value = list[i].delete_operator;
                        ret.Fields["delete_time"].Value = list[i].delete_time;
                        ret.Fields["status"].Value = list[i].status;
                        ret.Fields["log_tag"].Value = list[i].log_tag;
                        ret.Fields["time"].Value = list[i].time;
                        // Only pin, card_no, description and event_point_name are replaced with an
                        // empty string when they are null. Every other field is assigned exactly
                        // as the model holds it.
                        ret.Fields["pin"].Value = list[i].pin ?? "";
                        ret.Fields["card_no"].Value = list[i].card_no ?? "";
                        ret.Fields["device_id"].Value = list[i].device_id;
                        ret.Fields["device_sn"].Value = list[i].device_sn;
                        ret.Fields["device_name"].Value = list[i].device_name;
                        ret.Fields["verified"].Value = list[i].verified;
                        ret.Fields["state"].Value = list[i].state;
                        ret.Fields["event_type"].Value = list[i].event_type;
                        ret.Fields["description"].Value = list[i].description ?? "";
                        ret.Fields["event_point_type"].Value = list[i].event_point_type;
                        ret.Fields["event_point_id"].Value = list[i].event_point_id;
                        ret.Fields["event_point_name"].Value = list[i].event_point_name ?? "";

                        // Update writes the pending row to the table. Only after it succeeds does
                        // the success counter move.
                        ret.Update(Type.Missing, Type.Missing);
                        suc++;
                    }
                    catch (Exception ex)
                    {
                        LogHelper.Error(string.Format("SaveRTLog Failed: {0}\r\n{1}", ex.Message, list[i].ToString()));
                        // CancelUpdate discards the partly filled pending row, so the next AddNew
                        // starts from a clean state rather than on top of the failed edit.
                        ret.CancelUpdate();
                    }
                }
                // On the normal path the recordset is closed first and then the connection.
                ret.Close();
                ret = null;
                ado.Close();

                // The result ranges from 0 to list.Count. It is 0 when every row failed.
                return suc;
            }
            catch (Exception ex)
            {
                // Reached when connecting or opening the recordset fails, or when an exception
                // escapes the per-row handler. The method then returns -1, which separates a
                // failure from a count of saved rows.
                LogHelper.Error(string.Format("SaveRTLog Failed: {0}", ex.Message));
                if (ado != null)
                {
                    ado.Close();
                }
                return -1;
            }
        }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(OBMEVAN.Data.Model.AccMonitorLog model)
        {
            // id is not in the column list, so its value is left for the database to supply. The
            // 21 listed columns match the 21 parameters one-to-one.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into acc_monitor_log(");
            strSql.Append("[change_operator],[change_time],[create_operator],[create_time],[delete_operator],[delete_time],[status],[log_tag],[time],[pin],[card_no],[device_id],[device_sn],[device_name],[verified],[state],event_type,description,event_point_type,event_point_id,event_point_name)");
            strSql.Append(" values (");
            strSql.Append("@p_change_operator,@p_change_time,@p_create_operator,@p_create_time,@p_delete_operator,@p_delete_time,@p_status,@p_log_tag,@p_time,@p_pin,@p_card_no,@p_device_id,@p_device_sn,@p_device_name,@p_verified,@p_state,@p_event_type,@p_description,@p_event_point_type,@p_event_point_id,@p_event_point_name)");
            // Text columns are declared as NVarChar(50), except description, which has no size.
            // Integers are declared as Int with size 4.
            SqlParameter[] parameters = {
					new SqlParameter("@p_change_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@p_change_time", SqlDbType.DateTime),
					new SqlParameter("@p_create_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@p_create_time", SqlDbType.DateTime),
					new SqlParameter("@p_delete_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@p_delete_time", SqlDbType.DateTime),
					new SqlParameter("@p_status", SqlDbType.Int,4),
					new SqlParameter("@p_log_tag", SqlDbType.Int,4),
					new SqlParameter("@p_time", SqlDbType.DateTime),
					new SqlParameter("@p_pin", SqlDbType.NVarChar,50),
					new SqlParameter("@p_card_no", SqlDbType.NVarChar,50),
					new SqlParameter("@p_device_id", SqlDbType.Int,4),
					new SqlParameter("@p_device_sn", SqlDbType.NVarChar,50),
					new SqlParameter("@p_device_name", SqlDbType.NVarChar,50),
					new SqlParameter("@p_verified", SqlDbType.Int,4),
					new SqlParameter("@p_state", SqlDbType.NVarChar,50),
					new SqlParameter("@p_event_type", SqlDbType.NVarChar,50),
					new SqlParameter("@p_description", SqlDbType.NVarChar),
					new SqlParameter("@p_event_point_type", SqlDbType.Int,4),
					new SqlParameter("@p_event_point_id", SqlDbType.Int,4),
					new SqlParameter("@p_event_point_name", SqlDbType.NVarChar,50)};
            // Values are matched to parameters by array index, so position i must be the i-th
            // parameter declared above. Adding a column means adding a parameter and shifting
            // every later index.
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

            // Returns the number of affected rows that DbHelperSQL.ExecuteSql reports for the
            // single insert.
            return DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
        }
        /// <summary>
        /// 增加一条数据,是否关闭连接
        /// </summary>
        public int Add(OBMEVAN.Data.Model.AccMonitorLog model,bool isCloseConnection)
        {
            // Builds the same insert as Add(model). The only difference is that isCloseConnection
            // is passed through to the ExecuteSql overload, which decides whether the connection
            // is closed after the statement.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into acc_monitor_log(");
            strSql.Append("[change_operator],[change_time],[create_operator],[create_time],[delete_operator],[delete_time],[status],[log_tag],[time],[pin],[card_no],[device_id],[device_sn],[device_name],[verified],[state],event_type,description,event_point_type,event_point_id,event_point_name)");
            strSql.Append(" values (");
            strSql.Append("@p_change_operator,@p_change_time,@p_create_operator,@p_create_time,@p_delete_operator,@p_delete_time,@p_status,@p_log_tag,@p_time,@p_pin,@p_card_no,@p_device_id,@p_device_sn,@p_device_name,@p_verified,@p_state,@p_event_type,@p_description,@p_event_point_type,@p_event_point_id,@p_event_point_name)");
            SqlParameter[] parameters = {
					new SqlParameter("@p_change_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@p_change_time", SqlDbType.DateTime),
					new SqlParameter("@p_create_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@p_create_time", SqlDbType.DateTime),
					new SqlParameter("@p_delete_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@p_delete_time", SqlDbType.DateTime),
					new SqlParameter("@p_status", SqlDbType.Int,4),
					new SqlParameter("@p_log_tag", SqlDbType.Int,4),
					new SqlParameter("@p_time", SqlDbType.DateTime),
					new SqlParameter("@p_pin", SqlDbType.NVarChar,50),
					new SqlParameter("@p_card_no", SqlDbType.NVarChar,50),
					new SqlParameter("@p_device_id", SqlDbType.Int,4),
					new SqlParameter("@p_device_sn", SqlDbType.NVarChar,50),
					new SqlParameter("@p_device_name", SqlDbType.NVarChar,50),
					new SqlParameter("@p_verified", SqlDbType.Int,4),
					new SqlParameter("@p_state", SqlDbType.NVarChar,50),
					new SqlParameter("@p_event_type", SqlDbType.NVarChar,50),
					new SqlParameter("@p_description", SqlDbType.NVarChar),
					new SqlParameter("@p_event_point_type", SqlDbType.Int,4),
					new SqlParameter("@p_event_point_id", SqlDbType.Int,4),
					new SqlParameter("@p_event_point_name", SqlDbType.NVarChar,50)};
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

            // The flag sits between the SQL text and the parameters in this ExecuteSql overload.
            return DbHelperSQL.ExecuteSql(strSql.ToString(),isCloseConnection, parameters);
        }
        
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(OBMEVAN.Data.Model.AccMonitorLog model)
        {
            // Overwrites all 21 data columns from the model on the row whose id equals model.id.
            // Every column is written each time, so null model fields are sent as they are.
            StringBuilder strSql = new StringBuilder();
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
            SqlParameter[] parameters = {
					new SqlParameter("@p_change_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@p_change_time", SqlDbType.DateTime),
					new SqlParameter("@p_create_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@p_create_time", SqlDbType.DateTime),
					new SqlParameter("@p_delete_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@p_delete_time", SqlDbType.DateTime),
					new SqlParameter("@p_status", SqlDbType.Int,4),
					new SqlParameter("@p_log_tag", SqlDbType.Int,4),
					new SqlParameter("@p_time", SqlDbType.DateTime),
					new SqlParameter("@p_pin", SqlDbType.NVarChar,50),
					new SqlParameter("@p_card_no", SqlDbType.NVarChar,50),
					new SqlParameter("@p_device_id", SqlDbType.Int,4),
					new SqlParameter("@p_device_sn", SqlDbType.NVarChar,50),
					new SqlParameter("@p_device_name", SqlDbType.NVarChar,50),
					new SqlParameter("@p_verified", SqlDbType.Int,4),
					new SqlParameter("@p_state", SqlDbType.NVarChar,50),
					new SqlParameter("@p_event_type", SqlDbType.NVarChar,50),
					new SqlParameter("@p_description", SqlDbType.NVarChar),
					new SqlParameter("@p_event_point_type", SqlDbType.Int,4),
					new SqlParameter("@p_event_point_id", SqlDbType.Int,4),
					new SqlParameter("@p_event_point_name", SqlDbType.NVarChar,50),
					new SqlParameter("@p_id", SqlDbType.Int,4)};
            // The indexes follow the same order as the insert methods, with one extra slot at the
            // end for the key.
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
            // id is the 22nd parameter and feeds the where clause. It is the only value that
            // selects the row; it is never written.
            parameters[21].Value = model.id;

            int rows = DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
            // Returns true when the id matched at least one row. Returns false when no row has
            // that id.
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
            strSql.Append("delete from acc_monitor_log ");
            strSql.Append(" where id=@p_id");
            SqlParameter[] parameters = {
					new SqlParameter("@p_id", SqlDbType.Int,4)			};
            // The id is passed as a typed parameter, just as in Exists.
            parameters[0].Value = id;

            // Returns false when no row has the id, so deleting an id twice gives true and then
            // false.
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
        /// <summary>
        /// 清空表
        /// </summary>
        public bool DeleteAll()
        {
            StringBuilder strSql = new StringBuilder();
            // There is no where clause, so every row is removed. The result is false when the
            // table was already empty, because zero rows were deleted.
            strSql.Append("delete from acc_monitor_log");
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
        /// 批量删除数据
        /// </summary>
        public bool DeleteList(string idlist)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from acc_monitor_log ");
            // idlist is inserted as literal text inside in(...). It must be a non-empty
            // comma-separated list of ids, such as "3,7,9", which deletes those three rows.
            strSql.Append(" where id in (" + idlist + ")  ");
            // Returns true when at least one listed id matched a row.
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
        /// 按条件批量删除数据
        /// </summary>
        public int Delete(string where)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from acc_monitor_log ");
            // A null or blank where deletes every row. Otherwise the fragment is appended
            // unchanged after "where".
            if (where != null && where.Trim() != "")
                strSql.Append(" where " + where);
            int rows = DbHelperSQL.ExecuteSql(strSql.ToString());
            // Unlike the boolean delete methods, this one returns the raw count of deleted rows.
            return rows;
        }
        /// <summary>
        /// 转换成数据实体
        /// </summary>
        public OBMEVAN.Data.Model.AccMonitorLog DataConvert(DataRow dr)
        {
            // Each column is copied only when its text is non-empty. DBNull's ToString gives an
            // empty string, so NULL columns leave the model's default value. Every column is read
            // by name, so the row must contain all 22 columns selected by GetModel and the list
            // queries.
            OBMEVAN.Data.Model.AccMonitorLog model = new OBMEVAN.Data.Model.AccMonitorLog();
            if (dr["id"] != null && dr["id"].ToString() != "")
            {
                // Numeric and date columns are converted to text and then parsed back.
                // DateTime.Parse reads that text using the current culture.
                model.id = int.Parse(dr["id"].ToString());
            }
            if (dr["change_operator"] != null && dr["change_operator"].ToString() != "")
            {
                model.change_operator = dr["change_operator"].ToString();
            }
            if (dr["description"] != null && dr["description"].ToString() != "")
            {
                model.description = dr["description"].ToString();
            }
            if (dr["change_time"] != null && dr["change_time"].ToString() != "")
            {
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
                model.status = int.Parse(dr["status"].ToString());
            }
            if (dr["log_tag"] != null && dr["log_tag"].ToString() != "")
            {
                model.log_tag = int.Parse(dr["log_tag"].ToString());
            }
            if (dr["time"] != null && dr["time"].ToString() != "")
            {
                model.time = DateTime.Parse(dr["time"].ToString());
            }
            if (dr["pin"] != null && dr["pin"].ToString() != "")
            {
                model.pin = dr["pin"].ToString();
            }
            if (dr["card_no"] != null && dr["card_no"].ToString() != "")
            {
                model.card_no = dr["card_no"].ToString();
            }
            if (dr["device_id"] != null && dr["device_id"].ToString() != "")
            {
                model.device_id = int.Parse(dr["device_id"].ToString());
            }
            if (dr["device_sn"] != null && dr["device_sn"].ToString() != "")
            {
                model.device_sn = dr["device_sn"].ToString();
            }
            if (dr["device_name"] != null && dr["device_name"].ToString() != "")
            {
                model.device_name = dr["device_name"].ToString();
            }
            if (dr["verified"] != null && dr["verified"].ToString() != "")
            {
                model.verified = int.Parse(dr["verified"].ToString());
            }
            if (dr["state"] != null && dr["state"].ToString() != "")
            {
                model.state = int.Parse(dr["state"].ToString());
            }
            if (dr["event_type"] != null && dr["event_type"].ToString() != "")
            {
                model.event_type =int.Parse(dr["event_type"].ToString());
            }
            if (dr["event_point_type"] != null && dr["event_point_type"].ToString() != "")
            {
                model.event_point_type = int.Parse(dr["event_point_type"].ToString());
            }
            if (dr["event_point_id"] != null && dr["event_point_id"].ToString() != "")
            {
                model.event_point_id = int.Parse(dr["event_point_id"].ToString());
            }
            if (dr["event_point_name"] != null && dr["event_point_name"].ToString() != "")
            {
                model.event_point_name = dr["event_point_name"].ToString();
            }
            return model;
        }


        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public OBMEVAN.Data.Model.AccMonitorLog GetModel(int id)
        {

            // Returns the first row with this id, or null when there is none.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select  ");
            strSql.Append(" id,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,log_tag,time,pin,card_no,device_id,device_sn,device_name,verified,state,event_type,description,event_point_type,event_point_id,event_point_name ");
            strSql.Append(" from acc_monitor_log ");
            // The int id is inserted directly into the text. For example, 42 gives "where id=42".
            strSql.Append(" where id=" + id + "" );
            DataSet ds = DbHelperSQL.Query(strSql.ToString());
            // A null DataSet, a DataSet with no tables and a table with no rows all end in the
            // null return below.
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
            // Selects the same 22 columns that DataConvert reads, so each returned row can be
            // converted.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select id,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,log_tag,time,pin,card_no,device_id,device_sn,device_name,verified,state,event_type,description,event_point_type,event_point_id,event_point_name ");
            strSql.Append(" FROM acc_monitor_log ");
            // strWhere must not be null, because Trim is called on it. A blank value returns all
            // rows.
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            // Rows come back newest first by the time column.
            strSql.Append(" order by time desc  ");
            return DbHelperSQL.Query(strSql.ToString());
        }

        //初始化整表
        public void InitTable()
        {
            StringBuilder strSql = new StringBuilder();
            // Truncate empties the whole table and reports no count. DeleteAll, by contrast,
            // returns whether any rows were removed.
            strSql.Append("truncate table acc_monitor_log");

            DbHelperSQL.ExecuteSql(strSql.ToString());
        }

        /// <summary>
        /// 初始临时表
        /// </summary>
        public void InitTableTmp()
        {
            StringBuilder strSql = new StringBuilder();
            // If acc_monitor_logTmp has columns in syscolumns, its rows are deleted. Otherwise it
            // is created with the same columns as acc_monitor_log and no rows, because "where 1=0"
            // matches nothing. Either way the temporary table ends up empty.
            strSql.Append(@"if  exists(select * from syscolumns where id=object_id('acc_monitor_logTmp')) delete from acc_monitor_logTmp
            else select * into  acc_monitor_logTmp from acc_monitor_log where 1=0");
            DbHelperSQL.ExecuteSql(strSql.ToString());
        }

        /// <summary>
        /// 分页获得数据
        /// </summary>
        public DataSet GetList_ByPage(int pageSize, int currentPage, string strWhere)
        {
            // Page numbers of 1 or less, including 0 and negative values, are treated as page 1.
            // pageSize is used as given.
            if (currentPage <= 1)
            { currentPage = 1; }
            StringBuilder strSql = new StringBuilder();
            StringBuilder strWhere2 = new StringBuilder();

            // The inner query applies the caller's filter to acc_monitor_log alone, so column
            // names in strWhere refer to that table. strWhere must not be null.
            strWhere2.Append("select id,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,log_tag,time,pin,card_no,device_id,device_sn,device_name,verified,state,event_type,description,event_point_type,event_point_id,event_point_name ");
            strWhere2.Append(" FROM acc_monitor_log ");
            if (strWhere.Trim() != "")
            {
                strWhere2.Append(" where " + strWhere);
            }
            strWhere2.Append("  ");

            // Rows in the filtered set are numbered by time, newest first. The page then skips
            // pageSize*(currentPage-1) rows and takes TOP pageSize. For example, pageSize 20 and
            // currentPage 3 skip 40 rows and return RowNumber 41 to 60. A left join to USERINFO on
            // Badgenumber=pin adds deptID and Badgenumber, and log rows with no matching user are
            // kept with null values in those columns.
            strSql.AppendFormat(@"SELECT TOP {0} * FROM ( SELECT ROW_NUMBER() Over(Order by time desc) AS RowNumber,* FROM ({1})M ) A left join  (select DEFAULTDEPTID as deptID,Badgenumber from USERINFO) as BD on BD.Badgenumber=A.pin WHERE RowNumber > {2} ORDER BY RowNumber", pageSize, strWhere2.ToString(), pageSize * (currentPage - 1));

            return DbHelperSQL.Query(strSql.ToString());
        }

        /// <summary>
        /// 获取指定条件的记录总数
        /// </summary>
        /// <param name="where"></param>
        /// <returns></returns>
        public int GetRecordCount(string where)
        {
            StringBuilder strSql = new StringBuilder();
            // count(id) counts rows whose id is not null, using the same kind of where fragment as
            // the paging query.
            strSql.Append("select count(id) as CountNum from acc_monitor_log");
            // Only a null or empty where skips the clause. Any other text is appended unchanged.
            if (!string.IsNullOrEmpty(where))
            {
                strSql.Append(" where " + where);
            }

            //用于返回总数
            DataSet ds = DbHelperSQL.Query(strSql.ToString());
            // The first row of the first table holds the count under the CountNum alias.
            if (ds.Tables[0] != null && ds.Tables[0].Rows.Count > 0)
            {
                int result;
                try
                {
                    // Returns the parsed count. It returns 0 when the value cannot be parsed as an
                    // int, when there is no row, or when an exception is swallowed in the catch
                    // below.
                    if (int.TryParse(ds.Tables[0].Rows[0]["CountNum"].ToString(), out result))
                    {
                        return result;
                    }
                    return 0;
                }
                catch { }
            }
            return 0;
        }

        #endregion  BasicMethod
    }
}
