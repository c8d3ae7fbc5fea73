using System.Reflection;

namespace OBMEVAN.Framework
{
    /// <summary>
    /// Base of every plug-in: the host sets Application, then calls Load.
    /// </summary>
    public abstract class PluginBase
    {
        public Assembly PlugAssembly { get; set; }

        public IApplication Application { get; set; }

        public virtual void Load()
        {
        }

        public virtual void UnLoad()
        {
        }
    }
}
