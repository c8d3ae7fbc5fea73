/*
 * Stores and loads access-door records in the acc_door table, converting between rows and AccDoor
 * model objects through DbHelperSQL. Add and Update send every door column as typed SqlParameters,
 * and DataConvert turns a DataRow back into a model. Delete and DeleteList remove the door rows
 * and then clear first-open, level-set door-group and reader rows that use the same door ids. The
 * force_pwd and supper_pwd values are encrypted with Rijndael.Instatnce on write and decrypted in
 * DataConvert, so stored text never equals model text. GetListCount(string, bool) and IsConnectDb
 * open and close a separate DbHelperSqlDbEx connection rather than using DbHelperSQL.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using OBMEVAN.Utils;
using OBMEVAN.Data.IDAL;
using OBMEVAN.Data.DBUtility;
using OBMEVAN.Data.Model;
namespace OBMEVAN.Data.SqlDbDAL
{
	/// <summary>
	/// 数据访问类:AccDoor
	/// </summary>
	public class AccDoorDal:IAccDoor
	{
		/// <summary>
		/// The class has no fields, so every method builds its own SQL text and parameters, and
		/// instances can be created per call, as Delete does with the related DAL classes.
		/// </summary>
		public AccDoorDal()
		{}
		#region  BasicMethod

		/// <summary>
		/// 得到最大ID
		/// </summary>
		public int GetMaxId()
		{
		// The result comes straight from DbHelperSQL.GetMaxID for the id column of acc_door; this
		// method does not adjust it.
		return DbHelperSQL.GetMaxID("id","acc_door"); 
		}

		/// <summary>
		/// 判断是否存在该记录
		/// </summary>
		public bool Exists(int id)
		{
			// Counts matching rows and lets DbHelperSQL.Exists turn the count into a bool, so a
			// door id that appears once or many times gives the same answer.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from acc_door");
			strSql.Append(" where id=@p_id");
			// The id is bound as a 4-byte Int parameter rather than pasted into the text, matching
			// the C# int argument.
			SqlParameter[] parameters = {
					new SqlParameter("@p_id", SqlDbType.Int,4)			};
			parameters[0].Value = id;

			return DbHelperSQL.Exists(strSql.ToString(),parameters);
		}

        /// <summary>
        /// Overload that checks for a door by exact door_name match instead of by id, using the
        /// same count(1) pattern as Exists(int).
        /// </summary>
        public bool Exists(string name)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from acc_door");
            strSql.Append(" where door_name=@p_door_name");
            // No size is given for the NVarChar parameter, so ADO.NET infers it from the length of
            // the name value assigned below.
            SqlParameter[] parameters = {
					new SqlParameter("@p_door_name", SqlDbType.NVarChar)			};
            parameters[0].Value = name;

            return DbHelperSQL.Exists(strSql.ToString(), parameters);
        }
        
        

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(OBMEVAN.Data.Model.AccDoor model)
		{
			// Inserts one door row with 40 columns; no id column is written by this statement.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into acc_door(");
			// Column order here, the values list below and the parameter array must line up
			// position by position, indexes 0 to 39; adding a column means inserting it at the
			// same position in all three places and in the index assignments.
			strSql.Append("change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,device_id,door_no,door_name,lock_delay,back_lock,sensor_delay,opendoor_type,inout_state,lock_active_id,long_open_id,wiegand_fmt_id,card_intervaltime,reader_type,is_att,force_pwd,supper_pwd,door_sensor_status,map_id,duration_apb,reader_io_state,open_door_delay,door_normal_open,enable_normal_open,disenable_normal_open,wiegandInType,wiegandOutType,wiegand_fmt_out_id,SRBOn,ManualCtlMode,ErrTimes,SensorAlarmTime , DoorMultiCardInterTime, DoorInTimeAPB)");
			strSql.Append(" values (");
			strSql.Append("@p_change_operator,@p_change_time,@p_create_operator,@p_create_time,@p_delete_operator,@p_delete_time,@p_status,@p_device_id,@p_door_no,@p_door_name,@p_lock_delay,@p_back_lock,@p_sensor_delay,@p_opendoor_type,@p_inout_state,@p_lock_active_id,@p_long_open_id,@p_wiegand_fmt_id,@p_card_intervaltime,@p_reader_type,@p_is_att,@p_force_pwd,@p_supper_pwd,@p_door_sensor_status,@p_map_id,@p_duration_apb,@p_reader_io_state,@p_open_door_delay,@p_door_normal_open,@p_enable_normal_open,@p_disenable_normal_open,@p_wiegandInType,@p_wiegandOutType,@p_wiegand_fmt_out_id,@p_SRBOn,@p_ManualCtlMode,@p_ErrTimes,@p_SensorAlarmTime,  @p_DoorMultiCardInterTime, @p_DoorInTimeAPB)");
			// Each SqlParameter is filled by array index in the block below, so index 21 is
			// force_pwd, 22 is supper_pwd and 39 is DoorInTimeAPB.
			SqlParameter[] parameters = {
					new SqlParameter("@p_change_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@p_change_time", SqlDbType.DateTime),
					new SqlParameter("@p_create_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@p_create_time", SqlDbType.DateTime),
					new SqlParameter("@p_delete_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@p_delete_time", SqlDbType.DateTime),
					new SqlParameter("@p_status", SqlDbType.Int,4),
					new SqlParameter("@p_device_id", SqlDbType.Int,4),
					new SqlParameter("@p_door_no", SqlDbType.Int,4),
					new SqlParameter("@p_door_name", SqlDbType.NVarChar,30),
					new SqlParameter("@p_lock_delay", SqlDbType.Int,4),
					new SqlParameter("@p_back_lock", SqlDbType.Int,1),
					new SqlParameter("@p_sensor_delay", SqlDbType.Int,4),
					new SqlParameter("@p_opendoor_type", SqlDbType.Int,4),
					new SqlParameter("@p_inout_state", SqlDbType.Int,4),
					new SqlParameter("@p_lock_active_id", SqlDbType.Int,4),
					new SqlParameter("@p_long_open_id", SqlDbType.Int,4),
					new SqlParameter("@p_wiegand_fmt_id", SqlDbType.Int,4),
					new SqlParameter("@p_card_intervaltime", SqlDbType.Int,4),
					new SqlParameter("@p_reader_type", SqlDbType.Int,4),
					new SqlParameter("@p_is_att", SqlDbType.Bit),
					new SqlParameter("@p_force_pwd", SqlDbType.NVarChar,50),
					new SqlParameter("@p_supper_pwd", SqlDbType.NVarChar,50),
					new SqlParameter("@p_door_sensor_status", SqlDbType.Int,4),
					new SqlParameter("@p_map_id", SqlDbType.Int,4),
					new SqlParameter("@p_duration_apb", SqlDbType.Int),
					new SqlParameter("@p_reader_io_state", SqlDbType.Int,4),
					new SqlParameter("@p_open_door_delay", SqlDbType.Int,4),
					new SqlParameter("@p_door_normal_open", SqlDbType.Bit,1),
					new SqlParameter("@p_enable_normal_open", SqlDbType.Bit,1),
					new SqlParameter("@p_disenable_normal_open", SqlDbType.Bit,1),
					new SqlParameter("@p_wiegandInType", SqlDbType.Int,4),
					new SqlParameter("@p_wiegandOutType", SqlDbType.Int,4),
					new SqlParameter("@p_wiegand_fmt_out_id", SqlDbType.Int,4),
					new SqlParameter("@p_SRBOn", SqlDbType.Int,4),
					new SqlParameter("@p_ManualCtlMode", SqlDbType.Int,4),
					new SqlParameter("@p_ErrTimes", SqlDbType.Int,4),
					new SqlParameter("@p_SensorAlarmTime", SqlDbType.Int,4),
                    new SqlParameter("@p_DoorMultiCardInterTime", SqlDbType.Int,4),
                    new SqlParameter("@p_DoorInTimeAPB", SqlDbType.Int,4),
					};
			// Values are copied from the model by index; the operator and time fields are written
			// as given, so the caller sets create and change audit values before calling.
			parameters[0].Value = model.change_operator;
			parameters[1].Value = model.change_time;
			parameters[2].Value = model.create_operator;
			parameters[3].Value = model.create_time;
			parameters[4].Value = model.delete_operator;
			parameters[5].Value = model.delete_time;
			parameters[6].Value = model.status;
			parameters[7].Value = model.device_id;
			parameters[8].Value = model.door_no;
			parameters[9].Value = model.door_name;
			parameters[10].Value = model.lock_delay;
			parameters[11].Value = model.back_lock;
			parameters[12].Value = model.sensor_delay;
			parameters[13].Value = model.opendoor_type;
			parameters[14].Value = model.inout_state;
			parameters[15].Value = model.lock_active_id;
			parameters[16].Value = model.long_open_id;
			parameters[17].Value = model.wiegand_fmt_id;
			parameters[18].Value = model.card_intervaltime;
			parameters[19].Value = model.reader_type;
			parameters[20].Value = model.is_att;
            // Both passwords are encrypted before storage and decrypted again in DataConvert; the
            // NVarChar(50) size applies to the encrypted string, not to the plain password.
            parameters[21].Value = Rijndael.Instatnce.Encrypt(model.force_pwd);
            parameters[22].Value = Rijndael.Instatnce.Encrypt(model.supper_pwd);
			parameters[23].Value = model.door_sensor_status;
			parameters[24].Value = model.map_id;
			parameters[25].Value = model.duration_apb;
			// Several model properties carry different names from their columns: readerIOState
			// feeds reader_io_state, ERRTimes feeds ErrTimes and DoorSensorTimeout feeds
			// SensorAlarmTime.
			parameters[26].Value = model.readerIOState;
			parameters[27].Value = model.open_door_delay;
			parameters[28].Value = model.door_normal_open;
			parameters[29].Value = model.enable_normal_open;
			parameters[30].Value = model.disenable_normal_open;
			parameters[31].Value = model.wiegandInType;
			parameters[32].Value = model.wiegandOutType;
			parameters[33].Value = model.wiegand_fmt_out_id;
			parameters[34].Value = model.SRBOn;
			parameters[35].Value = model.ManualCtlMode;
			parameters[36].Value = model.ERRTimes;
			parameters[37].Value = model.DoorSensorTimeout;
            parameters[38].Value = model.DoorMultiCardInterTime;
            parameters[39].Value = model.DoorInTimeAPB;
			// Returns the affected row count from ExecuteSql, not the new id; a single-row insert
			// gives 1 when it succeeds.
			int rows=DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
			return rows;
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(OBMEVAN.Data.Model.AccDoor model)
		{
			// Overwrites every listed column of the row chosen by model.id, including the create
			// and delete audit fields, so the model should be loaded first (for example with
			// GetModel) or any value it holds replaces the stored one.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update acc_door set ");
			strSql.Append("change_operator=@p_change_operator,");
			strSql.Append("change_time=@p_change_time,");
			strSql.Append("create_operator=@p_create_operator,");
			strSql.Append("create_time=@p_create_time,");
			strSql.Append("delete_operator=@p_delete_operator,");
			strSql.Append("delete_time=@p_delete_time,");
			strSql.Append("status=@p_status,");
			strSql.Append("device_id=@p_device_id,");
			strSql.Append("door_no=@p_door_no,");
			strSql.Append("door_name=@p_door_name,");
			strSql.Append("lock_delay=@p_lock_delay,");
			strSql.Append("back_lock=@p_back_lock,");
			strSql.Append("sensor_delay=@p_sensor_delay,");
			strSql.Append("opendoor_type=@p_opendoor_type,");
			strSql.Append("inout_state=@p_inout_state,");
			strSql.Append("lock_active_id=@p_lock_active_id,");
			strSql.Append("long_open_id=@p_long_open_id,");
			strSql.Append("wiegand_fmt_id=@p_wiegand_fmt_id,");
			strSql.Append("card_intervaltime=@p_card_intervaltime,");
			strSql.Append("reader_type=@p_reader_type,");
			strSql.Append("is_att=@p_is_att,");
			strSql.Append("force_pwd=@p_force_pwd,");
			strSql.Append("supper_pwd=@p_supper_pwd,");
			strSql.Append("door_sensor_status=@p_door_sensor_status,");
			strSql.Append("map_id=@p_map_id,");
			strSql.Append("duration_apb=@p_duration_apb,");
			strSql.Append("reader_io_state=@p_reader_io_state,");
			strSql.Append("open_door_delay=@p_open_door_delay,");
			strSql.Append("door_normal_open=@p_door_normal_open,");
			strSql.Append("enable_normal_open=@p_enable_normal_open,");
			strSql.Append("disenable_normal_open=@p_disenable_normal_open,");
			strSql.Append("wiegandInType=@p_wiegandInType,");
			strSql.Append("wiegandOutType=@p_wiegandOutType,");
			strSql.Append("wiegand_fmt_out_id=@p_wiegand_fmt_out_id,");
			strSql.Append("SRBOn=@p_SRBOn,");
			// From here the separator comma moves to the start of each fragment, so each appended
			// assignment must begin with a comma to keep the SET list valid.
			strSql.Append("ManualCtlMode=@p_ManualCtlMode");
			strSql.Append(",ErrTimes=@p_ErrTimes");
			strSql.Append(",SensorAlarmTime=@p_SensorAlarmTime");
            strSql.Append(",DoorMultiCardInterTime=@p_DoorMultiCardInterTime");
            strSql.Append(",DoorInTimeAPB=@p_DoorInTimeAPB");
            // Update also writes DoorMultiCardOpenDoor and DoorFirstCardOpenDoor, which the insert
            // in Add does not list.
            strSql.Append(",DoorMultiCardOpenDoor=@p_DoorMultiCardOpenDoor");
            strSql.Append(",DoorFirstCardOpenDoor=@p_DoorFirstCardOpenDoor");
			strSql.Append(" where id=@p_id");
			// Holds 43 parameters: the same 40 as Add in the same order, then the two card
			// open-door columns at 40 and 41, and @p_id at 42 for the where clause.
			SqlParameter[] parameters = {
					new SqlParameter("@p_change_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@p_change_time", SqlDbType.DateTime),
					new SqlParameter("@p_create_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@p_create_time", SqlDbType.DateTime),
					new SqlParameter("@p_delete_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@p_delete_time", SqlDbType.DateTime),
					new SqlParameter("@p_status", SqlDbType.Int,4),
					new SqlParameter("@p_device_id", SqlDbType.Int,4),
					new SqlParameter("@p_door_no", SqlDbType.Int,4),
					new SqlParameter("@p_door_name", SqlDbType.NVarChar,50),
					new SqlParameter("@p_lock_delay", SqlDbType.Int,4),
					new SqlParameter("@p_back_lock", SqlDbType.Int,1),
					new SqlParameter("@p_sensor_delay", SqlDbType.Int,4),
					new SqlParameter("@p_opendoor_type", SqlDbType.Int,4),
					new SqlParameter("@p_inout_state", SqlDbType.Int,4),
					new SqlParameter("@p_lock_active_id", SqlDbType.Int,4),
					new SqlParameter("@p_long_open_id", SqlDbType.Int,4),
					new SqlParameter("@p_wiegand_fmt_id", SqlDbType.Int,4),
					new SqlParameter("@p_card_intervaltime", SqlDbType.Int,4),
					new SqlParameter("@p_reader_type", SqlDbType.Int,4),
					new SqlParameter("@p_is_att", SqlDbType.Bit),
					new SqlParameter("@p_force_pwd", SqlDbType.NVarChar,50),
					new SqlParameter("@p_supper_pwd", SqlDbType.NVarChar,50),
					new SqlParameter("@p_door_sensor_status", SqlDbType.Int,4),
					new SqlParameter("@p_map_id", SqlDbType.Int,4),
					new SqlParameter("@p_duration_apb", SqlDbType.Int),
					new SqlParameter("@p_reader_io_state", SqlDbType.Int,4),
					new SqlParameter("@p_open_door_delay", SqlDbType.Int,4),
					new SqlParameter("@p_door_normal_open", SqlDbType.Bit,1),
					new SqlParameter("@p_enable_normal_open", SqlDbType.Bit,1),
					new SqlParameter("@p_disenable_normal_open", SqlDbType.Bit,1),
					new SqlParameter("@p_wiegandInType", SqlDbType.Int,4),
					new SqlParameter("@p_wiegandOutType", SqlDbType.Int,4),
					new SqlParameter("@p_wiegand_fmt_out_id", SqlDbType.Int,4),
					new SqlParameter("@p_SRBOn", SqlDbType.Int,4),
					new SqlParameter("@p_ManualCtlMode", SqlDbType.Int,4),
					new SqlParameter("@p_ErrTimes", SqlDbType.Int,4),
					new SqlParameter("@p_SensorAlarmTime", SqlDbType.Int,4),
                    new SqlParameter("@p_DoorMultiCardInterTime", SqlDbType.Int,4),
                    new SqlParameter("@p_DoorInTimeAPB", SqlDbType.Int,4),
                    new SqlParameter("@p_DoorMultiCardOpenDoor", SqlDbType.Int,4),
                    new SqlParameter("@p_DoorFirstCardOpenDoor", SqlDbType.Int,4),
					new SqlParameter("@p_id", SqlDbType.Int,4)};
			parameters[0].Value = model.change_operator;
			parameters[1].Value = model.change_time;
			parameters[2].Value = model.create_operator;
			parameters[3].Value = model.create_time;
			parameters[4].Value = model.delete_operator;
			parameters[5].Value = model.delete_time;
			parameters[6].Value = model.status;
			parameters[7].Value = model.device_id;
			parameters[8].Value = model.door_no;
			parameters[9].Value = model.door_name;
			parameters[10].Value = model.lock_delay;
			parameters[11].Value = model.back_lock;
			parameters[12].Value = model.sensor_delay;
			parameters[13].Value = model.opendoor_type;
			parameters[14].Value = model.inout_state;
			parameters[15].Value = model.lock_active_id;
			parameters[16].Value = model.long_open_id;
			parameters[17].Value = model.wiegand_fmt_id;
			parameters[18].Value = model.card_intervaltime;
			parameters[19].Value = model.reader_type;
			parameters[20].Value = model.is_att;
            // Passwords are encrypted exactly as in Add, so a model read through DataConvert
            // (which decrypts) can be passed back here without double encryption.
            parameters[21].Value = Rijndael.Instatnce.Encrypt(model.force_pwd);
            parameters[22].Value = Rijndael.Instatnce.Encrypt(model.supper_pwd);
			parameters[23].Value = model.door_sensor_status;
			parameters[24].Value = model.map_id;
			parameters[25].Value = model.duration_apb;
			parameters[26].Value = model.readerIOState;
			parameters[27].Value = model.open_door_delay;
			parameters[28].Value = model.door_normal_open;
			parameters[29].Value = model.enable_normal_open;
			parameters[30].Value = model.disenable_normal_open;
			parameters[31].Value = model.wiegandInType;
			parameters[32].Value = model.wiegandOutType;
			parameters[33].Value = model.wiegand_fmt_out_id;
			parameters[34].Value = model.SRBOn;
			parameters[35].Value = model.ManualCtlMode;
			parameters[36].Value = model.ERRTimes;
			parameters[37].Value = model.DoorSensorTimeout;
            parameters[38].Value = model.DoorMultiCardInterTime;
            parameters[39].Value = model.DoorInTimeAPB;
            parameters[40].Value = model.DoorMultiCardOpenDoor;
            parameters[41].Value = model.DoorFirstCardOpenDoor;
			// model.id selects the row; when no row has that id nothing changes and rows comes
			// back 0.
			parameters[42].Value = model.id;

			// Any positive count means the row was updated; for example an id that matches one row
			// gives rows 1 and true, a missing id gives 0 and false.
			int rows=DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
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
			
			// Deletes one door by id, then removes rows in related tables that refer to that door
			// id.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from acc_door ");
			strSql.Append(" where id=@p_id");
			SqlParameter[] parameters = {
					new SqlParameter("@p_id", SqlDbType.Int,4)			};
			parameters[0].Value = id;

			// The related cleanup runs only when a door row was actually removed, so an id with no
			// door leaves the related tables untouched and returns false.
			int rows=DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
			if (rows > 0)
			{
                // Removes first-open rows keyed by this door id.
                AccFirstOpenDal accFirstOpenDal = new AccFirstOpenDal();
                accFirstOpenDal.DeleteByDoorId(id);
                //多卡认证分组 防止遗留数据在数据库
                AccLevelsetDoorGroupDal accLevelsetDoorGroupDal = new AccLevelsetDoorGroupDal();
                // Removes door-group rows of level sets that refer to this door id.
                accLevelsetDoorGroupDal.DeleteByDoorID(id);
                AccReaderDal readerDal = new AccReaderDal();
                // DeleteByDoorIdList takes a comma-separated id text, so a single door id goes in
                // as a one-item list, for example 7 becomes "7".
                readerDal.DeleteByDoorIdList(id.ToString());
				return true;
			}
			else
			{
				return false;
			}
		}
		/// <summary>
		/// Deletes several doors from a comma-separated id text, then clears the same related
		/// tables as Delete for each id.
		/// </summary>
		public bool DeleteList(string idlist )
		{
			StringBuilder safeIds = new StringBuilder();
			// Each part is trimmed of spaces and then of single quotes before parsing, and parts
			// that do not parse as int are dropped; for example " '3', 5 ,x" becomes "3,5".
			if (idlist != null)
			{
				foreach (string part in idlist.Split(','))
				{
					int value;
					if (int.TryParse(part.Trim().Trim('\''), out value))
					{
						if (safeIds.Length > 0)
						{
							safeIds.Append(",");
						}
						safeIds.Append(value);
					}
				}
			}
			// When idlist is null or no part parsed, nothing is sent to the database and the
			// method returns false.
			if (safeIds.Length == 0)
			{
				return false;
			}
			// The rebuilt list replaces the input, so both the IN clause and the cleanup loop
			// below see only the integer text built above.
			idlist = safeIds.ToString();
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from acc_door ");
			strSql.Append(" where id in ("+idlist + ")  ");
			// The list is part of the SQL text itself, so this call passes no parameters.
			int rows=DbHelperSQL.ExecuteSql(strSql.ToString());
			// Cleanup runs when at least one door was deleted, and then for every id in the list,
			// including ids that matched no door row.
			if (rows > 0)
			{
                AccFirstOpenDal accFirstOpenDal = new AccFirstOpenDal();
                AccLevelsetDoorGroupDal accLevelsetDoorGroupDal = new AccLevelsetDoorGroupDal();
                foreach (string part in idlist.Split(','))
                {
                    // Each part was written from an int value above, so Parse reads back the same
                    // number.
                    int doorId = int.Parse(part);
                    accFirstOpenDal.DeleteByDoorId(doorId);
                    accLevelsetDoorGroupDal.DeleteByDoorID(doorId);
                }
                AccReaderDal readerDal = new AccReaderDal();
                // The reader cleanup receives the whole comma-separated list in one call instead
                // of one call per id.
                readerDal.DeleteByDoorIdList(idlist);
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
        public OBMEVAN.Data.Model.AccDoor DataConvert(DataRow dr)
		{
			// Builds a model from one row; each column is checked for null and for an empty
			// string, and because DBNull.ToString() returns an empty string, a NULL column leaves
			// the model's default value in place.
			OBMEVAN.Data.Model.AccDoor model=new OBMEVAN.Data.Model.AccDoor();
            // Indexing a column that the row's table lacks throws ArgumentException, so the row
            // must carry every column up to SensorAlarmTime; only the last four are guarded with
            // Columns.Contains.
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
                // Dates are read back by parsing their string form with DateTime.Parse, which uses
                // the current culture.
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
            if (dr["device_id"] != null && dr["device_id"].ToString() != "")
            {
                model.device_id = int.Parse(dr["device_id"].ToString());
            }
            if (dr["door_no"] != null && dr["door_no"].ToString() != "")
            {
                model.door_no = int.Parse(dr["door_no"].ToString());
            }
            if (dr["door_name"] != null && dr["door_name"].ToString() != "")
            {
                model.door_name = dr["door_name"].ToString();
            }
            if (dr["lock_delay"] != null && dr["lock_delay"].ToString() != "")
            {
                model.lock_delay = int.Parse(dr["lock_delay"].ToString());
            }
            if (dr["back_lock"] != null && dr["back_lock"].ToString() != "")
            {
                // A flag is true when the column text is "1" or "true" in any case, and false for
                // any other non-empty text; a bit column prints as "True", which lowers to "true".
                if ((dr["back_lock"].ToString() == "1") || (dr["back_lock"].ToString().ToLower() == "true"))
                {
                    model.back_lock = true;
                }
                else
                {
                    model.back_lock = false;
                }
            }
            if (dr["sensor_delay"] != null && dr["sensor_delay"].ToString() != "")
            {
                model.sensor_delay = int.Parse(dr["sensor_delay"].ToString());
            }
            if (dr["opendoor_type"] != null && dr["opendoor_type"].ToString() != "")
            {
                model.opendoor_type = int.Parse(dr["opendoor_type"].ToString());
            }
            if (dr["inout_state"] != null && dr["inout_state"].ToString() != "")
            {
                model.inout_state = int.Parse(dr["inout_state"].ToString());
            }
            if (dr["lock_active_id"] != null && dr["lock_active_id"].ToString() != "")
            {
                model.lock_active_id = int.Parse(dr["lock_active_id"].ToString());
            }
            if (dr["long_open_id"] != null && dr["long_open_id"].ToString() != "")
            {
                model.long_open_id = int.Parse(dr["long_open_id"].ToString());
            }
            if (dr["wiegand_fmt_id"] != null && dr["wiegand_fmt_id"].ToString() != "")
            {
                model.wiegand_fmt_id = int.Parse(dr["wiegand_fmt_id"].ToString());
            }
            if (dr["card_intervaltime"] != null && dr["card_intervaltime"].ToString() != "")
            {
                model.card_intervaltime = int.Parse(dr["card_intervaltime"].ToString());
            }
            if (dr["reader_type"] != null && dr["reader_type"].ToString() != "")
            {
                model.reader_type = int.Parse(dr["reader_type"].ToString());
            }
            if (dr["is_att"] != null && dr["is_att"].ToString() != "")
            {
                if ((dr["is_att"].ToString() == "1") || (dr["is_att"].ToString().ToLower() == "true"))
                {
                    model.is_att = true;
                }
                else
                {
                    model.is_att = false;
                }
            }
            // The stored password is read and then decrypted in place; a NULL or empty column
            // skips both steps, so Decrypt is never handed an empty string here.
            if (dr["force_pwd"] != null && dr["force_pwd"].ToString() != "")
            {
                model.force_pwd = dr["force_pwd"].ToString();

                model.force_pwd = Rijndael.Instatnce.Decrypt(model.force_pwd);
            }
            if (dr["supper_pwd"] != null && dr["supper_pwd"].ToString() != "")
            {
                model.supper_pwd = dr["supper_pwd"].ToString();

                model.supper_pwd = Rijndael.Instatnce.Decrypt(model.supper_pwd);
            }
            if (dr["door_sensor_status"] != null && dr["door_sensor_status"].ToString() != "")
            {
                model.door_sensor_status = int.Parse(dr["door_sensor_status"].ToString());
            }
            if (dr["map_id"] != null && dr["map_id"].ToString() != "")
            {
                model.map_id = int.Parse(dr["map_id"].ToString());
            }
            if (dr["duration_apb"] != null && dr["duration_apb"].ToString() != "")
            {
                model.duration_apb = int.Parse(dr["duration_apb"].ToString());
            }
            if (dr["reader_io_state"] != null && dr["reader_io_state"].ToString() != "")
            {
                // The reader_io_state column fills the readerIOState property, the same pairing
                // used in Add and Update.
                model.readerIOState = int.Parse(dr["reader_io_state"].ToString());
            }
            if (dr["open_door_delay"] != null && dr["open_door_delay"].ToString() != "")
            {
                model.open_door_delay = int.Parse(dr["open_door_delay"].ToString());
            }
            if (dr["door_normal_open"] != null && dr["door_normal_open"].ToString() != "")
            {
                if ((dr["door_normal_open"].ToString() == "1") || (dr["door_normal_open"].ToString().ToLower() == "true"))
                {
                    model.door_normal_open = true;
                }
                else
                {
                    model.door_normal_open = false;
                }
            }
            if (dr["enable_normal_open"] != null && dr["enable_normal_open"].ToString() != "")
            {
                if ((dr["enable_normal_open"].ToString() == "1") || (dr["enable_normal_open"].ToString().ToLower() == "true"))
                {
                    model.enable_normal_open = true;
                }
                else
                {
                    model.enable_normal_open = false;
                }
            }
            if (dr["disenable_normal_open"] != null && dr["disenable_normal_open"].ToString() != "")
            {
                if ((dr["disenable_normal_open"].ToString() == "1") || (dr["disenable_normal_open"].ToString().ToLower() == "true"))
                {
                    model.disenable_normal_open = true;
                }
                else
                {
                    model.disenable_normal_open = false;
                }
            }
            if (dr["wiegandInType"] != null && dr["wiegandInType"].ToString() != "")
            {
                model.wiegandInType = int.Parse(dr["wiegandInType"].ToString());
            }
            if (dr["wiegandOutType"] != null && dr["wiegandOutType"].ToString() != "")
            {
                model.wiegandOutType = int.Parse(dr["wiegandOutType"].ToString());
            }
            if (dr["wiegand_fmt_out_id"] != null && dr["wiegand_fmt_out_id"].ToString() != "")
            {
                model.wiegand_fmt_out_id = int.Parse(dr["wiegand_fmt_out_id"].ToString());
            }
            if (dr["SRBOn"] != null && dr["SRBOn"].ToString() != "")
            {
                model.SRBOn = int.Parse(dr["SRBOn"].ToString());
            }
            if (dr["ManualCtlMode"] != null && dr["ManualCtlMode"].ToString() != "")
            {
                model.ManualCtlMode = int.Parse(dr["ManualCtlMode"].ToString());
            }
            if (dr["ErrTimes"] != null && dr["ErrTimes"].ToString() != "")
            {
                // The ErrTimes column fills the ERRTimes property.
                model.ERRTimes = int.Parse(dr["ErrTimes"].ToString());
            }
            if (dr["SensorAlarmTime"] != null && dr["SensorAlarmTime"].ToString() != "")
            {
                // The SensorAlarmTime column fills DoorSensorTimeout, mirroring how Add and Update
                // store that property.
                model.DoorSensorTimeout = int.Parse(dr["SensorAlarmTime"].ToString());
            }
            // The Columns.Contains check lets rows from queries that omit this column still
            // convert, leaving the property at its default.
            if (dr.Table.Columns.Contains("DoorMultiCardInterTime") && dr["DoorMultiCardInterTime"] != null && dr["DoorMultiCardInterTime"].ToString() != "")
            {
                model.DoorMultiCardInterTime = int.Parse(dr["DoorMultiCardInterTime"].ToString());
            }
            if (dr.Table.Columns.Contains("DoorInTimeAPB") && dr["DoorInTimeAPB"] != null && dr["DoorInTimeAPB"].ToString() != "")
            {
                model.DoorInTimeAPB = int.Parse(dr["DoorInTimeAPB"].ToString());
            }
            // DoorMultiCardOpenDoor and DoorFirstCardOpenDoor are read with the same guard, so
            // rows without these columns still convert.
            if (dr.Table.Columns.Contains("DoorMultiCardOpenDoor") && dr["DoorMultiCardOpenDoor"] != null && dr["DoorMultiCardOpenDoor"].ToString() != "")
            {
                model.DoorMultiCardOpenDoor = int.Parse(dr["DoorMultiCardOpenDoor"].ToString());
            }
            if (dr.Table.Columns.Contains("DoorFirstCardOpenDoor") && dr["DoorFirstCardOpenDoor"] != null && dr["DoorFirstCardOpenDoor"].ToString() != "")
            {
                model.DoorFirstCardOpenDoor = int.Parse(dr["DoorFirstCardOpenDoor"].ToString());
            }
			return model;
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public OBMEVAN.Data.Model.AccDoor GetModel(int id)
		{
			
			// Loads one door by id using the same column list as GetList, so the row always has
			// every column DataConvert indexes.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  ");
			strSql.Append(" id,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,device_id,door_no,door_name,lock_delay,back_lock,sensor_delay,opendoor_type,inout_state,lock_active_id,long_open_id,wiegand_fmt_id,card_intervaltime,reader_type,is_att,force_pwd,supper_pwd,door_sensor_status,map_id,duration_apb,reader_io_state,open_door_delay,door_normal_open,enable_normal_open,disenable_normal_open,wiegandInType,wiegandOutType,wiegand_fmt_out_id,SRBOn,ManualCtlMode,ErrTimes,SensorAlarmTime,DoorMultiCardInterTime,DoorInTimeAPB,DoorMultiCardOpenDoor,DoorFirstCardOpenDoor ");
			strSql.Append(" from acc_door ");
			// The id is an int, so it is placed directly into the SQL text instead of being bound
			// as a parameter.
			strSql.Append(" where id="+id+"" );
			DataSet ds=DbHelperSQL.Query(strSql.ToString());
            // Each check guards a stage of the result; a null DataSet, a DataSet without tables or
            // a table with no rows all end in a null return, and only the first row is converted.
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
			// Returns the raw DataSet with every door column, password columns still encrypted;
			// callers convert rows with DataConvert to get decrypted models.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select id,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,device_id,door_no,door_name,lock_delay,back_lock,sensor_delay,opendoor_type,inout_state,lock_active_id,long_open_id,wiegand_fmt_id,card_intervaltime,reader_type,is_att,force_pwd,supper_pwd,door_sensor_status,map_id,duration_apb,reader_io_state,open_door_delay,door_normal_open,enable_normal_open,disenable_normal_open,wiegandInType,wiegandOutType,wiegand_fmt_out_id,SRBOn,ManualCtlMode,ErrTimes,SensorAlarmTime,DoorMultiCardInterTime,DoorInTimeAPB,DoorMultiCardOpenDoor,DoorFirstCardOpenDoor ");
			strSql.Append(" FROM acc_door ");
			// strWhere is appended as-is after " where ", with no parameters; a blank or
			// whitespace-only string returns all rows, and a null string makes Trim throw
			// NullReferenceException.
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return DbHelperSQL.Query(strSql.ToString());
		}

		/// <summary>
		/// 获取记录总数
		/// </summary>
		public int GetListCount(string strWhere)
		{
            // Despite its name, strWhere is executed as a whole SQL statement, not as a where
            // clause; the result is the number of rows in the first returned table, so "select id
            // from acc_door where status=1" counts matching doors.
            DataSet ds = DbHelperSQL.Query(strWhere.ToString());
            DataTable table = new DataTable();
            // The empty DataTable created above is replaced at once by the query's first table.
            table = ds.Tables[0];
			return table.Rows.Count;
		}
        /// <summary>
        /// 获取查询结果
        /// </summary>
        public DataSet GetListCount(string strWhere,bool isConect)
        {
            // When isConect is true the DbHelperSqlDbEx connection is opened and strWhere is run
            // as a full query through it; when false the connection is closed and an empty DataSet
            // with no tables is returned.
            if (isConect == true)
            {
                DbHelperSqlDbEx.Open();
                return DbHelperSqlDbEx.Query(strWhere);
            }
            else
            {
                DbHelperSqlDbEx.Close();
                DataSet tempset = new DataSet();
                return tempset;
            }		
        }
        /// <summary>
        /// 控制连接状态
        /// </summary>
        /// <param name="isConnect">true or false</param>
        public void IsConnectDb(bool isConnect)
        {
            // Opens or closes the DbHelperSqlDbEx connection without running a query, for callers
            // that manage the connection apart from GetListCount(string, bool).
            if (isConnect)
            {
                DbHelperSqlDbEx.Open();
            }
            else
            {
                DbHelperSqlDbEx.Close();
            }
        }
		#endregion  BasicMethod
		#region  ExtensionMethod
        /// <summary>
        /// Deletes every row in acc_door with no where clause; unlike Delete and DeleteList it does
        /// not touch first-open, door-group or reader rows, and the row count is not returned.
        /// </summary>
        public void InitTable()
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from acc_door ");
            int rows = DbHelperSQL.ExecuteSql(strSql.ToString());
           

        }
		
		/// <summary>
		/// 返回前端表的记录总数
		/// </summary>
		/// <returns>int</returns>
		public int Count()
		{
            // The count(*) value is the first cell of the first row; SQL Server returns COUNT as
            // int, so the boxed value unboxes directly to int.
            return (int)DbHelperSQL.Query("select count(*) from [acc_door]").Tables[0].Rows[0].ItemArray[0];
		}
		#endregion  ExtensionMethod
	}
}
