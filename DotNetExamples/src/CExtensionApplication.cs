/*
 * Registers a handler for the host's system-variable-changed event when the extension loads and
 * removes it when it unloads. Each change then prints a timestamped, numbered line naming the
 * changed variable to the active document's command line. The running number is one instance
 * field, so it keeps counting across documents for as long as the extension is loaded.
 */
using System;
using LanlaZa.ApplicationServices;
using LanlaZa.EditorInput;
using Teigha.Runtime;
using Application = LanlaZa.ApplicationServices.Core.Application;

namespace DotNetExamples
{
    public class CExtensionApplication : IExtensionApplication
    {
        /// <summary>
        /// Sequence number shown in each message; it starts at 0 and only the handler changes it,
        /// one step per printed line.
        /// </summary>
        private int m_nSystemVariableChangedCounter = 0;

        /// <summary>
        /// The counter goes up only when an editor exists; the formatted line is written to it.
        /// </summary>
        private void Application_SystemVariableChanged(object sender, SystemVariableChangedEventArgs e)
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;

            if (ed != null)
            {
                DateTime dt = DateTime.Now;
                // Hours, minutes, seconds and hundredths, e.g. 14:03:07.42.
                string time = dt.ToString("HH:mm:ss.ff");

                // The counter is post-incremented, so the first message shows (0) and the next one
                // (1).
                string s = String.Format(
                    "{0} ({1}) - " + "DotNetExamples::ExReactorEvent::Application_SystemVariableChanged : {2}",
                        time,
                        m_nSystemVariableChangedCounter++,
                        e.Name
                        );
                ed.WriteMessage("\n{0}", s);
            }
        }

        /// <summary>
        /// Attaches Application_SystemVariableChanged as a reactor; Terminate detaches it.
        /// </summary>
        public void Initialize()
        {
            Application.SystemVariableChanged += Application_SystemVariableChanged;
        }

        public void Terminate()
        {
            Application.SystemVariableChanged -= Application_SystemVariableChanged;
        }
    }
}
