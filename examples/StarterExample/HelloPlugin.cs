using System;
using LanlazaDotNetSdk;

namespace StarterExample
{
    /// <summary>
    /// An out-of-process plug-in: prints what DotNetPluginStarter started it with.
    /// </summary>
    public class HelloPlugin : IIcadPlugin
    {
        public void Start(object application, EventArgs e)
        {
            Console.WriteLine("HelloPlugin started with {0}", application);
        }
    }
}
