// The device data services name these namespaces in using directives and use nothing from them.
namespace OBMEVAN.Data.Model.BioGtid.Device
{
}
