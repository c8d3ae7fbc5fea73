/*
 * Names one interface per device table by closing IDeviceTable<T> over that table's row type. Each
 * table type can then be asked for on its own, even though all of them share the same add, list,
 * count and delete members. Every interface here is empty except IBioTemplate.
 */
using System.Collections.Generic;
using OBMEVAN.Data.Model;
using OBMEVAN.Data.Model.PullSDK;

namespace OBMEVAN.Data.IDAL.PullSDK
{
    public interface IUser : IDeviceTable<ObjUser> { }

    public interface IUserAuthorize : IDeviceTable<ObjUserAuthorize> { }

    public interface ITimeZone : IDeviceTable<ObjTimeZone> { }

    public interface IHoliday : IDeviceTable<ObjHoliday> { }

    public interface IFirstCard : IDeviceTable<ObjFirstCard> { }

    public interface IMultimCard : IDeviceTable<ObjMultimCard> { }

    public interface IInOutFun : IDeviceTable<ObjInOutFun> { }

    public interface ITransAction : IDeviceTable<ObjTransAction> { }

    public interface ITemplateV10 : IDeviceTable<ObjTemplateV10> { }

    public interface IFVTemplate : IDeviceTable<ObjFVTemplate> { }

    public interface IFaceTemp : IDeviceTable<ObjFaceTemp> { }

    public interface IBioTemplate : IDeviceTable<ObjBioTemplate>
    {
        /// <summary>
        /// The filtered GetList with an extra BioTemplateType argument. As in the base members, the
        /// status comes back through the ref ret, not through the return value.
        /// </summary>
        List<ObjBioTemplate> GetList(string filter, string options, BioTemplateType bioType, ref int ret);
    }
}
