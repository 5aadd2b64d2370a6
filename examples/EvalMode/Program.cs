using System;
using System.Runtime.InteropServices;
using PCAD_DOT_NET;

namespace EvalMode
{
    /// <summary>
    /// Takes an evaluation-mode handler from the CAD program's native library, as the CAD program
    /// hands one to .NET code, and switches evaluation mode on and off through CFxEvalModeHandler.
    /// </summary>
    class Program
    {
        [DllImport("PCADGlobals")]
        static extern IntPtr new_CFxEvalModeHandler();

        static void Main()
        {
            CFxEvalModeHandler handler = new CFxEvalModeHandler(new_CFxEvalModeHandler(), true);
            Console.WriteLine("DoEvalMode: {0}", handler.DoEvalMode());
            Console.WriteLine("DoEvalMode again: {0}", handler.DoEvalMode());
            Console.WriteLine("UndoEvalMode: {0}", handler.UndoEvalMode());
            Console.WriteLine("UndoEvalMode again: {0}", handler.UndoEvalMode());
            handler.Dispose();
            handler.Dispose();
            Console.WriteLine("Disposed twice.");
        }
    }
}
