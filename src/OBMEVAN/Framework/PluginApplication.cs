/*
 * Hosts plug-ins on top of ServiceContainer. LoadPlugin gives each plug-in this object as its
 * IApplication, runs its Load, and keeps it in a list that UnLoadAll walks in load order. Plug-ins
 * share services through the container's AddService and RemoveService, and they learn of
 * connection-string changes through ConnectionStringCahengedEvent.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;

namespace OBMEVAN.Framework
{
    /// <summary>
    /// The plug-in host: a service container that hands itself to each plug-in it loads.
    /// </summary>
    public class PluginApplication : ServiceContainer, IApplication
    {
        string m_connectionString;
        readonly List<PluginBase> m_plugins = new List<PluginBase>();

        public PluginApplication(string connectionString)
        {
            m_connectionString = connectionString;
        }

        public event EventHandler ConnectionStringCahengedEvent;

        public string ConnectionString
        {
            get { return m_connectionString; }
            set
            {
                m_connectionString = value;
                // Raised on every set, even when the value does not change; the constructor writes
                // the field directly and raises nothing.
                ConnectionStringCahengedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public IList<PluginBase> Plugins
        {
            get { return m_plugins.AsReadOnly(); }
        }

        public void LoadPlugin(PluginBase plugin)
        {
            plugin.Application = this;
            plugin.Load();
            // A plug-in loaded twice runs Load twice but is listed once, so UnLoadAll calls its
            // UnLoad once.
            if (!m_plugins.Contains(plugin))
                m_plugins.Add(plugin);
        }

        public void UnLoadAll()
        {
            foreach (PluginBase plugin in m_plugins)
                plugin.UnLoad();
            m_plugins.Clear();
        }
    }
}
