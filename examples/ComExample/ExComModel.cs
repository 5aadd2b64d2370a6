using LanlaZa.ApplicationServices;
using LanlaZa.EditorInput;
using PCAD_AC_X;
using PCAD_DB_X;
using Teigha.Runtime;
using Application = LanlaZa.ApplicationServices.Core.Application;

namespace ComExample
{
    /// <summary>
    /// Uses each COM class of PCAD_AC_X once against the CAD program's COM model.
    /// </summary>
    public static class ExComModel
    {
        [CommandMethod("ExComModel")]
        public static void Run()
        {
            Editor ed = Application.DocumentManager.MdiActiveDocument.Editor;

            AcadToolbar toolbar = new AcadToolbarsClass().Add("Examples");
            AcadToolbarItem button = toolbar.AddToolbarButton(0, "Hello", "Says hello", "ExHello ");
            toolbar.AddSeparator(1);
            toolbar.Dock(AcToolbarDockStatus.acToolbarDockLeft);
            toolbar.Float(100, 200, 2);
            button.SetBitmaps("hello16.bmp", "hello32.bmp");
            button.GetBitmaps(out string small, out string large);
            ed.WriteMessage("Bitmaps read back: {0}, {1}\n", small, large);

            AcadPopupMenusClass menus = new AcadPopupMenusClass();
            menus.Add("Examples");
            menus.InsertMenuInMenuBar("Examples", 0);
            menus.RemoveMenuFromMenuBar("Examples");

            AcadPreferencesClass preferences = new AcadPreferencesClass();
            preferences.SetProjectFilePath("Examples", "/tmp/examples");
            ed.WriteMessage("Project path read back: {0}\n", preferences.GetProjectFilePath("Examples"));

            AcadSelectionSetClass selection = new AcadSelectionSetClass();
            selection.Select(AcSelect.acSelectionSetWindow, new double[] { -1, -1, 0 }, new double[] { 11, 11, 0 }, new short[] { 0 }, new object[] { "LINE" });
            selection.Highlight(true);
            selection.Erase();
        }
    }
}
