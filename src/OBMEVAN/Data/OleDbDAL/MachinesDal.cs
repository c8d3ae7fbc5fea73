/*
 * Reads and writes rows of the Machines table through the DbHelperOleDb helper, and maps each row
 * to and from the Machines model. The existence checks build count(1) queries with OleDb
 * parameters, and some of them append an optional raw SQL filter, so callers can test whether an
 * alias, network address, RS485 number or area is already in use before saving. Add inserts all
 * columns in one statement. Update writes the same values by ID in two statements, and the second
 * one runs only when the first changed a row. GetModel and GetList select fixed column lists that
 * DataConvert reads back by name, so the lists and the converter must stay in step. Delete and
 * DeleteList also remove rows in other tables that refer to the deleted machine IDs.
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
    /// 数据访问类:MachinesDal
    /// </summary>
    public class MachinesDal : IMachines
    {
        /// <summary>
        /// The class has no fields. Every method builds its own SQL text and parameter array, and
        /// all database work goes through the static DbHelperOleDb helper, so one instance can
        /// serve any number of calls in any order.
        /// </summary>
        public MachinesDal()
        { }
        #region  BasicMethod

        ///// <summary>
        ///// 得到最大ID
        ///// </summary>
        ///// <returns></returns>
        public int GetMaxId()
        {
            // Only passes the key column name and the table name to DbHelperOleDb.GetMaxID. How
            // the maximum is found, and what comes back when Machines has no rows, is decided
            // inside that helper and not here.
            return DbHelperOleDb.GetMaxID("ID", "Machines");
        }

        ///// <summary>
        ///// 是否存在该记录
        ///// </summary>
        public bool Exists(int ID)
        {
            // The query counts rows instead of selecting them, so only a number comes back from
            // the database however wide the Machines row is.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from Machines");
            strSql.Append(" where ID=@p_ID");
            // The OleDb provider binds parameters by their position in the array, not by their
            // names. The array order must therefore follow the order of the placeholders in the
            // SQL text. Here there is one placeholder, so this is trivially true.
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_ID", OleDbType.Integer,4)			};
            parameters[0].Value = ID;

            // The count query and its single bound ID go to DbHelperOleDb.Exists, and whatever
            // boolean that helper derives from the count is returned unchanged.
            return DbHelperOleDb.Exists(strSql.ToString(), parameters);
        }


        /// <summary>
        /// 设备总数量
        /// </summary>
        /// <param name="strWhere"></param>
        /// <returns></returns>
        public int MachineCount(string strWhere)
        {
            // Like Exists, this counts rows, but here the condition is free SQL text from the
            // caller rather than a bound parameter.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from Machines ");
            // strWhere.Trim() runs before the emptiness test, so a null strWhere throws
            // NullReferenceException instead of counting every row. An empty or whitespace-only
            // string leaves the query without a where clause, and every machine is counted.
            if (!string.IsNullOrEmpty(strWhere.Trim()))
            {
                // The caller's text is appended verbatim, so it must be a complete SQL condition
                // over Machines columns, without the word where. Example: strWhere "area_id=3"
                // gives "select count(1) from Machines  where area_id=3".
                strSql.Append(" where " + strWhere);
            }
            // GetSingle returns the first column of the first row as an object. For a count query
            // that is the number of matching rows.
            object obj = DbHelperOleDb.GetSingle(strSql.ToString());
            // A null result from the helper is turned into a count of 0, so callers never see a
            // null.
            if (obj == null)
            {
                return 0;
            }
            else
            {
                // The count is converted through its text form. int.Parse accepts it because a
                // count is a whole number. Example: a count of 12 comes back as "12" and is parsed
                // to 12.
                return int.Parse(obj.ToString());
            }
        }

        #region 判断设备名称是否已经存在
        /// <summary>
        /// 设备别名
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public bool Exists(string name, string filter = "")
        {
            // Only forwards to ExistsDevice. The name is therefore compared against the
            // MachineAlias column, not device_name or alias, and the optional filter is passed
            // through unchanged.
            return ExistsDevice(name, filter);
        }

        /// <summary>
        /// 设备别名
        /// </summary>
        /// <param name="device"></param>
        /// <param name="filter"></param>
        /// <returns></returns>
        public bool ExistsDevice(string device, string filter = "")
        {
            // Counts rows whose MachineAlias equals the given text, optionally narrowed by the
            // caller's extra condition.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from Machines");
            strSql.Append(" where MachineAlias=@p_MachineAlias ");
            // A null or empty filter is skipped. Any other filter is appended after "and" as raw
            // SQL text. Example: a caller passing "ID<>5" would keep machine 5 from counting as a
            // duplicate of its own alias while that machine is being edited.
            if (!string.IsNullOrEmpty(filter)) { strSql.Append(string.Format(" and {0} ", filter)); }
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_MachineAlias", OleDbType.VarChar,50),			};
            // The alias value is bound through the parameter and is never pasted into the SQL
            // text. Only the filter string becomes part of the statement itself.
            parameters[0].Value = device;

            return DbHelperOleDb.Exists(strSql.ToString(), parameters);
        }
        #endregion

        #region 判断设备ip是否已经存在
        /// <summary>
        /// ip地址
        /// </summary>
        /// <param name="ip"></param>
        /// <param name="port"></param>
        /// <param name="filter"></param>
        /// <returns></returns>
        public bool ExistsIP(string ip, int port, string filter = "")
        {
            // A row counts as a clash when either its wired address and port both match, or its
            // wireless address matches the same ip string regardless of port.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from Machines");
            // The extra outer parentheses group the two alternatives. Because SQL applies "and"
            // before "or", an appended filter would otherwise narrow only the WirelessAddr test
            // and not the address-and-port test.
            strSql.Append(" where ( ( ipaddress=@p_ipaddress and Port=@port ) ");
            strSql.Append(" or WirelessAddr=@p_WirelessAddr )");
            // The same raw-filter rule as in ExistsDevice applies. The text is appended only when
            // it is non-empty, and it then applies to both alternatives because of the parentheses
            // above.
            if (!string.IsNullOrEmpty(filter)) { strSql.Append(string.Format(" and {0} ", filter)); }
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_ipaddress", OleDbType.VarChar,20),
                    new OleDbParameter("@port", OleDbType.Integer,4),
                    new OleDbParameter("@p_WirelessAddr",OleDbType.VarChar,20)			};
            // The ip string fills positions 0 and 2. Parameters bind by position, so a value used
            // by two placeholders must be supplied twice. Example: ip "A" and port 4370 give
            // ipaddress="A" and Port=4370, or WirelessAddr="A".
            parameters[0].Value = ip;
            parameters[1].Value = port;
            // If this third assignment were removed, the WirelessAddr placeholder would get no
            // value and the statement would not run as written.
            parameters[2].Value = ip;
            // The result is a yes/no answer from DbHelperOleDb.Exists for the combined condition.
            // No row data is returned.
            return DbHelperOleDb.Exists(strSql.ToString(), parameters);
        }
        #endregion


        #region 判断设备485编码是否已经存在
        /// <summary>
        /// 485编码
        /// </summary>
        /// <param name="rs485"></param>
        /// <returns></returns>
        public bool ExistsRS485(int rs485, string filter = "")
        {
            // Looks for another machine with the same MachineNumber. The value is passed in as
            // rs485 and is bound as a 4-byte integer.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from Machines");
            // Only rows with ConnectType equal to 0 take part. A matching MachineNumber on a row
            // with any other ConnectType is never reported as existing.
            strSql.Append(" where MachineNumber=@p_MachineNumber and ConnectType=0");
            // The optional filter is appended after the fixed conditions with "and", as in the
            // other existence checks. Null or empty text leaves the query unchanged.
            if (!string.IsNullOrEmpty(filter)) { strSql.Append(string.Format(" and {0} ", filter)); }
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_MachineNumber", OleDbType.Integer,4)			};
            parameters[0].Value = rs485;
            return DbHelperOleDb.Exists(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 485编码
        /// </summary>
        /// <param name="rs485"></param>
        /// <returns></returns>
        public bool ExistsRS485(int rs485, int SerialPort, string filter = "")
        {
            // This overload narrows the check to one serial port. The same MachineNumber on two
            // different SerialPort values is not a clash, while the overload above would report it
            // as one.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from Machines");
            // The three conditions are joined only by "and", so the appended filter narrows all of
            // them without any need for parentheses.
            strSql.Append(" where MachineNumber=@p_MachineNumber and SerialPort=@p_SerialPort and ConnectType=0");
            if (!string.IsNullOrEmpty(filter)) { strSql.Append(string.Format(" and {0} ", filter)); }
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_MachineNumber", OleDbType.Integer,4),
                    new OleDbParameter("@p_SerialPort", OleDbType.Integer,4)
            };
            // Values go in placeholder order: MachineNumber first, SerialPort second. Swapping
            // these two lines would compare each column against the other's value.
            parameters[0].Value = rs485;
            parameters[1].Value = SerialPort;
            return DbHelperOleDb.Exists(strSql.ToString(), parameters);
        }
        #endregion

        #region 判断是否是否有设备是这个区域的
        /// <summary>
        /// Answers whether any machine is assigned to the given area. The area is passed in as text
        /// and converted to a number before binding.
        /// </summary>
        public bool ExistsArea(string areaID)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from Machines");
            strSql.Append(" where area_id=@p_areaID");
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_areaID", OleDbType.VarChar,20)			};

            // int.Parse throws FormatException for non-numeric text and ArgumentNullException for
            // null, so the query is never sent with an unparsable area. Example: "7" binds the
            // integer 7.
            parameters[0].Value = int.Parse(areaID);
            return DbHelperOleDb.Exists(strSql.ToString(), parameters);
        }
        #endregion

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(OBMEVAN.Data.Model.Machines model)
        {
            // Builds one INSERT that writes every stored setting of the model at once. Columns
            // that clash with SQL words are bracketed in the column list.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into Machines(");
            // This column order drives everything that follows. The placeholder list, the
            // parameter array and the index assignments below all follow it position by position.
            strSql.Append("[MachineAlias],[IP],[SerialPort],[Port],[Baudrate],[IsHost],[Enabled],[CommPassword],[UILanguage],[DateFormat],[InOutRecordWarn],[Idle],[Voice],[managercount],[usercount],[fingercount],[SecretCount],[FirmwareVersion],[ProductType],[LockControl],[Purpose],[ProduceKind],[sn],[PhotoStamp],IsIfChangeConfigServer2,[pushver],WirelessSSID,WirelessKey,WirelessAddr,WirelessMask,WirelessGateWay,IsWireless,[status],device_type,last_activity,create_operator,[TransInterval],log_stamp,oplog_stamp,photo_stamp,[UpdateDB],device_name,transaction_count,main_time,max_user_count,max_finger_count,max_attlog_count,alg_ver,flash_size,free_flash_size,[language],lng_encode,[volume],is_tft,[platform],[brightness],oem_vendor,[city],[AccFun],[TZAdj],comm_type,agent_ipaddress,subnet_mask,[gateway],area_id,acpanel_type,sync_time,four_to_two,video_login,fp_mthreshold,[Fpversion],max_comm_size,max_comm_count,[realtime],[delay],[encrypt],dstime_id,door_count,reader_count,aux_in_count,aux_out_count,IsOnlyRFMachine,ConnectType,MachineNumber,[alias],[ipaddress],com_port,com_address,SimpleEventType,FvFunOn,fvcount,deviceOption,DevSDKType,UTableDesc,IsTFTMachine,PinWidth,UserExtFmt,[Only1_1Mode],[OnlyCheckCard],[MifireMustRegistered],[RFCardOn],[Mifire],[MifireId],[NetOn],[RS232On],[RS485On],[FreeType],[FreeTime],[NoDisplayFun],[VoiceTipsOn],[TOMenu],[StdVolume],[VRYVH],[KeyPadBeep],[BatchUpdate],CardFun,FaceFunOn,FaceCount,FingerFunOn,CompatOldFirmware,ParamValues,ACFun,BiometricType,BiometricVersion,BiometricMaxCount,BiometricUsedCount ,WIFI,WIFIOn,WIFIDHCP,IsExtend )");
            strSql.Append(" values (");
            // The placeholders follow the column list in the same order. Because OleDb binds by
            // position, the names after @ only help readers, and it is the order of the parameter
            // array that decides which value lands in which column.
            strSql.Append("@p_MachineAlias,@p_IP,@p_SerialPort,@p_Port,@p_Baudrate,@p_IsHost,@p_Enabled,@p_CommPassword,@p_UILanguage,@p_DateFormat,@p_InOutRecordWarn,@p_Idle,@p_Voice,@p_managercount,@p_usercount,@p_fingercount,@p_SecretCount,@p_FirmwareVersion,@p_ProductType,@p_LockControl,@p_Purpose,@p_ProduceKind,@p_sn,@p_PhotoStamp,@p_IsIfChangeConfigServer2,@p_pushver,@p_WirelessSSID,@p_WirelessKey,@p_WirelessAddr,@p_WirelessMask,@p_WirelessGateWay,@p_IsWireless,@p_status,@p_device_type,@p_last_activity,@p_create_operator,@p_TransInterval,@p_log_stamp,@p_oplog_stamp,@p_photo_stamp,@p_UpdateDB,@p_device_name,@p_transaction_count,@p_main_time,@p_max_user_count,@p_max_finger_count,@p_max_attlog_count,@p_alg_ver,@p_flash_size,@p_free_flash_size,@p_language,@p_lng_encode,@p_volume,@p_is_tft,@p_platform,@p_brightness,@p_oem_vendor,@p_city,@p_AccFun,@p_TZAdj,@p_comm_type,@p_agent_ipaddress,@p_subnet_mask,@p_gateway,@p_area_id,@p_acpanel_type,@p_sync_time,@p_four_to_two,@p_video_login,@p_fp_mthreshold,@p_Fpversion,@p_max_comm_size,@p_max_comm_count,@p_realtime,@p_delay,@p_encrypt,@p_dstime_id,@p_door_count,@p_reader_count,@p_aux_in_count,@p_aux_out_count,@p_IsOnlyRFMachine,@p_ConnectType,@p_MachineNumber,@p_alias,@p_ipaddress,@p_com_port,@p_com_address,@p_SimpleEventType,@p_FvFunOn,@p_fvcount,@p_deviceOption,@p_DevSDKType,@p_UTableDesc,@p_IsTFTMachine,@p_PinWidth,@p_UserExtFmt,@p_Only1_1Mode,@p_OnlyCheckCard,@p_MifireMustRegistered,@p_RFCardOn,@p_Mifire,@p_MifireId,@p_NetOn,@p_RS232On,@p_RS485On,@p_FreeType,@p_FreeTime,@p_NoDisplayFun,@p_VoiceTipsOn,@p_TOMenu,@p_StdVolume,@p_VRYVH,@p_KeyPadBeep,@p_BatchUpdate,@p_CardFun,@p_FaceFunOn,@p_FaceCount,@p_FingerFunOn,@p_CompatOldFirmware,@p_ParamValues,@p_ACFun,@p_BiometricType,@p_BiometricVersion,@p_BiometricMaxCount,@p_BiometricUsedCount ,@p_WIFI,@p_WIFIOn,WIFIDHCP,@IsExtend )");
            // Parameter types and sizes are declared here, and the values are assigned afterwards
            // by array index. Text sizes such as 50 or 20 set how the value is sent, and Binary
            // entries carry raw byte arrays.
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_MachineAlias", OleDbType.VarChar,50),
					new OleDbParameter("@p_IP", OleDbType.VarChar,20),
					new OleDbParameter("@p_SerialPort", OleDbType.Integer,4),
					new OleDbParameter("@p_Port", OleDbType.Integer,4),
					new OleDbParameter("@p_Baudrate", OleDbType.Integer,4),
					new OleDbParameter("@p_IsHost", OleDbType.Boolean,1),
					new OleDbParameter("@p_Enabled", OleDbType.Boolean,1),
					new OleDbParameter("@p_CommPassword", OleDbType.VarChar,12),
					new OleDbParameter("@p_UILanguage", OleDbType.SmallInt),
					new OleDbParameter("@p_DateFormat", OleDbType.SmallInt),
					new OleDbParameter("@p_InOutRecordWarn", OleDbType.SmallInt),
					new OleDbParameter("@p_Idle", OleDbType.SmallInt),
					new OleDbParameter("@p_Voice", OleDbType.SmallInt),
					new OleDbParameter("@p_managercount", OleDbType.SmallInt),
					new OleDbParameter("@p_usercount", OleDbType.Integer,4),
					new OleDbParameter("@p_fingercount", OleDbType.SmallInt),
					new OleDbParameter("@p_SecretCount", OleDbType.SmallInt),
					new OleDbParameter("@p_FirmwareVersion", OleDbType.VarChar,50),
					new OleDbParameter("@p_ProductType", OleDbType.VarChar,20),
					new OleDbParameter("@p_LockControl", OleDbType.SmallInt),
					new OleDbParameter("@p_Purpose", OleDbType.SmallInt),
					new OleDbParameter("@p_ProduceKind", OleDbType.Integer,4),
					new OleDbParameter("@p_sn", OleDbType.VarChar,20),
					new OleDbParameter("@p_PhotoStamp", OleDbType.VarChar,20),
					new OleDbParameter("@p_IsIfChangeConfigServer2", OleDbType.Integer,4),
					new OleDbParameter("@p_pushver", OleDbType.Integer,4),
                    new OleDbParameter("@p_WirelessSSID",OleDbType.VarChar,50),
                    new OleDbParameter("@p_WirelessKey",OleDbType.VarChar,50),
                    new OleDbParameter("@p_WirelessAddr",OleDbType.VarChar,50),
                    new OleDbParameter("@p_WirelessMask",OleDbType.VarChar,50),
                    new OleDbParameter("@p_WirelessGateWay",OleDbType.VarChar,50),
                    new OleDbParameter("@p_IsWireless",OleDbType.Boolean,1),
					new OleDbParameter("@p_status", OleDbType.Integer,4),
					new OleDbParameter("@p_device_type", OleDbType.Integer,4),
					new OleDbParameter("@p_last_activity", OleDbType.Date),
					new OleDbParameter("@p_create_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_TransInterval", OleDbType.Integer,4),
					new OleDbParameter("@p_log_stamp", OleDbType.VarChar,50),
					new OleDbParameter("@p_oplog_stamp", OleDbType.Binary),
					new OleDbParameter("@p_photo_stamp", OleDbType.Binary),
					new OleDbParameter("@p_UpdateDB", OleDbType.VarChar,50),
					new OleDbParameter("@p_device_name", OleDbType.VarChar,50),
					new OleDbParameter("@p_transaction_count", OleDbType.Integer,4),
					new OleDbParameter("@p_main_time", OleDbType.VarChar,50),
					new OleDbParameter("@p_max_user_count", OleDbType.Integer,4),
					new OleDbParameter("@p_max_finger_count", OleDbType.Integer,4),
					new OleDbParameter("@p_max_attlog_count", OleDbType.Integer,4),
					new OleDbParameter("@p_alg_ver", OleDbType.VarChar,50),
					new OleDbParameter("@p_flash_size", OleDbType.VarChar,50),
					new OleDbParameter("@p_free_flash_size", OleDbType.VarChar,50),
					new OleDbParameter("@p_language", OleDbType.VarChar,50),
					new OleDbParameter("@p_lng_encode", OleDbType.VarChar,50),
					new OleDbParameter("@p_volume", OleDbType.VarChar,50),
					new OleDbParameter("@p_is_tft", OleDbType.VarChar,50),
					new OleDbParameter("@p_platform", OleDbType.VarChar,50),
					new OleDbParameter("@p_brightness", OleDbType.VarChar,50),
					new OleDbParameter("@p_oem_vendor", OleDbType.VarChar,50),
					new OleDbParameter("@p_city", OleDbType.VarChar,50),
					new OleDbParameter("@p_AccFun", OleDbType.Integer,4),
					new OleDbParameter("@p_TZAdj", OleDbType.Integer,4),
					new OleDbParameter("@p_comm_type", OleDbType.Integer,4),
					new OleDbParameter("@p_agent_ipaddress", OleDbType.VarChar,50),
					new OleDbParameter("@p_subnet_mask", OleDbType.VarChar,50),
					new OleDbParameter("@p_gateway", OleDbType.VarChar,50),
					new OleDbParameter("@p_area_id", OleDbType.Integer,4),
					new OleDbParameter("@p_acpanel_type", OleDbType.Integer,4),
					new OleDbParameter("@p_sync_time", OleDbType.Boolean,1),
					new OleDbParameter("@p_four_to_two", OleDbType.Boolean,1),
					new OleDbParameter("@p_video_login", OleDbType.VarChar,50),
					new OleDbParameter("@p_fp_mthreshold", OleDbType.Integer,4),
					new OleDbParameter("@p_Fpversion", OleDbType.Integer,4),
					new OleDbParameter("@p_max_comm_size", OleDbType.Integer,4),
					new OleDbParameter("@p_max_comm_count", OleDbType.Integer,4),
					new OleDbParameter("@p_realtime", OleDbType.Boolean,1),
					new OleDbParameter("@p_delay", OleDbType.Integer,4),
					new OleDbParameter("@p_encrypt", OleDbType.Boolean,1),
					new OleDbParameter("@p_dstime_id", OleDbType.Integer,4),
					new OleDbParameter("@p_door_count", OleDbType.Integer,4),
					new OleDbParameter("@p_reader_count", OleDbType.Integer,4),
					new OleDbParameter("@p_aux_in_count", OleDbType.Integer,4),
					new OleDbParameter("@p_aux_out_count", OleDbType.Integer,4),
					new OleDbParameter("@p_IsOnlyRFMachine", OleDbType.Integer,4),
                    new OleDbParameter("@p_ConnectType", OleDbType.Integer,4),
                    new OleDbParameter("@p_MachineNumber", OleDbType.Integer,4),
                    new OleDbParameter("@p_alias", OleDbType.VarChar,50),
                    new OleDbParameter("@p_ipaddress", OleDbType.VarChar,50),
                    new OleDbParameter("@p_com_port", OleDbType.Integer),
                    new OleDbParameter("@p_com_address", OleDbType.Integer),
                    new OleDbParameter("@p_SimpleEventType", OleDbType.Integer),
                    new OleDbParameter("@p_FvFunOn", OleDbType.Integer),
                    new OleDbParameter("@p_fvcount", OleDbType.SmallInt),
                    new OleDbParameter("@p_deviceOption", OleDbType.Binary),
                    new OleDbParameter("@p_DevSDKType", OleDbType.Integer),

                    new OleDbParameter("@p_UTableDesc", OleDbType.Binary),
                    new OleDbParameter("@p_IsTFTMachine", OleDbType.Boolean,1),
                    new OleDbParameter("@p_PinWidth", OleDbType.Integer,4),
                    new OleDbParameter("@p_UserExtFmt", OleDbType.Integer,4),
                    new OleDbParameter("@p_Only1_1Mode", OleDbType.Integer,4),
                    new OleDbParameter("@p_OnlyCheckCard", OleDbType.Integer,4),
                    new OleDbParameter("@p_MifireMustRegistered", OleDbType.Integer,4),
                    new OleDbParameter("@p_RFCardOn", OleDbType.Integer,4),
                    new OleDbParameter("@p_Mifire", OleDbType.Integer,4),
                    new OleDbParameter("@p_MifireId", OleDbType.Integer, 4),
                    new OleDbParameter("@p_NetOn", OleDbType.Integer, 4),
                    new OleDbParameter("@p_RS232On", OleDbType.Integer, 4),
                    new OleDbParameter("@p_RS485On", OleDbType.Integer, 4),
                    new OleDbParameter("@p_FreeType", OleDbType.Integer, 4),
                    new OleDbParameter("@p_FreeTime", OleDbType.Integer,4),
                    new OleDbParameter("@p_NoDisplayFun", OleDbType.Integer,4),
                    new OleDbParameter("@p_VoiceTipsOn", OleDbType.Integer,4),
                    new OleDbParameter("@p_TOMenu", OleDbType.Integer,4),
                    new OleDbParameter("@p_StdVolume", OleDbType.Integer,4),
                    new OleDbParameter("@p_VRYVH", OleDbType.Integer,4),
                    new OleDbParameter("@p_KeyPadBeep", OleDbType.Integer,4),
                    new OleDbParameter("@p_BatchUpdate", OleDbType.Integer,4),
                    new OleDbParameter("@p_CardFun", OleDbType.Integer,4),
                    new OleDbParameter("@p_FaceFunOn", OleDbType.Integer,4),
                    new OleDbParameter("@p_FaceCount", OleDbType.Integer,4),
                    new OleDbParameter("@p_FingerFunOn", OleDbType.VarChar,5),
                    new OleDbParameter("@p_CompatOldFirmware", OleDbType.VarChar,5),
                    new OleDbParameter("@p_ParamValues", OleDbType.Binary),
                    new OleDbParameter("@p_ACFun", OleDbType.Integer,4),
                    new OleDbParameter("@p_BiometricType",OleDbType.VarChar,100),
                    new OleDbParameter("@p_BiometricVersion", OleDbType.VarChar, 100),
                    new OleDbParameter("@p_BiometricMaxCount", OleDbType.VarChar,100),
                    new OleDbParameter("@p_BiometricUsedCount", OleDbType.VarChar,100),
                    new OleDbParameter("@p_WIFI", OleDbType.Integer,4),
                    new OleDbParameter("@@p_WIFIOn", OleDbType.Integer,4),
                    new OleDbParameter("@@p_WIFIDHCP", OleDbType.Integer,4),
                    new OleDbParameter("@@IsExtend ", OleDbType.Integer,4)
            };
            // Indices 0 to 129 must match the array above one for one. Adding or removing a column
            // means changing the column list, the placeholder list, this array and every index
            // after the change, or values shift into the wrong columns.
            parameters[0].Value = model.MachineAlias;
            parameters[1].Value = model.IP;
            parameters[2].Value = model.SerialPort;
            parameters[3].Value = model.Port;
            parameters[4].Value = model.Baudrate;
            // IsHost and Enabled are bound as Boolean parameters. DataConvert reads them back by
            // accepting either "1" or "true" in any letter case.
            parameters[5].Value = model.IsHost;
            parameters[6].Value = model.Enabled;
            parameters[7].Value = model.CommPassword;
            parameters[8].Value = model.UILanguage;
            parameters[9].Value = model.DateFormat;
            parameters[10].Value = model.InOutRecordWarn;
            parameters[11].Value = model.Idle;
            // managercount, fingercount and SecretCount are declared as SmallInt for the insert. A
            // model value outside the 16-bit range cannot be sent as that type.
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
            parameters[26].Value = model.WirelessSSID;
            parameters[27].Value = model.WirelessKey;
            parameters[28].Value = model.WirelessAddr;
            parameters[29].Value = model.WirelessMask;
            parameters[30].Value = model.WirelessGateWay;
            // IsWireless is stored as a Boolean, while the WIFI, WIFIOn and WIFIDHCP values near
            // the end of the list are integers.
            parameters[31].Value = model.IsWireless;
            parameters[32].Value = model.status;
            parameters[33].Value = model.device_type;
            // last_activity is bound as a Date parameter, and DataConvert turns it back into a
            // DateTime through its text form.
            parameters[34].Value = model.last_activity;
            parameters[35].Value = model.create_operator;
            parameters[36].Value = model.TransInterval;
            parameters[37].Value = model.log_stamp;
            // oplog_stamp and photo_stamp are byte arrays bound as Binary. DataConvert casts them
            // back to byte[], so a row written here reads back as the same bytes.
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
            // area_id is stored as an integer. This is the column that ExistsArea counts against
            // after parsing its text argument.
            parameters[64].Value = model.area_id;
            parameters[65].Value = model.acpanel_type;
            parameters[66].Value = model.sync_time;
            parameters[67].Value = model.four_to_two;
            parameters[68].Value = model.video_login;
            parameters[69].Value = model.fp_mthreshold;
            // The model property FpVersion fills the Fpversion column. DataConvert reads the
            // column with the same spelling and maps it back to FpVersion.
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
            // ConnectType and MachineNumber are the two columns that ExistsRS485 compares. A row
            // inserted with ConnectType 0 takes part in those duplicate checks.
            parameters[82].Value = model.ConnectType;
            parameters[83].Value = model.MachineNumber;
            parameters[84].Value = model.alias;
            parameters[85].Value = model.ipaddress;
            parameters[86].Value = model.com_port;
            parameters[87].Value = model.com_address;
            parameters[88].Value = model.simpleEventType;
            parameters[89].Value = model.FvFunOn;
            parameters[90].Value = model.fvcount;
            // deviceOption is written as a raw byte array. DataConvert casts the stored value back
            // to byte[] when the column is not empty.
            parameters[91].Value = model.deviceOption;
            parameters[92].Value = model.DevSDKType;

            // An empty or null description is stored as a database null. Anything else is turned
            // into bytes with Encoding.Default, the same encoding DataConvert uses to decode it,
            // so the text round-trips only while both sides run with the same default encoding.
            if (string.IsNullOrEmpty(model.UDataTableDescription)) { parameters[93].Value = DBNull.Value; }
            else { parameters[93].Value = Encoding.Default.GetBytes(model.UDataTableDescription); }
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
            // model.VOLUME fills the StdVolume column, while model.volume at index 52 fills the
            // text volume column. DataConvert keeps this same pairing when reading.
            parameters[111].Value = model.VOLUME;
            parameters[112].Value = model.VRYVH;
            parameters[113].Value = model.KeyPadBeep;
            // The bool BatchUpdate is stored as the integer 1 or 0. DataConvert turns any stored
            // value greater than 0 back into true, so true becomes 1 and reads back as true.
            parameters[114].Value = model.BatchUpdate ? 1 : 0;
            parameters[115].Value = model.CardFun;
            parameters[116].Value = model.FaceFunOn;
            parameters[117].Value = model.FaceCount;
            // FingerFunOn and CompatOldFirmware are text values of up to 5 characters, not
            // numbers, and DataConvert reads them back as strings.
            parameters[118].Value = model.FingerFunOn;
            parameters[119].Value = model.CompatOldFirmware;
            // ParamValues is passed as a byte array for the Binary parameter and is read back with
            // a byte[] cast.
            parameters[120].Value = model.ParamValues;
            parameters[121].Value = model.ACFun;
            parameters[122].Value = model.BiometricType;
            parameters[123].Value = model.BiometricVersion;
            parameters[124].Value = model.BiometricMaxCount;
            parameters[125].Value = model.BiometricUsedCount;
            // The last four values, WIFI, WIFIOn, WIFIDHCP and IsExtend, are assigned by index 126
            // to 129. As everywhere else, their position in the array decides what they bind to.
            parameters[126].Value = model.WIFI;
            parameters[127].Value = model.WIFIOn;
            parameters[128].Value = model.WIFIDHCP;
            parameters[129].Value = model.IsExtend;
            // The method returns whatever DbHelperOleDb.ExecuteSql reports for the insert. The ID
            // of the new row is not read back here.
            int iResult = DbHelperOleDb.ExecuteSql(strSql.ToString(), parameters);
            return iResult;
        }

        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(OBMEVAN.Data.Model.Machines model)
        {
            // The update is split into two statements. This first one writes the columns from
            // MachineAlias through UserExtFmt, and the second writes the remaining settings for
            // the same ID.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update Machines set ");
            strSql.Append("MachineAlias=@p_MachineAlias,");
            // Bracketed names such as [IP], [sn], [language] and [alias] are quoted as column
            // identifiers in the SET list, as in the insert.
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
            strSql.Append("WirelessSSID=@p_WirelessSSID, ");
            strSql.Append("WirelessKey=@p_WirelessKey, ");
            strSql.Append("WirelessAddr=@p_WirelessAddr, ");
            strSql.Append("WirelessMask=@p_WirelessMask, ");
            strSql.Append("WirelessGateWay=@p_WirelessGateWay, ");
            strSql.Append("IsWireless=@p_IsWireless, ");
            strSql.Append("status=@p_status,");
            strSql.Append("device_type=@p_device_type,");
            strSql.Append("last_activity=@p_last_activity,");
            strSql.Append("create_operator=@p_create_operator,");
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
            // This entry ends with a space instead of a comma. The four entries that follow each
            // start with a comma, so the SET list stays well formed.
            strSql.Append("DevSDKType=@p_DevSDKType ");
            strSql.Append(",UTableDesc=@p_UTableDesc ");
            strSql.Append(",IsTFTMachine=@p_IsTFTMachine ");
            strSql.Append(",PinWidth=@p_PinWidth ");
            strSql.Append(",UserExtFmt=@p_UserExtFmt ");
            // The WHERE placeholder comes last in the text, so its ID parameter has to be the last
            // element of the array below.
            strSql.Append(" where ID=@p_ID");
            // This array has 98 elements, indices 0 to 97. The first 97 follow the SET order, and
            // the last is @p_ID for the WHERE clause.
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_MachineAlias", OleDbType.VarChar,50),
					new OleDbParameter("@p_IP", OleDbType.VarChar,20),
					new OleDbParameter("@p_SerialPort", OleDbType.Integer,4),
					new OleDbParameter("@p_Port", OleDbType.Integer,4),
					new OleDbParameter("@p_Baudrate", OleDbType.Integer,4),
					new OleDbParameter("@p_IsHost", OleDbType.Boolean,1),
					new OleDbParameter("@p_Enabled", OleDbType.Boolean,1),
					new OleDbParameter("@p_CommPassword", OleDbType.VarChar,12),
					new OleDbParameter("@p_UILanguage", OleDbType.SmallInt),
					new OleDbParameter("@p_DateFormat", OleDbType.SmallInt),
					new OleDbParameter("@p_InOutRecordWarn", OleDbType.SmallInt),
					new OleDbParameter("@p_Idle", OleDbType.SmallInt),
					new OleDbParameter("@p_Voice", OleDbType.SmallInt),
					new OleDbParameter("@p_managercount", OleDbType.Integer,4),
					new OleDbParameter("@p_usercount", OleDbType.Integer,4),
					new OleDbParameter("@p_fingercount", OleDbType.Integer,4),
					new OleDbParameter("@p_SecretCount", OleDbType.Integer,4),
					new OleDbParameter("@p_FirmwareVersion", OleDbType.VarChar,50),
					new OleDbParameter("@p_ProductType", OleDbType.VarChar,20),
					new OleDbParameter("@p_LockControl", OleDbType.SmallInt),
					new OleDbParameter("@p_Purpose", OleDbType.SmallInt),
					new OleDbParameter("@p_ProduceKind", OleDbType.Integer,4),
					new OleDbParameter("@p_sn", OleDbType.VarChar,20),
					new OleDbParameter("@p_PhotoStamp", OleDbType.VarChar,20),
					new OleDbParameter("@p_IsIfChangeConfigServer2", OleDbType.Integer,4),
					new OleDbParameter("@p_pushver", OleDbType.Integer,4),
                    new OleDbParameter("@p_WirelessSSID",OleDbType.VarChar,50),
                    new OleDbParameter("@p_WirelessKey",OleDbType.VarChar,50),
                    new OleDbParameter("@p_WirelessAddr",OleDbType.VarChar,50),
                    new OleDbParameter("@p_WirelessMask",OleDbType.VarChar,50),
                    new OleDbParameter("@p_WirelessGateWay",OleDbType.VarChar,50),
                    new OleDbParameter("@p_IsWireless",OleDbType.Boolean,1),
					new OleDbParameter("@p_status", OleDbType.Integer,4),
					new OleDbParameter("@p_device_type", OleDbType.Integer,4),
					new OleDbParameter("@p_last_activity", OleDbType.Date),
					new OleDbParameter("@p_create_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_TransInterval", OleDbType.Integer,4),
					new OleDbParameter("@p_log_stamp", OleDbType.VarChar,50),
					new OleDbParameter("@p_oplog_stamp", OleDbType.Binary),
					new OleDbParameter("@p_photo_stamp", OleDbType.Binary),
					new OleDbParameter("@p_UpdateDB", OleDbType.VarChar,50),
					new OleDbParameter("@p_device_name", OleDbType.VarChar,50),
					new OleDbParameter("@p_transaction_count", OleDbType.Integer,4),
					new OleDbParameter("@p_main_time", OleDbType.VarChar,50),
					new OleDbParameter("@p_max_user_count", OleDbType.Integer,4),
					new OleDbParameter("@p_max_finger_count", OleDbType.Integer,4),
					new OleDbParameter("@p_max_attlog_count", OleDbType.Integer,4),
					new OleDbParameter("@p_alg_ver", OleDbType.VarChar,50),
					new OleDbParameter("@p_flash_size", OleDbType.VarChar,50),
					new OleDbParameter("@p_free_flash_size", OleDbType.VarChar,50),
					new OleDbParameter("@p_language", OleDbType.VarChar,50),
					new OleDbParameter("@p_lng_encode", OleDbType.VarChar,50),
					new OleDbParameter("@p_volume", OleDbType.VarChar,50),
					new OleDbParameter("@p_is_tft", OleDbType.VarChar,50),
					new OleDbParameter("@p_platform", OleDbType.VarChar,50),
					new OleDbParameter("@p_brightness", OleDbType.VarChar,50),
					new OleDbParameter("@p_oem_vendor", OleDbType.VarChar,50),
					new OleDbParameter("@p_city", OleDbType.VarChar,50),
					new OleDbParameter("@p_AccFun", OleDbType.Integer,4),
					new OleDbParameter("@p_TZAdj", OleDbType.Integer,4),
					new OleDbParameter("@p_comm_type", OleDbType.Integer,4),
					new OleDbParameter("@p_agent_ipaddress", OleDbType.VarChar,50),
					new OleDbParameter("@p_subnet_mask", OleDbType.VarChar,50),
					new OleDbParameter("@p_gateway", OleDbType.VarChar,50),
					new OleDbParameter("@p_area_id", OleDbType.Integer,4),
					new OleDbParameter("@p_acpanel_type", OleDbType.Integer,4),
					new OleDbParameter("@p_sync_time", OleDbType.Boolean,1),
					new OleDbParameter("@p_four_to_two", OleDbType.Boolean,1),
					new OleDbParameter("@p_video_login", OleDbType.VarChar,50),
					new OleDbParameter("@p_fp_mthreshold", OleDbType.Integer,4),
					new OleDbParameter("@p_Fpversion", OleDbType.Integer,4),
					new OleDbParameter("@p_max_comm_size", OleDbType.Integer,4),
					new OleDbParameter("@p_max_comm_count", OleDbType.Integer,4),
					new OleDbParameter("@p_realtime", OleDbType.Boolean,1),
					new OleDbParameter("@p_delay", OleDbType.Integer,4),
					new OleDbParameter("@p_encrypt", OleDbType.Boolean,1),
					new OleDbParameter("@p_dstime_id", OleDbType.Integer,4),
					new OleDbParameter("@p_door_count", OleDbType.Integer,4),
					new OleDbParameter("@p_reader_count", OleDbType.Integer,4),
					new OleDbParameter("@p_aux_in_count", OleDbType.Integer,4),
					new OleDbParameter("@p_aux_out_count", OleDbType.Integer,4),
					new OleDbParameter("@p_IsOnlyRFMachine", OleDbType.Integer,4),
                    new OleDbParameter("@p_ConnectType", OleDbType.Integer,4),
                    new OleDbParameter("@p_MachineNumber", OleDbType.Integer,4),
                    new OleDbParameter("@p_alias", OleDbType.VarChar,50),
                    new OleDbParameter("@p_ipaddress", OleDbType.VarChar,50),
                    new OleDbParameter("@p_com_port", OleDbType.Integer),
                    new OleDbParameter("@p_com_address", OleDbType.Integer),
                    new OleDbParameter("@p_SimpleEventType", OleDbType.Integer),
                    new OleDbParameter("@p_FvFunOn", OleDbType.Integer),
                    new OleDbParameter("@p_fvcount", OleDbType.SmallInt),
                    new OleDbParameter("@p_deviceOption", OleDbType.Binary),
                    new OleDbParameter("@p_DevSDKType", OleDbType.Integer),

                    new OleDbParameter("@p_UTableDesc", OleDbType.Binary),
                    new OleDbParameter("@p_IsTFTMachine", OleDbType.Boolean,1),
                    new OleDbParameter("@p_PinWidth", OleDbType.Integer,4),
                    new OleDbParameter("@p_UserExtFmt", OleDbType.Integer,4),
                    new OleDbParameter("@p_ID", OleDbType.Integer,4)};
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
            // In this statement managercount, fingercount and SecretCount are declared as 4-byte
            // integers, although the insert declares them as SmallInt.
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
            parameters[26].Value = model.WirelessSSID;
            parameters[27].Value = model.WirelessKey;
            parameters[28].Value = model.WirelessAddr;
            parameters[29].Value = model.WirelessMask;
            parameters[30].Value = model.WirelessGateWay;
            parameters[31].Value = model.IsWireless;
            parameters[32].Value = model.status;
            parameters[33].Value = model.device_type;
            parameters[34].Value = model.last_activity;
            parameters[35].Value = model.create_operator;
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
            // As in Add, an empty description becomes a database null, and other text is stored as
            // Encoding.Default bytes.
            if (string.IsNullOrEmpty(model.UDataTableDescription)) { parameters[93].Value = DBNull.Value; }
            else { parameters[93].Value = Encoding.Default.GetBytes(model.UDataTableDescription); }
            parameters[94].Value = model.IsTFTMachine;
            parameters[95].Value = model.PinWidth;
            parameters[96].Value = model.UserExtFmt;
            // The row key goes in the final position to match the placeholder in the WHERE clause.
            // A model whose ID matches no row leads to the early return below.
            parameters[97].Value = model.ID;
            int iResult = DbHelperOleDb.ExecuteSql(strSql.ToString(), parameters);
            // If no row changed, for example because the ID does not exist, the method returns
            // false and the second statement is never sent.
            if (iResult <= 0) { return false; }

            // The parameter array and the builder are replaced, not reused, because the second
            // statement has a different placeholder list and its own parameter objects.
            parameters = null;
            strSql = new StringBuilder();
            // The second statement writes the card, interface, display, biometric and wireless
            // settings. IsExtend, which Add writes, appears in neither statement, so its stored
            // value survives an Update.
            strSql.Append("update Machines set ");
            strSql.Append("Only1_1Mode=@p_Only1_1Mode ");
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
            strSql.Append(",[ACFun]=@p_ACFun ");
            strSql.Append(",[BiometricType]=@p_BiometricType ");
            strSql.Append(",[BiometricVersion]=@p_BiometricVersion ");
            strSql.Append(",[BiometricMaxCount]=@p_BiometricMaxCount ");
            strSql.Append(",[BiometricUsedCount]=@p_BiometricUsedCount ");
            strSql.Append(",[WIFI]=@p_WIFI ");
            strSql.Append(",[WIFIOn]=@p_WIFIOn ");
            strSql.Append(",[WIFIDHCP]=@p_WIFIDHCP ");
            // As in the first statement, the WHERE placeholder comes last, so ID is again the
            // final parameter.
            strSql.Append(" where ID=@p_ID");
            // This array has 33 elements, indices 0 to 32. They follow the SET order above, with
            // @p_ID at index 32.
            parameters = new OleDbParameter[]{
					new OleDbParameter("@p_Only1_1Mode", OleDbType.Integer,4),							
					new OleDbParameter("@p_OnlyCheckCard", OleDbType.Integer,4),
					new OleDbParameter("@p_MifireMustRegistered", OleDbType.Integer,4),
                    new OleDbParameter("@p_RFCardOn", OleDbType.Integer,4),
                    new OleDbParameter("@p_Mifire", OleDbType.Integer,4),
                    new OleDbParameter("@p_MifireId", OleDbType.Integer, 4),
                    new OleDbParameter("@p_NetOn", OleDbType.Integer, 4),
                    new OleDbParameter("@p_RS232On", OleDbType.Integer, 4),
                    new OleDbParameter("@p_RS485On", OleDbType.Integer, 4),
                    new OleDbParameter("@p_FreeType", OleDbType.Integer, 4),
                    new OleDbParameter("@p_FreeTime", OleDbType.Integer,4),
                    new OleDbParameter("@p_NoDisplayFun", OleDbType.Integer,4),
                    new OleDbParameter("@p_VoiceTipsOn", OleDbType.Integer,4),
                    new OleDbParameter("@p_TOMenu", OleDbType.Integer,4),
                    new OleDbParameter("@p_StdVolume", OleDbType.Integer,4),
                    new OleDbParameter("@p_VRYVH", OleDbType.Integer,4),
                    new OleDbParameter("@p_KeyPadBeep", OleDbType.Integer,4),
                    new OleDbParameter("@p_BatchUpdate", OleDbType.Integer,4),
                    new OleDbParameter("@p_CardFun", OleDbType.Integer,4),
                    new OleDbParameter("@p_FaceFunOn", OleDbType.Integer,4),
                    new OleDbParameter("@p_FaceCount", OleDbType.Integer,4),
                    new OleDbParameter("@p_FingerFunOn", OleDbType.VarChar,5),
                    new OleDbParameter("@p_CompatOldFirmware", OleDbType.VarChar,5),
                    new OleDbParameter("@p_ParamValues", OleDbType.Binary),                    
                    new OleDbParameter("@p_ACFun", OleDbType.Integer,4),
                    new OleDbParameter("@p_BiometricType", OleDbType.VarChar,100),
                    new OleDbParameter("@p_BiometricVersion", OleDbType.VarChar, 100),
                    new OleDbParameter("@p_BiometricMaxCount", OleDbType.VarChar,100),
                    new OleDbParameter("@p_BiometricUsedCount", OleDbType.VarChar,100),
                    new OleDbParameter("@p_WIFI", OleDbType.Integer,4),
                     new OleDbParameter("@p_WIFIOn", OleDbType.Integer,4),
                    new OleDbParameter("@p_WIFIDHCP", OleDbType.Integer,4),
                    new OleDbParameter("@p_ID", OleDbType.Integer,4)
            };
            parameters[0].Value = model.Only1_1Mode;
            parameters[1].Value = model.OnlyCheckCard;
            parameters[2].Value = model.MifireMustRegistered;
            parameters[3].Value = model.RFCardOn;
            parameters[4].Value = model.Mifire;
            parameters[5].Value = model.MifireId;
            parameters[6].Value = model.NetOn;
            parameters[7].Value = model.RS232On;
            parameters[8].Value = model.RS485On;
            parameters[9].Value = model.FreeType;
            parameters[10].Value = model.FreeTime;
            parameters[11].Value = model.NoDisplayFun;
            parameters[12].Value = model.VoiceTipsOn;
            parameters[13].Value = model.TOMenu;
            // StdVolume again takes model.VOLUME, matching the mapping used by Add and
            // DataConvert.
            parameters[14].Value = model.VOLUME;
            parameters[15].Value = model.VRYVH;
            parameters[16].Value = model.KeyPadBeep;
            // BatchUpdate is written as 1 or 0, the same encoding Add uses.
            parameters[17].Value = model.BatchUpdate ? 1 : 0;
            parameters[18].Value = model.CardFun;
            parameters[19].Value = model.FaceFunOn;
            parameters[20].Value = model.FaceCount;
            parameters[21].Value = model.FingerFunOn;
            parameters[22].Value = model.CompatOldFirmware;
            parameters[23].Value = model.ParamValues;
            parameters[24].Value = model.ACFun;
            parameters[25].Value = model.BiometricType;
            parameters[26].Value = model.BiometricVersion;
            parameters[27].Value = model.BiometricMaxCount;
            parameters[28].Value = model.BiometricUsedCount;
            parameters[29].Value = model.WIFI;
            parameters[30].Value = model.WIFIOn;
            parameters[31].Value = model.WIFIDHCP;
            // Both statements target the same row because they bind the same model.ID.
            parameters[32].Value = model.ID;
            // The final result depends only on the second statement. True means that statement
            // changed at least one row. If it fails after the first succeeded, the first
            // statement's changes are not undone by anything in this method.
            iResult = DbHelperOleDb.ExecuteSql(strSql.ToString(), parameters);
            if (iResult > 0) { return true; }
            return false;
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool Delete(int ID)
        {
            // Removes one machine row by ID, and then the records in other tables that refer to
            // it.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from Machines ");
            strSql.Append(" where ID=@p_ID");
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_ID", OleDbType.Integer,4)			};
            parameters[0].Value = ID;

            // The cleanup below runs only when the delete removed a row. Deleting an ID that does
            // not exist touches no other table and returns false.
            int iResult = DbHelperOleDb.ExecuteSql(strSql.ToString(), parameters);
            if (iResult > 0)
            {
                //联动判断删除
                AccLinkAgeIoDal aiDal = new AccLinkAgeIoDal();
                // Each related DAL removes its rows for this device ID through its own
                // DeleteByDevID. These calls are independent statements, one after another.
                aiDal.DeleteByDevID(ID);
                //反潜回
                AccAntibackDal aaDal = new AccAntibackDal();
                aaDal.DeleteByDevID(ID);
                //互锁
                AccInterlockDal aik = new AccInterlockDal();
                aik.DeleteByDevID(ID);
                //删除该设备的所有未传送命令
                DbHelperOleDb.ExecuteSql("delete from devcmds where SN_id=" + ID + " and status=0 ");
                AccAuxiliaryDal dal = new AccAuxiliaryDal();
                // The auxiliary DAL takes a text ID list. A single ID is passed in the same
                // comma-list form that DeleteList uses, here with just one number.
                dal.DeleteByMachineIdList(ID.ToString());
                return true;
            }
            return false;
        }
        /// <summary>
        /// 批量删除数据
        /// </summary>
        public bool DeleteList(string IDlist)
        {
            // Rebuilds the comma list from parsed integers, so only digits and commas reach the IN
            // clause.
            StringBuilder ids = new StringBuilder();
            foreach (string part in IDlist.Split(','))
            {
                string item = part.Trim();
                // Blank items are skipped, so stray commas and spaces do no harm. Example: " 3,
                // ,12," gives "3,12".
                if (item.Length == 0) { continue; }
                if (ids.Length > 0) { ids.Append(","); }
                // int.Parse throws FormatException on any non-numeric item. In that case nothing
                // is deleted, because the exception comes before the statement is built.
                ids.Append(int.Parse(item));
            }
            // A list with no usable IDs, such as an empty or comma-only string, returns false
            // without querying the database.
            if (ids.Length == 0) { return false; }
            string idList = ids.ToString();
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from Machines ");
            strSql.Append(" where ID in (" + idList + ")  ");
            // One statement removes all the listed machines, and the result tells only whether any
            // row was removed, not how many of the listed IDs existed.
            int iResult = DbHelperOleDb.ExecuteSql(strSql.ToString());
            if (iResult > 0)
            {
                // Only auxiliary records are cleaned up for the batch. The linkage, antiback,
                // interlock and pending-command cleanup done by Delete is not run here.
                AccAuxiliaryDal dal = new AccAuxiliaryDal();
                dal.DeleteByMachineIdList(idList);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Builds a Machines model from one row by column name. Every column read here must be
        /// present in the row's table, or the DataRow indexer throws ArgumentException. GetModel
        /// and GetList therefore select each of these columns.
        /// </summary>
        public OBMEVAN.Data.Model.Machines DataConvert(DataRow dr)
        {
            OBMEVAN.Data.Model.Machines model = new OBMEVAN.Data.Model.Machines();

            // A database null comes back as DBNull, whose ToString is an empty string, so the ""
            // test is what skips null columns. A skipped column leaves the model property at its
            // default value.
            if (dr["ID"] != null && dr["ID"].ToString() != "")
            {
                // int.Parse works on the text form of the value. An integer column gives plain
                // digits, and any other text would throw FormatException.
                model.ID = int.Parse(dr["ID"].ToString());
            }
            if (dr["MachineAlias"] != null && dr["MachineAlias"].ToString() != "")
            {
                model.MachineAlias = dr["MachineAlias"].ToString();
            }
            if (dr["ConnectType"] != null && dr["ConnectType"].ToString() != "")
            {
                model.ConnectType = int.Parse(dr["ConnectType"].ToString());
            }
            if (dr["IP"] != null && dr["IP"].ToString() != "")
            {
                model.IP = dr["IP"].ToString();
            }
            if (dr["SerialPort"] != null && dr["SerialPort"].ToString() != "")
            {
                model.SerialPort = int.Parse(dr["SerialPort"].ToString());
            }
            if (dr["Port"] != null && dr["Port"].ToString() != "")
            {
                model.Port = int.Parse(dr["Port"].ToString());
            }
            if (dr["Baudrate"] != null && dr["Baudrate"].ToString() != "")
            {
                model.Baudrate = int.Parse(dr["Baudrate"].ToString());
            }
            if (dr["MachineNumber"] != null && dr["MachineNumber"].ToString() != "")
            {
                model.MachineNumber = int.Parse(dr["MachineNumber"].ToString());
            }
            if (dr["IsHost"] != null && dr["IsHost"].ToString() != "")
            {
                // A boolean column gives "True" or "False" as text. Lower-casing it lets "true"
                // match, "1" covers integer storage, and every other value, such as "0" or
                // "False", becomes false.
                if ((dr["IsHost"].ToString() == "1") || (dr["IsHost"].ToString().ToLower() == "true"))
                {
                    model.IsHost = true;
                }
                else
                {
                    model.IsHost = false;
                }
            }
            if (dr["Enabled"] != null && dr["Enabled"].ToString() != "")
            {
                if ((dr["Enabled"].ToString() == "1") || (dr["Enabled"].ToString().ToLower() == "true"))
                {
                    model.Enabled = true;
                }
                else
                {
                    model.Enabled = false;
                }
            }
            if (dr["CommPassword"] != null && dr["CommPassword"].ToString() != "")
            {
                model.CommPassword = dr["CommPassword"].ToString();
            }
            if (dr["UILanguage"] != null && dr["UILanguage"].ToString() != "")
            {
                // UILanguage and the other short fields are parsed with short.Parse, so a stored
                // value outside the 16-bit range throws OverflowException.
                model.UILanguage = short.Parse(dr["UILanguage"].ToString());
            }
            if (dr["DateFormat"] != null && dr["DateFormat"].ToString() != "")
            {
                model.DateFormat = short.Parse(dr["DateFormat"].ToString());
            }
            if (dr["InOutRecordWarn"] != null && dr["InOutRecordWarn"].ToString() != "")
            {
                model.InOutRecordWarn = short.Parse(dr["InOutRecordWarn"].ToString());
            }
            if (dr["Idle"] != null && dr["Idle"].ToString() != "")
            {
                model.Idle = short.Parse(dr["Idle"].ToString());
            }
            if (dr["Voice"] != null && dr["Voice"].ToString() != "")
            {
                model.Voice = short.Parse(dr["Voice"].ToString());
            }
            if (dr["managercount"] != null && dr["managercount"].ToString() != "")
            {
                model.managercount = int.Parse(dr["managercount"].ToString());
            }
            if (dr["usercount"] != null && dr["usercount"].ToString() != "")
            {
                model.usercount = int.Parse(dr["usercount"].ToString());
            }
            if (dr["fingercount"] != null && dr["fingercount"].ToString() != "")
            {
                model.fingercount = int.Parse(dr["fingercount"].ToString());
            }
            if (dr["SecretCount"] != null && dr["SecretCount"].ToString() != "")
            {
                model.SecretCount = int.Parse(dr["SecretCount"].ToString());
            }
            // ACFun is read here. Add and the second Update statement write it, so the value
            // round-trips as an integer.
            if (dr["ACFun"] != null && dr["ACFun"].ToString() != "")
            {
                model.ACFun = int.Parse(dr["ACFun"].ToString());
            }
            if (dr["FirmwareVersion"] != null && dr["FirmwareVersion"].ToString() != "")
            {
                model.FirmwareVersion = dr["FirmwareVersion"].ToString();
            }
            if (dr["ProductType"] != null && dr["ProductType"].ToString() != "")
            {
                model.ProductType = dr["ProductType"].ToString();
            }
            if (dr["LockControl"] != null && dr["LockControl"].ToString() != "")
            {
                model.LockControl = short.Parse(dr["LockControl"].ToString());
            }
            if (dr["Purpose"] != null && dr["Purpose"].ToString() != "")
            {
                model.Purpose = short.Parse(dr["Purpose"].ToString());
            }
            if (dr["ProduceKind"] != null && dr["ProduceKind"].ToString() != "")
            {
                model.ProduceKind = int.Parse(dr["ProduceKind"].ToString());
            }
            if (dr["sn"] != null && dr["sn"].ToString() != "")
            {
                model.sn = dr["sn"].ToString();
            }
            if (dr["PhotoStamp"] != null && dr["PhotoStamp"].ToString() != "")
            {
                model.PhotoStamp = dr["PhotoStamp"].ToString();
            }
            if (dr["IsIfChangeConfigServer2"] != null && dr["IsIfChangeConfigServer2"].ToString() != "")
            {
                model.IsIfChangeConfigServer2 = int.Parse(dr["IsIfChangeConfigServer2"].ToString());
            }
            if (dr["pushver"] != null && dr["pushver"].ToString() != "")
            {
                model.pushver = int.Parse(dr["pushver"].ToString());
            }
            // The change, create and delete operator and time columns are read here, but of them
            // only create_operator is written by Add, and Update writes none.
            if (dr["change_operator"] != null && dr["change_operator"].ToString() != "")
            {
                model.change_operator = dr["change_operator"].ToString();
            }
            if (dr["change_time"] != null && dr["change_time"].ToString() != "")
            {
                // Dates are turned into text and parsed back with DateTime.Parse under the current
                // culture. This works when the same culture formats and parses the value.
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
            if (dr["device_type"] != null && dr["device_type"].ToString() != "")
            {
                model.device_type = int.Parse(dr["device_type"].ToString());
            }
            if (dr["last_activity"] != null && dr["last_activity"].ToString() != "")
            {
                model.last_activity = DateTime.Parse(dr["last_activity"].ToString());
            }
            if (dr["trans_times"] != null && dr["trans_times"].ToString() != "")
            {
                model.trans_times = dr["trans_times"].ToString();
            }
            if (dr["TransInterval"] != null && dr["TransInterval"].ToString() != "")
            {
                model.TransInterval = int.Parse(dr["TransInterval"].ToString());
            }
            if (dr["log_stamp"] != null && dr["log_stamp"].ToString() != "")
            {
                model.log_stamp = dr["log_stamp"].ToString();
            }
            if (dr["oplog_stamp"] != null && dr["oplog_stamp"].ToString() != "")
            {
                // The stored value is cast straight to byte[]. A byte array's ToString is its type
                // name, never empty, so any non-null binary value passes the test, and a value of
                // another type would throw InvalidCastException.
                model.oplog_stamp = (byte[])dr["oplog_stamp"];
            }
            if (dr["photo_stamp"] != null && dr["photo_stamp"].ToString() != "")
            {
                model.photo_stamp = (byte[])dr["photo_stamp"];
            }
            if (dr["UpdateDB"] != null && dr["UpdateDB"].ToString() != "")
            {
                model.UpdateDB = dr["UpdateDB"].ToString();
            }
            if (dr["device_name"] != null && dr["device_name"].ToString() != "")
            {
                model.device_name = dr["device_name"].ToString();
            }
            if (dr["transaction_count"] != null && dr["transaction_count"].ToString() != "")
            {
                model.transaction_count = int.Parse(dr["transaction_count"].ToString());
            }
            if (dr["main_time"] != null && dr["main_time"].ToString() != "")
            {
                model.main_time = dr["main_time"].ToString();
            }
            if (dr["max_user_count"] != null && dr["max_user_count"].ToString() != "")
            {
                model.max_user_count = int.Parse(dr["max_user_count"].ToString());
            }
            if (dr["max_finger_count"] != null && dr["max_finger_count"].ToString() != "")
            {
                model.max_finger_count = int.Parse(dr["max_finger_count"].ToString());
            }
            if (dr["max_attlog_count"] != null && dr["max_attlog_count"].ToString() != "")
            {
                model.max_attlog_count = int.Parse(dr["max_attlog_count"].ToString());
            }
            if (dr["alg_ver"] != null && dr["alg_ver"].ToString() != "")
            {
                model.alg_ver = dr["alg_ver"].ToString();
            }
            if (dr["flash_size"] != null && dr["flash_size"].ToString() != "")
            {
                model.flash_size = dr["flash_size"].ToString();
            }
            if (dr["free_flash_size"] != null && dr["free_flash_size"].ToString() != "")
            {
                model.free_flash_size = dr["free_flash_size"].ToString();
            }
            if (dr["language"] != null && dr["language"].ToString() != "")
            {
                model.language = dr["language"].ToString();
            }
            if (dr["lng_encode"] != null && dr["lng_encode"].ToString() != "")
            {
                model.lng_encode = dr["lng_encode"].ToString();
            }
            if (dr["volume"] != null && dr["volume"].ToString() != "")
            {
                model.volume = dr["volume"].ToString();
            }
            if (dr["is_tft"] != null && dr["is_tft"].ToString() != "")
            {
                model.is_tft = dr["is_tft"].ToString();
            }
            if (dr["platform"] != null && dr["platform"].ToString() != "")
            {
                model.platform = dr["platform"].ToString();
            }
            if (dr["brightness"] != null && dr["brightness"].ToString() != "")
            {
                model.brightness = dr["brightness"].ToString();
            }
            if (dr["oem_vendor"] != null && dr["oem_vendor"].ToString() != "")
            {
                model.oem_vendor = dr["oem_vendor"].ToString();
            }
            if (dr["city"] != null && dr["city"].ToString() != "")
            {
                model.city = dr["city"].ToString();
            }
            if (dr["AccFun"] != null && dr["AccFun"].ToString() != "")
            {
                model.AccFun = int.Parse(dr["AccFun"].ToString());
            }
            if (dr["TZAdj"] != null && dr["TZAdj"].ToString() != "")
            {
                model.TZAdj = int.Parse(dr["TZAdj"].ToString());
            }
            if (dr["comm_type"] != null && dr["comm_type"].ToString() != "")
            {
                model.comm_type = int.Parse(dr["comm_type"].ToString());
            }
            if (dr["agent_ipaddress"] != null && dr["agent_ipaddress"].ToString() != "")
            {
                model.agent_ipaddress = dr["agent_ipaddress"].ToString();
            }
            if (dr["subnet_mask"] != null && dr["subnet_mask"].ToString() != "")
            {
                model.subnet_mask = dr["subnet_mask"].ToString();
            }
            if (dr["gateway"] != null && dr["gateway"].ToString() != "")
            {
                model.gateway = dr["gateway"].ToString();
            }
            if (dr["area_id"] != null && dr["area_id"].ToString() != "")
            {
                model.area_id = int.Parse(dr["area_id"].ToString());
            }
            if (dr["acpanel_type"] != null && dr["acpanel_type"].ToString() != "")
            {
                model.acpanel_type = int.Parse(dr["acpanel_type"].ToString());
            }
            if (dr["sync_time"] != null && dr["sync_time"].ToString() != "")
            {
                if ((dr["sync_time"].ToString() == "1") || (dr["sync_time"].ToString().ToLower() == "true"))
                {
                    model.sync_time = true;
                }
                else
                {
                    model.sync_time = false;
                }
            }
            if (dr["four_to_two"] != null && dr["four_to_two"].ToString() != "")
            {
                if ((dr["four_to_two"].ToString() == "1") || (dr["four_to_two"].ToString().ToLower() == "true"))
                {
                    model.four_to_two = true;
                }
                else
                {
                    model.four_to_two = false;
                }
            }
            if (dr["video_login"] != null && dr["video_login"].ToString() != "")
            {
                model.video_login = dr["video_login"].ToString();
            }
            if (dr["fp_mthreshold"] != null && dr["fp_mthreshold"].ToString() != "")
            {
                model.fp_mthreshold = int.Parse(dr["fp_mthreshold"].ToString());
            }
            if (dr["Fpversion"] != null && dr["Fpversion"].ToString() != "")
            {
                // The column is spelled Fpversion and the property FpVersion. They must match the
                // spelling used in the select lists.
                model.FpVersion = int.Parse(dr["Fpversion"].ToString());
            }
            if (dr["max_comm_size"] != null && dr["max_comm_size"].ToString() != "")
            {
                model.max_comm_size = int.Parse(dr["max_comm_size"].ToString());
            }
            if (dr["max_comm_count"] != null && dr["max_comm_count"].ToString() != "")
            {
                model.max_comm_count = int.Parse(dr["max_comm_count"].ToString());
            }
            if (dr["realtime"] != null && dr["realtime"].ToString() != "")
            {
                if ((dr["realtime"].ToString() == "1") || (dr["realtime"].ToString().ToLower() == "true"))
                {
                    model.realtime = true;
                }
                else
                {
                    model.realtime = false;
                }
            }
            if (dr["delay"] != null && dr["delay"].ToString() != "")
            {
                model.delay = int.Parse(dr["delay"].ToString());
            }
            if (dr["encrypt"] != null && dr["encrypt"].ToString() != "")
            {
                if ((dr["encrypt"].ToString() == "1") || (dr["encrypt"].ToString().ToLower() == "true"))
                {
                    model.encrypt = true;
                }
                else
                {
                    model.encrypt = false;
                }
            }
            if (dr["dstime_id"] != null && dr["dstime_id"].ToString() != "")
            {
                model.dstime_id = int.Parse(dr["dstime_id"].ToString());
            }
            if (dr["door_count"] != null && dr["door_count"].ToString() != "")
            {
                model.door_count = int.Parse(dr["door_count"].ToString());
            }
            if (dr["reader_count"] != null && dr["reader_count"].ToString() != "")
            {
                model.reader_count = int.Parse(dr["reader_count"].ToString());
            }
            if (dr["aux_in_count"] != null && dr["aux_in_count"].ToString() != "")
            {
                model.aux_in_count = int.Parse(dr["aux_in_count"].ToString());
            }
            if (dr["aux_out_count"] != null && dr["aux_out_count"].ToString() != "")
            {
                model.aux_out_count = int.Parse(dr["aux_out_count"].ToString());
            }
            if (dr["IsOnlyRFMachine"] != null && dr["IsOnlyRFMachine"].ToString() != "")
            {
                model.IsOnlyRFMachine = int.Parse(dr["IsOnlyRFMachine"].ToString());
            }

            if (dr["alias"] != null && dr["alias"].ToString() != "")
            {
                model.alias = dr["alias"].ToString();
            }
            if (dr["ipaddress"] != null && dr["ipaddress"].ToString() != "")
            {
                model.ipaddress = dr["ipaddress"].ToString();
            }
            if (dr["com_port"] != null && dr["com_port"].ToString() != "")
            {
                model.com_port = int.Parse(dr["com_port"].ToString());
            }
            if (dr["com_address"] != null && dr["com_address"].ToString() != "")
            {
                model.com_address = int.Parse(dr["com_address"].ToString());
            }
            if (dr["SimpleEventType"] != null && dr["SimpleEventType"].ToString() != "")
            {
                // The SimpleEventType column fills the simpleEventType property, with a lower-case
                // first letter, the same pairing Add and Update use.
                model.simpleEventType = int.Parse(dr["SimpleEventType"].ToString());
            }
            if (dr["FvFunOn"] != null && dr["FvFunOn"].ToString() != "")
            {
                model.FvFunOn = int.Parse(dr["FvFunOn"].ToString());
            }
            if (dr["fvcount"] != null && dr["fvcount"].ToString() != "")
            {
                model.fvcount = int.Parse(dr["fvcount"].ToString());
            }
            if (dr["deviceOption"] != null && dr["deviceOption"].ToString() != "")
            {
                model.deviceOption = (byte[])dr["deviceOption"];
            }
            if (dr["DevSDKType"] != null && dr["DevSDKType"].ToString() != "")
            {
                // TryParse leaves iTemp at 0 when the text is not a number. Only 0, 1 and 2 are
                // cast to SDKType, and anything else falls back to 0. Example: "5" gives 0, and
                // "2" gives 2.
                int iTemp;
                int.TryParse(dr["DevSDKType"].ToString(), out iTemp);
                if (iTemp >= 0 && iTemp <= 2) { model.DevSDKType = (OBMEVAN.Data.Model.SDKType)iTemp; }
                else { model.DevSDKType = (OBMEVAN.Data.Model.SDKType)0; }
            }
            if (dr["UTableDesc"] != null && dr["UTableDesc"].ToString() != "")
            {
                // The stored bytes are decoded with Encoding.Default, mirroring how Add and Update
                // encoded the description text.
                model.UDataTableDescription = Encoding.Default.GetString((byte[])dr["UTableDesc"]);
            }
            if (dr["IsTFTMachine"] != null && dr["IsTFTMachine"].ToString() != "")
            {
                if ((dr["IsTFTMachine"].ToString() == "1") || (dr["IsTFTMachine"].ToString().ToLower() == "true"))
                {
                    model.IsTFTMachine = true;
                }
                else
                {
                    model.IsTFTMachine = false;
                }
            }
            if (dr["PinWidth"] != null && dr["PinWidth"].ToString() != "")
            {
                model.PinWidth = int.Parse(dr["PinWidth"].ToString());
            }
            if (dr["UserExtFmt"] != null && dr["UserExtFmt"].ToString() != "")
            {
                model.UserExtFmt = int.Parse(dr["UserExtFmt"].ToString());
            }
            if (dr["Only1_1Mode"] != null && dr["Only1_1Mode"].ToString() != "")
            {
                model.Only1_1Mode = int.Parse(dr["Only1_1Mode"].ToString());
            }
            if (dr["OnlyCheckCard"] != null && dr["OnlyCheckCard"].ToString() != "")
            {
                model.OnlyCheckCard = int.Parse(dr["OnlyCheckCard"].ToString());
            }
            if (dr["MifireMustRegistered"] != null && dr["MifireMustRegistered"].ToString() != "")
            {
                model.MifireMustRegistered = int.Parse(dr["MifireMustRegistered"].ToString());
            }
            if (dr["RFCardOn"] != null && dr["RFCardOn"].ToString() != "")
            {
                model.RFCardOn = int.Parse(dr["RFCardOn"].ToString());
            }
            if (dr["Mifire"] != null && dr["Mifire"].ToString() != "")
            {
                model.Mifire = int.Parse(dr["Mifire"].ToString());
            }
            if (dr["MifireId"] != null && dr["MifireId"].ToString() != "")
            {
                model.MifireId = int.Parse(dr["MifireId"].ToString());
            }
            if (dr["NetOn"] != null && dr["NetOn"].ToString() != "")
            {
                model.NetOn = int.Parse(dr["NetOn"].ToString());
            }
            if (dr["RS232On"] != null && dr["RS232On"].ToString() != "")
            {
                model.RS232On = int.Parse(dr["RS232On"].ToString());
            }
            if (dr["RS485On"] != null && dr["RS485On"].ToString() != "")
            {
                model.RS485On = int.Parse(dr["RS485On"].ToString());
            }
            if (dr["FreeType"] != null && dr["FreeType"].ToString() != "")
            {
                model.FreeType = int.Parse(dr["FreeType"].ToString());
            }
            if (dr["FreeTime"] != null && dr["FreeTime"].ToString() != "")
            {
                model.FreeTime = int.Parse(dr["FreeTime"].ToString());
            }
            if (dr["NoDisplayFun"] != null && dr["NoDisplayFun"].ToString() != "")
            {
                model.NoDisplayFun = int.Parse(dr["NoDisplayFun"].ToString());
            }
            if (dr["VoiceTipsOn"] != null && dr["VoiceTipsOn"].ToString() != "")
            {
                model.VoiceTipsOn = int.Parse(dr["VoiceTipsOn"].ToString());
            }
            if (dr["TOMenu"] != null && dr["TOMenu"].ToString() != "")
            {
                model.TOMenu = int.Parse(dr["TOMenu"].ToString());
            }
            if (dr["StdVolume"] != null && dr["StdVolume"].ToString() != "")
            {
                // StdVolume maps to the upper-case VOLUME property, while the text volume column
                // was already mapped to volume above.
                model.VOLUME = int.Parse(dr["StdVolume"].ToString());
            }
            if (dr["VRYVH"] != null && dr["VRYVH"].ToString() != "")
            {
                model.VRYVH = int.Parse(dr["VRYVH"].ToString());
            }
            if (dr["KeyPadBeep"] != null && dr["KeyPadBeep"].ToString() != "")
            {
                model.KeyPadBeep = int.Parse(dr["KeyPadBeep"].ToString());
            }
            if (dr["BatchUpdate"] != null && dr["BatchUpdate"].ToString() != "")
            {
                // Any stored number above 0 means true. Add and Update store 1 or 0, so true reads
                // back as true. A negative value would read as false.
                model.BatchUpdate = int.Parse(dr["BatchUpdate"].ToString()) > 0;
            }
            if (dr["CardFun"] != null && dr["CardFun"].ToString() != "")
            {
                model.CardFun = int.Parse(dr["CardFun"].ToString());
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
            // ParamValues is cast to byte[] like the other binary columns. A database null leaves
            // the property at its default.
            if (dr["ParamValues"] != null && dr["ParamValues"].ToString() != "")
            {
                model.ParamValues = ((byte[])dr["ParamValues"]);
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
            if (dr["BiometricType"] != null && dr["BiometricType"].ToString() != "")
            {
                model.BiometricType = dr["BiometricType"].ToString();
            }
            if (dr["BiometricVersion"] != null && dr["BiometricVersion"].ToString() != "")
            {
                model.BiometricVersion = dr["BiometricVersion"].ToString();
            }
            if (dr["BiometricMaxCount"] != null && dr["BiometricMaxCount"].ToString() != "")
            {
                model.BiometricMaxCount = dr["BiometricMaxCount"].ToString();
            }
            if (dr["BiometricUsedCount"] != null && dr["BiometricUsedCount"].ToString() != "")
            {
                model.BiometricUsedCount = dr["BiometricUsedCount"].ToString();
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
            // Unlike the columns above, these three are set explicitly to 0 when the column is
            // empty. The model therefore always carries a definite value for them.
            if (dr["WIFI"] != null && dr["WIFI"].ToString() != "")
                model.WIFI = int.Parse(dr["WIFI"].ToString());
            else
                model.WIFI = 0;
            if (dr["WIFIOn"] != null && dr["WIFIOn"].ToString() != "")
                model.WIFIOn = int.Parse(dr["WIFIOn"].ToString());
            else
                model.WIFIOn = 0;
            if (dr["WIFIDHCP"] != null && dr["WIFIDHCP"].ToString() != "")
                model.WIFIDHCP = int.Parse(dr["WIFIDHCP"].ToString());
            else
                model.WIFIDHCP = 0;
            // IsExtend uses IsNullOrWhiteSpace, so a value that is only spaces also falls back to
            // 0 instead of reaching int.Parse and throwing.
            if (dr["IsExtend"] != null && !string.IsNullOrWhiteSpace(dr["IsExtend"].ToString()))
                model.IsExtend = int.Parse(dr["IsExtend"].ToString());
            else
                model.IsExtend = 0;
            return model;
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public OBMEVAN.Data.Model.Machines GetModel(int ID)
        {

            // Selects the row by ID with the full column list that DataConvert needs, and returns
            // a model or null.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select  ");
            // Every column DataConvert reads must appear in this list, or the converter throws on
            // the missing name. Threshold columns such as FP1_NThreshold are selected here but
            // DataConvert does not read them.
            strSql.Append(
                " [ID],[MachineAlias],[ConnectType],[IP],[SerialPort],[Port],[Baudrate],[MachineNumber],[IsHost],[Enabled],[CommPassword],UILanguage,DateFormat,InOutRecordWarn,Idle,[Voice],managercount,usercount,fingercount,SecretCount,FirmwareVersion,ProductType,LockControl,Purpose,ProduceKind,sn,PhotoStamp,IsIfChangeConfigServer2,pushver,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,[status],device_type,last_activity,trans_times,TransInterval,log_stamp,oplog_stamp,photo_stamp,UpdateDB,device_name,transaction_count,main_time,max_user_count,max_finger_count,max_attlog_count,alg_ver,flash_size,free_flash_size,[language],lng_encode,volume,is_tft,platform,brightness,oem_vendor,[city],AccFun,TZAdj,comm_type,agent_ipaddress,subnet_mask,gateway,area_id,acpanel_type,sync_time,four_to_two,video_login,fp_mthreshold,[Fpversion],max_comm_size,max_comm_count,realtime,delay,encrypt,dstime_id,door_count,reader_count,aux_in_count,aux_out_count,IsOnlyRFMachine,alias,[ipaddress],com_port,com_address,SimpleEventType,FvFunOn,fvcount,deviceOption,DevSDKType,UTableDesc,IsTFTMachine,PinWidth,UserExtFmt ,[FP1_NThreshold],[FP1_1Threshold],[Face1_NThreshold],[Face1_1Threshold],[Only1_1Mode],[OnlyCheckCard],[MifireMustRegistered],[RFCardOn],[Mifire],[MifireId],[NetOn],[RS232On],[RS485On],[FreeType],[FreeTime],[NoDisplayFun],[VoiceTipsOn],[TOMenu],[StdVolume],[BiometricType],[BiometricVersion],[BiometricMaxCount],[BiometricUsedCount],[VRYVH],[KeyPadBeep],[BatchUpdate],CardFun,FaceFunOn,FaceCount,FingerFunOn,CompatOldFirmware,ParamValues,ACFun,WirelessSSID,WirelessKey,WirelessAddr,WirelessMask "
                    + ",WirelessGateWay,IsWireless,WIFI,WIFIOn,WIFIDHCP,IsExtend ");
            strSql.Append(" from Machines ");
            // ID is an int, so concatenation inserts plain digits only. Example: ID 12 gives "
            // where ID=12".
            strSql.Append(" where ID=" + ID + "");
            DataSet ds = DbHelperOleDb.Query(strSql.ToString());
            // A null DataSet, a set with no tables, or a table with no rows all lead to the null
            // return at the end. Callers must handle a null model.
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // Only the first row is converted. When a row exists, ID matching at most
                        // one row is assumed.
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
            // Returns the raw DataSet, not models. Callers can pass each row to DataConvert
            // because the column list matches the one in GetModel.
            StringBuilder strSql = new StringBuilder();
            strSql.Append(
                "select [ID],[MachineAlias],[ConnectType],[IP],[SerialPort],[Port],[Baudrate],[MachineNumber],[IsHost],[Enabled],[CommPassword],[UILanguage],[DateFormat],[InOutRecordWarn],[Idle],[Voice],[managercount],[usercount],[fingercount],[SecretCount],[FirmwareVersion],[ProductType],[LockControl],[Purpose],[ProduceKind],[sn],[PhotoStamp],[IsIfChangeConfigServer2],[pushver],[change_operator],[change_time],[create_operator],[create_time],[delete_operator],[delete_time],[status],[device_type],[last_activity],[trans_times],[TransInterval],[log_stamp],[oplog_stamp],[photo_stamp],[UpdateDB],[device_name],[transaction_count],[main_time],[max_user_count],[max_finger_count],[max_attlog_count],[alg_ver],[flash_size],[free_flash_size],[language],[lng_encode],[volume],[is_tft],[platform],[brightness],[oem_vendor],[city],[AccFun],[TZAdj],[comm_type],[agent_ipaddress],[subnet_mask],[gateway],[area_id],[acpanel_type],[sync_time],[four_to_two],[video_login],[fp_mthreshold],[Fpversion],[max_comm_size],max_comm_count,realtime,delay,encrypt,dstime_id,door_count,reader_count,aux_in_count,aux_out_count,IsOnlyRFMachine,alias,[ipaddress],com_port,com_address,SimpleEventType,FvFunOn,fvcount,deviceOption,DevSDKType,UTableDesc,IsTFTMachine,PinWidth,UserExtFmt ,[FP1_NThreshold],[FP1_1Threshold],[Face1_NThreshold],[Face1_1Threshold],[Only1_1Mode],[OnlyCheckCard],[MifireMustRegistered],[RFCardOn],[Mifire],[MifireId],[NetOn],[RS232On],[RS485On],[FreeType],[FreeTime],[NoDisplayFun],[VoiceTipsOn],[TOMenu],[StdVolume],[BiometricType],[BiometricVersion],[BiometricMaxCount],[BiometricUsedCount],[VRYVH],[KeyPadBeep],[BatchUpdate],CardFun,FaceFunOn,FaceCount,FingerFunOn,CompatOldFirmware,ParamValues,ACFun,WirelessSSID,WirelessKey,WirelessAddr,WirelessMask "
                    + ",WirelessGateWay,IsWireless,WIFI,WIFIOn,WIFIDHCP,IsExtend ");
            strSql.Append(" FROM Machines ");
            // strWhere.Trim() throws NullReferenceException for null. An empty or whitespace
            // string returns every machine. Other text is appended verbatim as the SQL condition.
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            // Rows come back newest-ID first. Example: IDs 1, 2 and 3 are returned as 3, 2, 1.
            strSql.Append(" order by ID desc");
            return DbHelperOleDb.Query(strSql.ToString());
        }

        public void InitTable()
        {
            StringBuilder strSql = new StringBuilder();
            // Deletes every row in Machines. Unlike Delete, it does no cleanup in the related
            // tables.
            strSql.Append("delete from Machines");
            // The affected-row count is stored but never checked, so an empty table and a cleared
            // table look the same to the caller.
            int iResult = DbHelperOleDb.ExecuteSql(strSql.ToString());
        }
        #endregion  ExtensionMethod
    }
}
