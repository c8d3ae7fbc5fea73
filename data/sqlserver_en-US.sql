-- The SQL Server schema (T-SQL) of OBMEVAN: the tables of the Access schema (access_en-US.sql) with
-- SQL Server types. The start applies it on FirstRun with data = sqlserver, one batch per GO;
-- a table that already exists is kept. acc_monitor_logTmp is left to AccMonitorLogDal.InitTableTmp.

CREATE TABLE [acc_antiback] (
    [id] int IDENTITY(1,1) PRIMARY KEY,
    [change_operator] nvarchar(50),
    [change_time] datetime,
    [create_operator] nvarchar(50),
    [create_time] datetime,
    [delete_operator] nvarchar(50),
    [delete_time] datetime,
    [status] int,
    [device_id] int,
    [one_mode] bit,
    [two_mode] bit,
    [three_mode] bit,
    [four_mode] bit,
    [five_mode] bit,
    [six_mode] bit,
    [seven_mode] bit,
    [eight_mode] bit,
    [nine_mode] bit,
    [AntibackType] int
)
GO

CREATE TABLE [acc_auxiliary] (
    [ID] int IDENTITY(1,1) PRIMARY KEY,
    [device_id] int,
    [aux_no] int,
    [printer_number] nvarchar(50),
    [aux_name] nvarchar(50),
    [aux_state] int
)
GO

CREATE TABLE [acc_door] (
    [id] int IDENTITY(1,1) PRIMARY KEY,
    [door_name] nvarchar(50),
    [change_operator] nvarchar(50),
    [change_time] datetime,
    [create_operator] nvarchar(50),
    [create_time] datetime,
    [delete_operator] nvarchar(50),
    [delete_time] datetime,
    [status] int,
    [device_id] int,
    [door_no] int,
    [lock_delay] int,
    [back_lock] bit,
    [sensor_delay] int,
    [opendoor_type] int,
    [inout_state] int,
    [lock_active_id] int,
    [long_open_id] int,
    [wiegand_fmt_id] int,
    [card_intervaltime] int,
    [reader_type] int,
    [is_att] bit,
    [force_pwd] nvarchar(100),
    [supper_pwd] nvarchar(100),
    [door_sensor_status] int,
    [map_id] int,
    [duration_apb] int,
    [reader_io_state] int,
    [open_door_delay] int,
    [door_normal_open] bit,
    [enable_normal_open] bit,
    [disenable_normal_open] bit,
    [wiegandInType] int,
    [wiegandOutType] int,
    [wiegand_fmt_out_id] int,
    [SRBOn] int,
    [ManualCtlMode] int,
    [ErrTimes] int,
    [SensorAlarmTime] int,
    [DoorMultiCardInterTime] int,
    [DoorInTimeAPB] int,
    [DoorMultiCardOpenDoor] int,
    [DoorFirstCardOpenDoor] int
)
GO

CREATE TABLE [acc_firstopen] (
    [id] int IDENTITY(1,1) PRIMARY KEY,
    [change_operator] nvarchar(50),
    [change_time] datetime,
    [create_operator] nvarchar(50),
    [create_time] datetime,
    [delete_operator] nvarchar(50),
    [delete_time] datetime,
    [status] int,
    [door_id] int,
    [timeseg_id] int
)
GO

CREATE TABLE [acc_firstopen_emp] (
    [id] int IDENTITY(1,1) PRIMARY KEY,
    [accfirstopen_id] int,
    [employee_id] int
)
GO

CREATE TABLE [acc_holidays] (
    [id] int IDENTITY(1,1) PRIMARY KEY,
    [holiday_name] nvarchar(50),
    [change_operator] nvarchar(50),
    [change_time] datetime,
    [create_operator] nvarchar(50),
    [create_time] datetime,
    [delete_operator] nvarchar(50),
    [delete_time] datetime,
    [holiday_type] int,
    [start_date] datetime,
    [end_date] datetime,
    [loop_by_year] int,
    [memo] nvarchar(50),
    [HolidayNo] int,
    [HolidayTZ] int,
    [status] int
)
GO

CREATE TABLE [acc_interlock] (
    [id] int IDENTITY(1,1) PRIMARY KEY,
    [change_operator] nvarchar(50),
    [change_time] int,
    [create_operator] nvarchar(50),
    [create_time] datetime,
    [delete_operator] nvarchar(50),
    [delete_time] datetime,
    [status] int,
    [device_id] int,
    [one_mode] bit,
    [two_mode] bit,
    [three_mode] bit,
    [four_mode] bit,
    [InterlockType] int
)
GO

CREATE TABLE [acc_levelset] (
    [id] int IDENTITY(1,1) PRIMARY KEY,
    [level_name] nvarchar(50),
    [change_operator] nvarchar(50),
    [change_time] datetime,
    [create_operator] nvarchar(50),
    [create_time] datetime,
    [delete_operator] nvarchar(50),
    [delete_time] datetime,
    [status] int,
    [level_timeseg_id] int,
    [timeseg_name] nvarchar(50)
)
GO

CREATE TABLE [acc_levelset_door_group] (
    [id] int IDENTITY(1,1) PRIMARY KEY,
    [acclevelset_id] int,
    [accdoor_id] int,
    [accdoor_no_exp] int,
    [accdoor_device_id] int,
    [level_timeseg_id] int
)
GO

CREATE TABLE [acc_levelset_emp] (
    [id] int IDENTITY(1,1) PRIMARY KEY,
    [acclevelset_id] int,
    [employee_id] int
)
GO

CREATE TABLE [acc_linkageio] (
    [id] int IDENTITY(1,1) PRIMARY KEY,
    [linkage_name] nvarchar(50),
    [change_operator] nvarchar(50),
    [change_time] datetime,
    [create_operator] nvarchar(50),
    [create_time] datetime,
    [delete_operator] nvarchar(50),
    [delete_time] nvarchar(50),
    [device_id] int,
    [trigger_opt] int,
    [in_address_hide] int,
    [in_address] int,
    [out_type_hide] int,
    [out_address_hide] int,
    [out_address] int,
    [action_type] int,
    [delay_time] int,
    [video_linkageio_id] int,
    [lchannel_num] int,
    [status] int
)
GO

CREATE TABLE [acc_map] (
    [id] int IDENTITY(1,1) PRIMARY KEY,
    [map_name] nvarchar(50),
    [change_operator] nvarchar(50),
    [change_time] datetime,
    [create_operator] nvarchar(50),
    [create_time] datetime,
    [delete_operator] nvarchar(50),
    [delete_time] datetime,
    [map_path] nvarchar(255),
    [area_id] int,
    [width] int,
    [height] int,
    [status] int
)
GO

CREATE TABLE [acc_mapdoorpos] (
    [id] int IDENTITY(1,1) PRIMARY KEY,
    [change_operator] nvarchar(50),
    [change_time] datetime,
    [create_operator] nvarchar(50),
    [create_time] datetime,
    [delete_operator] nvarchar(50),
    [delete_time] datetime,
    [map_door_id] int,
    [map_id] int,
    [width] int,
    [left] int,
    [top] int,
    [status] int
)
GO

CREATE TABLE [acc_monitor_log] (
    [id] int IDENTITY(1,1) PRIMARY KEY,
    [change_operator] nvarchar(50),
    [change_time] datetime,
    [create_operator] nvarchar(50),
    [create_time] datetime,
    [delete_operator] nvarchar(50),
    [delete_time] datetime,
    [status] int,
    [log_tag] int,
    [time] datetime,
    [pin] nvarchar(50),
    [card_no] nvarchar(50),
    [device_id] int,
    [device_sn] nvarchar(50),
    [device_name] nvarchar(50),
    [verified] int,
    [state] nvarchar(50),
    [event_type] nvarchar(50),
    [description] nvarchar(255),
    [event_point_type] int,
    [event_point_id] int,
    [event_point_name] nvarchar(50)
)
GO

CREATE TABLE [acc_morecardempgroup] (
    [id] int IDENTITY(1,1) PRIMARY KEY,
    [group_name] nvarchar(50),
    [change_operator] nvarchar(50),
    [change_time] datetime,
    [create_operator] nvarchar(50),
    [create_time] datetime,
    [delete_operator] nvarchar(50),
    [delete_time] datetime,
    [status] int,
    [memo] nvarchar(50),
    [StdGroupNo] int,
    [StdGroupTz] int,
    [StdGroupVT] int,
    [StdValidOnHoliday] bit,
    [morecard_group_id] int
)
GO

CREATE TABLE [acc_morecardgroup] (
    [id] int IDENTITY(1,1) PRIMARY KEY,
    [change_operator] nvarchar(50),
    [change_time] datetime,
    [create_operator] nvarchar(50),
    [create_time] datetime,
    [delete_operator] nvarchar(50),
    [delete_time] datetime,
    [status] int,
    [comb_id] int,
    [group_id] int,
    [opener_number] int
)
GO

CREATE TABLE [acc_morecardset] (
    [id] int IDENTITY(1,1) PRIMARY KEY,
    [comb_name] nvarchar(50),
    [change_operator] nvarchar(50),
    [change_time] datetime,
    [create_operator] nvarchar(50),
    [create_time] datetime,
    [delete_operator] nvarchar(50),
    [delete_time] datetime,
    [status] int,
    [door_id] int,
    [CombNo] int
)
GO

CREATE TABLE [acc_reader] (
    [ID] int IDENTITY(1,1) PRIMARY KEY,
    [door_id] int,
    [reader_no] int,
    [reader_name] nvarchar(50),
    [reader_state] int
)
GO

CREATE TABLE [acc_timeseg] (
    [id] int IDENTITY(1,1) PRIMARY KEY,
    [timeseg_name] nvarchar(50),
    [change_operator] nvarchar(50),
    [change_time] datetime,
    [create_operator] nvarchar(50),
    [create_time] datetime,
    [delete_operator] nvarchar(50),
    [delete_time] datetime,
    [status] int,
    [memo] nvarchar(50),
    [sunday_start1] datetime,
    [sunday_end1] datetime,
    [sunday_start2] datetime,
    [sunday_end2] datetime,
    [sunday_start3] datetime,
    [sunday_end3] datetime,
    [monday_start1] datetime,
    [monday_end1] datetime,
    [monday_start2] datetime,
    [monday_end2] datetime,
    [monday_start3] datetime,
    [monday_end3] datetime,
    [tuesday_start1] datetime,
    [tuesday_end1] datetime,
    [tuesday_start2] datetime,
    [tuesday_end2] datetime,
    [tuesday_start3] datetime,
    [tuesday_end3] datetime,
    [wednesday_start1] datetime,
    [wednesday_end1] datetime,
    [wednesday_start2] datetime,
    [wednesday_end2] datetime,
    [wednesday_start3] datetime,
    [wednesday_end3] datetime,
    [thursday_start1] datetime,
    [thursday_end1] datetime,
    [thursday_start2] datetime,
    [thursday_end2] datetime,
    [thursday_start3] datetime,
    [thursday_end3] datetime,
    [friday_start1] datetime,
    [friday_end1] datetime,
    [friday_start2] datetime,
    [friday_end2] datetime,
    [friday_start3] datetime,
    [friday_end3] datetime,
    [saturday_start1] datetime,
    [saturday_end1] datetime,
    [saturday_start2] datetime,
    [saturday_end2] datetime,
    [saturday_start3] datetime,
    [saturday_end3] datetime,
    [holidaytype1_start1] datetime,
    [holidaytype1_end1] datetime,
    [holidaytype1_start2] datetime,
    [holidaytype1_end2] datetime,
    [holidaytype1_start3] datetime,
    [holidaytype1_end3] datetime,
    [holidaytype2_start1] datetime,
    [holidaytype2_end1] datetime,
    [holidaytype2_start2] datetime,
    [holidaytype2_end2] datetime,
    [holidaytype2_start3] datetime,
    [holidaytype2_end3] datetime,
    [holidaytype3_start1] datetime,
    [holidaytype3_end1] datetime,
    [holidaytype3_start2] datetime,
    [holidaytype3_end2] datetime,
    [holidaytype3_start3] datetime,
    [holidaytype3_end3] datetime,
    [TimeZone1Id] int,
    [TimeZone2Id] int,
    [TimeZone3Id] int,
    [TimeZoneHolidayId] int
)
GO

CREATE TABLE [acc_wiegandfmt] (
    [id] int IDENTITY(1,1) PRIMARY KEY,
    [wiegand_name] nvarchar(50),
    [change_operator] nvarchar(50),
    [change_time] datetime,
    [create_operator] nvarchar(50),
    [create_time] datetime,
    [delete_operator] nvarchar(50),
    [delete_time] datetime,
    [status] int,
    [wiegand_count] int,
    [odd_start] int,
    [odd_count] int,
    [even_start] int,
    [even_count] int,
    [cid_start] int,
    [cid_count] int,
    [comp_start] int,
    [comp_count] int
)
GO

CREATE TABLE [action_log] (
    [id] int IDENTITY(1,1) PRIMARY KEY,
    [action_time] datetime,
    [user_id] int,
    [content_type_id] int,
    [object_id] int,
    [object_repr] nvarchar(50),
    [action_flag] int,
    [change_message] nvarchar(50)
)
GO

CREATE TABLE [AlarmLog] (
    [ID] int IDENTITY(1,1) PRIMARY KEY,
    [Operator] nvarchar(20),
    [EnrollNumber] nvarchar(30),
    [LogTime] datetime,
    [MachineAlias] nvarchar(20),
    [AlarmType] int
)
GO

CREATE TABLE [AttParam] (
    [PARANAME] nvarchar(20),
    [PARATYPE] nvarchar(2),
    [PARAVALUE] nvarchar(100)
)
GO

CREATE TABLE [BioTemplate] (
    [ID] int IDENTITY(1,1) PRIMARY KEY,
    [UserID] int,
    [BadgeNumber] nvarchar(24),
    [CreateOperator] nvarchar(30),
    [CreateTime] datetime,
    [ValidFlag] nvarchar(1),
    [IsDuress] nvarchar(1),
    [BioType] int,
    [Version] nvarchar(20),
    [DataFormat] int,
    [TemplateNO] int,
    [TemplateNOIndex] int,
    [nOldType] int,
    [TemplateData] ntext
)
GO

CREATE TABLE [CHECKINOUT] (
    [USERID] int,
    [CHECKTIME] datetime,
    [CHECKTYPE] nvarchar(1),
    [VERIFYCODE] int,
    [SENSORID] nvarchar(5),
    [Memoinfo] nvarchar(30),
    [WorkCode] int,
    [sn] nvarchar(20),
    [UserExtFmt] smallint
)
GO

CREATE TABLE [CustomReport] (
    [Id] int IDENTITY(1,1) PRIMARY KEY,
    [ReportName] nvarchar(50),
    [Memo] nvarchar(50)
)
GO

CREATE TABLE [dbbackuplog] (
    [id] int IDENTITY(1,1) PRIMARY KEY,
    [change_operator] nvarchar(50),
    [change_time] datetime,
    [create_operator] nvarchar(50),
    [create_time] datetime,
    [delete_operator] nvarchar(50),
    [delete_time] datetime,
    [status] int,
    [user_id] int,
    [starttime] datetime,
    [imflag] bit,
    [successflag] nvarchar(50)
)
GO

CREATE TABLE [DEPARTMENTS] (
    [DEPTID] int IDENTITY(1,1) PRIMARY KEY,
    [DEPTNAME] nvarchar(30),
    [code] nvarchar(50),
    [InheritParentSch] smallint,
    [InheritDeptSch] smallint,
    [InheritDeptSchClass] smallint,
    [AutoSchPlan] smallint,
    [InLate] smallint,
    [OutEarly] smallint,
    [InheritDeptRule] smallint,
    [MinAutoSchInterval] int,
    [RegisterOT] smallint,
    [ATT] smallint,
    [Holiday] smallint,
    [OverTime] smallint,
    [change_operator] nvarchar(50),
    [change_time] datetime,
    [create_operator] nvarchar(50),
    [create_time] datetime,
    [delete_operator] nvarchar(50),
    [delete_time] datetime,
    [status] int,
    [type] nvarchar(50),
    [invalidate] datetime,
    [SUPDEPTID] smallint,
    [DefaultSchId] smallint
)
GO

CREATE TABLE [deptadmin] (
    [id] int IDENTITY(1,1) PRIMARY KEY,
    [user_id] int,
    [dept_id] int
)
GO

CREATE TABLE [devcmds] (
    [id] int IDENTITY(1,1) PRIMARY KEY,
    [change_operator] nvarchar(50),
    [change_time] datetime,
    [create_operator] nvarchar(50),
    [create_time] datetime,
    [delete_operator] nvarchar(50),
    [delete_time] datetime,
    [status] int,
    [SN_id] int,
    [CmdOperate_id] int,
    [CmdContent] ntext,
    [CmdCommitTime] datetime,
    [CmdTransTime] datetime,
    [CmdOverTime] datetime,
    [CmdReturn] int,
    [CmdReturnContent] nvarchar(50),
    [CmdImmediately] bit
)
GO

CREATE TABLE [FaceTemp] (
    [TEMPLATEID] int IDENTITY(1,1) PRIMARY KEY,
    [USERNO] nvarchar(24),
    [SIZE] int,
    [pin] int,
    [FACEID] int,
    [VALID] int,
    [RESERVE] int,
    [ACTIVETIME] int,
    [VFCOUNT] int,
    [TEMPLATE] image,
    [FaceType] tinyint,
    [StateMigrationFlag] int
)
GO

CREATE TABLE [FingerVein] (
    [FVID] int IDENTITY(1,1) PRIMARY KEY,
    [UserID] int,
    [FingerID] int,
    [Template] image,
    [Size] int,
    [DuressFlag] int,
    [UserCode] nvarchar(20),
    [Fv_ID_Index] int,
    [StateMigrationFlag] int
)
GO

CREATE TABLE [iclock_dstime] (
    [id] int IDENTITY(1,1) PRIMARY KEY,
    [change_operator] nvarchar(50),
    [change_time] datetime,
    [create_operator] nvarchar(50),
    [create_time] datetime,
    [delete_operator] nvarchar(50),
    [delete_time] datetime,
    [status] int,
    [dst_name] nvarchar(50),
    [mode] int,
    [start_time] nvarchar(50),
    [end_time] nvarchar(50)
)
GO

CREATE TABLE [Machines] (
    [ID] int IDENTITY(1,1) PRIMARY KEY,
    [MachineAlias] nvarchar(50),
    [MachineNumber] int,
    [area_id] int,
    [IP] nvarchar(20),
    [SerialPort] int,
    [Port] int,
    [Baudrate] int,
    [IsHost] bit,
    [Enabled] bit,
    [CommPassword] nvarchar(12),
    [UILanguage] smallint,
    [DateFormat] smallint,
    [InOutRecordWarn] smallint,
    [Idle] smallint,
    [Voice] smallint,
    [managercount] int,
    [usercount] int,
    [fingercount] int,
    [SecretCount] int,
    [FirmwareVersion] nvarchar(50),
    [ProductType] nvarchar(20),
    [LockControl] smallint,
    [Purpose] smallint,
    [ProduceKind] int,
    [sn] nvarchar(20),
    [PhotoStamp] nvarchar(20),
    [IsIfChangeConfigServer2] int,
    [pushver] int,
    [WirelessSSID] nvarchar(50),
    [WirelessKey] nvarchar(50),
    [WirelessAddr] nvarchar(50),
    [WirelessMask] nvarchar(50),
    [WirelessGateWay] nvarchar(50),
    [IsWireless] bit,
    [status] int,
    [device_type] int,
    [last_activity] datetime,
    [create_operator] nvarchar(50),
    [TransInterval] int,
    [log_stamp] nvarchar(50),
    [oplog_stamp] image,
    [photo_stamp] image,
    [UpdateDB] nvarchar(50),
    [device_name] nvarchar(50),
    [transaction_count] int,
    [main_time] nvarchar(50),
    [max_user_count] int,
    [max_finger_count] int,
    [max_attlog_count] int,
    [alg_ver] nvarchar(50),
    [flash_size] nvarchar(50),
    [free_flash_size] nvarchar(50),
    [language] nvarchar(50),
    [lng_encode] nvarchar(50),
    [volume] nvarchar(50),
    [is_tft] nvarchar(50),
    [platform] nvarchar(50),
    [brightness] nvarchar(50),
    [oem_vendor] nvarchar(50),
    [city] nvarchar(50),
    [AccFun] int,
    [TZAdj] int,
    [comm_type] int,
    [agent_ipaddress] nvarchar(50),
    [subnet_mask] nvarchar(50),
    [gateway] nvarchar(50),
    [acpanel_type] int,
    [sync_time] bit,
    [four_to_two] bit,
    [video_login] nvarchar(50),
    [fp_mthreshold] int,
    [Fpversion] int,
    [max_comm_size] int,
    [max_comm_count] int,
    [realtime] bit,
    [delay] int,
    [encrypt] bit,
    [dstime_id] int,
    [door_count] int,
    [reader_count] int,
    [aux_in_count] int,
    [aux_out_count] int,
    [IsOnlyRFMachine] int,
    [ConnectType] int,
    [alias] nvarchar(50),
    [ipaddress] nvarchar(50),
    [com_port] int,
    [com_address] int,
    [SimpleEventType] int,
    [FvFunOn] int,
    [fvcount] smallint,
    [deviceOption] image,
    [DevSDKType] int,
    [UTableDesc] image,
    [IsTFTMachine] bit,
    [PinWidth] int,
    [UserExtFmt] int,
    [Only1_1Mode] int,
    [OnlyCheckCard] int,
    [MifireMustRegistered] int,
    [RFCardOn] int,
    [Mifire] int,
    [MifireId] int,
    [NetOn] int,
    [RS232On] int,
    [RS485On] int,
    [FreeType] int,
    [FreeTime] int,
    [NoDisplayFun] int,
    [VoiceTipsOn] int,
    [TOMenu] int,
    [StdVolume] int,
    [VRYVH] int,
    [KeyPadBeep] int,
    [BatchUpdate] int,
    [CardFun] int,
    [FaceFunOn] int,
    [FaceCount] int,
    [FingerFunOn] nvarchar(5),
    [CompatOldFirmware] nvarchar(5),
    [ParamValues] image,
    [ACFun] int,
    [BiometricType] nvarchar(100),
    [BiometricVersion] nvarchar(100),
    [BiometricMaxCount] nvarchar(100),
    [BiometricUsedCount] nvarchar(100),
    [WIFI] int,
    [WIFIOn] int,
    [WIFIDHCP] int,
    [IsExtend] int,
    [change_operator] nvarchar(50),
    [change_time] datetime,
    [create_time] datetime,
    [delete_operator] nvarchar(50),
    [delete_time] datetime,
    [trans_times] nvarchar(50),
    [FP1_NThreshold] int,
    [FP1_1Threshold] int,
    [Face1_NThreshold] int,
    [Face1_1Threshold] int
)
GO

CREATE TABLE [personnel_area] (
    [id] int IDENTITY(1,1) PRIMARY KEY,
    [areaid] int,
    [areaname] nvarchar(50),
    [change_operator] nvarchar(50),
    [change_time] datetime,
    [create_operator] nvarchar(50),
    [create_time] datetime,
    [delete_operator] nvarchar(50),
    [delete_time] datetime,
    [status] int,
    [parent_id] int,
    [remark] nvarchar(50)
)
GO

CREATE TABLE [personnel_issuecard] (
    [id] int IDENTITY(1,1) PRIMARY KEY,
    [UserID_id] int,
    [change_operator] nvarchar(50),
    [change_time] datetime,
    [create_operator] nvarchar(50),
    [create_time] datetime,
    [delete_operator] nvarchar(50),
    [delete_time] datetime,
    [status] int,
    [cardno] nvarchar(50),
    [effectivenessdate] datetime,
    [isvalid] bit,
    [cardpwd] nvarchar(50),
    [failuredate] datetime,
    [cardstatus] nvarchar(50),
    [issuedate] datetime
)
GO

CREATE TABLE [ReaderProperty] (
    [id] int PRIMARY KEY,
    [DevID] int,
    [DoorID] int,
    [Address] int,
    [create_operator] nvarchar(50),
    [Disable] int,
    [InOut] int,
    [VerifyType] int,
    [Type] int
)
GO

CREATE TABLE [ReportField] (
    [Id] int IDENTITY(1,1) PRIMARY KEY,
    [CRId] int,
    [TableName] nvarchar(50),
    [FieldName] nvarchar(50),
    [ShowIndex] int
)
GO

CREATE TABLE [STD_WiegandFmt] (
    [id] int IDENTITY(1,1) PRIMARY KEY,
    [DoorId] int,
    [OutWiegandFmt] nvarchar(100),
    [OutFailureId] int,
    [OutAreaCode] int,
    [OutPulseWidth] int,
    [OutPulseInterval] int,
    [OutContent] int,
    [InWiegandFmt] nvarchar(100),
    [InBitCount] int,
    [InPulseWidth] int,
    [InPulseInterval] int,
    [InContent] int
)
GO

CREATE TABLE [SystemLog] (
    [ID] int IDENTITY(1,1) PRIMARY KEY,
    [Operator] nvarchar(20),
    [LogTime] datetime,
    [MachineAlias] nvarchar(20),
    [LogTag] smallint,
    [LogDescr] nvarchar(50)
)
GO

CREATE TABLE [TEMPLATE] (
    [TEMPLATEID] int IDENTITY(1,1) PRIMARY KEY,
    [USERID] int,
    [FINGERID] int,
    [TEMPLATE] image,
    [TEMPLATE2] image,
    [BITMAPPICTURE] image,
    [BITMAPPICTURE2] image,
    [BITMAPPICTURE3] image,
    [BITMAPPICTURE4] image,
    [USETYPE] smallint,
    [EMACHINENUM] nvarchar(3),
    [TEMPLATE1] image,
    [Flag] smallint,
    [DivisionFP] smallint,
    [TEMPLATE4] image,
    [TEMPLATE3] image,
    [change_operator] nvarchar(50),
    [change_time] datetime,
    [create_operator] nvarchar(50),
    [create_time] datetime,
    [delete_operator] nvarchar(50),
    [delete_time] datetime,
    [status] int,
    [Valid] int,
    [Fpversion] nvarchar(50),
    [bio_type] int,
    [SN] int,
    [UTime] datetime,
    [StateMigrationFlag] int
)
GO

CREATE TABLE [USERINFO] (
    [userid] int IDENTITY(1,1) PRIMARY KEY,
    [morecard_group_id] int,
    [CardNo] nvarchar(20),
    [Badgenumber] nvarchar(20),
    [identitycard] nvarchar(50),
    [DEFAULTDEPTID] int,
    [SSN] nvarchar(20),
    [Name] nvarchar(50),
    [Gender] nvarchar(8),
    [TITLE] nvarchar(20),
    [PAGER] nvarchar(20),
    [BIRTHDAY] datetime,
    [HIREDDAY] datetime,
    [street] nvarchar(80),
    [CITY] nvarchar(50),
    [STATE] nvarchar(50),
    [ZIP] nvarchar(50),
    [OPHONE] nvarchar(20),
    [FPHONE] nvarchar(20),
    [HOLIDAY] smallint,
    [MINZU] nvarchar(8),
    [PHOTO] image,
    [status] int,
    [lastname] nvarchar(50),
    [AccGroup] int,
    [TimeZones] nvarchar(50),
    [Education] nvarchar(50),
    [acc_startdate] datetime,
    [acc_enddate] datetime,
    [birthplace] nvarchar(50),
    [Political] nvarchar(50),
    [contry] nvarchar(50),
    [hiretype] int,
    [email] nvarchar(50),
    [homeaddress] nvarchar(50),
    [emptype] int,
    [privilege] int,
    [MVerifyPass] nvarchar(20),
    [PASSWORD] nvarchar(20)
)
GO

CREATE TABLE [authgroup] (
    [id] int IDENTITY(1,1) PRIMARY KEY,
    [name] nvarchar(50),
    [Permission] ntext,
    [Remark] nvarchar(255)
)
GO

CREATE TABLE [authuser] (
    [id] int IDENTITY(1,1) PRIMARY KEY,
    [username] nvarchar(50),
    [Remark] nvarchar(255),
    [password] nvarchar(50),
    [Status] int,
    [RoleID] int,
    [last_login] datetime
)
GO

CREATE TABLE [areaadmin] (
    [id] int IDENTITY(1,1) PRIMARY KEY,
    [user_id] int,
    [area_id] int
)
GO
