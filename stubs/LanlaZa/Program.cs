// Stand-in for the CAD program (LanlaZa), which is not part of this project: it opens a drawing,
// loads a .NET plug-in and runs the commands typed at its command line.
using System;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using LanlaZa.ApplicationServices;
using LanlaZa.EditorInput;
using LanlaZa.Runtime;
using Application = LanlaZa.ApplicationServices.Core.Application;

namespace LanlaZa
{
    public static class Program
    {
        /// <summary>
        /// LanlaZa.exe DotNetPluginStarter.exe plugin.dll launches an out-of-process plug-in.
        /// LanlaZa.exe drawing.dxf plugin.dll: reads commands until the end of input or QUIT, then
        /// ends the plug-in and writes the drawing back.
        /// </summary>
        public static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.WriteLine("Usage: LanlaZa.exe drawing.dxf plugin.dll, or LanlaZa.exe DotNetPluginStarter.exe plugin.dll");
                return 1;
            }
            if (args[0].EndsWith(".exe", StringComparison.OrdinalIgnoreCase))
                return Launch(args[0], args[1]);
            ComModel.Register();
            Document doc = Application.DocumentManager.Open(args[0]);
            ExtensionLoader loader = new ExtensionLoader();
            loader.Load(args[1]);
            while (true)
            {
                PromptResult res = doc.Editor.GetString("\nCommand");
                string line = (res.StringResult ?? "").Trim();
                string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (res.Status == PromptStatus.Cancel || (words.Length == 1 && words[0].Equals("QUIT", StringComparison.OrdinalIgnoreCase)))
                    break;
                if (words.Length == 3 && words[0].Equals("SETVAR", StringComparison.OrdinalIgnoreCase))
                    Application.SetSystemVariable(words[1], words[2]);
                else if (words.Length > 0 && !loader.Run(line))
                    doc.Editor.WriteMessage("\nUnknown command \"{0}\".", line);
            }
            loader.Terminate();
            doc.Database.Save();
            Console.WriteLine();
            return 0;
        }

        /// <summary>
        /// Makes the loader event and runs the starter with this process's id; named events are
        /// seen only inside their own process under Mono, so the starter runs in this one.
        /// </summary>
        private static int Launch(string starter, string plugin)
        {
            using (EventWaitHandle loaderEvent = new EventWaitHandle(false, EventResetMode.ManualReset, "Global\\DotNetLoaderEvent"))
            {
                Assembly.LoadFrom(starter).EntryPoint.Invoke(null, new object[] { new[] { plugin, Process.GetCurrentProcess().Id.ToString() } });
                Console.WriteLine("The starter {0} Global\\DotNetLoaderEvent.", loaderEvent.WaitOne(0) ? "set" : "did not set");
            }
            return 0;
        }
    }
}
