/*
 * Starts a plugin inside a running host process: it checks for two arguments, instantiates the
 * plugin from the given file, signals a global named event, then asks the plugin manager to attach
 * the plugin to the process ID. Exit codes separate bad arguments (1), failed instantiation (2)
 * and failed start (3).
 */
using System;
using LanlazaDotNetSdk;
using System.Windows.Forms;
using System.Threading;
using System.Security.Principal;

namespace DotNetPluginStarter
{
    class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            if ((args == null) || (args.Length != 2))
            {
                Console.WriteLine("This application should be started with two parameters: [plugin file name] [ID of LanlaZa process] ");

                Environment.Exit(1);
            }
            else
            {
                string icadProcessID= args[1];
                // Convert.ToInt32 throws on non-numeric text, so a bad ID ends with an exception
                // rather than an exit code.
                int procID = Convert.ToInt32(icadProcessID);

                string addInFile = args[0];

                LanlazaPluginManager plugManager = new LanlazaPluginManager();

                IIcadPlugin plugin = IcadInteraction.InstantiatePlugin(addInFile);

                if (plugin != null)
                {
                    // OpenExisting throws if no process has created this event. The event is set
                    // only after the plugin has been instantiated.
                    EventWaitHandle dotnetLoaderWaitHandle = EventWaitHandle.OpenExisting("Global\\DotNetLoaderEvent");
                    dotnetLoaderWaitHandle.Set();
                    dotnetLoaderWaitHandle.Dispose();

                    // A false result is reported to the user as a missing COM registration.
                    Boolean result=plugManager.StartPlugin(procID, plugin, EventArgs.Empty);

                    if (result==false)
                    {
                        System.Windows.Forms.MessageBox.Show("Can not find ICAD COM model in system. Use command \"regsvr32 IcadAuto.dll\" for add ICAD COM model to system. ");
                        Environment.Exit(3);
                    }
                }
                else
                {
                    Console.WriteLine("Can not instantiate plugin");
                    Environment.Exit(2);
                }
            }
        }
    }
}
