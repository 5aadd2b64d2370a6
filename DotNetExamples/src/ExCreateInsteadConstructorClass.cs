/*
 * Defines a command class whose only constructor is private, so outside code can get an instance
 * only through the static Create factory. Create logs its own call and then the constructor's. The
 * command method logs a per-instance counter, which shows how many times it has run on the same
 * object.
 */
using System;
using LanlaZa.ApplicationServices;
using LanlaZa.EditorInput;
using Teigha.DatabaseServices;
using Teigha.Runtime;
using Application = LanlaZa.ApplicationServices.Core.Application;

// Example for CreateInsteadConstructor feature
namespace DotNetExamples
{
    public class ExCreateInsteadConstructorClass
    {
        private static void Dump(string sMessage)
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;

            ed.WriteMessage(sMessage + "\n");
        }

        /// <summary>
        /// Per-instance count of command runs; the pre-increment makes the first run print c=1.
        /// </summary>
        private int c = 0;

        private ExCreateInsteadConstructorClass(string sParam)
        {
            Dump("    ExCreateInsteadConstructorClass(string)");
        }

        public static ExCreateInsteadConstructorClass Create()
        {
            Dump("    ExCreateInsteadConstructorClass::Create()");
            return new ExCreateInsteadConstructorClass("111 222");
        }

        [CommandMethod("ExCreateInsteadConstructor")]
        public void Command()
        {
            Dump(String.Format("    ExCreateInsteadConstructorClass::Command : c={0}", ++c));
        }
    }
}
