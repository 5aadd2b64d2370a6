/*
 * Registers a command and a Lisp function as instance methods of one class. Each call bumps its
 * own counter, m for the command and l for the Lisp function, and prints both. The constructor
 * prints a line whenever an instance is created.
 */
using LanlaZa.ApplicationServices;
using LanlaZa.EditorInput;
using Teigha.DatabaseServices;
using Teigha.Runtime;
using Application = LanlaZa.ApplicationServices.Core.Application;

namespace DotNetExamples
{
    public class ExNonStaticCommand
    {
        private int m = 0;
        private int l = 0;

        /// <summary>
        /// Because the counters are instance fields, the printed values show which calls ran on the
        /// same object.
        /// </summary>
        protected void Dump(string sHeader)
        {
            string s = string.Format("{0} : m={1}, l={2}\n",
            sHeader, this.m, this.l);
            Editor ed = Application.DocumentManager.MdiActiveDocument.Editor;
            ed.WriteMessage(s);
        }

        public ExNonStaticCommand()
        {
            Dump("ExNonStatic::Create  ");
        }

        [CommandMethod("ExNonStaticMethod")]
        public void ExNonStaticMethod()
        {
            ++this.m;
            Dump("ExNonStatic::Method  ");
        }

        [LispFunctionAttribute("ExNonStaticLispFunction")]
        public void ExNonStaticLispFunction(ResultBuffer objLispArguments)
        {
            ++this.l;
            Dump("ExNonStatic::LispFunc");
        }
    }
}
