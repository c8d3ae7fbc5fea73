/*
 * Connects the OLE DB data layer to the host application. On load it points the static OLE DB
 * helpers at the application's connection string and keeps them in step when that string changes.
 * It also registers one data-access object per repository interface as an application service. The
 * IAccDoor service marks the whole set: Load registers everything only when IAccDoor is absent,
 * and UnLoad removes IAccDoor, which lets a later Load register the set again.
 */
using OBMEVAN.Data;
using OBMEVAN.Data.OleDbDAL;
using OBMEVAN.Data.DBUtility;
using OBMEVAN.Framework;
using System.ComponentModel.Design;
using System;
using OBMEVAN.Data.IDAL;

namespace OBMEVAN.Data.OleDbDAL
{
    public class OleDalPlug : PluginBase
    {
        public OleDalPlug()
        {
            // Records this plug's own assembly on the base class through PlugAssembly.
            this.PlugAssembly = typeof(OleDalPlug).Assembly;
        }

        public override void Load()
        {
            // base.Load runs first. Application is checked afterwards, and when it is null the
            // plug neither hooks the event nor registers any service.
            base.Load();
            if (Application != null)
            {
                // The handler is attached, and the current connection string is then copied into
                // both helpers at once, because no change event has fired yet. After that, each
                // later change reaches both DbHelperOleDb and DbHelperOleDbEx.
                Application.ConnectionStringCahengedEvent += new EventHandler(Application_ConnectionStringCahengedEvent);
                DbHelperOleDb.connectionString = Application.ConnectionString;
                DbHelperOleDbEx.ConnectionString=Application.ConnectionString;


                // IAccDoor acts as a marker for the whole group: if any service is already
                // registered under it, none of the objects below is created or registered, and the
                // existing registrations stay as they are.
                object door = Application.GetService(typeof(IAccDoor));
                if (door == null)
                {
                    // Each data-access object is created once here and handed to the service
                    // container, so callers that ask Application for an interface get this same
                    // shared instance.
                    ReaderPropertyDal readerDal = new ReaderPropertyDal();
                    Application.AddService(typeof(IReaderProperty), readerDal);

                    AccDoorDal accDoorDal = new AccDoorDal();
                    Application.AddService(typeof(IAccDoor), accDoorDal);

                    UserInfoDal userInfoDal = new UserInfoDal();
                    Application.AddService(typeof(IUserInfo), userInfoDal);

                    DepartmentsDal departmentDal = new DepartmentsDal();
                    Application.AddService(typeof(IDepartments), departmentDal);

                    AuthGroupDal authGroupDal = new AuthGroupDal();
                    Application.AddService(typeof(IAuthGroup), authGroupDal);

                    AuthUserDal authUserDal = new AuthUserDal();
                    Application.AddService(typeof(IAuthUser), authUserDal);

                    TemplateDal templateDal = new TemplateDal();
                    Application.AddService(typeof(ITemplate), templateDal);

                    PersonnelIssuecardDal PersonnelCardDal = new PersonnelIssuecardDal();
                    Application.AddService(typeof(IPersonnelIssuecard), PersonnelCardDal);

                    PersonnelAreaDal AreaDal = new PersonnelAreaDal();
                    Application.AddService(typeof(IPersonnelArea), AreaDal);

                    MachinesDal machinesDal = new MachinesDal();
                    Application.AddService(typeof(IMachines), machinesDal);

                    AccHolidaysDal accHolidaysDal = new AccHolidaysDal();
                    Application.AddService(typeof(IAccHolidays), accHolidaysDal);

                    AccTimesegDal accTimeswgDal = new AccTimesegDal();
                    Application.AddService(typeof(IAccTimeseg), accTimeswgDal);

                    AccAntibackDal accAntiback = new AccAntibackDal();
                    Application.AddService(typeof(IAccAntiback), accAntiback);

                    AccInterlockDal accInterlock = new AccInterlockDal();
                    Application.AddService(typeof(IAccInterlock), accInterlock);

                    AccLinkAgeIoDal accLinkAgeIoDal = new AccLinkAgeIoDal();
                    Application.AddService(typeof(IAccLinkAgeIo), accLinkAgeIoDal);

                    AccFirstOpenDal AccFDal = new AccFirstOpenDal();
                    Application.AddService(typeof(IAccFirstOpen), AccFDal);

                    AccLevelsetDal accLevelsetDal = new AccLevelsetDal();
                    Application.AddService(typeof(IAccLevelset), accLevelsetDal);

                    AccFirstOpenEmpDal accFirstOpenEmpDal = new AccFirstOpenEmpDal();
                    Application.AddService(typeof(IAccFirstOpenEmp), accFirstOpenEmpDal);


                    AccMorecardempGroupDal accMorecardempGroupDal = new AccMorecardempGroupDal();
                    Application.AddService(typeof(IAccMorecardempGroup), accMorecardempGroupDal);


                    AccMorecardGroupDal accMorecardGroupDal = new AccMorecardGroupDal();
                    Application.AddService(typeof(IAccMorecardGroup), accMorecardGroupDal);


                    AccMorecardsetDal accMorecardsetDal = new AccMorecardsetDal();
                    Application.AddService(typeof(IAccMorecardset), accMorecardsetDal);

                    AccLevelsetEmpDal accLevelsetEmpDal = new AccLevelsetEmpDal();
                    Application.AddService(typeof(IAccLevelsetEmp), accLevelsetEmpDal);

                    AccLevelsetDoorGroupDal accLevelsetDoorGroupDal = new AccLevelsetDoorGroupDal();
                    Application.AddService(typeof(IAccLevelsetDoorGroup), accLevelsetDoorGroupDal);



                    AccMapDal AccMDal = new AccMapDal();
                    Application.AddService(typeof(IAccMap), AccMDal);

                    AccMapdoorposDal ccMDal = new AccMapdoorposDal();
                    Application.AddService(typeof(IAccMapdoorpos), ccMDal);


                    AccMonitorLogDal accMonitorLogDal = new AccMonitorLogDal();
                    Application.AddService(typeof(IAccMonitorLog), accMonitorLogDal);

                    CheckInOutDal checkInoutDal = new CheckInOutDal();
                    Application.AddService(typeof(ICheckInOut), checkInoutDal);

                    LevelDataClassDal levelDataClassDal = new LevelDataClassDal();
                    Application.AddService(typeof(ILevelDataClass), levelDataClassDal);

                    DeptAdminDal deptAdminDal = new DeptAdminDal();
                    Application.AddService(typeof(IDeptAdmin), deptAdminDal);

                    AreaAdminDal areaAdminDal = new AreaAdminDal();
                    Application.AddService(typeof(IAreaAdmin), areaAdminDal);

                    ActionLogDal actionLogDal = new ActionLogDal();
                    Application.AddService(typeof(IActionLog), actionLogDal);

                    DbBackUpLogDal dbbuLogDal = new DbBackUpLogDal();
                    Application.AddService(typeof(IDbBackUpLog), dbbuLogDal);

                    // These two are passed to AddService directly, without a local variable.
                    Application.AddService(typeof(IAlarmLog), new AlarmLogDal());
                    Application.AddService(typeof(ISystemLog), new SystemLogDal());

                    IClockDsTimeDal iClockDsTimeDal = new IClockDsTimeDal();
                    Application.AddService(typeof(IIClockDsTime), iClockDsTimeDal);

                    AccWiegandfmtDal accWiegandfmtDal = new AccWiegandfmtDal();
                    Application.AddService(typeof(IAccWiegandfmt), accWiegandfmtDal);

                    DevCmdsDal devCmdsDal = new DevCmdsDal();
                    Application.AddService(typeof(IDevCmds), devCmdsDal);

                    AttParamDal attParamDal = new AttParamDal();
                    Application.AddService(typeof(IAttParam), attParamDal);

                    FingerVeinDal fingerVeinDal = new FingerVeinDal();
                    Application.AddService(typeof(IFingerVein), fingerVeinDal);

                    AccReaderDal accReaderDal = new AccReaderDal();
                    Application.AddService(typeof(IAccReader), accReaderDal);

                    AccAuxiliaryDal accAuxiliaryDal=new AccAuxiliaryDal();
                    Application.AddService(typeof(IAccAuxiliary), accAuxiliaryDal);

                    // IFaceTemp resolves to FaceTempDal, whose parameterized queries go through
                    // the DbHelperOleDb connection string set above.
                    FaceTempDal faceTempDal = new FaceTempDal();
                    Application.AddService(typeof(IFaceTemp),faceTempDal);

                    STD_WiegandFmtDAL stdwdal = new STD_WiegandFmtDAL();
                    Application.AddService(typeof(Data.IDAL.ISTD_WiegandFmt), stdwdal);

                    BioTemplateDAL biotdal = new BioTemplateDAL();
                    Application.AddService(typeof(Data.IDAL.IBioTemplate), biotdal);

                    CustomReportDAL customReportDAL = new CustomReportDAL();
                    Application.AddService(typeof(Data.IDAL.ICustomReport), customReportDAL);

                    ReportFieldDAL reportFieldDAL = new ReportFieldDAL();
                    Application.AddService(typeof(Data.IDAL.IReportField), reportFieldDAL);



                }
            }
        }

        /// <summary>
        /// Copies the new connection string into both static helpers. These statics are shared by
        /// every data-access object that uses them, so later queries from all of those objects
        /// switch to the new database at once.
        /// </summary>
        void Application_ConnectionStringCahengedEvent(object sender, EventArgs e)
        {
            DbHelperOleDb.connectionString = Application.ConnectionString;
            DbHelperOleDbEx.ConnectionString = Application.ConnectionString;
        }

        public override void UnLoad()
        {
            // After base.UnLoad, this override removes only the IAccDoor service, and every other
            // registration made in Load stays in the container. Because IAccDoor is the marker
            // Load checks, a later Load goes on to create and register the full set again.
            base.UnLoad();
            if (Application != null)
            {
                object door = Application.GetService(typeof(IAccDoor));
                if (door != null)
                    Application.RemoveService(typeof(IAccDoor));
            }
        }
    }
}
