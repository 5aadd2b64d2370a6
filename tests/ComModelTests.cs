/*
 * Drives the COM classes for toolbars, popup menus, preferences and selection sets against one
 * small drawing, which the constructor opens after registering the COM model. Calls that report by
 * printing run inside Shown, which captures the console so the test can search the text. Selection
 * contents are compared as the space-separated handles that Members reads back. The CAD collection
 * keeps these tests from running alongside PluginTests, since both use
 * Application.DocumentManager.
 */
using System;
using System.IO;
using System.Linq;
using LanlaZa;
using PCAD_AC_X;
using PCAD_DB_X;
using Xunit;
using Application = LanlaZa.ApplicationServices.Core.Application;

namespace Tests
{
    /// <summary>PCAD_AC_X's COM classes against the COM model as LanlaZa.exe registers it.</summary>
    [Collection("CAD")]
    public class ComModelTests
    {
        /// <summary>
        /// Two lines, L1 from (0,0) to (4,4) and L2 from (2,2) to (20,2), an open polyline P1 of
        /// color 3 through (1,1), (3,1) and (3,3), and an insert I1 far off at (30,30); the
        /// selection expectations below follow from these coordinates.
        /// </summary>
        const string Drawing = "0 LINE 5 L1 10 0 20 0 11 4 21 4 "
            + "0 LINE 5 L2 10 2 20 2 11 20 21 2 "
            + "0 LWPOLYLINE 5 P1 62 3 10 1 20 1 10 3 20 1 10 3 20 3 "
            + "0 INSERT 5 I1 10 30 20 30 30 0";

        /// <summary>
        /// xUnit builds a new instance for each test, so every test opens a fresh copy of the
        /// drawing and an entity erased by one test is back for the next.
        /// </summary>
        public ComModelTests()
        {
            ComModel.Register();
            Application.DocumentManager.Open(PluginTests.WriteDrawing(Drawing));
        }

        /// <summary>
        /// Console.Out is swapped for a StringWriter only while calls runs, so the returned text
        /// holds just what those calls printed.
        /// </summary>
        static string Shown(Action calls)
        {
            TextWriter console = Console.Out;
            StringWriter shown = new StringWriter();
            Console.SetOut(shown);
            calls();
            Console.SetOut(console);
            return shown.ToString();
        }

        /// <summary>The handles of the set's members, read by Item until it has no more.</summary>
        static string Members(AcadSelectionSetClass selection)
        {
            string handles = "";
            try
            {
                // Item gives no count here, so the loop ends at the first index Item rejects; an
                // empty set yields an empty string, and handles keep Item's order.
                for (int i = 0; ; i++)
                    handles += " " + ((ComEntity)selection.Item(i)).Entity.Group(5);
            }
            catch (ArgumentOutOfRangeException)
            {
                return handles.Trim();
            }
        }

        [Fact]
        public void ToolbarsAddButtonsDockFloatAndDelete()
        {
            AcadToolbarsClass toolbars = new AcadToolbarsClass();
            string shown = Shown(() =>
            {
                AcadToolbar toolbar = toolbars.Add("Tools");
                toolbars.Add("More");
                AcadToolbarItem hello = toolbar.AddToolbarButton(0, "Hello", "Says hello", "ExHello ");
                // The separator goes in at index 0 and pushes Hello to 1, which is why Item(1)
                // returns Hello's bitmaps and Item(0).Delete removes the separator.
                toolbar.AddSeparator(0);
                AcadToolbarItem flyout = toolbar.AddToolbarButton(2, "Flyout", "", "", true);
                // The flyout names its toolbar as more, yet the output expects More, the name that
                // toolbar was added under.
                flyout.AttachToolbarToFlyout("Group", "more");
                toolbar.Dock(AcToolbarDockStatus.acToolbarDockRight);
                toolbar.Float(10, 20, 3);
                hello.SetBitmaps("s.bmp", "l.bmp");
                toolbar.Item(1).GetBitmaps(out string small, out string large);
                Assert.Equal(new[] { "s.bmp", "l.bmp" }, new[] { small, large });
                toolbar.Item(0).Delete();
                // Lookup by name ignores case, so tools finds Tools; once deleted, looking up
                // Tools throws.
                toolbars.Item("tools").Delete();
            });
            Assert.Contains("Toolbar Tools: separator at 0", shown);
            Assert.Contains("Toolbar Tools: flyout button Flyout () at 2", shown);
            Assert.Contains("Button Flyout opens toolbar More of Group", shown);
            Assert.Contains("Toolbar Tools docked acToolbarDockRight", shown);
            Assert.Contains("Toolbar Tools floating at top 10, left 20, in 3 row(s)", shown);
            Assert.Contains("Toolbar Tools: separator removed", shown);
            Assert.ThrowsAny<Exception>(() => toolbars.Item("Tools"));
        }

        [Fact]
        public void PopupMenusGoIntoTheMenuBarAndOut()
        {
            AcadPopupMenusClass menus = new AcadPopupMenusClass();
            string shown = Shown(() =>
            {
                menus.Add("First");
                menus.Add("Second");
                // Inserting Second and then first, each at position 0, gives the bar First |
                // Second, and first finds the menu added as First.
                menus.InsertMenuInMenuBar("Second", 0);
                menus.InsertMenuInMenuBar("first", 0);
                // Removing position 1 leaves First alone on the bar, while Second stays in the
                // collection, as Item shows below.
                menus.RemoveMenuFromMenuBar(1);
                new AcadPopupMenuItemClass().Delete();
            });
            Assert.Contains("Menu bar: First | Second", shown);
            // EndsWith also shows that deleting a fresh AcadPopupMenuItemClass prints nothing
            // after the last menu bar line.
            Assert.EndsWith("Menu bar: First" + Environment.NewLine, shown);
            Assert.NotNull(menus.Item("Second"));
        }

        [Fact]
        public void PreferencesKeepAPathPerProject()
        {
            AcadPreferencesClass preferences = new AcadPreferencesClass();
            preferences.SetProjectFilePath("One", "/a");
            preferences.SetProjectFilePath("Two", "/b");
            // Project names ignore case: the path stored under One is read back with one.
            Assert.Equal("/a", preferences.GetProjectFilePath("one"));
            Assert.Equal("/b", preferences.GetProjectFilePath("Two"));
            Assert.Same(ComModel.Application, ((IAcadPreferencesOpenSave)preferences).Application);
        }

        [Fact]
        public void SelectionSetChangesHighlightsAndErases()
        {
            AcadSelectionSetClass selection = new AcadSelectionSetClass();
            selection.Select(AcSelect.acSelectionSetAll);
            // Item(0) of an All selection is L1, the first entity in the drawing.
            AcadEntity line = selection.Item(0);
            selection.Clear();
            // Last picks only I1, the final entity, and AddItems then appends L1 after it.
            selection.Select(AcSelect.acSelectionSetLast);
            selection.AddItems(new object[] { line });
            Assert.Equal("I1 L1", Members(selection));
            selection.RemoveItems(new object[] { line });
            AcadSelectionSetClass previous = new AcadSelectionSetClass();
            // A new set selecting Previous gets I1, the earlier set's contents after RemoveItems
            // took L1 out.
            previous.Select(AcSelect.acSelectionSetPrevious);
            Assert.Equal("I1", Members(previous));
            string shown = Shown(() =>
            {
                selection.Highlight(true);
                selection.Update();
                selection.Erase();
            });
            Assert.Contains("Highlighted: I1", shown);
            Assert.Contains("Redrawn: I1 (highlighted)", shown);
            // Erase removes I1 from the open database, not only from the set.
            Assert.DoesNotContain(Application.DocumentManager.MdiActiveDocument.Database.Entities, e => e.Group(5) == "I1");
        }

        [Theory]
        [InlineData(AcSelect.acSelectionSetWindow, "L1 P1")]
        [InlineData(AcSelect.acSelectionSetCrossing, "L1 L2 P1")]
        public void WindowTakesWholeEntitiesAndCrossingAnyPart(AcSelect mode, string handles)
        {
            AcadSelectionSetClass selection = new AcadSelectionSetClass();
            // The window from (-1,-1) to (5,5) holds all of L1 and P1; L2 runs out to x 20, so
            // only Crossing takes it, and I1 at (30,30) is in neither.
            selection.Select(mode, new double[] { -1, -1, 0 }, new double[] { 5, 5, 0 });
            Assert.Equal(handles, Members(selection));
        }

        [Theory]
        [InlineData(AcSelect.acSelectionSetWindowPolygon, "P1")]
        [InlineData(AcSelect.acSelectionSetCrossingPolygon, "L2 P1")]
        [InlineData(AcSelect.acSelectionSetFence, "L1 L2")]
        public void PolygonsAndFences(AcSelect mode, string handles)
        {
            AcadSelectionSetClass selection = new AcadSelectionSetClass();
            // The rectangle spans x 0.5 to 4 and y 0.5 to 3.5: P1 lies wholly inside, L2 starts
            // inside at (2,2), and as a fence the path cuts L1 and L2 but never touches P1.
            selection.SelectByPolygon(mode, new double[] { 0.5, 0.5, 0, 4, 0.5, 0, 4, 3.5, 0, 0.5, 3.5, 0 });
            Assert.Equal(handles, Members(selection));
        }

        [Fact]
        public void FiltersNarrowEverySelection()
        {
            AcadSelectionSetClass selection = new AcadSelectionSetClass();
            // Group 0 with *line keeps the LINE and LWPOLYLINE entities and drops the INSERT;
            // adding group 62 with 3 leaves P1, the only entity of color 3.
            selection.Select(AcSelect.acSelectionSetAll, Type.Missing, Type.Missing, new short[] { 0 }, new object[] { "*line" });
            Assert.Equal("L1 L2 P1", Members(selection));
            selection.Clear();
            selection.Select(AcSelect.acSelectionSetAll, Type.Missing, Type.Missing, new short[] { 0, 62 }, new object[] { "*line", 3 });
            Assert.Equal("P1", Members(selection));
            selection.Clear();
            // The point (10,2) lies on L2, which runs along y 2 from x 2 to 20.
            selection.SelectAtPoint(new double[] { 10, 2, 0 }, new short[] { 0 }, new object[] { "LINE" });
            Assert.Equal("L2", Members(selection));
        }
    }
}
