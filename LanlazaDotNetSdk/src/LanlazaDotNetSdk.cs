using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using Microsoft.VisualBasic;

namespace LanlazaDotNetSdk
{
    /// <summary>
    /// A plug-in that the CAD program starts in a process of its own.
    /// </summary>
    public interface IIcadPlugin
    {
        void Start(object application, EventArgs e);
    }

    public static class IcadInteraction
    {
        /// <summary>
        /// The first public class of the file that implements IIcadPlugin; null where the file
        /// can't be loaded or holds none.
        /// </summary>
        public static IIcadPlugin InstantiatePlugin(string fileName)
        {
            try
            {
                Type type = Assembly.LoadFrom(fileName).GetExportedTypes().FirstOrDefault(t => t.IsClass && !t.IsAbstract && typeof(IIcadPlugin).IsAssignableFrom(t));
                return type == null ? null : (IIcadPlugin)Activator.CreateInstance(type);
            }
            catch (Exception)
            {
                return null;
            }
        }
    }

    public class LanlazaPluginManager
    {
        /// <summary>
        /// Starts the plug-in with the application object of the COM model of the LanlaZa process
        /// with that id; false where there is no such process or no COM model.
        /// </summary>
        public bool StartPlugin(int processId, IIcadPlugin plugin, EventArgs e)
        {
            object application;
            try
            {
                Process.GetProcessById(processId);
                application = Interaction.CreateObject("Icad.Application");
            }
            catch (Exception)
            {
                return false;
            }
            plugin.Start(application, e);
            return true;
        }
    }
}
