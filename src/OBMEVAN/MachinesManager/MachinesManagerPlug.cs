/*
 * Host plugin that, on Load, registers a device server and a set of data-access objects as
 * services on the host Application. It does this only when no IDeviceServer is registered yet. The
 * SDK type given at construction, ZKFP by default, picks which device server class is created.
 * Each data object receives the Application and is registered under its interface type, so other
 * plugins can fetch them through GetService. UnLoad calls only the base implementation.
 */
using System.ComponentModel.Design;
using System.Reflection;
using System.Windows.Forms;

using OBMEVAN.Framework;
using OBMEVAN.Data.IDAL.PullSDK;
using OBMEVAN.Data.Model;

using OBMEVAN.MachinesManager;
using OBMEVAN.MachinesManager.Data;

namespace OBMEVAN.MachinesManager
{
    public class MachinesManagerPlug : PluginBase
    {
        /// <summary>
        /// Read once in Load to choose between the two device server classes.
        /// </summary>
        SDKType _SDKType;

        public MachinesManagerPlug(SDKType sdkType = SDKType.ZKFP)
        {
            _SDKType = sdkType;
            // Points the base plugin at this assembly.
            PlugAssembly = typeof(MachinesManagerPlug).Assembly;
        }

        public override void Load()
        {
            // The base load runs before Application is used here.
            base.Load();

            if (Application != null)
            {
                IDeviceServer server = (IDeviceServer)Application.GetService(typeof(IDeviceServer));
                // An existing IDeviceServer skips all registrations, including the data services,
                // so a second Load adds nothing twice.
                if (server == null)
                {
                    // Only StandaloneSDK selects STDDevServer; any other value, including the
                    // default ZKFP, selects DevServer.
                    if (_SDKType == SDKType.StandaloneSDK)
                    {
                        STDDevServer devServer = new STDDevServer();
                        Application.AddService(typeof(IDeviceServer), devServer);
                    }
                    else
                    {
                        DevServer devServer = new DevServer();
                        Application.AddService(typeof(IDeviceServer), devServer);
                    }

                    // From here on, every data object is built with the host Application and
                    // registered under its matching interface.
                    DeviceParamDal devParam = new DeviceParamDal(Application);
                    Application.AddService(typeof(IDeviceParam), devParam);

                    FirstCardDal firstCard = new FirstCardDal(Application);
                    Application.AddService(typeof(IFirstCard), firstCard);

                    HolidayDal holiday = new HolidayDal(Application);
                    Application.AddService(typeof(IHoliday), holiday);

                    InOutFunDal inOutFun = new InOutFunDal(Application);
                    Application.AddService(typeof(IInOutFun), inOutFun);

                    MultimCardDal multimCard = new MultimCardDal(Application);
                    Application.AddService(typeof(IMultimCard), multimCard);

                    TemplateV10Dal templateV10 = new TemplateV10Dal(Application);
                    Application.AddService(typeof(ITemplateV10), templateV10);

                    TimeZoneDal timeZone = new TimeZoneDal(Application);
                    Application.AddService(typeof(ITimeZone), timeZone);

                    TransActionDal transAction = new TransActionDal(Application);
                    Application.AddService(typeof(ITransAction), transAction);

                    UserAuthorizeDal userAuthorize = new UserAuthorizeDal(Application);
                    Application.AddService(typeof(IUserAuthorize), userAuthorize);

                    UserDal user = new UserDal(Application);
                    Application.AddService(typeof(IUser), user);

                    FVTemplateDal fvTemplate = new FVTemplateDal(Application);
                    Application.AddService(typeof(IFVTemplate), fvTemplate);

                    FaceTempDal faceTemp = new FaceTempDal(Application);
                    Application.AddService(typeof(IFaceTemp), faceTemp);

                    BioTemplateDal bioTemplate = new BioTemplateDal(Application);
                    Application.AddService(typeof(IBioTemplate), bioTemplate);
                }
            }
        }
        public override void UnLoad()
        {
            // UnLoad itself removes none of the services Load added.
            base.UnLoad();
            if (Application != null)
            {

            }
        }
    }
}
