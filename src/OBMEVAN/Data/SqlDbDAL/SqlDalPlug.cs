/*
 * Registers a SQL-backed data-access object under each of 46 service interfaces in the host
 * application's service container, and keeps two static database helpers pointed at the host's
 * connection string. Load runs the base plugin load, subscribes to the host's connection-string
 * change event and copies the current string into both helpers. It then adds the data-access
 * objects unless an IAccDoor service is already present. The handler copies the string again
 * whenever the host raises the event, so the helpers' static fields are the state every
 * data-access class shares. UnLoad removes the IAccDoor registration after the base unload.
 */
using System;
using OBMEVAN.Framework;
using System.ComponentModel.Design;
using OBMEVAN.Data.SqlDbDAL;
using OBMEVAN.Data.IDAL;
using OBMEVAN.Data.DBUtility;

namespace OBMEVAN.Data.SqlDbDAL
{
    /// <summary>
    /// Plugin whose work happens in Load and UnLoad; the constructor only records which assembly
    /// holds it.
    /// </summary>
    public class SqlDalPlug : PluginBase
    {
		public SqlDalPlug()
        {
            // typeof(SqlDalPlug) is fixed at compile time, unlike GetType(), so the base class
            // gets this class's own assembly even when the instance is a subclass.
            this.PlugAssembly = typeof(SqlDalPlug).Assembly;
        }

        public override void Load()
        {
            base.Load();
            
            // With no host attached, nothing is subscribed or registered, and both helpers keep
            // whatever connection strings they already held.
            if (this.Application != null)
            {
             
                // Later changes reach the helpers through the handler below; the two assignments
                // that follow cover the string already set at load time.
                this.Application.ConnectionStringCahengedEvent += new EventHandler(Application_ConnectionStringCahengedEvent);
                // Both fields are static, so the value is shared by every user of these helpers in
                // the process, not only by the objects registered here.
                DbHelperSQL.connectionString = Application.ConnectionString;
                DbHelperSqlDbEx.ConnectionString = Application.ConnectionString;

				// IAccDoor acts as a marker for the whole set. If it is already registered, none
				// of the 46 registrations below runs again, so a second Load adds nothing while
				// the service is still present. After UnLoad has removed IAccDoor, the next Load
				// finds null here and goes through all 46 registrations again.
				object dal = this.Application.GetService( typeof( IAccDoor ) );
				if (dal == null)
				{
					// Each pair creates one data-access object and adds it under its interface
					// type. The host must implement IServiceContainer, or the cast throws
					// InvalidCastException before anything is added.
					IReaderProperty dalImp1 = new ReaderPropertyDal( );
					((IServiceContainer)this.Application).AddService( typeof( IReaderProperty ), dalImp1 );
					IAccDoor dalImp2 = new AccDoorDal( );
				    ((IServiceContainer)this.Application).AddService( typeof( IAccDoor ), dalImp2 );
					IUserInfo dalImp3 = new UserInfoDal( );
					((IServiceContainer)this.Application).AddService( typeof( IUserInfo), dalImp3 );
				    IDepartments dalImp4 = new DepartmentsDal( );
				    ((IServiceContainer)this.Application).AddService( typeof( IDepartments ), dalImp4 );
					IAuthGroup dalImp5 = new AuthGroupDal ( );
					((IServiceContainer)this.Application).AddService( typeof( IAuthGroup ), dalImp5 );
					IAuthUser dalImp6 = new AuthUserDal( );
					((IServiceContainer)this.Application).AddService( typeof( IAuthUser), dalImp6 );
					ITemplate dalImp7 = new TemplateDal( );
				    ((IServiceContainer)this.Application).AddService( typeof( ITemplate ), dalImp7 );
					IPersonnelIssuecard dalImp8 = new PersonnelIssuecardDal( );
					((IServiceContainer)this.Application).AddService( typeof( IPersonnelIssuecard ), dalImp8 );
				    IPersonnelArea dalImp9 = new PersonnelAreaDal( );
				    ((IServiceContainer)this.Application).AddService( typeof( IPersonnelArea ), dalImp9 );
					IMachines dalImp10 = new MachinesDal ( );
					((IServiceContainer)this.Application).AddService( typeof( IMachines ), dalImp10 );
					IAccHolidays dalImp11 = new AccHolidaysDal( );
					((IServiceContainer)this.Application).AddService( typeof( IAccHolidays), dalImp11 );
					IAccTimeseg dalImp12 = new AccTimesegDal( );
					((IServiceContainer)this.Application).AddService( typeof( IAccTimeseg ), dalImp12 );
					IAccAntiback dalImp13 = new AccAntibackDal( );
					((IServiceContainer)this.Application).AddService( typeof( IAccAntiback ), dalImp13 );
					IAccInterlock dalImp14 = new AccInterlockDal( );
					((IServiceContainer)this.Application).AddService( typeof( IAccInterlock ), dalImp14 );
					IAccLinkAgeIo dalImp15 = new AccLinkAgeIoDal( );
					((IServiceContainer)this.Application).AddService( typeof( IAccLinkAgeIo ), dalImp15 );
					IAccFirstOpen dalImp16 = new AccFirstOpenDal( );
					((IServiceContainer)this.Application).AddService( typeof( IAccFirstOpen ), dalImp16 );
					IAccLevelset dalImp17 = new AccLevelsetDal( );
					((IServiceContainer)this.Application).AddService( typeof( IAccLevelset ), dalImp17 );
					IAccFirstOpenEmp dalImp18 = new AccFirstOpenEmpDal ( );
				    ((IServiceContainer)this.Application).AddService( typeof( IAccFirstOpenEmp ), dalImp18 );
				    IAccMorecardempGroup dalImp19 = new AccMorecardempGroupDal( );
				    ((IServiceContainer)this.Application).AddService( typeof( IAccMorecardempGroup ), dalImp19 );
					IAccMorecardGroup dalImp20 = new AccMorecardGroupDal( );
					((IServiceContainer)this.Application).AddService( typeof( IAccMorecardGroup ), dalImp20 );
					IAccMorecardset dalImp21 = new AccMorecardsetDal ( );
					((IServiceContainer)this.Application).AddService( typeof( IAccMorecardset ), dalImp21 );
					IAccLevelsetEmp dalImp22 = new AccLevelsetEmpDal( );
					((IServiceContainer)this.Application).AddService( typeof( IAccLevelsetEmp), dalImp22 );
					IAccLevelsetDoorGroup dalImp23 = new AccLevelsetDoorGroupDal( );
					((IServiceContainer)this.Application).AddService( typeof( IAccLevelsetDoorGroup ), dalImp23 );
				    IAccMap dalImp24 = new AccMapDal( );
				    ((IServiceContainer)this.Application).AddService( typeof( IAccMap ), dalImp24 );
				    IAccMapdoorpos dalImp25 = new AccMapdoorposDal( );
				    ((IServiceContainer)this.Application).AddService( typeof( IAccMapdoorpos ), dalImp25 );
					IAccMonitorLog dalImp26 = new AccMonitorLogDal ( );
					((IServiceContainer)this.Application).AddService( typeof( IAccMonitorLog ), dalImp26 );
					ICheckInOut dalImp27 = new CheckInOutDal( );
					((IServiceContainer)this.Application).AddService( typeof( ICheckInOut ), dalImp27 );
					ILevelDataClass dalImp28 = new LevelDataClassDal( );
					((IServiceContainer)this.Application).AddService( typeof( ILevelDataClass ), dalImp28 );
				    IDeptAdmin dalImp29 = new DeptAdminDal( );
				    ((IServiceContainer)this.Application).AddService( typeof( IDeptAdmin ), dalImp29 );
				    IAreaAdmin dalImp30 = new AreaAdminDal( );
				    ((IServiceContainer)this.Application).AddService( typeof( IAreaAdmin ), dalImp30 );
					IActionLog dalImp31 = new ActionLogDal( );
					((IServiceContainer)this.Application).AddService( typeof( IActionLog ), dalImp31 );
					IDbBackUpLog dalImp32 = new DbBackUpLogDal( );
					((IServiceContainer)this.Application).AddService( typeof( IDbBackUpLog ), dalImp32 );
                    IIClockDsTime dalImp33 = new IClockDsTimeDal();
                    ((IServiceContainer)this.Application).AddService(typeof(IIClockDsTime), dalImp33);
                    IAccWiegandfmt dalImp34 = new AccWiegandfmtDal();
                    ((IServiceContainer)this.Application).AddService(typeof(IAccWiegandfmt), dalImp34);
                    IDevCmds dalImp35 = new DevCmdsDal();
					((IServiceContainer)this.Application).AddService(typeof(IDevCmds), dalImp35);
					IAttParam dalImp36 = new AttParamDal();
					((IServiceContainer)this.Application).AddService(typeof(IAttParam), dalImp36);
					IFingerVein dalImp37 = new FingerVeinDal();
					((IServiceContainer)this.Application).AddService(typeof(IFingerVein), dalImp37);
                    IAccReader dalImp38 = new AccReaderDal();
                    ((IServiceContainer)this.Application).AddService(typeof(IAccReader), dalImp38);
                    IAccAuxiliary dalImp39 = new AccAuxiliaryDal();
                    ((IServiceContainer)this.Application).AddService(typeof(IAccAuxiliary), dalImp39);
					IFaceTemp dalImp40 = new FaceTempDal();
					((IServiceContainer)this.Application).AddService(typeof(IFaceTemp), dalImp40);

                    // Unlike the other pairs, the variable here is typed as the concrete class
                    // rather than the interface, but it is still registered under ISTD_WiegandFmt.
                    STD_WiegandFmtDAL dalImp41 = new STD_WiegandFmtDAL();
                    ((IServiceContainer)this.Application).AddService(typeof(ISTD_WiegandFmt), dalImp41);

                    IBioTemplate dalImp42 = new BioTemplateDAL();
                    ((IServiceContainer)this.Application).AddService(typeof(IBioTemplate), dalImp42);

                    ICustomReport dalImp43 = new CustomReportDAL();
                    ((IServiceContainer)this.Application).AddService(typeof(ICustomReport), dalImp43);
                    IReportField dalImp44 = new ReportFieldDAL();
                    ((IServiceContainer)this.Application).AddService(typeof(IReportField), dalImp44);
                    IAlarmLog dalImp45 = new AlarmLogDal();
                    ((IServiceContainer)this.Application).AddService(typeof(IAlarmLog), dalImp45);
                    ISystemLog dalImp46 = new SystemLogDal();
                    ((IServiceContainer)this.Application).AddService(typeof(ISystemLog), dalImp46);
                }
            }
		}

        /// <summary>
        /// Reads Application.ConnectionString when the event fires and ignores sender and e, so the
        /// helpers receive the host's value at that moment.
        /// </summary>
        void Application_ConnectionStringCahengedEvent(object sender, EventArgs e)
        {
            // Both helpers are refreshed with the host's new connection string.
            DbHelperSQL.connectionString = Application.ConnectionString;
            DbHelperSqlDbEx.ConnectionString = Application.ConnectionString;
        }
        
        /// <summary>
        /// Takes out the IAccDoor registration, which is the same marker Load checks before
        /// registering the set.
        /// </summary>
        public override void  UnLoad()
        {
            base.UnLoad();
            if (this.Application != null)
            {
                // Checking first means RemoveService is called only when an IAccDoor service is
                // present in the host.
                object dal = this.Application.GetService(typeof(IAccDoor));
                if (dal != null)
                {
                    ((IServiceContainer)this.Application).RemoveService(typeof(IAccDoor));
                }
            }
        }
    }
}
