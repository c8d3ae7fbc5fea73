// The device data services and PullUDiskDal name these namespaces in using directives and use
// nothing from them.
namespace OBMEVAN.Data.Model.BioGtid.Device
{
}

namespace OBMEVAN.Data.Model.Privilege
{
}
