/*
 * Stores and reads device records in the Machines table and implements IMachines, building each
 * SQL statement by hand and running it through the static DbHelperSQL helper. The existence checks
 * count rows that match an ID, an alias, a network address, a serial number or an area, and most
 * of them can AND in a predicate string that the caller supplies. Add and Update bind one named
 * parameter per stored column from a Machines model. GetModel and both GetList overloads read rows
 * back, and DataConvert turns a single row into a model. Delete and DeleteList remove rows and,
 * only when something was removed, call other DAL classes to clear dependent records; the class
 * keeps no state, so its methods can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using OBMEVAN.Data.IDAL;
using OBMEVAN.Data.DBUtility;

namespace OBMEVAN.Data.SqlDbDAL
{
	/// <summary>
	/// 数据访问类:Machines
	/// </summary>
	public class MachinesDal:IMachines
	{
		/// <summary>
		/// Has no fields. Every method builds its own command text and its own parameter array and
		/// hands both to DbHelperSQL, so nothing carries over from one call to the next.
		/// </summary>
		public MachinesDal()
		{}
		#region  BasicMethod

		/// <summary>
		/// 得到最大ID
		/// </summary>
		public int GetMaxId()
		{
		// Hands the whole job to DbHelperSQL.GetMaxID, passing the ID column and the Machines
		// table as plain strings. This class adds no logic of its own to the result.
		return DbHelperSQL.GetMaxID("ID", "Machines"); 
		}

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int ID)
		{
			// Counts the rows whose primary key equals ID. The value travels in a typed Int
			// parameter rather than inside the SQL text, and DbHelperSQL.Exists turns the count
			// into the boolean that is returned.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from Machines");
			strSql.Append(" where ID=@p_ID");
			SqlParameter[] parameters = {
					new SqlParameter("@p_ID", SqlDbType.Int,4)			};
			parameters[0].Value = ID;

			return DbHelperSQL.Exists(strSql.ToString(),parameters);
		}

        public int MachineCount(string strWhere)
        {
            // Counts the Machines rows, optionally narrowed by strWhere, which is placed after
            // WHERE exactly as given. The caller therefore supplies a complete SQL condition,
            // without the keyword itself.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from Machines");
            // Trim is called on strWhere before anything else checks it, so strWhere must not be
            // null. An empty or whitespace-only value counts the whole table.
            if (!string.IsNullOrEmpty(strWhere.Trim()))
            {
                strSql.Append(" where " + strWhere);
            }
            // GetSingle receives plain SQL with no parameters. A count query returns exactly one
            // scalar whenever it succeeds.
            object obj = DbHelperSQL.GetSingle(strSql.ToString());
            // A null result from the helper is reported as zero rows instead of being parsed.
            if (obj == null)
            {
                return 0;
            }
            else
            {
                // count(1) yields an int, so its text form always parses. For example, a table
                // with 12 matching rows gives the object 12, the text "12" and the returned 12.
                return int.Parse(obj.ToString());
            }
        }

        /// <summary>
        /// 检查设备名称是否已存在
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public bool Exists(string  name,string filter="")
        {
            // Both name checks share ExistsDevice, so either entry point applies the same
            // MachineAlias match and the same optional filter.
            return ExistsDevice(name, filter);
        }
        /// <summary>
        /// 检查设备名称是否已存在
        /// </summary>
        /// <param name="device"></param>
        /// <returns></returns>
        public bool ExistsDevice(string device, string filter = "")
        {
            // Checks whether another row already uses this alias. The alias travels as an
            // NVarChar(50) parameter, so quotes or other special characters in it need no
            // escaping.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from Machines");
            strSql.Append(" where MachineAlias=@p_MachineAlias");
            // A null or empty filter adds nothing, leaving a plain alias match.
            if (!string.IsNullOrEmpty(filter))
            {
                // The filter is placed after AND with a space on each side, exactly as given, so
                // it must be a full SQL predicate. Example: device "Gate" with filter "ID<>7"
                // produces "select count(1) from Machines where MachineAlias=@p_MachineAlias and
                // ID<>7 ".
                strSql.Append(string.Format(" and {0} ", filter));
            }
            SqlParameter[] parameters = {
					new SqlParameter("@p_MachineAlias", SqlDbType.NVarChar,50)			};
            parameters[0].Value = device;

            return DbHelperSQL.Exists(strSql.ToString(), parameters);
        }
        /// <summary>
        /// 设备IP地址是否已存在
        /// </summary>
        /// <param name="ip"></param>
        /// <returns></returns>
        public bool ExistsIP(string ip, int port, string filter = "")
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from Machines");
            // The outer parentheses close around both address tests before any filter is added.
            // Because AND binds tighter than OR in SQL, leaving them out would turn "A or B and F"
            // into "A or (B and F)", and the filter would narrow only the wireless branch.
            strSql.Append(" where ( ( ipaddress=@p_ipaddress and Port=@port ) ");
            strSql.Append(" or WirelessAddr=@p_WirelessAddr )");
            if (!string.IsNullOrEmpty(filter))
            {
                strSql.Append(string.Format(" and {0} ", filter));
            }
            SqlParameter[] parameters = {
					new SqlParameter("@p_ipaddress", SqlDbType.NVarChar,20) ,
                    new SqlParameter("@port", SqlDbType.Int,4) ,
                    new SqlParameter("@p_WirelessAddr", SqlDbType.NVarChar,20)	};
            // The single ip argument fills both @p_ipaddress and @p_WirelessAddr. A row counts if
            // its wired address and Port both match, or if its WirelessAddr equals ip, whatever
            // its Port.
            parameters[0].Value = ip;
            parameters[1].Value = port;
            // Example: with port 4370, a row whose WirelessAddr equals ip but whose Port is 5005
            // still counts as existing. A row whose ipaddress equals ip but whose Port is 5005
            // does not.
            parameters[2].Value = ip;
            return DbHelperSQL.Exists(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 设备RS485是否已存在
        /// </summary>
        /// <param name="rs485"></param>
        /// <returns></returns>
        public bool ExistsRS485(int rs485, string filter = "")
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from Machines");
            // Only rows whose ConnectType is 0 are counted. A MachineNumber that is already used
            // by a row with any other ConnectType is not reported as taken.
            strSql.Append(" where MachineNumber=@p_MachineNumber and ConnectType=0");
            if (!string.IsNullOrEmpty(filter))
            {
                strSql.Append(string.Format(" and {0} ", filter));
            }
            SqlParameter[] parameters = {
					new SqlParameter("@p_MachineNumber", SqlDbType.Int,4)			};
            // The number is bound as an Int parameter. Any filter text comes after the fixed
            // ConnectType test and joins it with AND.
            parameters[0].Value = rs485;

            return DbHelperSQL.Exists(strSql.ToString(), parameters);
        }
        /// <summary>
        /// 设备RS485是否已存在
        /// </summary>
        /// <param name="rs485"></param>
        /// <returns></returns>
        public bool ExistsRS485(int rs485,int SerialPort, string filter = "")
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from Machines");
            // Same test as the single-argument overload, but SerialPort must match as well. Given
            // a stored row with MachineNumber 1 on SerialPort 1, a check for (1, 2) finds nothing
            // here, while the overload without a port reports a match.
            strSql.Append(" where MachineNumber=@p_MachineNumber and SerialPort=@p_SerialPort and ConnectType=0");
            if (!string.IsNullOrEmpty(filter))
            {
                strSql.Append(string.Format(" and {0} ", filter));
            }
            SqlParameter[] parameters = {
					new SqlParameter("@p_MachineNumber", SqlDbType.Int,4),
                    new SqlParameter("@p_SerialPort", SqlDbType.Int,4)
        };
            parameters[0].Value = rs485;
            // The SerialPort argument is bound by its position in this array, second after the
            // machine number.
            parameters[1].Value = SerialPort;
            return DbHelperSQL.Exists(strSql.ToString(), parameters);
        }
        /// <summary>
        /// 区域是否已存在设备
        /// </summary>
        /// <param name="areaID"></param>
        /// <returns></returns>
        public bool ExistsArea(string areaID)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from Machines");
            strSql.Append(" where area_id=@p_areaID");
            SqlParameter[] parameters = {
					new SqlParameter("@p_areaID", SqlDbType.NVarChar,20)			};
            // areaID arrives as text but is parsed to int before binding. A null argument throws
            // ArgumentNullException and non-numeric text throws FormatException, both before any
            // query runs.
            parameters[0].Value = int.Parse(areaID);

            return DbHelperSQL.Exists(strSql.ToString(), parameters);
        }

		#endregion  BasicMethod
		#region  ExtensionMethod
		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(OBMEVAN.Data.Model.Machines model)
		{
			// Inserts one row naming every stored column, with one matching @p_ parameter for
			// each. SqlClient binds parameters by name, so the order of the array does not have to
			// follow the column list. What must hold is that each index assigned further down
			// points at the parameter whose name belongs to the model value put there.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into Machines(");
			// The column list and the VALUES list must stay the same length and in the same order.
			// A new column has to be added here, in the VALUES list, in the parameter array and in
			// the index assignments. To round-trip, it also needs an entry in Update, in
			// DataConvert and in the SELECT lists of GetModel and both GetList overloads.
			strSql.Append("[MachineAlias],[IP],[SerialPort],[Port],[Baudrate],[IsHost],[Enabled],[CommPassword],[UILanguage],[DateFormat],[InOutRecordWarn],[Idle],[Voice],[managercount],[usercount],[fingercount],[SecretCount],[FirmwareVersion],[ProductType],[LockControl],[Purpose],[ProduceKind],[sn],[PhotoStamp],IsIfChangeConfigServer2,[pushver],change_operator,change_time,create_operator,create_time,delete_operator,delete_time,[status],device_type,last_activity,trans_times,[TransInterval],log_stamp,oplog_stamp,photo_stamp,[UpdateDB],device_name,transaction_count,main_time,max_user_count,max_finger_count,max_attlog_count,alg_ver,flash_size,free_flash_size,[language],lng_encode,[volume],is_tft,[platform],[brightness],oem_vendor,[city],[AccFun],[TZAdj],comm_type,agent_ipaddress,subnet_mask,[gateway],area_id,acpanel_type,sync_time,four_to_two,video_login,fp_mthreshold,[Fpversion],max_comm_size,max_comm_count,[realtime],[delay],[encrypt],dstime_id,door_count,reader_count,aux_in_count,aux_out_count,IsOnlyRFMachine,ConnectType,MachineNumber,[alias],[ipaddress],com_port,com_address,SimpleEventType,FvFunOn,fvcount,deviceOption,DevSDKType,UTableDesc,IsTFTMachine,PinWidth,UserExtFmt,[Only1_1Mode],[OnlyCheckCard],[MifireMustRegistered],[RFCardOn],[Mifire],[MifireId],[NetOn],[RS232On],[RS485On],[FreeType],[FreeTime],[NoDisplayFun],[VoiceTipsOn],[TOMenu],[StdVolume],[VRYVH],[KeyPadBeep],[BatchUpdate],CardFun,FaceFunOn,FaceCount,FingerFunOn,CompatOldFirmware,ParamValues,WirelessSSID,WirelessKey,WirelessAddr,WirelessMask,WirelessGateWay,IsWireless,ACFun,BiometricType,BiometricVersion,BiometricMaxCount,BiometricUsedCount,WIFI,WIFIOn,WIFIDHCP,IsExtend )");
			strSql.Append(" values (");
			// Each placeholder is the column name with an @p_ prefix, the same naming that the
			// existence checks and Update use, so one name identifies a column in every statement
			// of this class.
			strSql.Append("@p_MachineAlias,@p_IP,@p_SerialPort,@p_Port,@p_Baudrate,@p_IsHost,@p_Enabled,@p_CommPassword,@p_UILanguage,@p_DateFormat,@p_InOutRecordWarn,@p_Idle,@p_Voice,@p_managercount,@p_usercount,@p_fingercount,@p_SecretCount,@p_FirmwareVersion,@p_ProductType,@p_LockControl,@p_Purpose,@p_ProduceKind,@p_sn,@p_PhotoStamp,@p_IsIfChangeConfigServer2,@p_pushver,@p_change_operator,@p_change_time,@p_create_operator,@p_create_time,@p_delete_operator,@p_delete_time,@p_status,@p_device_type,@p_last_activity,@p_trans_times,@p_TransInterval,@p_log_stamp,@p_oplog_stamp,@p_photo_stamp,@p_UpdateDB,@p_device_name,@p_transaction_count,@p_main_time,@p_max_user_count,@p_max_finger_count,@p_max_attlog_count,@p_alg_ver,@p_flash_size,@p_free_flash_size,@p_language,@p_lng_encode,@p_volume,@p_is_tft,@p_platform,@p_brightness,@p_oem_vendor,@p_city,@p_AccFun,@p_TZAdj,@p_comm_type,@p_agent_ipaddress,@p_subnet_mask,@p_gateway,@p_area_id,@p_acpanel_type,@p_sync_time,@p_four_to_two,@p_video_login,@p_fp_mthreshold,@p_Fpversion,@p_max_comm_size,@p_max_comm_count,@p_realtime,@p_delay,@p_encrypt,@p_dstime_id,@p_door_count,@p_reader_count,@p_aux_in_count,@p_aux_out_count,@p_IsOnlyRFMachine,@p_ConnectType,@p_MachineNumber,@p_alias,@p_ipaddress,@p_com_port,@p_com_address,@p_SimpleEventType,@p_FvFunOn,@p_fvcount,@p_deviceOption,@p_DevSDKType,@p_UTableDesc,@p_IsTFTMachine,@p_PinWidth,@p_UserExtFmt,@p_Only1_1Mode,@p_OnlyCheckCard,@p_MifireMustRegistered,@p_RFCardOn,@p_Mifire,@p_MifireId,@p_NetOn,@p_RS232On,@p_RS485On,@p_FreeType,@p_FreeTime,@p_NoDisplayFun,@p_VoiceTipsOn,@p_TOMenu,@p_StdVolume,@p_VRYVH,@p_KeyPadBeep,@p_BatchUpdate,@p_CardFun,@p_FaceFunOn,@p_FaceCount,@p_FingerFunOn,@p_CompatOldFirmware,@p_ParamValues,@p_WirelessSSID,@p_WirelessKey,@p_WirelessAddr,@p_WirelessMask,@p_WirelessGateWay,@p_IsWireless,@p_ACFun,@p_BiometricType,@p_BiometricVersion,@p_BiometricMaxCount,@p_BiometricUsedCount,@p_WIFI,@p_WIFIOn,@p_WIFIDHCP,@P_IsExtend )");
			// 136 parameters, indexes 0 to 135. The value block below fills them strictly by
			// index, so inserting a declaration in the middle shifts every later index by one.
			SqlParameter[] parameters = {
					new SqlParameter("@p_MachineAlias", SqlDbType.NVarChar,50),
					new SqlParameter("@p_IP", SqlDbType.NVarChar,20),
					new SqlParameter("@p_SerialPort", SqlDbType.Int,4),
					new SqlParameter("@p_Port", SqlDbType.Int,4),
					new SqlParameter("@p_Baudrate", SqlDbType.Int,4),
					new SqlParameter("@p_IsHost", SqlDbType.Int,1),
					new SqlParameter("@p_Enabled", SqlDbType.Int,1),
					new SqlParameter("@p_CommPassword", SqlDbType.NVarChar,12),
					new SqlParameter("@p_UILanguage", SqlDbType.SmallInt),
					new SqlParameter("@p_DateFormat", SqlDbType.SmallInt),
					new SqlParameter("@p_InOutRecordWarn", SqlDbType.SmallInt),
					new SqlParameter("@p_Idle", SqlDbType.SmallInt),
					new SqlParameter("@p_Voice", SqlDbType.SmallInt),
					new SqlParameter("@p_managercount", SqlDbType.Int,4),
					new SqlParameter("@p_usercount", SqlDbType.Int,4),
					new SqlParameter("@p_fingercount", SqlDbType.Int,4),
					new SqlParameter("@p_SecretCount", SqlDbType.Int,4),
					new SqlParameter("@p_FirmwareVersion", SqlDbType.NVarChar,50),
					new SqlParameter("@p_ProductType", SqlDbType.NVarChar,20),
					new SqlParameter("@p_LockControl", SqlDbType.SmallInt),
					new SqlParameter("@p_Purpose", SqlDbType.SmallInt),
					new SqlParameter("@p_ProduceKind", SqlDbType.Int,4),
					new SqlParameter("@p_sn", SqlDbType.NVarChar,20),
					new SqlParameter("@p_PhotoStamp", SqlDbType.NVarChar,20),
					new SqlParameter("@p_IsIfChangeConfigServer2", SqlDbType.Int,4),
					new SqlParameter("@p_pushver", SqlDbType.Int,4),
					new SqlParameter("@p_change_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@p_change_time", SqlDbType.DateTime),
					new SqlParameter("@p_create_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@p_create_time", SqlDbType.DateTime),
					new SqlParameter("@p_delete_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@p_delete_time", SqlDbType.DateTime),
					new SqlParameter("@p_status", SqlDbType.Int,4),
					new SqlParameter("@p_device_type", SqlDbType.Int,4),
					new SqlParameter("@p_last_activity", SqlDbType.DateTime),
					new SqlParameter("@p_trans_times", SqlDbType.NVarChar,50),
					new SqlParameter("@p_TransInterval", SqlDbType.Int,4),
					new SqlParameter("@p_log_stamp", SqlDbType.NVarChar,50),
					new SqlParameter("@p_oplog_stamp", SqlDbType.Binary),
					new SqlParameter("@p_photo_stamp", SqlDbType.Binary),
					new SqlParameter("@p_UpdateDB", SqlDbType.NVarChar,50),
					new SqlParameter("@p_device_name", SqlDbType.NVarChar,50),
					new SqlParameter("@p_transaction_count", SqlDbType.Int,4),
					new SqlParameter("@p_main_time", SqlDbType.NVarChar,50),
					new SqlParameter("@p_max_user_count", SqlDbType.Int,4),
					new SqlParameter("@p_max_finger_count", SqlDbType.Int,4),
					new SqlParameter("@p_max_attlog_count", SqlDbType.Int,4),
					new SqlParameter("@p_alg_ver", SqlDbType.NVarChar,50),
					new SqlParameter("@p_flash_size", SqlDbType.NVarChar,50),
					new SqlParameter("@p_free_flash_size", SqlDbType.NVarChar,50),
					new SqlParameter("@p_language", SqlDbType.NVarChar,50),
					new SqlParameter("@p_lng_encode", SqlDbType.NVarChar,50),
					new SqlParameter("@p_volume", SqlDbType.NVarChar,50),
					new SqlParameter("@p_is_tft", SqlDbType.NVarChar,50),
					new SqlParameter("@p_platform", SqlDbType.NVarChar,50),
					new SqlParameter("@p_brightness", SqlDbType.NVarChar,50),
					new SqlParameter("@p_oem_vendor", SqlDbType.NVarChar,50),
					new SqlParameter("@p_city", SqlDbType.NVarChar,50),
					new SqlParameter("@p_AccFun", SqlDbType.Int,4),
					new SqlParameter("@p_TZAdj", SqlDbType.Int,4),
					new SqlParameter("@p_comm_type", SqlDbType.Int,4),
					new SqlParameter("@p_agent_ipaddress", SqlDbType.NVarChar,50),
					new SqlParameter("@p_subnet_mask", SqlDbType.NVarChar,50),
					new SqlParameter("@p_gateway", SqlDbType.NVarChar,50),
					new SqlParameter("@p_area_id", SqlDbType.Int,4),
					new SqlParameter("@p_acpanel_type", SqlDbType.Int,4),
					new SqlParameter("@p_sync_time", SqlDbType.Int,1),
					new SqlParameter("@p_four_to_two", SqlDbType.Int,1),
					new SqlParameter("@p_video_login", SqlDbType.NVarChar,50),
					new SqlParameter("@p_fp_mthreshold", SqlDbType.Int,4),
					new SqlParameter("@p_Fpversion", SqlDbType.Int,4),
					new SqlParameter("@p_max_comm_size", SqlDbType.Int,4),
					new SqlParameter("@p_max_comm_count", SqlDbType.Int,4),
					new SqlParameter("@p_realtime", SqlDbType.Int,1),
					new SqlParameter("@p_delay", SqlDbType.Int,4),
					new SqlParameter("@p_encrypt", SqlDbType.Int,1),
					new SqlParameter("@p_dstime_id", SqlDbType.Int,4),
					new SqlParameter("@p_door_count", SqlDbType.Int,4),
					new SqlParameter("@p_reader_count", SqlDbType.Int,4),
					new SqlParameter("@p_aux_in_count", SqlDbType.Int,4),
					new SqlParameter("@p_aux_out_count", SqlDbType.Int,4),
					new SqlParameter("@p_IsOnlyRFMachine", SqlDbType.Int,4),
                    new SqlParameter("@p_ConnectType", SqlDbType.Int,4),
                    new SqlParameter("@p_MachineNumber", SqlDbType.Int,4),
					new SqlParameter("@p_alias", SqlDbType.NVarChar,50),
					new SqlParameter("@p_ipaddress", SqlDbType.NVarChar,50),
					new SqlParameter("@p_com_port", SqlDbType.Int,4),
					new SqlParameter("@p_com_address", SqlDbType.Int,4),
					new SqlParameter("@p_SimpleEventType", SqlDbType.Int,4),
					new SqlParameter("@p_FvFunOn", SqlDbType.Int,4),
					new SqlParameter("@p_fvcount", SqlDbType.SmallInt),
					new SqlParameter("@p_deviceOption", SqlDbType.Binary),
                    new SqlParameter("@p_DevSDKType", SqlDbType.Int),
                    new SqlParameter("@p_UTableDesc", SqlDbType.Binary),
                    new SqlParameter("@p_IsTFTMachine", SqlDbType.Bit,1),
                    new SqlParameter("@p_PinWidth", SqlDbType.Int,4),
                    new SqlParameter("@p_UserExtFmt", SqlDbType.Int,4),
                    new SqlParameter("@p_Only1_1Mode",SqlDbType.Int,4),
                    new SqlParameter("@p_OnlyCheckCard",SqlDbType.Int,4),
                    new SqlParameter("@p_MifireMustRegistered",SqlDbType.Int,4),
                    new SqlParameter("@p_RFCardOn",SqlDbType.Int,4),
                    new SqlParameter("@p_Mifire",SqlDbType.Int,4),
                    new SqlParameter("@p_MifireId",SqlDbType.Int,4),
                    new SqlParameter("@p_NetOn",SqlDbType.Int,4),
                    new SqlParameter("@p_RS232On",SqlDbType.Int,4),
                    new SqlParameter("@p_RS485On",SqlDbType.Int,4),
                    new SqlParameter("@p_FreeType",SqlDbType.Int,4),
                    new SqlParameter("@p_FreeTime",SqlDbType.Int,4),
                    new SqlParameter("@p_NoDisplayFun",SqlDbType.Int,4),
                    new SqlParameter("@p_VoiceTipsOn",SqlDbType.Int,4),
                    new SqlParameter("@p_TOMenu",SqlDbType.Int,4),
                    new SqlParameter("@p_StdVolume",SqlDbType.Int,4),
                    new SqlParameter("@p_VRYVH",SqlDbType.Int,4),
                    new SqlParameter("@p_KeyPadBeep",SqlDbType.Int,4),
                    new SqlParameter("@p_BatchUpdate",SqlDbType.Int,4),
                    new SqlParameter("@p_CardFun",SqlDbType.Int,4),
                    new SqlParameter("@p_FaceFunOn",SqlDbType.Int,4),
                    new SqlParameter("@p_FaceCount",SqlDbType.Int,4),
                    new SqlParameter("@p_FingerFunOn",SqlDbType.NVarChar,5),
                    new SqlParameter("@p_CompatOldFirmware",SqlDbType.NVarChar,5),//兼容性设置
                    new SqlParameter("@p_ParamValues",SqlDbType.Binary),
                    new SqlParameter("@p_WirelessAddr",SqlDbType.NVarChar,50),
                    new SqlParameter("@p_WirelessGateWay",SqlDbType.NVarChar,50),
                    new SqlParameter("@p_WirelessKey",SqlDbType.NVarChar,50),
                    new SqlParameter("@p_WirelessMask",SqlDbType.NVarChar,50),
                    new SqlParameter("@p_WirelessSSID",SqlDbType.NVarChar,50),
            new SqlParameter("@p_IsWireless",SqlDbType.Bit),
                new SqlParameter("@p_ACFun", SqlDbType.Int,4),
                    new SqlParameter("@p_BiometricType",SqlDbType.NVarChar,100),
                    new SqlParameter("@p_BiometricVersion",SqlDbType.NVarChar,100),
                    new SqlParameter("@p_BiometricMaxCount",SqlDbType.NVarChar,100),
                    new SqlParameter("@p_BiometricUsedCount",SqlDbType.NVarChar,100),
                           new SqlParameter("@p_WIFI", SqlDbType.Int, 4),
                           new SqlParameter("@p_WIFIOn", SqlDbType.Int, 4),
                           new SqlParameter("@p_WIFIDHCP", SqlDbType.Int, 4),
                    new SqlParameter("@P_IsExtend",SqlDbType.Int,4)};
			// The assignments run in index order and must stay aligned with the array above:
			// parameters[n] receives the model value for the column that the nth parameter names.
			// Moving one side without the other sends a value into a neighbouring column, or fails
			// when the types do not fit.
			parameters[0].Value = model.MachineAlias;
			parameters[1].Value = model.IP;
			parameters[2].Value = model.SerialPort;
			parameters[3].Value = model.Port;
			parameters[4].Value = model.Baudrate;
			parameters[5].Value = model.IsHost;
			parameters[6].Value = model.Enabled;
			parameters[7].Value = model.CommPassword;
			parameters[8].Value = model.UILanguage;
			parameters[9].Value = model.DateFormat;
			parameters[10].Value = model.InOutRecordWarn;
			parameters[11].Value = model.Idle;
			parameters[12].Value = model.Voice;
			parameters[13].Value = model.managercount;
			parameters[14].Value = model.usercount;
			parameters[15].Value = model.fingercount;
			parameters[16].Value = model.SecretCount;
			parameters[17].Value = model.FirmwareVersion;
			parameters[18].Value = model.ProductType;
			parameters[19].Value = model.LockControl;
			parameters[20].Value = model.Purpose;
			parameters[21].Value = model.ProduceKind;
			parameters[22].Value = model.sn;
			parameters[23].Value = model.PhotoStamp;
			parameters[24].Value = model.IsIfChangeConfigServer2;
			parameters[25].Value = model.pushver;
			parameters[26].Value = model.change_operator;
			parameters[27].Value = model.change_time;
			parameters[28].Value = model.create_operator;
			parameters[29].Value = model.create_time;
			parameters[30].Value = model.delete_operator;
			parameters[31].Value = model.delete_time;
			parameters[32].Value = model.status;
			parameters[33].Value = model.device_type;
			parameters[34].Value = model.last_activity;
			parameters[35].Value = model.trans_times;
			parameters[36].Value = model.TransInterval;
			parameters[37].Value = model.log_stamp;
			// oplog_stamp and photo_stamp go in as byte arrays under Binary parameters.
			// DataConvert casts the stored values straight back to byte[].
			parameters[38].Value = model.oplog_stamp;
			parameters[39].Value = model.photo_stamp;
			parameters[40].Value = model.UpdateDB;
			parameters[41].Value = model.device_name;
			parameters[42].Value = model.transaction_count;
			parameters[43].Value = model.main_time;
			parameters[44].Value = model.max_user_count;
			parameters[45].Value = model.max_finger_count;
			parameters[46].Value = model.max_attlog_count;
			parameters[47].Value = model.alg_ver;
			parameters[48].Value = model.flash_size;
			parameters[49].Value = model.free_flash_size;
			parameters[50].Value = model.language;
			parameters[51].Value = model.lng_encode;
			parameters[52].Value = model.volume;
			parameters[53].Value = model.is_tft;
			parameters[54].Value = model.platform;
			parameters[55].Value = model.brightness;
			parameters[56].Value = model.oem_vendor;
			parameters[57].Value = model.city;
			parameters[58].Value = model.AccFun;
			parameters[59].Value = model.TZAdj;
			parameters[60].Value = model.comm_type;
			parameters[61].Value = model.agent_ipaddress;
			parameters[62].Value = model.subnet_mask;
			parameters[63].Value = model.gateway;
			parameters[64].Value = model.area_id;
			parameters[65].Value = model.acpanel_type;
			parameters[66].Value = model.sync_time;
			parameters[67].Value = model.four_to_two;
			parameters[68].Value = model.video_login;
			parameters[69].Value = model.fp_mthreshold;
			// The model property is FpVersion while the column and the parameter are spelled
			// Fpversion. The pairing is made by index, so the different capitalisation has no
			// effect.
			parameters[70].Value = model.FpVersion;
			parameters[71].Value = model.max_comm_size;
			parameters[72].Value = model.max_comm_count;
			parameters[73].Value = model.realtime;
			parameters[74].Value = model.delay;
			parameters[75].Value = model.encrypt;
			parameters[76].Value = model.dstime_id;
			parameters[77].Value = model.door_count;
			parameters[78].Value = model.reader_count;
			parameters[79].Value = model.aux_in_count;
			parameters[80].Value = model.aux_out_count;
			parameters[81].Value = model.IsOnlyRFMachine;
            // ConnectType and MachineNumber are the values that both ExistsRS485 overloads later
            // match on: a MachineNumber counts only together with ConnectType 0.
            parameters[82].Value = model.ConnectType;
            parameters[83].Value = model.MachineNumber;
			parameters[84].Value = model.alias;
			parameters[85].Value = model.ipaddress;
			parameters[86].Value = model.com_port;
			parameters[87].Value = model.com_address;
            // The model member starts with a lower-case s (simpleEventType), while the column is
            // SimpleEventType.
            parameters[88].Value = model.simpleEventType;
			parameters[89].Value = model.FvFunOn;
			parameters[90].Value = model.fvcount;
            parameters[91].Value = model.deviceOption;
			parameters[92].Value = model.DevSDKType;
            // A null or empty description is stored as SQL NULL rather than as a zero-length byte
            // array. Any other text is encoded with Encoding.Default, the same encoding
            // DataConvert uses to turn the stored bytes back into text. Example: "A,B" becomes the
            // three single bytes for A, the comma and B.
            if (string.IsNullOrEmpty(model.UDataTableDescription))
            {
                parameters[93].Value = DBNull.Value;
            }
            else
            {
                parameters[93].Value = Encoding.Default.GetBytes(model.UDataTableDescription);
            }
            parameters[94].Value = model.IsTFTMachine;
            parameters[95].Value = model.PinWidth;
            parameters[96].Value = model.UserExtFmt;
            parameters[97].Value = model.Only1_1Mode;
            parameters[98].Value = model.OnlyCheckCard;
            parameters[99].Value = model.MifireMustRegistered;
            parameters[100].Value = model.RFCardOn;
            parameters[101].Value = model.Mifire;
            parameters[102].Value = model.MifireId;
            parameters[103].Value = model.NetOn;
            parameters[104].Value = model.RS232On;
            parameters[105].Value = model.RS485On;
            parameters[106].Value = model.FreeType;
            parameters[107].Value = model.FreeTime;
            parameters[108].Value = model.NoDisplayFun;
            parameters[109].Value = model.VoiceTipsOn;
            parameters[110].Value = model.TOMenu;
            // model.VOLUME feeds the integer StdVolume column, while model.volume at index 52
            // feeds the text column volume. The two members differ only in case.
            parameters[111].Value = model.VOLUME;
            parameters[112].Value = model.VRYVH;
            parameters[113].Value = model.KeyPadBeep;
            // BatchUpdate is a bool on the model but an Int column in the table, so it is
            // converted explicitly: true becomes 1 and false becomes 0. DataConvert reverses this
            // with a greater-than-zero test.
            parameters[114].Value = (model.BatchUpdate) ? 1 : 0;
            parameters[115].Value = model.CardFun;
            parameters[116].Value = model.FaceFunOn;
            parameters[117].Value = model.FaceCount;
            // FingerFunOn and CompatOldFirmware are stored as text, and both parameters are
            // declared with length 5.
            parameters[118].Value = model.FingerFunOn;
            parameters[119].Value = model.CompatOldFirmware;
            parameters[120].Value = model.ParamValues;
            // These five wireless values are assigned in the order their parameters were declared
            // in this array (Addr, GateWay, Key, Mask, SSID). That differs from the column list,
            // and binding by name still puts each value into its own column.
            parameters[121].Value = model.WirelessAddr;
            parameters[122].Value = model.WirelessGateWay;
            parameters[123].Value = model.WirelessKey;
            parameters[124].Value = model.WirelessMask;
            parameters[125].Value = model.WirelessSSID;
            // IsWireless goes out as a Bit parameter. DataConvert reads it back as "True",
            // "False", "1" or "0".
            parameters[126].Value = model.IsWireless;
            parameters[127].Value = model.ACFun;
            // The four biometric values are strings, each declared with length 100.
            parameters[128].Value = model.BiometricType;
            parameters[129].Value = model.BiometricVersion;
            parameters[130].Value = model.BiometricMaxCount;
            parameters[131].Value = model.BiometricUsedCount;
            // WIFI, WIFIOn and WIFIDHCP are stored as ints. DataConvert turns a NULL in any of
            // them into 0.
            parameters[132].Value = model.WIFI;
            parameters[133].Value = model.WIFIOn;
            parameters[134].Value = model.WIFIDHCP;
            // IsExtend is set only here, when the row is inserted. The Update statement below does
            // not list it, so later updates keep whatever value is stored.
            parameters[135].Value = model.IsExtend;
            // The integer from DbHelperSQL.ExecuteSql is returned unchanged, and it is the same
            // value that Update and Delete compare with zero as a row count. The statement reads
            // back no identity value, so this number is not the new row's ID.
            return DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(OBMEVAN.Data.Model.Machines model)
		{
			// Rewrites every listed column of the row whose ID equals model.ID, using the same @p_
			// names as Add. Every value comes from the model, so a field the caller left at its
			// default overwrites whatever was stored in that column.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update Machines set ");
			strSql.Append("MachineAlias=@p_MachineAlias,");
			strSql.Append("[IP]=@p_IP,");
			strSql.Append("SerialPort=@p_SerialPort,");
			strSql.Append("Port=@p_Port,");
			strSql.Append("Baudrate=@p_Baudrate,");
			strSql.Append("IsHost=@p_IsHost,");
			strSql.Append("Enabled=@p_Enabled,");
			strSql.Append("CommPassword=@p_CommPassword,");
			strSql.Append("UILanguage=@p_UILanguage,");
			strSql.Append("DateFormat=@p_DateFormat,");
			strSql.Append("InOutRecordWarn=@p_InOutRecordWarn,");
			strSql.Append("Idle=@p_Idle,");
			strSql.Append("Voice=@p_Voice,");
			strSql.Append("managercount=@p_managercount,");
			strSql.Append("usercount=@p_usercount,");
			strSql.Append("fingercount=@p_fingercount,");
			strSql.Append("SecretCount=@p_SecretCount,");
			strSql.Append("FirmwareVersion=@p_FirmwareVersion,");
			strSql.Append("ProductType=@p_ProductType,");
			strSql.Append("LockControl=@p_LockControl,");
			strSql.Append("Purpose=@p_Purpose,");
			strSql.Append("ProduceKind=@p_ProduceKind,");
			strSql.Append("[sn]=@p_sn,");
			strSql.Append("PhotoStamp=@p_PhotoStamp,");
			strSql.Append("IsIfChangeConfigServer2=@p_IsIfChangeConfigServer2,");
			strSql.Append("pushver=@p_pushver,");
			strSql.Append("change_operator=@p_change_operator,");
			strSql.Append("change_time=@p_change_time,");
			strSql.Append("create_operator=@p_create_operator,");
			strSql.Append("create_time=@p_create_time,");
			strSql.Append("delete_operator=@p_delete_operator,");
			strSql.Append("delete_time=@p_delete_time,");
			strSql.Append("status=@p_status,");
			strSql.Append("device_type=@p_device_type,");
			strSql.Append("last_activity=@p_last_activity,");
			strSql.Append("trans_times=@p_trans_times,");
			strSql.Append("TransInterval=@p_TransInterval,");
			strSql.Append("log_stamp=@p_log_stamp,");
			strSql.Append("oplog_stamp=@p_oplog_stamp,");
			strSql.Append("photo_stamp=@p_photo_stamp,");
			strSql.Append("UpdateDB=@p_UpdateDB,");
			strSql.Append("device_name=@p_device_name,");
			strSql.Append("transaction_count=@p_transaction_count,");
			strSql.Append("main_time=@p_main_time,");
			strSql.Append("max_user_count=@p_max_user_count,");
			strSql.Append("max_finger_count=@p_max_finger_count,");
			strSql.Append("max_attlog_count=@p_max_attlog_count,");
			strSql.Append("alg_ver=@p_alg_ver,");
			strSql.Append("flash_size=@p_flash_size,");
			strSql.Append("free_flash_size=@p_free_flash_size,");
			strSql.Append("[language]=@p_language,");
			strSql.Append("lng_encode=@p_lng_encode,");
			strSql.Append("volume=@p_volume,");
			strSql.Append("is_tft=@p_is_tft,");
			strSql.Append("platform=@p_platform,");
			strSql.Append("brightness=@p_brightness,");
			strSql.Append("oem_vendor=@p_oem_vendor,");
			strSql.Append("city=@p_city,");
			strSql.Append("AccFun=@p_AccFun,");
			strSql.Append("TZAdj=@p_TZAdj,");
			strSql.Append("comm_type=@p_comm_type,");
			strSql.Append("agent_ipaddress=@p_agent_ipaddress,");
			strSql.Append("subnet_mask=@p_subnet_mask,");
			strSql.Append("gateway=@p_gateway,");
			strSql.Append("area_id=@p_area_id,");
			strSql.Append("acpanel_type=@p_acpanel_type,");
			strSql.Append("sync_time=@p_sync_time,");
			strSql.Append("four_to_two=@p_four_to_two,");
			strSql.Append("video_login=@p_video_login,");
			strSql.Append("fp_mthreshold=@p_fp_mthreshold,");
			strSql.Append("Fpversion=@p_Fpversion,");
			strSql.Append("max_comm_size=@p_max_comm_size,");
			strSql.Append("max_comm_count=@p_max_comm_count,");
			strSql.Append("realtime=@p_realtime,");
			strSql.Append("delay=@p_delay,");
			strSql.Append("encrypt=@p_encrypt,");
			strSql.Append("dstime_id=@p_dstime_id,");
			strSql.Append("door_count=@p_door_count,");
			strSql.Append("reader_count=@p_reader_count,");
			strSql.Append("aux_in_count=@p_aux_in_count,");
			strSql.Append("aux_out_count=@p_aux_out_count,");
			strSql.Append("IsOnlyRFMachine=@p_IsOnlyRFMachine,");
            strSql.Append("ConnectType=@p_ConnectType,");
            strSql.Append("MachineNumber=@p_MachineNumber,");
			strSql.Append("[alias]=@p_alias,");
			strSql.Append("ipaddress=@p_ipaddress,");
			strSql.Append("com_port=@p_com_port,");
			strSql.Append("com_address=@p_com_address,");
            strSql.Append("SimpleEventType=@p_SimpleEventType,");
            strSql.Append("FvFunOn=@p_FvFunOn,");
            strSql.Append("fvcount=@p_fvcount,");
            strSql.Append("deviceOption=@p_deviceOption,");
            // DevSDKType ends with a space instead of a comma, and each line after it starts with
            // its own comma. Any column appended below needs that leading comma too, or the SET
            // list breaks.
            strSql.Append("DevSDKType=@p_DevSDKType ");
            strSql.Append(",UTableDesc=@p_UTableDesc ");
            strSql.Append(",IsTFTMachine=@p_IsTFTMachine ");
            strSql.Append(",PinWidth=@p_PinWidth ");
            strSql.Append(",UserExtFmt=@p_UserExtFmt ");
            strSql.Append(",Only1_1Mode=@p_Only1_1Mode ");
            strSql.Append(",OnlyCheckCard=@p_OnlyCheckCard ");
            strSql.Append(",MifireMustRegistered=@p_MifireMustRegistered ");
            strSql.Append(",RFCardOn=@p_RFCardOn ");
            strSql.Append(",Mifire=@p_Mifire ");
            strSql.Append(",MifireId=@p_MifireId ");
            strSql.Append(",NetOn=@p_NetOn ");
            strSql.Append(",RS232On=@p_RS232On ");
            strSql.Append(",RS485On=@p_RS485On ");
            strSql.Append(",FreeType=@p_FreeType ");
            strSql.Append(",FreeTime=@p_FreeTime ");
            strSql.Append(",NoDisplayFun=@p_NoDisplayFun ");
            strSql.Append(",VoiceTipsOn=@p_VoiceTipsOn ");
            strSql.Append(",TOMenu=@p_TOMenu ");
            strSql.Append(",StdVolume=@p_StdVolume ");
            strSql.Append(",VRYVH=@p_VRYVH ");
            strSql.Append(",KeyPadBeep=@p_KeyPadBeep ");
            strSql.Append(",[BatchUpdate]=@p_BatchUpdate ");
            strSql.Append(",[CardFun]=@p_CardFun ");
            strSql.Append(",[FaceFunOn]=@p_FaceFunOn ");
            strSql.Append(",[FaceCount]=@p_FaceCount ");
            strSql.Append(",[FingerFunOn]=@p_FingerFunOn ");
            strSql.Append(",[CompatOldFirmware]=@p_CompatOldFirmware ");
            strSql.Append(",[ParamValues]=@p_ParamValues ");
            strSql.Append(",WirelessSSID=@p_WirelessSSID ");
            strSql.Append(",WirelessKey=@p_WirelessKey ");
            strSql.Append(",WirelessAddr=@p_WirelessAddr ");
            strSql.Append(",WirelessMask=@p_WirelessMask ");
            strSql.Append(",WirelessGateWay=@p_WirelessGateWay ");
            strSql.Append(",IsWireless=@p_IsWireless ");
            strSql.Append(",ACFun=@p_ACFun ");
            strSql.Append(",[BiometricType]=@p_BiometricType ");
            strSql.Append(",[BiometricVersion]=@p_BiometricVersion ");
            strSql.Append(",[BiometricMaxCount]=@p_BiometricMaxCount ");
            strSql.Append(",[BiometricUsedCount]=@p_BiometricUsedCount ");
            strSql.Append(",WIFI=@p_WIFI ");
            strSql.Append(",WIFIOn=@p_WIFIOn ");
            // WIFIDHCP is the last SET item and carries no trailing comma. The leading space of
            // the WHERE text that follows keeps the two apart.
            strSql.Append(",WIFIDHCP=@p_WIFIDHCP ");
			// Only the row whose ID matches is changed. IsExtend is not in the SET list, so its
			// stored value stays as Add wrote it.
			strSql.Append(" where ID=@p_ID");
			// Same parameter names as in Add, except that @p_ID sits at index 128, between
			// @p_ACFun and @p_BiometricType, and there is no IsExtend parameter. The biometric and
			// WIFI parameters therefore sit one index higher than in Add, and index 135 is
			// @p_WIFIDHCP.
			SqlParameter[] parameters = {
					new SqlParameter("@p_MachineAlias", SqlDbType.NVarChar,50),
					new SqlParameter("@p_IP", SqlDbType.NVarChar,20),
					new SqlParameter("@p_SerialPort", SqlDbType.Int,4),
					new SqlParameter("@p_Port", SqlDbType.Int,4),
					new SqlParameter("@p_Baudrate", SqlDbType.Int,4),
					new SqlParameter("@p_IsHost", SqlDbType.Int,1),
					new SqlParameter("@p_Enabled", SqlDbType.Int,1),
					new SqlParameter("@p_CommPassword", SqlDbType.NVarChar,12),
					new SqlParameter("@p_UILanguage", SqlDbType.SmallInt),
					new SqlParameter("@p_DateFormat", SqlDbType.SmallInt),
					new SqlParameter("@p_InOutRecordWarn", SqlDbType.SmallInt),
					new SqlParameter("@p_Idle", SqlDbType.SmallInt),
					new SqlParameter("@p_Voice", SqlDbType.SmallInt),
					new SqlParameter("@p_managercount", SqlDbType.Int,4),
					new SqlParameter("@p_usercount", SqlDbType.Int,4),
					new SqlParameter("@p_fingercount", SqlDbType.Int,4),
					new SqlParameter("@p_SecretCount", SqlDbType.Int,4),
					new SqlParameter("@p_FirmwareVersion", SqlDbType.NVarChar,50),
					new SqlParameter("@p_ProductType", SqlDbType.NVarChar,20),
					new SqlParameter("@p_LockControl", SqlDbType.SmallInt),
					new SqlParameter("@p_Purpose", SqlDbType.SmallInt),
					new SqlParameter("@p_ProduceKind", SqlDbType.Int,4),
					new SqlParameter("@p_sn", SqlDbType.NVarChar,20),
					new SqlParameter("@p_PhotoStamp", SqlDbType.NVarChar,20),
					new SqlParameter("@p_IsIfChangeConfigServer2", SqlDbType.Int,4),
					new SqlParameter("@p_pushver", SqlDbType.Int,4),
					new SqlParameter("@p_change_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@p_change_time", SqlDbType.DateTime),
					new SqlParameter("@p_create_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@p_create_time", SqlDbType.DateTime),
					new SqlParameter("@p_delete_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@p_delete_time", SqlDbType.DateTime),
					new SqlParameter("@p_status", SqlDbType.Int,4),
					new SqlParameter("@p_device_type", SqlDbType.Int,4),
					new SqlParameter("@p_last_activity", SqlDbType.DateTime),
					new SqlParameter("@p_trans_times", SqlDbType.NVarChar,50),
					new SqlParameter("@p_TransInterval", SqlDbType.Int,4),
					new SqlParameter("@p_log_stamp", SqlDbType.NVarChar,50),
					new SqlParameter("@p_oplog_stamp", SqlDbType.Binary),
					new SqlParameter("@p_photo_stamp", SqlDbType.Binary),
					new SqlParameter("@p_UpdateDB", SqlDbType.NVarChar,50),
					new SqlParameter("@p_device_name", SqlDbType.NVarChar,50),
					new SqlParameter("@p_transaction_count", SqlDbType.Int,4),
					new SqlParameter("@p_main_time", SqlDbType.NVarChar,50),
					new SqlParameter("@p_max_user_count", SqlDbType.Int,4),
					new SqlParameter("@p_max_finger_count", SqlDbType.Int,4),
					new SqlParameter("@p_max_attlog_count", SqlDbType.Int,4),
					new SqlParameter("@p_alg_ver", SqlDbType.NVarChar,50),
					new SqlParameter("@p_flash_size", SqlDbType.NVarChar,50),
					new SqlParameter("@p_free_flash_size", SqlDbType.NVarChar,50),
					new SqlParameter("@p_language", SqlDbType.NVarChar,50),
					new SqlParameter("@p_lng_encode", SqlDbType.NVarChar,50),
					new SqlParameter("@p_volume", SqlDbType.NVarChar,50),
					new SqlParameter("@p_is_tft", SqlDbType.NVarChar,50),
					new SqlParameter("@p_platform", SqlDbType.NVarChar,50),
					new SqlParameter("@p_brightness", SqlDbType.NVarChar,50),
					new SqlParameter("@p_oem_vendor", SqlDbType.NVarChar,50),
					new SqlParameter("@p_city", SqlDbType.NVarChar,50),
					new SqlParameter("@p_AccFun", SqlDbType.Int,4),
					new SqlParameter("@p_TZAdj", SqlDbType.Int,4),
					new SqlParameter("@p_comm_type", SqlDbType.Int,4),
					new SqlParameter("@p_agent_ipaddress", SqlDbType.NVarChar,50),
					new SqlParameter("@p_subnet_mask", SqlDbType.NVarChar,50),
					new SqlParameter("@p_gateway", SqlDbType.NVarChar,50),
					new SqlParameter("@p_area_id", SqlDbType.Int,4),
					new SqlParameter("@p_acpanel_type", SqlDbType.Int,4),
					new SqlParameter("@p_sync_time", SqlDbType.Int,1),
					new SqlParameter("@p_four_to_two", SqlDbType.Int,1),
					new SqlParameter("@p_video_login", SqlDbType.NVarChar,50),
					new SqlParameter("@p_fp_mthreshold", SqlDbType.Int,4),
					new SqlParameter("@p_Fpversion", SqlDbType.Int,4),
					new SqlParameter("@p_max_comm_size", SqlDbType.Int,4),
					new SqlParameter("@p_max_comm_count", SqlDbType.Int,4),
					new SqlParameter("@p_realtime", SqlDbType.Int,1),
					new SqlParameter("@p_delay", SqlDbType.Int,4),
					new SqlParameter("@p_encrypt", SqlDbType.Int,1),
					new SqlParameter("@p_dstime_id", SqlDbType.Int,4),
					new SqlParameter("@p_door_count", SqlDbType.Int,4),
					new SqlParameter("@p_reader_count", SqlDbType.Int,4),
					new SqlParameter("@p_aux_in_count", SqlDbType.Int,4),
					new SqlParameter("@p_aux_out_count", SqlDbType.Int,4),
					new SqlParameter("@p_IsOnlyRFMachine", SqlDbType.Int,4),
                    new SqlParameter("@p_ConnectType", SqlDbType.Int,4),
                    new SqlParameter("@p_MachineNumber", SqlDbType.Int,4),
					new SqlParameter("@p_alias", SqlDbType.NVarChar,50),
					new SqlParameter("@p_ipaddress", SqlDbType.NVarChar,50),
					new SqlParameter("@p_com_port", SqlDbType.Int,4),
					new SqlParameter("@p_com_address", SqlDbType.Int,4),
					new SqlParameter("@p_SimpleEventType", SqlDbType.Int,4),
					new SqlParameter("@p_FvFunOn", SqlDbType.Int,4),
					new SqlParameter("@p_fvcount", SqlDbType.SmallInt),
					new SqlParameter("@p_deviceOption", SqlDbType.Binary),
                    new SqlParameter("@p_DevSDKType", SqlDbType.Int),
                    new SqlParameter("@p_UTableDesc", SqlDbType.Binary),
                    new SqlParameter("@p_IsTFTMachine", SqlDbType.Bit,1),
                    new SqlParameter("@p_PinWidth", SqlDbType.Int,4),
                    new SqlParameter("@p_UserExtFmt", SqlDbType.Int,4),
                    new SqlParameter("@p_Only1_1Mode",SqlDbType.Int,4),
                    new SqlParameter("@p_OnlyCheckCard",SqlDbType.Int,4),
                    new SqlParameter("@p_MifireMustRegistered",SqlDbType.Int,4),
                    new SqlParameter("@p_RFCardOn",SqlDbType.Int,4),
                    new SqlParameter("@p_Mifire",SqlDbType.Int,4),
                    new SqlParameter("@p_MifireId",SqlDbType.Int,4),
                    new SqlParameter("@p_NetOn",SqlDbType.Int,4),
                    new SqlParameter("@p_RS232On",SqlDbType.Int,4),
                    new SqlParameter("@p_RS485On",SqlDbType.Int,4),
                    new SqlParameter("@p_FreeType",SqlDbType.Int,4),
                    new SqlParameter("@p_FreeTime",SqlDbType.Int,4),
                    new SqlParameter("@p_NoDisplayFun",SqlDbType.Int,4),
                    new SqlParameter("@p_VoiceTipsOn",SqlDbType.Int,4),
                    new SqlParameter("@p_TOMenu",SqlDbType.Int,4),
                    new SqlParameter("@p_StdVolume",SqlDbType.Int,4),
                    new SqlParameter("@p_VRYVH",SqlDbType.Int,4),
                    new SqlParameter("@p_KeyPadBeep",SqlDbType.Int,4),
                    new SqlParameter("@p_BatchUpdate",SqlDbType.Int,4),
                    new SqlParameter("@p_CardFun",SqlDbType.Int,4),
                    new SqlParameter("@p_FaceFunOn",SqlDbType.Int,4),
                    new SqlParameter("@p_FaceCount",SqlDbType.Int,4),
                    new SqlParameter("@p_FingerFunOn",SqlDbType.VarChar,5),
                    new SqlParameter("@p_CompatOldFirmware",SqlDbType.NVarChar,5),//兼容性设置
                    new SqlParameter("@p_ParamValues",SqlDbType.Binary),
                    new SqlParameter("@p_WirelessSSID",SqlDbType.VarChar,50),
                    new SqlParameter("@p_WirelessKey",SqlDbType.VarChar,50),
                    new SqlParameter("@p_WirelessAddr",SqlDbType.VarChar,50),
                    new SqlParameter("@p_WirelessMask",SqlDbType.VarChar,50),
                    new SqlParameter("@p_WirelessGateWay",SqlDbType.VarChar,50),
                    new SqlParameter("@p_IsWireless",SqlDbType.Bit),
                    new SqlParameter("@p_ACFun",SqlDbType.Int,4),
					new SqlParameter("@p_ID", SqlDbType.Int,4),
					new SqlParameter("@p_BiometricType",SqlDbType.NVarChar,100),
					new SqlParameter("@p_BiometricVersion",SqlDbType.NVarChar,100),
					new SqlParameter("@p_BiometricMaxCount",SqlDbType.NVarChar,100),
                    new SqlParameter("@p_BiometricUsedCount",SqlDbType.NVarChar,100),
                           new SqlParameter("@p_WIFI",SqlDbType.Int, 4),
                           new SqlParameter("@p_WIFIOn",SqlDbType.Int, 4),
                           new SqlParameter("@p_WIFIDHCP",SqlDbType.Int, 4)};
			// The indexes follow this method's own array, not Add's. Indexes 0 to 120 and 126 to
			// 127 match Add; 121 to 125 take the wireless values in the order SSID, Key, Addr,
			// Mask, GateWay; from 128 on everything is offset by the ID parameter.
			parameters[0].Value = model.MachineAlias;
			parameters[1].Value = model.IP;
			parameters[2].Value = model.SerialPort;
			parameters[3].Value = model.Port;
			parameters[4].Value = model.Baudrate;
			parameters[5].Value = model.IsHost;
			parameters[6].Value = model.Enabled;
			parameters[7].Value = model.CommPassword;
			parameters[8].Value = model.UILanguage;
			parameters[9].Value = model.DateFormat;
			parameters[10].Value = model.InOutRecordWarn;
			parameters[11].Value = model.Idle;
			parameters[12].Value = model.Voice;
			parameters[13].Value = model.managercount;
			parameters[14].Value = model.usercount;
			parameters[15].Value = model.fingercount;
			parameters[16].Value = model.SecretCount;
			parameters[17].Value = model.FirmwareVersion;
			parameters[18].Value = model.ProductType;
			parameters[19].Value = model.LockControl;
			parameters[20].Value = model.Purpose;
			parameters[21].Value = model.ProduceKind;
			parameters[22].Value = model.sn;
			parameters[23].Value = model.PhotoStamp;
			parameters[24].Value = model.IsIfChangeConfigServer2;
			parameters[25].Value = model.pushver;
			parameters[26].Value = model.change_operator;
			parameters[27].Value = model.change_time;
			parameters[28].Value = model.create_operator;
			parameters[29].Value = model.create_time;
			parameters[30].Value = model.delete_operator;
			parameters[31].Value = model.delete_time;
			parameters[32].Value = model.status;
			parameters[33].Value = model.device_type;
			parameters[34].Value = model.last_activity;
			parameters[35].Value = model.trans_times;
			parameters[36].Value = model.TransInterval;
			parameters[37].Value = model.log_stamp;
			parameters[38].Value = model.oplog_stamp;
			parameters[39].Value = model.photo_stamp;
			parameters[40].Value = model.UpdateDB;
			parameters[41].Value = model.device_name;
			parameters[42].Value = model.transaction_count;
			parameters[43].Value = model.main_time;
			parameters[44].Value = model.max_user_count;
			parameters[45].Value = model.max_finger_count;
			parameters[46].Value = model.max_attlog_count;
			parameters[47].Value = model.alg_ver;
			parameters[48].Value = model.flash_size;
			parameters[49].Value = model.free_flash_size;
			parameters[50].Value = model.language;
			parameters[51].Value = model.lng_encode;
			parameters[52].Value = model.volume;
			parameters[53].Value = model.is_tft;
			parameters[54].Value = model.platform;
			parameters[55].Value = model.brightness;
			parameters[56].Value = model.oem_vendor;
			parameters[57].Value = model.city;
			parameters[58].Value = model.AccFun;
			parameters[59].Value = model.TZAdj;
			parameters[60].Value = model.comm_type;
			parameters[61].Value = model.agent_ipaddress;
			parameters[62].Value = model.subnet_mask;
			parameters[63].Value = model.gateway;
			parameters[64].Value = model.area_id;
			parameters[65].Value = model.acpanel_type;
			parameters[66].Value = model.sync_time;
			parameters[67].Value = model.four_to_two;
			parameters[68].Value = model.video_login;
			parameters[69].Value = model.fp_mthreshold;
			parameters[70].Value = model.FpVersion;
			parameters[71].Value = model.max_comm_size;
			parameters[72].Value = model.max_comm_count;
			parameters[73].Value = model.realtime;
			parameters[74].Value = model.delay;
			parameters[75].Value = model.encrypt;
			parameters[76].Value = model.dstime_id;
			parameters[77].Value = model.door_count;
			parameters[78].Value = model.reader_count;
			parameters[79].Value = model.aux_in_count;
			parameters[80].Value = model.aux_out_count;
			parameters[81].Value = model.IsOnlyRFMachine;
            parameters[82].Value = model.ConnectType;
            parameters[83].Value = model.MachineNumber;
			parameters[84].Value = model.alias;
			parameters[85].Value = model.ipaddress;
			parameters[86].Value = model.com_port;
			parameters[87].Value = model.com_address;
			parameters[88].Value = model.simpleEventType;
			parameters[89].Value = model.FvFunOn;
			parameters[90].Value = model.fvcount;
            parameters[91].Value = model.deviceOption;
			parameters[92].Value = model.DevSDKType;
            // Same NULL-or-bytes rule as in Add. Updating with an empty description stores NULL
            // rather than keeping the earlier bytes.
            if (string.IsNullOrEmpty(model.UDataTableDescription))
            {
                parameters[93].Value = DBNull.Value;
            }
            else
            {
                parameters[93].Value = Encoding.Default.GetBytes(model.UDataTableDescription);
            }
            parameters[94].Value = model.IsTFTMachine;
            parameters[95].Value = model.PinWidth;
            parameters[96].Value = model.UserExtFmt;
            parameters[97].Value = model.Only1_1Mode;
            parameters[98].Value = model.OnlyCheckCard;
            parameters[99].Value = model.MifireMustRegistered;
            parameters[100].Value = model.RFCardOn;
            parameters[101].Value = model.Mifire;
            parameters[102].Value = model.MifireId;
            parameters[103].Value = model.NetOn;
            parameters[104].Value = model.RS232On;
            parameters[105].Value = model.RS485On;
            parameters[106].Value = model.FreeType;
            parameters[107].Value = model.FreeTime;
            parameters[108].Value = model.NoDisplayFun;
            parameters[109].Value = model.VoiceTipsOn;
            parameters[110].Value = model.TOMenu;
            // As in Add, VOLUME supplies StdVolume, while the text volume column takes
            // model.volume at index 52.
            parameters[111].Value = model.VOLUME;
            parameters[112].Value = model.VRYVH;
            parameters[113].Value = model.KeyPadBeep;
            // Stores 1 or 0 for BatchUpdate, the same as the insert does.
            parameters[114].Value = (model.BatchUpdate) ? 1 : 0;
            parameters[115].Value = model.CardFun;
            parameters[116].Value = model.FaceFunOn;
            parameters[117].Value = model.FaceCount;
            parameters[118].Value = model.FingerFunOn;
            parameters[119].Value = model.CompatOldFirmware;
            parameters[120].Value = model.ParamValues;
            // This block pairs each wireless value with the declaration at the same index of this
            // array, whose order differs from Add's.
            parameters[121].Value = model.WirelessSSID;
            parameters[122].Value = model.WirelessKey;
            parameters[123].Value = model.WirelessAddr;
            parameters[124].Value = model.WirelessMask;
            parameters[125].Value = model.WirelessGateWay;
            parameters[126].Value = model.IsWireless;
            parameters[127].Value = model.ACFun;
			// model.ID fills the @p_ID parameter used only by the WHERE clause. The ID column
			// itself is never assigned, so an update cannot move a row to another key.
			parameters[128].Value = model.ID;
			parameters[129].Value = model.BiometricType;
			parameters[130].Value = model.BiometricVersion;
			parameters[131].Value = model.BiometricMaxCount;
			parameters[132].Value = model.BiometricUsedCount;
            parameters[133].Value = model.WIFI;
            parameters[134].Value = model.WIFIOn;
            parameters[135].Value = model.WIFIDHCP;
			// Success is judged only from the helper's row count. An ID that matches no row
			// changes nothing and returns false; a matching row counts as updated even when every
			// value equals what was stored.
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
		public bool Delete(int ID)
		{
			
			// Deletes the row first, using a typed ID parameter. The cleanup below runs only if
			// that delete reported at least one row, so an unknown ID leaves every related table
			// as it was and returns false.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from Machines ");
			strSql.Append(" where ID=@p_ID");
			SqlParameter[] parameters = {
					new SqlParameter("@p_ID", SqlDbType.Int,4)			};
			parameters[0].Value = ID;
			
			int rows = DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
			if (rows > 0)
			{
                #region Del_ACLinkAgeIO_Antiback_AccAuxiliary
                //删除关联的ACLinkAgeIO表记录---键组定义表
                AccLinkAgeIoDal AccLinkAgeIoDal = new AccLinkAgeIoDal();
                // Each related DAL is created fresh and asked to drop the records tied to this
                // device ID. The calls run one after another as separate operations:
                // AccLinkAgeIoDal, then AccAntibackDal, then AccInterlockDal.
                AccLinkAgeIoDal.DeleteByDevID(ID);

                //删除关联的ACAntiback表记录-----全局反潜
                AccAntibackDal Antiback = new AccAntibackDal();
                Antiback.DeleteByDevID(ID);

                //删除關聯的互鎖組
                AccInterlockDal AccInterlockDal = new AccInterlockDal();
                AccInterlockDal.DeleteByDevID(ID);


                // Only devcmds rows for this SN_id whose status is 0 are deleted; rows with any
                // other status stay. ID is an int, so the joined text can only contain digits and
                // an optional minus sign.
                DbHelperSQL.ExecuteSql("delete from devcmds where SN_id=" + ID+" and status=0 ");
                //删除关联的辅助输入输出表记录
                AccAuxiliaryDal accAuxDal = new AccAuxiliaryDal();
                // DeleteByMachineIdList takes a comma-separated list, so the single ID is passed
                // as its string form. DeleteList sends several IDs through the same call.
                accAuxDal.DeleteByMachineIdList(ID.ToString());
                #endregion
				// true reports that the machine row itself was deleted. The cleanup calls return
				// nothing that is checked here.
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
		public bool DeleteList(string IDlist )
		{
            // Rebuilds the caller's list from whole integers only, so that only canonical numbers
            // reach the IN clause below.
            List<string> idValues = new List<string>();
            // A null IDlist is treated as empty. Splitting an empty string gives one empty item,
            // which fails to parse and is dropped.
            foreach (string item in (IDlist ?? "").Split(','))
            {
                int id;
                // Each item is trimmed and must parse as a whole Int32. Text, decimals and values
                // outside the int range are dropped without any error. Writing id.ToString() back
                // normalises the text, so " 007" becomes "7".
                if (int.TryParse(item.Trim(), out id))
                {
                    idValues.Add(id.ToString());
                }
            }
            // When no item survives, no SQL runs and false is returned, the same result as a list
            // whose IDs match no rows.
            if (idValues.Count == 0)
            {
                return false;
            }
            // Example: the input " 3, x,7 ,," gives "3,7" and the statement "delete from Machines
            // where ID in (3,7)  ". Duplicates are kept, so "3,3" simply repeats 3 inside the IN
            // list.
            string safeIdList = string.Join(",", idValues);
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from Machines ");
            strSql.Append(" where ID in (" + safeIdList + ")  ");
            // Runs without parameters, since the list has already been reduced to integers joined
            // by commas.
            int rows = DbHelperSQL.ExecuteSql(strSql.ToString());
            if (rows > 0)
            {
                #region Del_IDlist_AccAuxiliary
                //删除关联的辅助输入输出表记录
                AccAuxiliaryDal accAuxDal = new AccAuxiliaryDal();
                // For the listed IDs only the auxiliary input/output records are cleared, using
                // the same normalised list the delete used. The linkage, antiback, interlock and
                // devcmds cleanup that Delete performs does not run on this path.
                accAuxDal.DeleteByMachineIdList(safeIdList);
                #endregion
				return true;
			}
			else
			{
				return false;
			}
		}


		/// <summary>
		/// 数据转换
		/// </summary>
		/// <param name="dr"></param>
		/// <returns></returns>
		public OBMEVAN.Data.Model.Machines DataConvert(DataRow dr)
		{
			// Builds a model from one row, field by field. A column is read only when its text
			// form is non-empty. The DataRow indexer returns DBNull.Value for SQL NULL, and DBNull
			// converts to an empty string, so the != "" test is what skips NULLs; the != null test
			// never fails for an existing column. Fields that are skipped keep whatever the
			// Machines constructor set.
			OBMEVAN.Data.Model.Machines model=new OBMEVAN.Data.Model.Machines();
					// Every column named here must exist in dr's table, except IsExtend, which is
					// checked with Columns.Contains. A row from a SELECT that leaves out any other
					// of these columns makes the indexer throw ArgumentException.
					if(dr["ID"]!=null && dr["ID"].ToString()!="")
					{
				// Numeric columns go through their text form and int.Parse or short.Parse. A value
				// that does not fit the target type throws OverflowException instead of being
				// skipped.
				model.ID=int.Parse(dr["ID"].ToString());
					}
					if(dr["MachineAlias"]!=null && dr["MachineAlias"].ToString()!="")
					{
				model.MachineAlias=dr["MachineAlias"].ToString();
					}
                    if (dr["ConnectType"] != null && dr["ConnectType"].ToString() != "")
                    {
                        model.ConnectType = int.Parse(dr["ConnectType"].ToString());
                    }
					if(dr["IP"]!=null && dr["IP"].ToString()!="")
					{
				model.IP=dr["IP"].ToString();
					}
					if(dr["SerialPort"]!=null && dr["SerialPort"].ToString()!="")
					{
				model.SerialPort=int.Parse(dr["SerialPort"].ToString());
					}
					if(dr["Port"]!=null && dr["Port"].ToString()!="")
					{
				model.Port=int.Parse(dr["Port"].ToString());
					}
					if(dr["Baudrate"]!=null && dr["Baudrate"].ToString()!="")
					{
				model.Baudrate=int.Parse(dr["Baudrate"].ToString());
					}
					if(dr["MachineNumber"]!=null && dr["MachineNumber"].ToString()!="")
					{
				model.MachineNumber=int.Parse(dr["MachineNumber"].ToString());
					}
					if(dr["IsHost"]!=null && dr["IsHost"].ToString()!="")
					{
					// Flags count as true for "1" or for "true" in any case. A bit column's text
					// is "True" or "False", and an int column gives digits, so 0, 2 and "False"
					// all read as false. The same rule applies to Enabled, sync_time, four_to_two,
					// realtime, encrypt, IsTFTMachine and IsWireless.
					if((dr["IsHost"].ToString()=="1")||(dr["IsHost"].ToString().ToLower()=="true"))
					{
				model.IsHost=true;
					}
					else
					{
						model.IsHost=false;
					}
					}
					if(dr["Enabled"]!=null && dr["Enabled"].ToString()!="")
					{
					if((dr["Enabled"].ToString()=="1")||(dr["Enabled"].ToString().ToLower()=="true"))
					{
				model.Enabled=true;
					}
					else
					{
						model.Enabled=false;
					}
					}
					if(dr["CommPassword"]!=null && dr["CommPassword"].ToString()!="")
					{
				model.CommPassword=dr["CommPassword"].ToString();
					}
					if(dr["UILanguage"]!=null && dr["UILanguage"].ToString()!="")
					{
				// These columns are SmallInt, and short.Parse matches the short properties on the
				// model.
				model.UILanguage=short.Parse(dr["UILanguage"].ToString());
					}
					if(dr["DateFormat"]!=null && dr["DateFormat"].ToString()!="")
					{
				model.DateFormat=short.Parse(dr["DateFormat"].ToString());
					}
					if(dr["InOutRecordWarn"]!=null && dr["InOutRecordWarn"].ToString()!="")
					{
				model.InOutRecordWarn=short.Parse(dr["InOutRecordWarn"].ToString());
					}
					if(dr["Idle"]!=null && dr["Idle"].ToString()!="")
					{
				model.Idle=short.Parse(dr["Idle"].ToString());
					}
					if(dr["Voice"]!=null && dr["Voice"].ToString()!="")
					{
				model.Voice=short.Parse(dr["Voice"].ToString());
					}
					if(dr["managercount"]!=null && dr["managercount"].ToString()!="")
					{
				model.managercount=int.Parse(dr["managercount"].ToString());
					}
					if(dr["usercount"]!=null && dr["usercount"].ToString()!="")
					{
				model.usercount=int.Parse(dr["usercount"].ToString());
					}
					if(dr["fingercount"]!=null && dr["fingercount"].ToString()!="")
					{
				model.fingercount=int.Parse(dr["fingercount"].ToString());
					}
					if(dr["SecretCount"]!=null && dr["SecretCount"].ToString()!="")
					{
				model.SecretCount=int.Parse(dr["SecretCount"].ToString());
					}
                    // ACFun and the AccFun column read further down are two separate columns with
                    // two separate model members.
                    if (dr["ACFun"] != null && dr["ACFun"].ToString() != "")
                    {
                        model.ACFun = int.Parse(dr["ACFun"].ToString());
                    }
					if(dr["FirmwareVersion"]!=null && dr["FirmwareVersion"].ToString()!="")
					{
				model.FirmwareVersion=dr["FirmwareVersion"].ToString();
					}
					if(dr["ProductType"]!=null && dr["ProductType"].ToString()!="")
					{
				model.ProductType=dr["ProductType"].ToString();
					}
					if(dr["LockControl"]!=null && dr["LockControl"].ToString()!="")
					{
				model.LockControl=short.Parse(dr["LockControl"].ToString());
					}
					if(dr["Purpose"]!=null && dr["Purpose"].ToString()!="")
					{
				model.Purpose=short.Parse(dr["Purpose"].ToString());
					}
					if(dr["ProduceKind"]!=null && dr["ProduceKind"].ToString()!="")
					{
				model.ProduceKind=int.Parse(dr["ProduceKind"].ToString());
					}
					if(dr["sn"]!=null && dr["sn"].ToString()!="")
					{
				model.sn=dr["sn"].ToString();
					}
					if(dr["PhotoStamp"]!=null && dr["PhotoStamp"].ToString()!="")
					{
				model.PhotoStamp=dr["PhotoStamp"].ToString();
					}
					if(dr["IsIfChangeConfigServer2"]!=null && dr["IsIfChangeConfigServer2"].ToString()!="")
					{
				model.IsIfChangeConfigServer2=int.Parse(dr["IsIfChangeConfigServer2"].ToString());
					}
					if(dr["pushver"]!=null && dr["pushver"].ToString()!="")
					{
				model.pushver=int.Parse(dr["pushver"].ToString());
					}
					if(dr["change_operator"]!=null && dr["change_operator"].ToString()!="")
					{
				model.change_operator=dr["change_operator"].ToString();
					}
					if(dr["change_time"]!=null && dr["change_time"].ToString()!="")
					{
				// Dates are rebuilt from their text with DateTime.Parse, and both ToString and
				// Parse use the current culture, so the round trip stays within one culture
				// setting. The default text form prints whole seconds, so 12:30:45.678 reads back
				// as 12:30:45.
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
					if(dr["status"]!=null && dr["status"].ToString()!="")
					{
				model.status=int.Parse(dr["status"].ToString());
					}
					if(dr["device_type"]!=null && dr["device_type"].ToString()!="")
					{
				model.device_type=int.Parse(dr["device_type"].ToString());
					}
					if(dr["last_activity"]!=null && dr["last_activity"].ToString()!="")
					{
				model.last_activity=DateTime.Parse(dr["last_activity"].ToString());
					}
					if(dr["trans_times"]!=null && dr["trans_times"].ToString()!="")
					{
				model.trans_times=dr["trans_times"].ToString();
					}
					if(dr["TransInterval"]!=null && dr["TransInterval"].ToString()!="")
					{
				model.TransInterval=int.Parse(dr["TransInterval"].ToString());
					}
					if(dr["log_stamp"]!=null && dr["log_stamp"].ToString()!="")
					{
				model.log_stamp=dr["log_stamp"].ToString();
					}
					if(dr["oplog_stamp"]!=null && dr["oplog_stamp"].ToString()!="")
					{
				// A binary column arrives as byte[], and its text form is the type name, which is
				// never empty. Any non-NULL value therefore passes the test and is cast directly,
				// while a NULL skips the cast.
				model.oplog_stamp=(byte[])dr["oplog_stamp"];
					}
					if(dr["photo_stamp"]!=null && dr["photo_stamp"].ToString()!="")
					{
				model.photo_stamp=(byte[])dr["photo_stamp"];
					}
					if(dr["UpdateDB"]!=null && dr["UpdateDB"].ToString()!="")
					{
				model.UpdateDB=dr["UpdateDB"].ToString();
					}
					if(dr["device_name"]!=null && dr["device_name"].ToString()!="")
					{
				model.device_name=dr["device_name"].ToString();
					}
					if(dr["transaction_count"]!=null && dr["transaction_count"].ToString()!="")
					{
				model.transaction_count=int.Parse(dr["transaction_count"].ToString());
					}
					if(dr["main_time"]!=null && dr["main_time"].ToString()!="")
					{
				model.main_time=dr["main_time"].ToString();
					}
					if(dr["max_user_count"]!=null && dr["max_user_count"].ToString()!="")
					{
				model.max_user_count=int.Parse(dr["max_user_count"].ToString());
					}
					if(dr["max_finger_count"]!=null && dr["max_finger_count"].ToString()!="")
					{
				model.max_finger_count=int.Parse(dr["max_finger_count"].ToString());
					}
					if(dr["max_attlog_count"]!=null && dr["max_attlog_count"].ToString()!="")
					{
				model.max_attlog_count=int.Parse(dr["max_attlog_count"].ToString());
					}
					if(dr["alg_ver"]!=null && dr["alg_ver"].ToString()!="")
					{
				model.alg_ver=dr["alg_ver"].ToString();
					}
					if(dr["flash_size"]!=null && dr["flash_size"].ToString()!="")
					{
				model.flash_size=dr["flash_size"].ToString();
					}
					if(dr["free_flash_size"]!=null && dr["free_flash_size"].ToString()!="")
					{
				model.free_flash_size=dr["free_flash_size"].ToString();
					}
					if(dr["language"]!=null && dr["language"].ToString()!="")
					{
				model.language=dr["language"].ToString();
					}
					if(dr["lng_encode"]!=null && dr["lng_encode"].ToString()!="")
					{
				model.lng_encode=dr["lng_encode"].ToString();
					}
					if(dr["volume"]!=null && dr["volume"].ToString()!="")
					{
				model.volume=dr["volume"].ToString();
					}
					if(dr["is_tft"]!=null && dr["is_tft"].ToString()!="")
					{
				model.is_tft=dr["is_tft"].ToString();
					}
					if(dr["platform"]!=null && dr["platform"].ToString()!="")
					{
				model.platform=dr["platform"].ToString();
					}
					if(dr["brightness"]!=null && dr["brightness"].ToString()!="")
					{
				model.brightness=dr["brightness"].ToString();
					}
					if(dr["oem_vendor"]!=null && dr["oem_vendor"].ToString()!="")
					{
				model.oem_vendor=dr["oem_vendor"].ToString();
					}
					if(dr["city"]!=null && dr["city"].ToString()!="")
					{
				model.city=dr["city"].ToString();
					}
					if(dr["AccFun"]!=null && dr["AccFun"].ToString()!="")
					{
				model.AccFun=int.Parse(dr["AccFun"].ToString());
					}
					if(dr["TZAdj"]!=null && dr["TZAdj"].ToString()!="")
					{
				model.TZAdj=int.Parse(dr["TZAdj"].ToString());
					}
					if(dr["comm_type"]!=null && dr["comm_type"].ToString()!="")
					{
				model.comm_type=int.Parse(dr["comm_type"].ToString());
					}
					if(dr["agent_ipaddress"]!=null && dr["agent_ipaddress"].ToString()!="")
					{
				model.agent_ipaddress=dr["agent_ipaddress"].ToString();
					}
					if(dr["subnet_mask"]!=null && dr["subnet_mask"].ToString()!="")
					{
				model.subnet_mask=dr["subnet_mask"].ToString();
					}
					if(dr["gateway"]!=null && dr["gateway"].ToString()!="")
					{
				model.gateway=dr["gateway"].ToString();
					}
					if(dr["area_id"]!=null && dr["area_id"].ToString()!="")
					{
				model.area_id=int.Parse(dr["area_id"].ToString());
					}
					if(dr["acpanel_type"]!=null && dr["acpanel_type"].ToString()!="")
					{
				model.acpanel_type=int.Parse(dr["acpanel_type"].ToString());
					}
					if(dr["sync_time"]!=null && dr["sync_time"].ToString()!="")
					{
					if((dr["sync_time"].ToString()=="1")||(dr["sync_time"].ToString().ToLower()=="true"))
					{
				model.sync_time=true;
					}
					else
					{
						model.sync_time=false;
					}
					}
					if(dr["four_to_two"]!=null && dr["four_to_two"].ToString()!="")
					{
					if((dr["four_to_two"].ToString()=="1")||(dr["four_to_two"].ToString().ToLower()=="true"))
					{
				model.four_to_two=true;
					}
					else
					{
						model.four_to_two=false;
					}
					}
					if(dr["video_login"]!=null && dr["video_login"].ToString()!="")
					{
				model.video_login=dr["video_login"].ToString();
					}
					if(dr["fp_mthreshold"]!=null && dr["fp_mthreshold"].ToString()!="")
					{
				model.fp_mthreshold=int.Parse(dr["fp_mthreshold"].ToString());
					}
					if(dr["Fpversion"]!=null && dr["Fpversion"].ToString()!="")
					{
				// The column is spelled Fpversion and fills the model's FpVersion.
				model.FpVersion=int.Parse(dr["Fpversion"].ToString());
					}
					if(dr["max_comm_size"]!=null && dr["max_comm_size"].ToString()!="")
					{
				model.max_comm_size=int.Parse(dr["max_comm_size"].ToString());
					}
					if(dr["max_comm_count"]!=null && dr["max_comm_count"].ToString()!="")
					{
				model.max_comm_count=int.Parse(dr["max_comm_count"].ToString());
					}
					if(dr["realtime"]!=null && dr["realtime"].ToString()!="")
					{
					if((dr["realtime"].ToString()=="1")||(dr["realtime"].ToString().ToLower()=="true"))
					{
				model.realtime=true;
					}
					else
					{
						model.realtime=false;
					}
					}
					if(dr["delay"]!=null && dr["delay"].ToString()!="")
					{
				model.delay=int.Parse(dr["delay"].ToString());
					}
					
					if(dr["encrypt"]!=null && dr["encrypt"].ToString()!="")
					{
					if((dr["encrypt"].ToString()=="1")||(dr["encrypt"].ToString().ToLower()=="true"))
					{
				model.encrypt=true;
					}
					else
					{
						model.encrypt=false;
					}
					}
					if(dr["dstime_id"]!=null && dr["dstime_id"].ToString()!="")
					{
				model.dstime_id=int.Parse(dr["dstime_id"].ToString());
					}
					if(dr["door_count"]!=null && dr["door_count"].ToString()!="")
					{
				model.door_count=int.Parse(dr["door_count"].ToString());
					}
					if(dr["reader_count"]!=null && dr["reader_count"].ToString()!="")
					{
				model.reader_count=int.Parse(dr["reader_count"].ToString());
					}
					if(dr["aux_in_count"]!=null && dr["aux_in_count"].ToString()!="")
					{
				model.aux_in_count=int.Parse(dr["aux_in_count"].ToString());
					}
					if(dr["aux_out_count"]!=null && dr["aux_out_count"].ToString()!="")
					{
				model.aux_out_count=int.Parse(dr["aux_out_count"].ToString());
					}
					if(dr["IsOnlyRFMachine"]!=null && dr["IsOnlyRFMachine"].ToString()!="")
					{
				model.IsOnlyRFMachine=int.Parse(dr["IsOnlyRFMachine"].ToString());
					}
					
					if(dr["alias"]!=null && dr["alias"].ToString()!="")
					{
				model.alias=dr["alias"].ToString();
					}
					if(dr["ipaddress"]!=null && dr["ipaddress"].ToString()!="")
					{
				model.ipaddress=dr["ipaddress"].ToString();
					}
					if(dr["com_port"]!=null && dr["com_port"].ToString()!="")
					{
				model.com_port=int.Parse(dr["com_port"].ToString());
					}
					if(dr["com_address"]!=null && dr["com_address"].ToString()!="")
					{
				model.com_address=int.Parse(dr["com_address"].ToString());
					}
                    if (dr["SimpleEventType"] != null && dr["SimpleEventType"].ToString() != "")
                    {
                        model.simpleEventType = int.Parse(dr["SimpleEventType"].ToString());
                    }
                    if (dr["FvFunOn"] != null && dr["FvFunOn"].ToString() != "")
                    {
                        model.FvFunOn = int.Parse(dr["FvFunOn"].ToString());
                    }
                    if (dr["fvcount"] != null && dr["fvcount"].ToString() != "")
                    {
                        // fvcount is stored as SmallInt but read through int.Parse into the model.
                        model.fvcount = int.Parse(dr["fvcount"].ToString());
                    }
                    if (dr["deviceOption"] != null && dr["deviceOption"].ToString() != "")
                    {
                        // deviceOption comes back as the raw bytes that Add and Update bound as
                        // Binary.
                        model.deviceOption = (byte[])dr["deviceOption"];
                    }

					if(dr["DevSDKType"]!=null && dr["DevSDKType"].ToString()!="")
					{
                        int tempSDKType;
                        // When the text does not parse, TryParse leaves tempSDKType at 0, and 0 is
                        // inside the accepted range of 0 to 2. Unparsable text therefore becomes
                        // (SDKType)0.
                        int.TryParse(dr["DevSDKType"].ToString(), out tempSDKType);
                        if (tempSDKType >=0 && tempSDKType <= 2)
                        {
                            model.DevSDKType = (OBMEVAN.Data.Model.SDKType)tempSDKType;
                        }
                        else
                        {
                            // Only a parsed value outside 0 to 2, such as 5 or -1, falls back to
                            // SDKType.StandardSDK.
                            model.DevSDKType = OBMEVAN.Data.Model.SDKType.StandardSDK;
                        }
					}
					if(dr["UTableDesc"]!=null && dr["UTableDesc"].ToString()!="")
					{
                        // Decodes with the same Encoding.Default that Add and Update used to
                        // encode. A NULL, which is what Add stores for an empty description, skips
                        // this line and leaves UDataTableDescription at the model default.
                        model.UDataTableDescription = Encoding.Default.GetString((byte[])dr["UTableDesc"]);
					}
					if(dr["IsTFTMachine"]!=null && dr["IsTFTMachine"].ToString()!="")
					{
					if((dr["IsTFTMachine"].ToString()=="1")||(dr["IsTFTMachine"].ToString().ToLower()=="true"))
					{
				model.IsTFTMachine=true;
					}
					else
					{
						model.IsTFTMachine=false;
					}
					}
					if(dr["PinWidth"]!=null && dr["PinWidth"].ToString()!="")
					{
				model.PinWidth=int.Parse(dr["PinWidth"].ToString());
					}
					if(dr["UserExtFmt"]!=null && dr["UserExtFmt"].ToString()!="")
					{
				model.UserExtFmt=int.Parse(dr["UserExtFmt"].ToString());
					}
					
					if(dr["Only1_1Mode"]!=null && dr["Only1_1Mode"].ToString()!="")
					{
                        model.Only1_1Mode = int.Parse(dr["Only1_1Mode"].ToString());
					}
					if(dr["OnlyCheckCard"]!=null && dr["OnlyCheckCard"].ToString()!="")
					{
				model.OnlyCheckCard=int.Parse(dr["OnlyCheckCard"].ToString());
					}
					if(dr["MifireMustRegistered"]!=null && dr["MifireMustRegistered"].ToString()!="")
					{
				model.MifireMustRegistered=int.Parse(dr["MifireMustRegistered"].ToString());
					}
					if(dr["RFCardOn"]!=null && dr["RFCardOn"].ToString()!="")
					{
				model.RFCardOn=int.Parse(dr["RFCardOn"].ToString());
					}
					if(dr["Mifire"]!=null && dr["Mifire"].ToString()!="")
					{
				model.Mifire=int.Parse(dr["Mifire"].ToString());
					}
					if(dr["MifireId"]!=null && dr["MifireId"].ToString()!="")
					{
				model.MifireId=int.Parse(dr["MifireId"].ToString());
					}
					if(dr["NetOn"]!=null && dr["NetOn"].ToString()!="")
					{
				model.NetOn=int.Parse(dr["NetOn"].ToString());
					}
					
					if(dr["RS232On"]!=null && dr["RS232On"].ToString()!="")
					{
				model.RS232On=int.Parse(dr["RS232On"].ToString());
					}
					
					if(dr["RS485On"]!=null && dr["RS485On"].ToString()!="")
					{
				model.RS485On=int.Parse(dr["RS485On"].ToString());
					}
					
					
					
					if(dr["FreeType"]!=null && dr["FreeType"].ToString()!="")
					{
				model.FreeType=int.Parse(dr["FreeType"].ToString());
					}
					
					
					if(dr["FreeTime"]!=null && dr["FreeTime"].ToString()!="")
					{
				model.FreeTime=int.Parse(dr["FreeTime"].ToString());
					}
					
					
					if(dr["NoDisplayFun"]!=null && dr["NoDisplayFun"].ToString()!="")
					{
				model.NoDisplayFun=int.Parse(dr["NoDisplayFun"].ToString());
					}
					
					
					if(dr["VoiceTipsOn"]!=null && dr["VoiceTipsOn"].ToString()!="")
					{
				model.VoiceTipsOn=int.Parse(dr["VoiceTipsOn"].ToString());
					}
					
					
					if(dr["TOMenu"]!=null && dr["TOMenu"].ToString()!="")
					{
				model.TOMenu=int.Parse(dr["TOMenu"].ToString());
					}
					
					
					if(dr["StdVolume"]!=null && dr["StdVolume"].ToString()!="")
					{
				// The StdVolume column fills the upper-case VOLUME member. The text volume column
				// was read into volume above.
				model.VOLUME=int.Parse(dr["StdVolume"].ToString());
					}
					
					
					if(dr["VRYVH"]!=null && dr["VRYVH"].ToString()!="")
					{
				model.VRYVH=int.Parse(dr["VRYVH"].ToString());
					}
					
					
					if(dr["KeyPadBeep"]!=null && dr["KeyPadBeep"].ToString()!="")
					{
				model.KeyPadBeep=int.Parse(dr["KeyPadBeep"].ToString());
					}
                    
					
					if(dr["BatchUpdate"]!=null && dr["BatchUpdate"].ToString()!="")
					{
				// Any positive stored value reads as true; 0 and negative values read as false.
				model.BatchUpdate=(int.Parse(dr["BatchUpdate"].ToString())>0);
					}
					if(dr["CardFun"]!=null && dr["CardFun"].ToString()!="")
					{
				model.CardFun=int.Parse(dr["CardFun"].ToString());
					}
                    if (dr["FaceFunOn"] != null && dr["FaceFunOn"].ToString() != "")
                    {
                        model.FaceFunOn = int.Parse(dr["FaceFunOn"].ToString());
                    }
                    if (dr["FaceCount"] != null && dr["FaceCount"].ToString() != "")
                    {
                        model.FaceCount = int.Parse(dr["FaceCount"].ToString());
                    }
                    if (dr["FingerFunOn"] != null && dr["FingerFunOn"].ToString() != "")
                    {
                        model.FingerFunOn = dr["FingerFunOn"].ToString();
                    }
                    if (dr["CompatOldFirmware"] != null && dr["CompatOldFirmware"].ToString() != "")
                    {
                        model.CompatOldFirmware = dr["CompatOldFirmware"].ToString();
                    }
                    if (dr["ParamValues"] != null && dr["ParamValues"].ToString() != "")
                    {
                        // ParamValues is kept as raw bytes and cast directly, like the other
                        // binary columns.
                        model.ParamValues = (byte[])dr["ParamValues"];
                    }
                    if (dr["WirelessSSID"] != null && dr["WirelessSSID"].ToString() != "")
                    {
                        model.WirelessSSID = dr["WirelessSSID"].ToString();
                    }
                    if (dr["WirelessKey"] != null && dr["WirelessKey"].ToString() != "")
                    {
                        model.WirelessKey = dr["WirelessKey"].ToString();
                    }
                    if (dr["WirelessAddr"] != null && dr["WirelessAddr"].ToString() != "")
                    {
                        model.WirelessAddr = dr["WirelessAddr"].ToString();
                    }
                    if (dr["WirelessMask"] != null && dr["WirelessMask"].ToString() != "")
                    {
                        model.WirelessMask = dr["WirelessMask"].ToString();
                    }
                    if (dr["WirelessGateWay"] != null && dr["WirelessGateWay"].ToString() != "")
                    {
                        model.WirelessGateWay = dr["WirelessGateWay"].ToString();
                    }
                    if (dr["IsWireless"] != null && dr["IsWireless"].ToString() != "")
                    {
                        if ((dr["IsWireless"].ToString() == "1") || (dr["IsWireless"].ToString().ToLower() == "true"))
                        {
                            model.IsWireless = true;
                        }
                        else
                        {
                            model.IsWireless = false;
                        }
                    }
					if(dr["BiometricType"]!=null && dr["BiometricType"].ToString()!="")
					{
				model.BiometricType=dr["BiometricType"].ToString();
					}
					if(dr["BiometricVersion"]!=null && dr["BiometricVersion"].ToString()!="")
					{
				model.BiometricVersion=dr["BiometricVersion"].ToString();
					}
					if(dr["BiometricMaxCount"]!=null && dr["BiometricMaxCount"].ToString()!="")
					{
				model.BiometricMaxCount=dr["BiometricMaxCount"].ToString();
					}
					if(dr["BiometricUsedCount"]!=null && dr["BiometricUsedCount"].ToString()!="")
					{
				model.BiometricUsedCount=dr["BiometricUsedCount"].ToString();
                    }
                    // Unlike most columns, these three are set to 0 explicitly when NULL, so a
                    // NULL always yields 0 whatever the model's default is.
                    if (dr["WIFI"] != null && dr["WIFI"].ToString() != "") model.WIFI = int.Parse(dr["WIFI"].ToString()); else model.WIFI = 0;
                    if (dr["WIFIOn"] != null && dr["WIFIOn"].ToString() != "") model.WIFIOn = int.Parse(dr["WIFIOn"].ToString()); else model.WIFIOn = 0;
                    if (dr["WIFIDHCP"] != null && dr["WIFIDHCP"].ToString() != "") model.WIFIDHCP = int.Parse(dr["WIFIDHCP"].ToString()); else model.WIFIDHCP = 0;
                    // Guarded with Columns.Contains, so a row from a query that does not select
                    // IsExtend still converts and gets 0. Text that is empty or only whitespace
                    // also gives 0.
                    if (dr.Table.Columns.Contains("IsExtend") && dr["IsExtend"] != null && !string.IsNullOrWhiteSpace(dr["IsExtend"].ToString()))
				{
					model.IsExtend = int.Parse(dr["IsExtend"].ToString());
				}
				else
				{
					model.IsExtend = 0;
				}
					
			// Never null: a row in which every column is NULL still produces a model, holding
			// defaults except for the fields that were forced to 0.
			return model;
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public OBMEVAN.Data.Model.Machines GetModel(int ID)
		{
			
			// Selects one row by ID. The int is written straight into the text, so only digits and
			// an optional sign can appear. The SELECT list must contain every column DataConvert
			// reads other than IsExtend, or the conversion throws.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  ");
			strSql.Append(" [ID],[MachineAlias],[ConnectType],[IP],[SerialPort],[Port],[Baudrate],[MachineNumber],[IsHost],[Enabled],[CommPassword],UILanguage,DateFormat,InOutRecordWarn,Idle,[Voice],managercount,usercount,fingercount,SecretCount,FirmwareVersion,ProductType,LockControl,Purpose,ProduceKind,sn,PhotoStamp,IsIfChangeConfigServer2,pushver,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,[status],device_type,last_activity,trans_times,TransInterval,log_stamp,oplog_stamp,photo_stamp,UpdateDB,device_name,transaction_count,main_time,max_user_count,max_finger_count,max_attlog_count,alg_ver,flash_size,free_flash_size,[language],lng_encode,volume,is_tft,platform,brightness,oem_vendor,[city],AccFun,TZAdj,comm_type,agent_ipaddress,subnet_mask,gateway,area_id,acpanel_type,sync_time,four_to_two,video_login,fp_mthreshold,[Fpversion],max_comm_size,max_comm_count,realtime,delay,encrypt,dstime_id,door_count,reader_count,aux_in_count,aux_out_count,IsOnlyRFMachine,alias,[ipaddress],com_port,com_address,SimpleEventType,FvFunOn,fvcount,deviceOption ");
			strSql.Append(",DevSDKType,UTableDesc,IsTFTMachine,PinWidth,UserExtFmt ");
          // The FP1_ and Face1_ threshold columns are selected as well, although DataConvert does
          // not read them.
          strSql.Append(",[FP1_NThreshold],[FP1_1Threshold],[Face1_NThreshold],[Face1_1Threshold],[Only1_1Mode],[OnlyCheckCard],[MifireMustRegistered],[RFCardOn],[Mifire],[MifireId],[NetOn],[RS232On],[RS485On],[FreeType],[FreeTime],[NoDisplayFun],[VoiceTipsOn],[TOMenu],[StdVolume],[VRYVH],[KeyPadBeep],[BatchUpdate],CardFun,FaceFunOn,FaceCount,FingerFunOn,CompatOldFirmware,ParamValues ");
          strSql.Append(",WirelessSSID,WirelessKey,WirelessAddr,WirelessMask,WirelessGateWay,IsWireless,ACFun ");
          strSql.Append(",[BiometricType],[BiometricVersion],[BiometricMaxCount],[BiometricUsedCount],WIFI,WIFIOn,WIFIDHCP,IsExtend");
			strSql.Append(" from Machines ");
			strSql.Append(" where ID="+ID+"" );
            // Null is returned when the helper gives no DataSet, no table or no row. Only the
            // first row is converted.
            DataSet ds = DbHelperSQL.Query(strSql.ToString());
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
			// Returns the raw DataSet with the same columns as GetModel; callers who want models
			// pass rows to DataConvert themselves. Every column DataConvert reads is included, so
			// any returned row can be converted.
			StringBuilder strSql=new StringBuilder();
            strSql.Append("select ID,MachineAlias,ConnectType,IP,SerialPort,Port,Baudrate,MachineNumber,IsHost,Enabled,CommPassword,UILanguage,DateFormat,InOutRecordWarn,Idle,Voice,managercount,usercount,fingercount,SecretCount,FirmwareVersion,ProductType,LockControl,Purpose,ProduceKind,sn,PhotoStamp,IsIfChangeConfigServer2,pushver,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,device_type,last_activity,trans_times,TransInterval,log_stamp,oplog_stamp,photo_stamp,UpdateDB,device_name,transaction_count,main_time,max_user_count,max_finger_count,max_attlog_count,alg_ver,flash_size,free_flash_size,language,lng_encode,volume,is_tft,platform,brightness,oem_vendor,city,AccFun,TZAdj,comm_type,agent_ipaddress,subnet_mask,gateway,area_id,acpanel_type,sync_time,four_to_two,video_login,fp_mthreshold,Fpversion,max_comm_size,max_comm_count,realtime,delay,encrypt,dstime_id,door_count,reader_count,aux_in_count,aux_out_count,IsOnlyRFMachine,alias,ipaddress,com_port,com_address,SimpleEventType,FvFunOn,fvcount,deviceOption ");
			strSql.Append(",DevSDKType,UTableDesc,IsTFTMachine,PinWidth,UserExtFmt ");
			strSql.Append(",[FP1_NThreshold],[FP1_1Threshold],[Face1_NThreshold],[Face1_1Threshold],[Only1_1Mode],[OnlyCheckCard],[MifireMustRegistered],[RFCardOn],[Mifire],[MifireId],[NetOn],[RS232On],[RS485On],[FreeType],[FreeTime],[NoDisplayFun],[VoiceTipsOn],[TOMenu],[StdVolume],[VRYVH],[KeyPadBeep],[BatchUpdate],CardFun,FaceFunOn,FaceCount,FingerFunOn,CompatOldFirmware,ParamValues ");
			strSql.Append(",WirelessSSID,WirelessKey,WirelessAddr,WirelessMask,WirelessGateWay,IsWireless,ACFun ");
			strSql.Append(",[BiometricType],[BiometricVersion],[BiometricMaxCount],[BiometricUsedCount],WIFI,WIFIOn,WIFIDHCP,IsExtend");
			strSql.Append(" FROM Machines ");
			// strWhere must not be null because Trim is called on it. An empty or whitespace-only
			// value returns every row; anything else is placed after WHERE exactly as given.
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return DbHelperSQL.Query(strSql.ToString());
		}

		/// <summary>
		/// 获得前几行数据
		/// </summary>
		public DataSet GetList(int Top,string strWhere,string filedOrder)
		{
            
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select ");
			// A positive Top adds "top n" right after select, while zero or a negative value
			// returns every matching row. Example: Top 5, an empty strWhere and "ID desc" give
			// "select  top 5 ID,... FROM Machines  order by ID desc".
			if(Top>0)
			{
				strSql.Append(" top "+Top.ToString());
			}
            // Same column list as the other read methods, so DataConvert accepts these rows too.
            strSql.Append(" ID,MachineAlias,ConnectType,IP,SerialPort,Port,Baudrate,MachineNumber,IsHost,Enabled,CommPassword,UILanguage,DateFormat,InOutRecordWarn,Idle,Voice,managercount,usercount,fingercount,SecretCount,FirmwareVersion,ProductType,LockControl,Purpose,ProduceKind,sn,PhotoStamp,IsIfChangeConfigServer2,pushver,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,device_type,last_activity,trans_times,TransInterval,log_stamp,oplog_stamp,photo_stamp,UpdateDB,device_name,transaction_count,main_time,max_user_count,max_finger_count,max_attlog_count,alg_ver,flash_size,free_flash_size,language,lng_encode,volume,is_tft,platform,brightness,oem_vendor,city,AccFun,TZAdj,comm_type,agent_ipaddress,subnet_mask,gateway,area_id,acpanel_type,sync_time,four_to_two,video_login,fp_mthreshold,Fpversion,max_comm_size,max_comm_count,realtime,delay,encrypt,dstime_id,door_count,reader_count,aux_in_count,aux_out_count,IsOnlyRFMachine,alias,ipaddress,com_port,com_address,SimpleEventType,FvFunOn,fvcount,deviceOption,DevSDKType,UTableDesc,IsTFTMachine,PinWidth,UserExtFmt ");
			strSql.Append(",[FP1_NThreshold],[FP1_1Threshold],[Face1_NThreshold],[Face1_1Threshold],[Only1_1Mode],[OnlyCheckCard],[MifireMustRegistered],[RFCardOn],[Mifire],[MifireId],[NetOn],[RS232On],[RS485On],[FreeType],[FreeTime],[NoDisplayFun],[VoiceTipsOn],[TOMenu],[StdVolume],[VRYVH],[KeyPadBeep],[BatchUpdate],CardFun,FaceFunOn,FaceCount,FingerFunOn,CompatOldFirmware,ParamValues ");
			strSql.Append(",WirelessSSID,WirelessKey,WirelessAddr,WirelessMask,WirelessGateWay,IsWireless,ACFun ");
			strSql.Append(",[BiometricType],[BiometricVersion],[BiometricMaxCount],[BiometricUsedCount],WIFI,WIFIOn,WIFIDHCP,IsExtend");
			strSql.Append(" FROM Machines ");
			// As in the single-argument overload, strWhere must not be null, and whitespace-only
			// text means no WHERE clause.
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			// ORDER BY is always added, so filedOrder must be a non-empty ordering expression. An
			// empty value leaves a bare "order by" that SQL Server rejects.
			strSql.Append(" order by " + filedOrder);
			return DbHelperSQL.Query(strSql.ToString());
        }
		/// <summary>
		/// 清空表数据
		/// </summary>
		public void InitTable()
		{
			// Deletes every row of Machines in one statement, with none of the related-table
			// cleanup that Delete performs.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from Machines");
				// The helper's row count is stored in a local and not returned, so callers learn
				// nothing about how many rows were removed.
				int rows=DbHelperSQL.ExecuteSql(strSql.ToString());
		}

		#endregion  ExtensionMethod

	}
}
