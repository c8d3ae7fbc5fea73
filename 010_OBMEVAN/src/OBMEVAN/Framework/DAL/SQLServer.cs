// The device data services name this namespace in a using directive and use nothing from it.
namespace OBMEVAN.Framework.DAL.SQLServer
{
}
