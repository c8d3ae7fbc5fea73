using System;

namespace OBMEVAN.Framework
{
    /// <summary>
    /// The program as its plug-ins see it: the connection string of the database and the services
    /// that the plug-ins register under their interface types.
    /// </summary>
    public interface IApplication : IServiceProvider
    {
        string ConnectionString { get; set; }

        event EventHandler ConnectionStringCahengedEvent;

        void AddService(Type serviceType, object serviceInstance);

        void RemoveService(Type serviceType);
    }
}
