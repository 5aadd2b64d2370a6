/*
 * Collects editor command examples: a point snap, dragging a selection to a new position, prompt
 * events wrapped around one prompt of each kind, file-name dialogs, filtered whole-drawing
 * selections that become the implied selection, and hooks on the application's message
 * pre-translation. The commands share no state except the Windows message constants. Each event
 * command attaches its handlers immediately before its prompt and detaches them immediately after
 * it, so the handlers see only that prompt. The message hooks stay active from a Start command
 * until its matching Stop command.
 */
using System;
using System.Collections.Generic;
using LanlaZa.Runtime;
using Exception = System.Exception;
using Teigha.Runtime;
using LanlaZa.ApplicationServices;
using LanlaZa.EditorInput;
using Teigha.DatabaseServices;
using Teigha.Geometry;
using Line = Teigha.DatabaseServices.Line;
using Application = LanlaZa.ApplicationServices.Core.Application;

namespace DotNetExamples
{
    public static class ExEditor
    {
        /// <summary>
        /// Windows message and virtual-key codes compared against pre-translated messages:
        /// key-down, translated character, and the Esc key.
        /// </summary>
        private const int WM_KEYDOWN = 0x100;
        private const int WM_CHAR = 0x0102;
        private const int VK_ESCAPE = 0x1B;

        [CommandMethod("ExSnap")]
        public static void ExampleSnap()
        {
            Editor ed = Application.DocumentManager.MdiActiveDocument.Editor;
            try
            {
                PromptPointResult res = ed.GetPoint("\nPoint");
                // A cancelled or empty pick leaves without snapping or printing anything.
                if (res.Status != PromptStatus.OK)
                    return;
                // Asks the editor for the "near" object snap at the picked point; the returned
                // point is printed as it is.
                Point3d pt = ed.Snap("near", res.Value);
                ed.WriteMessage("\nPoint: {0}", pt);
            }
            catch (Exception)
            {
                // Any failure of the "near" snap ends up here, not only a missing snap point.
                ed.WriteMessage("\nNo Snap point found.");
            }
        }

        [CommandMethod("ExDragging")]
        public static void ExampleDragging()
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;
            PromptSelectionResult selectResult = ed.GetSelection();

            if (selectResult.Status != PromptStatus.OK)
                return;

            using (Transaction ta = db.TransactionManager.StartTransaction())
            {
                List<Entity> ents = new List<Entity>();
                // The try/finally around the whole sequence unhighlights every entity highlighted
                // so far, whether the user cancels, the drag ends early or an object cannot be
                // opened.
                try
                {
                    foreach (ObjectId objId in selectResult.Value.GetObjectIds())
                    {
                        // Opened for write because these same objects are later moved with
                        // TransformBy in this transaction; each is highlighted and kept in ents so
                        // the finally block can undo the highlight.
                        Entity ent = (Entity)ta.GetObject(objId, OpenMode.ForWrite);
                        ent.Highlight();
                        ents.Add(ent);
                    }

                    Matrix3d ucs;
                    Point3d basePoint;

                    //  Get base point

                    PromptPointOptions pop = new PromptPointOptions("\nBase point");
                    // With AllowNone set, pressing Enter returns a status other than OK instead of
                    // a point, and the check below treats that like a cancel and leaves before any
                    // drag.
                    pop.AllowNone = true;
                    PromptPointResult por = ed.GetPoint(pop);

                    // Returning here runs the finally block first and leaves the using block
                    // without reaching Commit.
                    if (por.Status != PromptStatus.OK)
                        return;

                    ucs = ed.CurrentUserCoordinateSystem;
                    // The picked point is mapped through the current UCS matrix so that the base
                    // point and the displacement are in world coordinates; with an identity UCS it
                    // is unchanged.
                    basePoint = por.Value.TransformBy(ucs);

                    // The sampler runs for each cursor position during the drag and supplies the
                    // matrix used to show the selected objects at that position; returning
                    // NoChange keeps the previous matrix.
                    PromptDragOptions pdo = new PromptDragOptions(
                        selectResult.Value,
                        "\nSecond point",
                        (Point3d pt, ref Matrix3d matx) => {
                            if (pt.IsEqualTo(basePoint))
                                return SamplerStatus.NoChange;
                            else
                            {
                                // Displacement from the base point to the cursor point; e.g. base
                                // (0,0,0), identity UCS and cursor (5,2,0) give a move of (5,2,0).
                                matx =
                                    Matrix3d.Displacement(
                                    basePoint.GetVectorTo(pt.TransformBy(ucs))
                                    );
                                return SamplerStatus.OK;
                            }
                        });
                    pdo.AllowNone = true;

                    // Drag only returns the final point; the sampler's matrices affect the
                    // display, so the objects are not moved until the transform below is applied.
                    PromptPointResult pr = ed.Drag(pdo);

                    if (pr.Status == PromptStatus.OK)
                    {
                        // Built from the final point with the same formula as the sampler, so the
                        // committed move matches the last displayed position.
                        Matrix3d transform =
                            Matrix3d.Displacement(
                            basePoint.GetVectorTo(pr.Value.TransformBy(ucs))
                            );

                        foreach (Entity ent in ents)
                        {
                            ent.TransformBy(transform);
                        }
                    }
                }
                finally
                {
                    foreach (Entity ent in ents)
                        ent.Unhighlight();
                }
                // Also reached when the drag ends with a status other than OK; then nothing was
                // transformed and the commit changes no geometry.
                ta.Commit();
            }
        }

        [CommandMethod("ExAngleEvent")]
        public static void ExampleAngleEvents()
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;

            // The handlers are attached just for this one GetAngle call and removed right after
            // it, so angle prompts from other commands never reach them.
            ed.PromptingForAngle += editor_PromptingForAngle;
            ed.PromptedForAngle += editor_PromptedForAngle;

            PromptDoubleResult res = ed.GetAngle("\nAngle");

            ed.PromptingForAngle -= editor_PromptingForAngle;
            ed.PromptedForAngle -= editor_PromptedForAngle;
        }

        private static void editor_PromptingForAngle(object sender, PromptAngleOptionsEventArgs e)
        {

        }

        private static void editor_PromptedForAngle(object sender, PromptDoubleResultEventArgs e)
        {

        }

        [CommandMethod("ExCornerEvent")]
        public static void ExampleCornerEvents()
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;
            
            
            // The corner handlers are attached only after the first corner is picked, so this
            // GetPoint call does not reach them, and a cancelled first pick never attaches them.
            PromptPointResult res = ed.GetPoint("\nFirst Corner");

            if (res.Status == PromptStatus.OK)
            {
                ed.PromptingForCorner += editor_PromptingForCorner;
                ed.PromptedForCorner += editor_PromptedForCorner;
                
                // The first picked point is passed as the base corner from which the second corner
                // is picked.
                PromptPointResult res2 = ed.GetCorner("\nSecond Corner", res.Value);

                ed.PromptingForCorner -= editor_PromptingForCorner;
                ed.PromptedForCorner -= editor_PromptedForCorner;
            }
        }

        private static void editor_PromptedForCorner(object sender, PromptPointResultEventArgs e)
        {

        }

        private static void editor_PromptingForCorner(object sender, PromptPointOptionsEventArgs e)
        {

        }

        [CommandMethod("ExDistanceEvent")]
        public static void ExampleDistanceEvents()
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;

            // Same attach, prompt, detach order as the angle example, here wrapped around
            // GetDistance.
            ed.PromptingForDistance += editor_PromptingForDistance;
            ed.PromptedForDistance += editor_PromptedForDistance;

            PromptDoubleResult res = ed.GetDistance("\nDistance");

            ed.PromptingForDistance -= editor_PromptingForDistance;
            ed.PromptedForDistance -= editor_PromptedForDistance;
        }

        private static void editor_PromptedForDistance(object sender, PromptDoubleResultEventArgs e)
        {

        }

        private static void editor_PromptingForDistance(object sender, PromptDistanceOptionsEventArgs e)
        {

        }

        [CommandMethod("ExDoubleEvent")]
        public static void ExampleDoubleEvents()
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;

            ed.PromptingForDouble += editor_PromptingForDouble;
            ed.PromptedForDouble += editor_PromptedForDouble;

            PromptDoubleResult res = ed.GetDouble("\nDouble");

            ed.PromptingForDouble -= editor_PromptingForDouble;
            ed.PromptedForDouble -= editor_PromptedForDouble;
        }

        private static void editor_PromptedForDouble(object sender, PromptDoubleResultEventArgs e)
        {

        }

        private static void editor_PromptingForDouble(object sender, PromptDoubleOptionsEventArgs e)
        {

        }

        [CommandMethod("ExEntityEvent")]
        public static void ExampleEntityEvents()
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;

            ed.PromptingForEntity += editor_PromptingForEntity;
            ed.PromptedForEntity += editor_PromptedForEntity;

            PromptEntityResult res = ed.GetEntity("\nEntity");

            ed.PromptingForEntity -= editor_PromptingForEntity;
            ed.PromptedForEntity -= editor_PromptedForEntity;
        }

        private static void editor_PromptedForEntity(object sender, PromptEntityResultEventArgs e)
        {

        }

        private static void editor_PromptingForEntity(object sender, PromptEntityOptionsEventArgs e)
        {

        }

        [CommandMethod("ExIntegerEvent")]
        public static void ExampleIntegerEvents()
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;

            ed.PromptingForInteger += editor_PromptingForInteger;
            ed.PromptedForInteger += editor_PromptedForInteger;

            PromptIntegerResult res = ed.GetInteger("\nInteger");

            ed.PromptingForInteger -= editor_PromptingForInteger;
            ed.PromptedForInteger -= editor_PromptedForInteger;
        }

        private static void editor_PromptedForInteger(object sender, PromptIntegerResultEventArgs e)
        {

        }

        private static void editor_PromptingForInteger(object sender, PromptIntegerOptionsEventArgs e)
        {
        }

        [CommandMethod("ExKeywordEvent")]
        public static void ExampleKeywordEvents()
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;

            ed.PromptingForKeyword += editor_PromptingForKeyword;
            ed.PromptedForKeyword += editor_PromptedForKeyword;

            // Only the three keywords AAA, BBB and CCC are offered; the prompted handler receives
            // the answer as a string result.
            PromptResult res = ed.GetKeywords("\nKeyword", new string[3]{"AAA", "BBB", "CCC"});

            ed.PromptingForKeyword -= editor_PromptingForKeyword;
            ed.PromptedForKeyword -= editor_PromptedForKeyword;
        }

        private static void editor_PromptedForKeyword(object sender, PromptStringResultEventArgs e)
        {

        }

        private static void editor_PromptingForKeyword(object sender, PromptKeywordOptionsEventArgs e)
        {


        }

        [CommandMethod("ExNestedEntityEvent")]
        public static void ExampleNestedEntityEvents()
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;

            ed.PromptingForNestedEntity += editor_PromptingForNestedEntity;
            ed.PromptedForNestedEntity += editor_PromptedForNestedEntity;

            // GetNestedEntity lets the pick reach an object inside a block reference; both
            // nested-entity events are attached only around this call.
            PromptNestedEntityResult res = ed.GetNestedEntity("\nNestedEntity");

            ed.PromptingForNestedEntity -= editor_PromptingForNestedEntity;
            ed.PromptedForNestedEntity -= editor_PromptedForNestedEntity;
        }

        private static void editor_PromptedForNestedEntity(object sender, PromptNestedEntityResultEventArgs e)
        {

        }

        private static void editor_PromptingForNestedEntity(object sender, PromptNestedEntityOptionsEventArgs e)
        {

        }

        [CommandMethod("ExPointEvent")]
        public static void ExamplePointEvents()
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;

            ed.PromptingForPoint += editor_PromptingForPoint;
            ed.PromptedForPoint += editor_PromptedForPoint;

            PromptPointResult res = ed.GetPoint("\nPoint");

            ed.PromptingForPoint -= editor_PromptingForPoint;
            ed.PromptedForPoint -= editor_PromptedForPoint;
        }

        private static void editor_PromptedForPoint(object sender, PromptPointResultEventArgs e)
        {

        }

        private static void editor_PromptingForPoint(object sender, PromptPointOptionsEventArgs e)
        {


        }

        [CommandMethod("ExSelectionEvent")]
        public static void ExampleSelectionEvents()
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;

            ed.PromptingForSelection += editor_PromptingForSelection;
            ed.PromptedForSelection += editor_PromptedForSelection;

            // Two selection prompts run while the handlers are attached, one with default options
            // and one with an explicit options object, so both prompts reach the same pair of
            // handlers.
            PromptSelectionResult res = ed.GetSelection();

            PromptSelectionResult res2 = ed.GetSelection(new PromptSelectionOptions());

            ed.PromptingForSelection -= editor_PromptingForSelection;
            ed.PromptedForSelection -= editor_PromptedForSelection;
        }

        private static void editor_PromptedForSelection(object sender, PromptSelectionResultEventArgs e)
        {

        }

        private static void editor_PromptingForSelection(object sender, PromptSelectionOptionsEventArgs e)
        {


        }

        [CommandMethod("ExStringEvent")]
        public static void ExampleStringEvents()
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;

            ed.PromptingForString += editor_PromptingForString;
            ed.PromptedForString += editor_PromptedForString;

            PromptResult res = ed.GetString("\nString");

            ed.PromptingForString -= editor_PromptingForString;
            ed.PromptedForString -= editor_PromptedForString;
        }

        private static void editor_PromptedForString(object sender, PromptStringResultEventArgs e)
        {

        }

        private static void editor_PromptingForString(object sender, PromptStringOptionsEventArgs e)
        {

        }


        [CommandMethod("ExGetFileNameForOpen")]
        public static void ExampleGetFileNameForOpen()
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;

            PromptOpenFileOptions options = new PromptOpenFileOptions("Select File");
            options.DialogCaption = "Dialog Caption";
            options.DialogName = "Dialog Name";
            // The filter string holds description|pattern pairs, giving three entries: DWG, DWF
            // and all files; FilterIndex picks one of them as the initial filter.
            options.Filter = "Drawing (*.dwg)|*.dwg|Design Web Format (*.dwf)|*.dwf|All files (*.*)|*.*";
            options.FilterIndex = 2;
            options.InitialDirectory = @"C:\Test";
            options.TransferRemoteFiles = false;

            // The chosen name arrives in res only; this command does not open or read the file.
            PromptFileNameResult res = ed.GetFileNameForOpen(options);
        }

        [CommandMethod("ExGetFileNameForSave")]
        public static void ExampleGetFileNameForSave()
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;

            PromptSaveFileOptions options = new PromptSaveFileOptions("Select File");
            options.DialogCaption = "Dialog Caption";
            options.DialogName = "Dialog Name";
            options.Filter = "Drawing (*.dwg)|*.dwg|Design Web Format (*.dwf)|*.dwf|All files (*.*)|*.*";
            options.FilterIndex = 2;
            options.InitialDirectory = @"C:\Test";

            // Uses the same caption, name, filter and folder settings as the open example, with a
            // save dialog instead.
            PromptFileNameResult res = ed.GetFileNameForSave(options);
        }

        /// <summary>
        /// NoPaperSpace keeps the command from running while paper space is current; the same flag
        /// is on the other two filter commands.
        /// </summary>
        [CommandMethod("ExSelWithSubentities", CommandFlags.NoPaperSpace)]
        public static void ExampleSelWithSubentities()
        {
            Editor ed = Application.DocumentManager.MdiActiveDocument.Editor;

            // Both typed values must match: group 0 keeps block references (INSERT) and group 66
            // equal to 1 keeps only those that carry attributes.
            SelectionFilter filter = new SelectionFilter(new TypedValue[2]{
                                                                              new TypedValue((int)DxfCode.Start, "INSERT") ,     // Start of an Insert
                                                                              new TypedValue((int)DxfCode.AttributesExist, 1)}); //Subfilter for AcDbEntities that have attributes 

            try
            {
                // SelectAll applies the filter to the whole drawing without asking the user to
                // pick anything.
                PromptSelectionResult res = ed.SelectAll(filter);

                if (res.Status == PromptStatus.OK)
                {
                    ed.WriteMessage("\nSelected {0} obj(s) with subentities.", res.Value.Count);
                    // Makes the found objects the implied (pickfirst) selection, so a following
                    // command can act on them without a new pick.
                    ed.SetImpliedSelection(res.Value);
                }
            }
            catch (Teigha.Runtime.Exception ex)
            {
                // Only Teigha runtime exceptions are caught here; the message is written without a
                // leading newline.
                ed.WriteMessage(ex.Message);
            }
        }

        [CommandMethod("ExSelClosed", CommandFlags.NoPaperSpace)]
        public static void ExampleSelClosed()
        {
            Editor ed = Application.DocumentManager.MdiActiveDocument.Editor;

            // Group 70 is compared for equality with 1, so a closed polyline whose flag word has
            // other bits set as well, e.g. 129, is not matched.
            SelectionFilter filter = new SelectionFilter(new TypedValue[2]{
                                                                              new TypedValue((int)DxfCode.Start, "lwpolyline"), // Start of an lwpolyline
                                                                              new TypedValue((int)DxfCode.PolylineFlag, 1)});   //Subfilter for being closed 

            try
            {
                PromptSelectionResult res = ed.SelectAll(filter);

                if (res.Status == PromptStatus.OK)
                {
                    ed.WriteMessage("\nSelected {0} closed polyline(s).", res.Value.Count);
                    ed.SetImpliedSelection(res.Value);
                }
            }
            catch (Teigha.Runtime.Exception ex)
            {
                ed.WriteMessage(ex.Message);
            }
        }

        [CommandMethod("ExSelByColor", CommandFlags.NoPaperSpace)]
        public static void ExampleSelByColor()
        {
            Editor ed = Application.DocumentManager.MdiActiveDocument.Editor;
            int color = 3;

            // The wildcard type *line matches entity types whose names end in LINE, such as LINE,
            // LWPOLYLINE or SPLINE; group 62 equal to 3 keeps only color index 3, so entities
            // whose color is ByLayer do not match even on a layer with that color.
            SelectionFilter filter = new SelectionFilter(new TypedValue[2]{
                                                                              new TypedValue((int)DxfCode.Start, "*line"),           // Start of Line entity and derivatives
                                                                              new TypedValue((int)DxfCode.Color, color)});           //Subfilter for color (can have none true colors) 

            try
            {
                PromptSelectionResult res = ed.SelectAll(filter);

                if (res.Status == PromptStatus.OK)
                {
                    ed.WriteMessage("\nSelected {0} line(s) of color \"{1}\".", res.Value.Count, color);
                    ed.SetImpliedSelection(res.Value);
                }
            }
            catch (Teigha.Runtime.Exception ex)
            {
                ed.WriteMessage(ex.Message);
            }
        }

        [CommandMethod("ExStartCatchingEscKey")]
        public static void ExStartCatchingEscKey()
        {
            // Each run adds another subscription; running it twice makes every Esc press print
            // twice until ExStopCatchingEscKey has run the same number of times.
            Application.PreTranslateMessage += PreTranslateEscKey;
        }

        [CommandMethod("ExStopCatchingEscKey")]
        public static void ExStopCatchingEscKey()
        {
            Application.PreTranslateMessage -= PreTranslateEscKey;
        }

        /// <summary>
        /// Runs for every message the application pre-translates while subscribed; only a key-down
        /// whose wParam is the Esc virtual-key code writes a line.
        /// </summary>
        private static void PreTranslateEscKey(object sender, PreTranslateMessageEventArgs e)
        {
            if (e.Message.message == WM_KEYDOWN &&
                e.Message.wParam.ToInt32() == VK_ESCAPE)
            {
                // The null-conditional operator skips the message when no document is active.
                Application.DocumentManager.MdiActiveDocument?.Editor.
                    WriteMessage("\nEsc key pressed.");
            }
        }

        [CommandMethod("ExStartCaps")]
        public static void ExStartCaps()
        {
            Application.PreTranslateMessage += PreTranslateCaps;
        }

        [CommandMethod("ExStopCaps")]
        public static void ExStopCaps()
        {
            Application.PreTranslateMessage -= PreTranslateCaps;
        }



        private static void PreTranslateCaps(object sender, PreTranslateMessageEventArgs e)
        {
            // WM_CHAR carries the character code in wParam; only lowercase ASCII a to z is
            // changed, and every other message passes through untouched.
            if (e.Message.message == WM_CHAR &&
                e.Message.wParam.ToInt32() >= 'a' &&
                e.Message.wParam.ToInt32() <= 'z')
            {
                // MSG is a struct, so the copy is edited and then assigned back to e.Message;
                // editing a field of the returned copy alone would leave the event args unchanged.
                System.Windows.Interop.MSG msg = e.Message;
                // Subtracting 32 maps lowercase to uppercase in ASCII, e.g. 'a' (97) becomes 'A'
                // (65).
                msg.wParam = (IntPtr)(e.Message.wParam.ToInt32() - 32);
                e.Message = msg;
            }
        }

    }
}
