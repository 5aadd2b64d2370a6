/*
 * Runs the DotNetExamples plug-in inside LanlaZa.exe as a separate Mono process: Run writes the
 * drawing to a temporary DXF file, passes it and the plug-in on the command line, types the input
 * into standard input and returns all that was printed. Most tests count or search that text,
 * while the dragging test reads the saved file back through Database. The filter and prompt tests
 * call SelectionFilter and Editor in-process instead. WriteDrawing and Mono also serve
 * ComModelTests and StarterTests.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using LanlaZa.EditorInput;
using Teigha.DatabaseServices;
using Xunit;
using Application = LanlaZa.ApplicationServices.Core.Application;

namespace Tests
{
    /// <summary>DotNetExamples' commands, typed into LanlaZa.exe with a drawing written by the test.</summary>
    [Collection("CAD")]
    public class PluginTests
    {
        /// <summary>
        /// Directory of the test assembly with a trailing slash, so file names can be appended
        /// directly.
        /// </summary>
        internal static readonly string Bin = Path.GetDirectoryName(typeof(PluginTests).Assembly.Location) + "/";

        /// <summary>
        /// The expected counts rest on these groups: L1 and P1 have color 3, P2's flag 70 is 1
        /// while P3's is 3, and only I1 carries group 66 with 1.
        /// </summary>
        const string Drawing = "0 LINE 5 L1 62 3 10 0 20 0 30 0 11 10 21 0 31 0 "
            + "0 LINE 5 L2 62 1 10 0 20 20 30 0 11 10 21 20 31 0 "
            + "0 LWPOLYLINE 5 P1 62 3 70 0 10 0 20 0 10 5 20 5 "
            + "0 LWPOLYLINE 5 P2 70 1 10 0 20 0 10 5 20 5 "
            + "0 LWPOLYLINE 5 P3 70 3 10 0 20 0 10 5 20 5 "
            + "0 INSERT 5 I1 66 1 10 1 20 1 30 0 "
            + "0 INSERT 5 I2 10 1 20 1 30 0";

        /// <summary>Writes the drawing as DXF, types the input into LanlaZa.exe with the plug-in and returns what it printed.</summary>
        static string Run(string input, string drawing, out string file)
        {
            file = WriteDrawing(drawing);
            return Mono($"\"{Bin}LanlaZa.exe\" \"{file}\" \"{Bin}DotNetExamples.dll\"", input);
        }

        /// <summary>Writes a DXF file whose ENTITIES section holds the groups, given as code and value separated by spaces.</summary>
        internal static string WriteDrawing(string groups)
        {
            string file = Path.GetTempFileName();
            // Every token becomes its own line, which is how DXF sets a group code line before its
            // value line; a value therefore cannot contain a space.
            File.WriteAllText(file, string.Join("\n", ("0 SECTION 2 ENTITIES " + groups + " 0 ENDSEC 0 EOF").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)) + "\n");
            return file;
        }

        /// <summary>Runs a program of bin/ under Mono with that input and returns what it printed; it must exit 0.</summary>
        internal static string Mono(string arguments, string input)
        {
            ProcessStartInfo start = new ProcessStartInfo("mono", arguments)
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                UseShellExecute = false
            };
            using (Process process = Process.Start(start))
            {
                process.StandardInput.Write(input);
                // Closing standard input marks the end of the typed input, so the program meets
                // end of input once the commands run out.
                process.StandardInput.Close();
                // Output is read to the end before WaitForExit, so a full pipe cannot stall the
                // child while the test waits for it to exit.
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                Assert.Equal(0, process.ExitCode);
                return output;
            }
        }

        /// <summary>
        /// For tests that do not need the written file; the drawing defaults to the shared one.
        /// </summary>
        static string Run(string input, string drawing = Drawing)
        {
            return Run(input, drawing, out string file);
        }

        static int Count(string output, string text)
        {
            // Regex.Escape makes text match literally, so parentheses and dots in messages are not
            // read as pattern syntax.
            return Regex.Matches(output, Regex.Escape(text)).Count;
        }

        [Fact]
        public void LocalizedCommandsRunByLocalAndGlobalName()
        {
            // ExHello runs once; _ExGoodbye by global name and exgoodbye in lower case both run,
            // while the truncated ExGoodby is not accepted.
            string output = Run("ExHello\n_ExGoodbye\nexgoodbye\nExGoodby\n");
            Assert.Equal(1, Count(output, "Hello from DotNetExamples!"));
            Assert.Equal(2, Count(output, "Goodbye from DotNetExamples!"));
            Assert.Contains("Unknown command \"ExGoodby\".", output);
        }

        [Fact]
        public void NonStaticCommandAndLispFunctionRunOnOneInstance()
        {
            string output = Run("ExNonStaticMethod\nExNonStaticMethod\n(ExNonStaticLispFunction 1 \"a\")\n");
            // The two spaces after Create match only the creation line, so one match means both
            // commands and the LISP call use a single instance whose m and l counters keep
            // growing.
            Assert.Equal(1, Count(output, "ExNonStatic::Create  "));
            Assert.Contains("ExNonStatic::Create   : m=0, l=0", output);
            Assert.Contains("ExNonStatic::Method   : m=2, l=0", output);
            Assert.Contains("ExNonStatic::LispFunc : m=2, l=1", output);
        }

        [Fact]
        public void CreateMakesTheInstanceOnce()
        {
            // Create runs once for the first command, and c reaches 2 on the second, so one object
            // serves both.
            string output = Run("ExCreateInsteadConstructor\nExCreateInsteadConstructor\n");
            Assert.Equal(1, Count(output, "ExCreateInsteadConstructorClass::Create()"));
            Assert.Contains("Command : c=1", output);
            Assert.Contains("Command : c=2", output);
        }

        [Fact]
        public void SnapFindsTheNearestPointOnALine()
        {
            // Picking 4,3 near L1, which runs from (0,0,0) to (10,0,0), snaps to (4,0,0); a
            // drawing with only an insert gives no snap, and an empty answer prints no point.
            Assert.Contains("Point: (4,0,0)", Run("ExSnap\n4,3\n"));
            Assert.Contains("No Snap point found.", Run("ExSnap\n4,3\n", "0 INSERT 5 I1 10 1 20 1 30 0"));
            Assert.DoesNotContain("Point: (", Run("ExSnap\n\n"));
        }

        [Fact]
        public void DraggingMovesTheSelectionByBaseToSecondPoint()
        {
            // L1 and I1 are dragged from base 1,1 to 11,6, a move of (10,5): L1's ends go to
            // (10,5,0) and (20,5,0), L2 is untouched, and I1, the sixth entity, goes from (1,1,0)
            // to (11,6,0).
            Run("ExDragging\nL1 I1\n1,1\n11,6\n", Drawing, out string file);
            Database moved = new Database(file);
            Assert.Equal(new[] { "(10,5,0)", "(20,5,0)", "(0,20,0)", "(10,20,0)" }, moved.Entities.Take(2).SelectMany(e => e.Points()).Select(p => p.ToString()));
            Assert.Equal("(11,6,0)", moved.Entities[5].Points()[0].ToString());

            // An empty second point moves nothing, so L1 still starts at the origin.
            Run("ExDragging\nL1\n\n", Drawing, out file);
            Assert.Equal("(0,0,0)", new Database(file).Entities[0].Points()[0].ToString());
        }

        [Fact]
        public void SelectionFiltersCountTheMatchingEntities()
        {
            string output = Run("ExSelWithSubentities\nExSelClosed\nExSelByColor\n");
            Assert.Contains("Selected 1 obj(s) with subentities.", output);
            Assert.Contains("Selected 1 closed polyline(s).", output);
            // The two color 3 entities counted here are L1 and P1.
            Assert.Contains("Selected 2 line(s) of color \"3\".", output);
        }

        [Fact]
        public void PromptEventCommandsEachReadTheirAnswer()
        {
            string output = Run("ExAngleEvent\n45\nExCornerEvent\n1,1\n2,2\nExDistanceEvent\n3\nExDoubleEvent\n1.5\nExEntityEvent\nL1\n"
                + "ExIntegerEvent\n7\nExKeywordEvent\nbbb\nExNestedEntityEvent\nI1\nExPointEvent\n1,2,3\nExSelectionEvent\nL1 L2\nP1\nExStringEvent\ntext\n");
            Assert.DoesNotContain("Unknown command", output);
            foreach (string prompt in new[] { "Angle: ", "Second Corner: ", "Distance: ", "Double: ", "Entity: ", "Integer: ", "Keyword [AAA/BBB/CCC]: ", "NestedEntity: ", "Point: ", "String: " })
                Assert.Contains(prompt, output);
            // The selection prompt is expected twice, matching the two lines of handles typed
            // after ExSelectionEvent.
            Assert.Equal(2, Count(output, "Select objects: "));
        }

        [Fact]
        public void FileNameCommandsAskOnTheCommandLine()
        {
            string output = Run("ExGetFileNameForOpen\n/tmp/a.dwf\nExGetFileNameForSave\n/tmp/b.dwf\n");
            Assert.Equal(2, Count(output, "Select File: "));
            Assert.DoesNotContain("Unknown command", output);
        }

        [Fact]
        public void EscIsReportedOnlyWhileCaught()
        {
            // Only the Esc typed between starting and stopping the catch is reported, not the ones
            // before or after.
            string output = Run("\u001b\nExStartCatchingEscKey\n\u001b\nExStopCatchingEscKey\n\u001b\n");
            Assert.Equal(1, Count(output, "Esc key pressed."));
        }

        [Fact]
        public void CapsTurnsTypedLettersToCapitalsUntilStopped()
        {
            // While caps are on, foo1 is read as FOO1 and fails as an unknown command; after
            // stopping, bar keeps its case.
            string output = Run("ExStartCaps\nfoo1\nExStopCaps\nbar\n");
            Assert.Contains("Unknown command \"FOO1\".", output);
            Assert.Contains("Unknown command \"bar\".", output);
        }

        [Fact]
        public void SetVarIsReportedByTheReactor()
        {
            // The reactor numbers the changes from 0 in order, one per SETVAR.
            string output = Run("SETVAR ORTHOMODE 1\nSETVAR SNAPMODE 0\n");
            Assert.Matches(@"\(0\) - DotNetExamples::ExReactorEvent::Application_SystemVariableChanged : ORTHOMODE", output);
            Assert.Matches(@"\(1\) - DotNetExamples::ExReactorEvent::Application_SystemVariableChanged : SNAPMODE", output);
        }

        [Theory]
        [InlineData("*line", "LWPOLYLINE", true)]
        [InlineData("*line", "INSERT", false)]
        [InlineData("?nsert", "INSERT", true)]
        [InlineData("line", "LWPOLYLINE", false)]
        public void FilterMatchesTheTypeNameWithWildcardsInAnyCase(string pattern, string type, bool matches)
        {
            Entity entity = new Entity();
            entity.Groups.Add(new TypedValue(0, type));
            // The * and ? act as wildcards and case is ignored, but without a wildcard the pattern
            // has to match the whole type name.
            Assert.Equal(matches, new SelectionFilter(new[] { new TypedValue(0, pattern) }).Matches(entity));
        }

        [Fact]
        public void PromptsGiveNoneForEmptyErrorForBadTextAndCancelAtTheEnd()
        {
            Editor ed = Application.DocumentManager.Open(WriteDrawing("0 LINE 5 L1 10 0 20 0 11 1 21 0")).Editor;
            TextReader input = Console.In;
            try
            {
                // Each line answers one prompt below in order: empty, a non-numeric coordinate,
                // four coordinates, a word that is no keyword, an unknown handle and a selection
                // naming one; the last prompt then finds no input left.
                Console.SetIn(new StringReader("\n1,x\n1,2,3,4\nddd\nL9\nL1 L9\n"));
                Assert.Equal(PromptStatus.None, ed.GetPoint("p").Status);
                Assert.Equal(PromptStatus.Error, ed.GetPoint("p").Status);
                Assert.Equal(PromptStatus.Error, ed.GetPoint("p").Status);
                Assert.Equal(PromptStatus.Error, ed.GetKeywords("k", new[] { "AAA" }).Status);
                Assert.Equal(PromptStatus.Error, ed.GetEntity("e").Status);
                Assert.Equal(PromptStatus.Error, ed.GetSelection().Status);
                Assert.Equal(PromptStatus.Cancel, ed.GetString("s").Status);
            }
            finally
            {
                // Restored in finally, so later code does not read from this used-up reader even
                // when an assertion fails.
                Console.SetIn(input);
            }
        }
    }
}
