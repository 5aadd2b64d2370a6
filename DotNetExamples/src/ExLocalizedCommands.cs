/*
 * Defines two modal commands in the DOTNET_EXAMPLES group; each writes one greeting line to the
 * active document's command line.
 */
using LanlaZa.ApplicationServices;
using LanlaZa.EditorInput;
using Teigha.Runtime;
using Application = LanlaZa.ApplicationServices.Core.Application;

namespace DotNetExamples
{
    class ExLocalizedCommands
    {
        /// <summary>
        /// The second argument is the global command name, with its underscore prefix, and the
        /// third is the localized name.
        /// </summary>
        [CommandMethod("DOTNET_EXAMPLES", "_ExHello", "ExHello", CommandFlags.Modal)]
        public static void HelloCommand()
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            ed.WriteMessage("\nHello from DotNetExamples!");
        }

        [CommandMethod("DOTNET_EXAMPLES", "_ExGoodbye", "ExGoodbye", CommandFlags.Modal)]
        public static void GoodbyeCommand()
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            ed.WriteMessage("\nGoodbye from DotNetExamples!");
        }
    }
}
