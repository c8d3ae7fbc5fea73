/*
 * Reads and writes rows of the acc_linkageio table, whose records hold a device_id, input and
 * output addresses with hidden variants, a trigger option, an action type, a delay, a channel
 * number, and operator names with times for creation, change and deletion. Every statement goes
 * through DbHelperOleDb. Add and Update bind model fields as positional OLE DB parameters. The
 * delete methods remove rows by id, by device_id or by a parsed id list. The read methods either
 * return raw DataSets or map the first row to a model through DataConvert. Add leaves status out,
 * while Update and DataConvert both handle it, so within this class a status is written only
 * through Update.
 */
using System;
using System.Data;
using System.Text;
using System.Data.OleDb;
using OBMEVAN.Data.DBUtility;
using OBMEVAN.Data.IDAL;
namespace OBMEVAN.Data.OleDbDAL
{
	/// <summary>
	/// 数据访问类:AccLinkAgeIoDal
	/// </summary>
	public class AccLinkAgeIoDal:IAccLinkAgeIo
	{
		public AccLinkAgeIoDal()
		{}
		#region  BasicMethod

		/// <summary>
		/// 得到最大ID
		/// </summary>
		public int GetMaxId()
		{
            // The value comes from DbHelperOleDb.GetMaxID on the id column; how it is derived is
            // up to that helper.
            return DbHelperOleDb.GetMaxID("id", "acc_linkageio");
		}

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int id)
		{
			// Counts rows with this id; DbHelperOleDb.Exists turns the count into a bool.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from acc_linkageio");
			strSql.Append(" where id=@p_id");
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.Integer,4)};
			parameters[0].Value = id;

			return DbHelperOleDb.Exists(strSql.ToString(),parameters);
		}
		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(string name)
		{
			// Looks a row up by linkage_name instead of by id. The name is bound as a VarChar of
			// size 50 and compared by the database.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from acc_linkageio");
			strSql.Append(" where linkage_name=@p_linkage_name");
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_linkage_name", OleDbType.VarChar,50)			};
			parameters[0].Value = name;

			return DbHelperOleDb.Exists(strSql.ToString(),parameters);
		}


		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(OBMEVAN.Data.Model.AccLinkAgeIo model)
		{
			// Inserts eighteen columns. Neither id nor status is listed, so their values in the
			// new row are left to the table.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into acc_linkageio(");
			strSql.Append("change_operator,change_time,create_operator,create_time,delete_operator,delete_time,linkage_name,device_id,trigger_opt,in_address_hide,in_address,out_type_hide,out_address_hide,out_address,action_type,delay_time,video_linkageio_id,lchannel_num)");
			strSql.Append(" values (");
			strSql.Append("@p_change_operator,@p_change_time,@p_create_operator,@p_create_time,@p_delete_operator,@p_delete_time,@p_linkage_name,@p_device_id,@p_trigger_opt,@p_in_address_hide,@p_in_address,@p_out_type_hide,@p_out_address_hide,@p_out_address,@p_action_type,@p_delay_time,@p_video_linkageio_id,@p_lchannel_num)");
			// OLE DB binds parameters by position, so the array order, not the names, must follow
			// the placeholder order in the insert. delete_time is bound as VarChar while the other
			// two times are Date, which matches DataConvert reading delete_time as plain text.
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_change_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_change_time", OleDbType.Date),
					new OleDbParameter("@p_create_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_create_time", OleDbType.Date),
					new OleDbParameter("@p_delete_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_delete_time", OleDbType.VarChar,50),
					new OleDbParameter("@p_linkage_name", OleDbType.VarChar,50),
					new OleDbParameter("@p_device_id", OleDbType.Integer,4),
					new OleDbParameter("@p_trigger_opt", OleDbType.Integer,4),
					new OleDbParameter("@p_in_address_hide", OleDbType.Integer,4),
					new OleDbParameter("@p_in_address", OleDbType.Integer,4),
					new OleDbParameter("@p_out_type_hide", OleDbType.Integer,4),
					new OleDbParameter("@p_out_address_hide", OleDbType.Integer,4),
					new OleDbParameter("@p_out_address", OleDbType.Integer,4),
					new OleDbParameter("@p_action_type", OleDbType.Integer,4),
					new OleDbParameter("@p_delay_time", OleDbType.Integer,4),
					new OleDbParameter("@p_video_linkageio_id", OleDbType.Integer,4),
					new OleDbParameter("@p_lchannel_num", OleDbType.Integer,4)};
			// Each index here must match the parameter at the same position above; shifting one
			// assignment moves every later value into the wrong column.
			parameters[0].Value = model.change_operator;
			parameters[1].Value = model.change_time;
			parameters[2].Value = model.create_operator;
			parameters[3].Value = model.create_time;
			parameters[4].Value = model.delete_operator;
			parameters[5].Value = model.delete_time;
			parameters[6].Value = model.linkage_name;
			parameters[7].Value = model.device_id;
			parameters[8].Value = model.trigger_opt;
			parameters[9].Value = model.in_address_hide;
			parameters[10].Value = model.in_address;
			parameters[11].Value = model.out_type_hide;
			parameters[12].Value = model.out_address_hide;
			parameters[13].Value = model.out_address;
			parameters[14].Value = model.action_type;
			parameters[15].Value = model.delay_time;
			parameters[16].Value = model.video_linkageio_id;
			parameters[17].Value = model.lchannel_num;

			// The result is the row count or status that DbHelperOleDb.ExecuteSql reports, passed
			// back unchanged.
			return DbHelperOleDb.ExecuteSql(strSql.ToString(),parameters);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(OBMEVAN.Data.Model.AccLinkAgeIo model)
		{
			// Rewrites every column except id, including the status that Add leaves out, for the
			// row whose id equals model.id; returns false when no row matched.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update acc_linkageio set ");
			strSql.Append("change_operator=@p_change_operator,");
			strSql.Append("change_time=@p_change_time,");
			strSql.Append("create_operator=@p_create_operator,");
			strSql.Append("create_time=@p_create_time,");
			strSql.Append("delete_operator=@p_delete_operator,");
			strSql.Append("delete_time=@p_delete_time,");
			strSql.Append("linkage_name=@p_linkage_name,");
			strSql.Append("device_id=@p_device_id,");
			strSql.Append("trigger_opt=@p_trigger_opt,");
			strSql.Append("in_address_hide=@p_in_address_hide,");
			strSql.Append("in_address=@p_in_address,");
			strSql.Append("out_type_hide=@p_out_type_hide,");
			strSql.Append("out_address_hide=@p_out_address_hide,");
			strSql.Append("out_address=@p_out_address,");
			strSql.Append("action_type=@p_action_type,");
			strSql.Append("delay_time=@p_delay_time,");
			strSql.Append("video_linkageio_id=@p_video_linkageio_id,");
			strSql.Append("lchannel_num=@p_lchannel_num,");
			strSql.Append("status=@p_status");
			strSql.Append(" where id=@p_id");
			// There are twenty parameters. status sits at index 18 and the key at index 19 because
			// the placeholders are bound in the order they occur, with the WHERE id last.
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_change_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_change_time", OleDbType.Date),
					new OleDbParameter("@p_create_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_create_time", OleDbType.Date),
					new OleDbParameter("@p_delete_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_delete_time", OleDbType.VarChar,50),
					new OleDbParameter("@p_linkage_name", OleDbType.VarChar,50),
					new OleDbParameter("@p_device_id", OleDbType.Integer,4),
					new OleDbParameter("@p_trigger_opt", OleDbType.Integer,4),
					new OleDbParameter("@p_in_address_hide", OleDbType.Integer,4),
					new OleDbParameter("@p_in_address", OleDbType.Integer,4),
					new OleDbParameter("@p_out_type_hide", OleDbType.Integer,4),
					new OleDbParameter("@p_out_address_hide", OleDbType.Integer,4),
					new OleDbParameter("@p_out_address", OleDbType.Integer,4),
					new OleDbParameter("@p_action_type", OleDbType.Integer,4),
					new OleDbParameter("@p_delay_time", OleDbType.Integer,4),
					new OleDbParameter("@p_video_linkageio_id", OleDbType.Integer,4),
					new OleDbParameter("@p_lchannel_num", OleDbType.Integer,4),
					new OleDbParameter("@p_status", OleDbType.Integer,4),
					new OleDbParameter("@p_id", OleDbType.Integer,4)};
			parameters[0].Value = model.change_operator;
			parameters[1].Value = model.change_time;
			parameters[2].Value = model.create_operator;
			parameters[3].Value = model.create_time;
			parameters[4].Value = model.delete_operator;
			parameters[5].Value = model.delete_time;
			parameters[6].Value = model.linkage_name;
			parameters[7].Value = model.device_id;
			parameters[8].Value = model.trigger_opt;
			parameters[9].Value = model.in_address_hide;
			parameters[10].Value = model.in_address;
			parameters[11].Value = model.out_type_hide;
			parameters[12].Value = model.out_address_hide;
			parameters[13].Value = model.out_address;
			parameters[14].Value = model.action_type;
			parameters[15].Value = model.delay_time;
			parameters[16].Value = model.video_linkageio_id;
			parameters[17].Value = model.lchannel_num;
			parameters[18].Value = model.status;
			parameters[19].Value = model.id;

			// A positive row count means the linkage with model.id existed and was rewritten.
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
        public bool DeleteByDevID(int id)
        {

            // Removes every linkage whose device_id equals the argument, not a single row by id.
            // Returns true when at least one row was removed and false when the device had none.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from acc_linkageio ");
            strSql.Append(" where device_id=@p_id");
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.Integer,4)			};
            parameters[0].Value = id;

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
			
			// Removes only the row with this id; false means no such row.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from acc_linkageio ");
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
		/// 批量删除数据
		/// </summary>
		public bool DeleteList(string idlist )
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from acc_linkageio ");
			// The id list passes through ToIdList first, so a piece that is not an integer throws
			// before any delete runs.
			strSql.Append(" where id in ("+ToIdList(idlist) + ")  ");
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
        /// Normalises a comma-separated id list by parsing each trimmed piece as an int: "4 ,-2,
        /// 10" becomes "4,-2,10". An empty piece, such as the one after the trailing comma in
        /// "4,5,", throws FormatException. So does any piece that is not an integer, and
        /// out-of-range values throw OverflowException.
        /// </summary>
        private static string ToIdList(string idlist)
        {
            string[] parts = idlist.Split(',');
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < parts.Length; i++)
            {
                if (i > 0)
                {
                    sb.Append(',');
                }
                sb.Append(int.Parse(parts[i].Trim()).ToString());
            }
            return sb.ToString();
        }
        /// <summary>
        /// 数据Row转换至
        /// </summary>
        public OBMEVAN.Data.Model.AccLinkAgeIo DataConvert(DataRow dr)
        {
            // Each field is set only when its column text is non-empty. DBNull stringifies to an
            // empty string, so null columns keep the model's defaults. Numeric and date text must
            // parse, otherwise int.Parse or DateTime.Parse throws and no model is returned. A row
            // lacking any listed column makes the indexer throw.
            OBMEVAN.Data.Model.AccLinkAgeIo model = new OBMEVAN.Data.Model.AccLinkAgeIo();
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
                // The time goes through its default string form, which DateTime.Parse reads back
                // under the current culture. That form has no fraction of a second, so a stored
                // 12:30:45.678 comes back as 12:30:45.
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
                // delete_time is a string in the model, so it is copied as text without parsing.
                model.delete_time = dr["delete_time"].ToString();
            }
            // status is read here even though Add never writes it; a null status leaves the
            // model's default.
            if (dr["status"] != null && dr["status"].ToString() != "")
            {
                model.status = int.Parse(dr["status"].ToString());
            }
            if (dr["linkage_name"] != null && dr["linkage_name"].ToString() != "")
            {
                model.linkage_name = dr["linkage_name"].ToString();
            }
            if (dr["device_id"] != null && dr["device_id"].ToString() != "")
            {
                model.device_id = int.Parse(dr["device_id"].ToString());
            }
            if (dr["trigger_opt"] != null && dr["trigger_opt"].ToString() != "")
            {
                model.trigger_opt = int.Parse(dr["trigger_opt"].ToString());
            }
            if (dr["in_address_hide"] != null && dr["in_address_hide"].ToString() != "")
            {
                model.in_address_hide = int.Parse(dr["in_address_hide"].ToString());
            }
            if (dr["in_address"] != null && dr["in_address"].ToString() != "")
            {
                model.in_address = int.Parse(dr["in_address"].ToString());
            }
            if (dr["out_type_hide"] != null && dr["out_type_hide"].ToString() != "")
            {
                model.out_type_hide = int.Parse(dr["out_type_hide"].ToString());
            }
            if (dr["out_address_hide"] != null && dr["out_address_hide"].ToString() != "")
            {
                model.out_address_hide = int.Parse(dr["out_address_hide"].ToString());
            }
            if (dr["out_address"] != null && dr["out_address"].ToString() != "")
            {
                model.out_address = int.Parse(dr["out_address"].ToString());
            }
            if (dr["action_type"] != null && dr["action_type"].ToString() != "")
            {
                model.action_type = int.Parse(dr["action_type"].ToString());
            }
            if (dr["delay_time"] != null && dr["delay_time"].ToString() != "")
            {
                model.delay_time = int.Parse(dr["delay_time"].ToString());
            }
            if (dr["video_linkageio_id"] != null && dr["video_linkageio_id"].ToString() != "")
            {
                model.video_linkageio_id = int.Parse(dr["video_linkageio_id"].ToString());
            }
            if (dr["lchannel_num"] != null && dr["lchannel_num"].ToString() != "")
            {
                model.lchannel_num = int.Parse(dr["lchannel_num"].ToString());
            }
            return model;
        }
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public OBMEVAN.Data.Model.AccLinkAgeIo GetModel(int id)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  ");
			// The select list names every column DataConvert reads; dropping one would make the
			// DataRow indexer throw inside DataConvert.
			strSql.Append(" id,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,linkage_name,device_id,trigger_opt,in_address_hide,in_address,out_type_hide,out_address_hide,out_address,action_type,delay_time,video_linkageio_id,lchannel_num ");
			strSql.Append(" from acc_linkageio ");
			// The int id is concatenated into the text, so only its digits and a possible minus
			// sign reach the query.
			strSql.Append(" where id="+id+"" );
			DataSet ds=DbHelperOleDb.Query(strSql.ToString());
			// Returns the first matching row as a model, or null when there is no dataset, no
			// table or no row.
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
			StringBuilder strSql=new StringBuilder();
			// Selects the same twenty columns as GetModel, so every row of this DataSet carries
			// all the columns DataConvert reads.
			strSql.Append("select id,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,linkage_name,device_id,trigger_opt,in_address_hide,in_address,out_type_hide,out_address_hide,out_address,action_type,delay_time,video_linkageio_id,lchannel_num ");
			strSql.Append(" FROM acc_linkageio ");
			// strWhere is appended verbatim after WHERE and must be a complete condition. Blank
			// text returns every row, and null throws on Trim.
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return DbHelperOleDb.Query(strSql.ToString());
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public void InitTable()
        {
            StringBuilder strSql = new StringBuilder();
            // Deletes every row of acc_linkageio; the returned row count is discarded.
            strSql.Append("delete from acc_linkageio");
            int rows = DbHelperOleDb.ExecuteSql(strSql.ToString());
        }

		#endregion
	}
}
