/*
 * Holds the application layer that commands run against: the static Application keeps the document
 * manager, a system variable table and two events. DocumentCollection.Open builds a Document over
 * a new Database, and the Document builds its Editor. The Editor's line reader passes each
 * keystroke through Application.TranslateMessage, so PreTranslateMessage handlers can rewrite
 * typed input.
 */
namespace LanlaZa.Colors { }
namespace LanlaZa.DatabaseServices { }
namespace LanlaZa.Geometry { }

namespace LanlaZa.ApplicationServices
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Interop;
    using LanlaZa.EditorInput;
    using Teigha.DatabaseServices;

    public class PreTranslateMessageEventArgs : EventArgs
    {
        public PreTranslateMessageEventArgs(MSG message)
        {
            Message = message;
        }

        /// <summary>
        /// Settable so a handler can replace the message; TranslateMessage returns whatever is here
        /// after the last handler.
        /// </summary>
        public MSG Message { get; set; }
    }

    public class SystemVariableChangedEventArgs : EventArgs
    {
        public SystemVariableChangedEventArgs(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    public class Document
    {
        /// <summary>The instances that run this document's commands on instance methods, one per class.</summary>
        internal readonly Dictionary<Type, object> CommandObjects = new Dictionary<Type, object>();

        internal Document(Database database)
        {
            Database = database;
            // Passing this lets the Editor reach Database for handle lookups, snapping and
            // SelectAll.
            Editor = new Editor(this);
        }

        public Database Database { get; }
        public Editor Editor { get; }
    }

    public class DocumentCollection
    {
        public Document MdiActiveDocument { get; private set; }

        /// <summary>Opens the drawing file and makes it the active document.</summary>
        public Document Open(string fileName)
        {
            // Each call builds a new Document, so command objects kept in the previous one are no
            // longer reached through MdiActiveDocument.
            MdiActiveDocument = new Document(new Database(fileName));
            return MdiActiveDocument;
        }
    }
}

namespace LanlaZa.ApplicationServices.Core
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Interop;

    public static class Application
    {
        /// <summary>
        /// Keys ignore case, so "ABC" and "abc" name one entry.
        /// </summary>
        private static readonly Dictionary<string, object> systemVariables = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        public static DocumentCollection DocumentManager { get; } = new DocumentCollection();

        public static event EventHandler<PreTranslateMessageEventArgs> PreTranslateMessage;

        public static event EventHandler<SystemVariableChangedEventArgs> SystemVariableChanged;

        public static void SetSystemVariable(string name, object value)
        {
            systemVariables[name] = value;
            // Raised after storing, even when the value is unchanged; handlers get only the name
            // and a null sender.
            SystemVariableChanged?.Invoke(null, new SystemVariableChangedEventArgs(name));
        }

        /// <summary>Hands a message of the message loop to the PreTranslateMessage handlers and returns it as they leave it.</summary>
        internal static MSG TranslateMessage(MSG message)
        {
            PreTranslateMessageEventArgs e = new PreTranslateMessageEventArgs(message);
            // All handlers share one args object, so each sees the message as the previous handler
            // left it.
            PreTranslateMessage?.Invoke(null, e);
            return e.Message;
        }
    }
}
