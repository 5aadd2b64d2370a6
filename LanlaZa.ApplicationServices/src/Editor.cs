/*
 * Turns console lines into prompt results for a document. Each Get... method goes through Ask,
 * which raises the matching PromptingFor... event, writes the prompt, reads a line with ReadLine,
 * parses it with a per-type parser and raises the PromptedFor... event. ReadLine feeds every
 * character to Application.TranslateMessage, so PreTranslateMessage handlers can alter what is
 * typed. Entities are found in the document's Database by handle (group 5). SelectionFilter tests
 * group values, and Snap and SelectAll scan every entity in the database. Results carry a status,
 * the raw or parsed text and a typed value.
 */
namespace LanlaZa.EditorInput
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Windows.Interop;
    using LanlaZa.ApplicationServices;
    using Teigha.DatabaseServices;
    using Teigha.Geometry;
    using Application = LanlaZa.ApplicationServices.Core.Application;

    public enum PromptStatus
    {
        OK,
        None,
        Cancel,
        Error
    }

    public enum SamplerStatus
    {
        OK,
        NoChange,
        Cancel
    }

    /// <summary>
    /// Drag calls this once with the entered point and an identity transform passed by reference,
    /// and discards the SamplerStatus it returns.
    /// </summary>
    public delegate SamplerStatus DragCallback(Point3d current, ref Matrix3d transform);

    public class PromptOptions
    {
        public PromptOptions(string message)
        {
            Message = message;
        }

        public string Message { get; }
        public bool AllowNone { get; set; }
    }

    public class PromptPointOptions : PromptOptions
    {
        public PromptPointOptions(string message) : base(message) { }
    }

    public class PromptDragOptions : PromptOptions
    {
        public PromptDragOptions(SelectionSet selection, string message, DragCallback callback)
            : base(message)
        {
            Selection = selection;
            Callback = callback;
        }

        public SelectionSet Selection { get; }
        public DragCallback Callback { get; }
    }

    public class PromptSelectionOptions : PromptOptions
    {
        /// <summary>
        /// The message starts with a newline, so the prompt begins on a fresh console line.
        /// </summary>
        public PromptSelectionOptions() : base("\nSelect objects") { }
    }

    public class PromptFileOptions : PromptOptions
    {
        public PromptFileOptions(string message) : base(message) { }

        public string DialogCaption { get; set; }
        public string DialogName { get; set; }
        public string Filter { get; set; }
        public int FilterIndex { get; set; }
        public string InitialDirectory { get; set; }
    }

    public class PromptOpenFileOptions : PromptFileOptions
    {
        public PromptOpenFileOptions(string message) : base(message) { }

        public bool TransferRemoteFiles { get; set; }
    }

    public class PromptSaveFileOptions : PromptFileOptions
    {
        public PromptSaveFileOptions(string message) : base(message) { }
    }

    public class PromptResult
    {
        public PromptStatus Status { get; internal set; }
        /// <summary>
        /// Holds the parsed value when T is string, else the raw line, so a failed parse still
        /// keeps what was typed; it is null on Cancel.
        /// </summary>
        public string StringResult { get; internal set; }
    }

    public class PromptResult<T> : PromptResult
    {
        /// <summary>
        /// Taken from the parser's out value; for None and Cancel the parser is not called and this
        /// stays default(T).
        /// </summary>
        public T Value { get; internal set; }
    }

    public class PromptPointResult : PromptResult<Point3d> { }
    public class PromptDoubleResult : PromptResult<double> { }
    public class PromptIntegerResult : PromptResult<int> { }
    public class PromptEntityResult : PromptResult<ObjectId> { }
    /// <summary>
    /// Derives from PromptEntityResult, so code that takes an entity result accepts it too.
    /// </summary>
    public class PromptNestedEntityResult : PromptEntityResult { }
    public class PromptSelectionResult : PromptResult<SelectionSet> { }
    public class PromptFileNameResult : PromptResult<string> { }

    public class PromptAngleOptionsEventArgs : EventArgs { }
    public class PromptDistanceOptionsEventArgs : EventArgs { }
    public class PromptDoubleOptionsEventArgs : EventArgs { }
    public class PromptDoubleResultEventArgs : EventArgs { }
    public class PromptEntityOptionsEventArgs : EventArgs { }
    public class PromptEntityResultEventArgs : EventArgs { }
    public class PromptIntegerOptionsEventArgs : EventArgs { }
    public class PromptIntegerResultEventArgs : EventArgs { }
    public class PromptKeywordOptionsEventArgs : EventArgs { }
    public class PromptNestedEntityOptionsEventArgs : EventArgs { }
    public class PromptNestedEntityResultEventArgs : EventArgs { }
    public class PromptPointOptionsEventArgs : EventArgs { }
    public class PromptPointResultEventArgs : EventArgs { }
    public class PromptSelectionOptionsEventArgs : EventArgs { }
    public class PromptSelectionResultEventArgs : EventArgs { }
    public class PromptStringOptionsEventArgs : EventArgs { }
    public class PromptStringResultEventArgs : EventArgs { }

    public class SelectionSet
    {
        /// <summary>
        /// GetObjectIds returns this same array, so a caller's changes to it show in the set.
        /// </summary>
        private readonly ObjectId[] ids;

        public SelectionSet(IEnumerable<Entity> entities)
        {
            // One ObjectId per entity, in the order the sequence yields them.
            ids = entities.Select(e => new ObjectId(e)).ToArray();
        }

        public int Count => ids.Length;

        public ObjectId[] GetObjectIds()
        {
            return ids;
        }
    }

    /// <summary>
    /// An entity passes when it matches every value: group 0 by name in any case, with * and ?
    /// wildcards; other groups by value.
    /// </summary>
    public class SelectionFilter
    {
        private readonly TypedValue[] values;

        public SelectionFilter(TypedValue[] values)
        {
            this.values = values;
        }

        public bool Matches(Entity entity)
        {
            // An empty values array matches every entity, because All is true on an empty
            // sequence. Example: "L*" is escaped to L\*, the Replace turns that into L.*, and
            // anchoring gives ^L.*$, which matches "line". A null group 0 is tested as "", so "*"
            // still matches it. Other groups compare as invariant strings, so a value of 1.5 must
            // equal "1.5" exactly.
            return values.All(v => v.TypeCode == 0
                ? Regex.IsMatch(entity.Group(0) ?? "", "^" + Regex.Escape((string)v.Value).Replace(@"\*", ".*").Replace(@"\?", ".") + "$", RegexOptions.IgnoreCase)
                : entity.Group(v.TypeCode) == Convert.ToString(v.Value, CultureInfo.InvariantCulture));
        }
    }

    /// <summary>
    /// The command line: messages go to standard output, and every prompt reads one line of
    /// standard input, each character passing through Application.PreTranslateMessage first.
    /// </summary>
    public class Editor
    {
        /// <summary>
        /// Win32 message and virtual-key codes that ReadLine puts into each MSG.
        /// </summary>
        private const int WM_KEYDOWN = 0x100;
        private const int WM_CHAR = 0x0102;
        private const int VK_RETURN = 0x0D;
        private const int VK_ESCAPE = 0x1B;

        /// <summary>
        /// Returns false when the text does not parse; Ask then reports Error but still stores
        /// whatever the out value holds.
        /// </summary>
        private delegate bool Parser<T>(string text, out T value);

        private readonly Document document;

        internal Editor(Document document)
        {
            this.document = document;
        }

        /// <summary>The user coordinate system is the world: the identity.</summary>
        public Matrix3d CurrentUserCoordinateSystem => new Matrix3d();

        /// <summary>The pickfirst selection.</summary>
        public SelectionSet ImpliedSelection { get; private set; }

        public event EventHandler<PromptAngleOptionsEventArgs> PromptingForAngle;
        public event EventHandler<PromptDoubleResultEventArgs> PromptedForAngle;
        public event EventHandler<PromptPointOptionsEventArgs> PromptingForCorner;
        public event EventHandler<PromptPointResultEventArgs> PromptedForCorner;
        public event EventHandler<PromptDistanceOptionsEventArgs> PromptingForDistance;
        public event EventHandler<PromptDoubleResultEventArgs> PromptedForDistance;
        public event EventHandler<PromptDoubleOptionsEventArgs> PromptingForDouble;
        public event EventHandler<PromptDoubleResultEventArgs> PromptedForDouble;
        public event EventHandler<PromptEntityOptionsEventArgs> PromptingForEntity;
        public event EventHandler<PromptEntityResultEventArgs> PromptedForEntity;
        public event EventHandler<PromptIntegerOptionsEventArgs> PromptingForInteger;
        public event EventHandler<PromptIntegerResultEventArgs> PromptedForInteger;
        public event EventHandler<PromptKeywordOptionsEventArgs> PromptingForKeyword;
        public event EventHandler<PromptStringResultEventArgs> PromptedForKeyword;
        public event EventHandler<PromptNestedEntityOptionsEventArgs> PromptingForNestedEntity;
        public event EventHandler<PromptNestedEntityResultEventArgs> PromptedForNestedEntity;
        public event EventHandler<PromptPointOptionsEventArgs> PromptingForPoint;
        public event EventHandler<PromptPointResultEventArgs> PromptedForPoint;
        public event EventHandler<PromptSelectionOptionsEventArgs> PromptingForSelection;
        public event EventHandler<PromptSelectionResultEventArgs> PromptedForSelection;
        public event EventHandler<PromptStringOptionsEventArgs> PromptingForString;
        public event EventHandler<PromptStringResultEventArgs> PromptedForString;

        /// <summary>
        /// Formats with the invariant culture, so {0:F2} of 1.5 writes 1.50 with a dot on any
        /// system. string.Format always parses braces, so literal braces must be doubled even with
        /// no parameters, and no newline is added.
        /// </summary>
        public void WriteMessage(string message, params object[] parameter)
        {
            Console.Write(string.Format(CultureInfo.InvariantCulture, message, parameter));
        }

        public PromptPointResult GetPoint(string message)
        {
            return GetPoint(new PromptPointOptions(message));
        }

        public PromptPointResult GetPoint(PromptPointOptions options)
        {
            return Ask<PromptPointResult, Point3d>(options.Message, ParsePoint, PromptingForPoint, PromptedForPoint);
        }

        public PromptPointResult GetCorner(string message, Point3d basePoint)
        {
            return Ask<PromptPointResult, Point3d>(message, ParsePoint, PromptingForCorner, PromptedForCorner);
        }

        public PromptDoubleResult GetAngle(string message)
        {
            return Ask<PromptDoubleResult, double>(message, (string text, out double radians) =>
            {
                bool ok = ParseDouble(text, out radians);
                // Input is read in degrees and returned in radians: 90 gives 90 × π/180 ≈ 1.5708.
                radians *= Math.PI / 180;
                return ok;
            }, PromptingForAngle, PromptedForAngle);
        }

        public PromptDoubleResult GetDistance(string message)
        {
            return Ask<PromptDoubleResult, double>(message, ParseDouble, PromptingForDistance, PromptedForDistance);
        }

        public PromptDoubleResult GetDouble(string message)
        {
            return Ask<PromptDoubleResult, double>(message, ParseDouble, PromptingForDouble, PromptedForDouble);
        }

        public PromptIntegerResult GetInteger(string message)
        {
            // NumberStyles.Integer allows a sign and surrounding spaces but no decimal point or
            // group separators, so "3.0" gives Error.
            return Ask<PromptIntegerResult, int>(message, (string text, out int value) =>
                int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value), PromptingForInteger, PromptedForInteger);
        }

        public PromptEntityResult GetEntity(string message)
        {
            return Ask<PromptEntityResult, ObjectId>(message, ParseEntity, PromptingForEntity, PromptedForEntity);
        }

        public PromptNestedEntityResult GetNestedEntity(string message)
        {
            return Ask<PromptNestedEntityResult, ObjectId>(message, ParseEntity, PromptingForNestedEntity, PromptedForNestedEntity);
        }

        public PromptResult GetKeywords(string message, string[] globalKeywords)
        {
            // The prompt lists the choices as [Yes/No]. The typed text must equal a whole keyword,
            // ignoring case, and the result keeps the keyword's own spelling: "no" returns "No",
            // and "N" gives Error.
            return Ask<PromptResult<string>, string>(message + " [" + string.Join("/", globalKeywords) + "]", (string text, out string keyword) =>
            {
                keyword = globalKeywords.FirstOrDefault(k => k.Equals(text, StringComparison.OrdinalIgnoreCase));
                return keyword != null;
            }, PromptingForKeyword, PromptedForKeyword);
        }

        public PromptResult GetString(string message)
        {
            // Any non-empty line is OK and is kept as typed, without trimming.
            return Ask<PromptResult<string>, string>(message, ParseText, PromptingForString, PromptedForString);
        }

        public PromptSelectionResult GetSelection()
        {
            return GetSelection(new PromptSelectionOptions());
        }

        /// <summary>Entities are picked by handle, separated by spaces.</summary>
        public PromptSelectionResult GetSelection(PromptSelectionOptions options)
        {
            return Ask<PromptSelectionResult, SelectionSet>(options.Message, (string text, out SelectionSet selection) =>
            {
                // One unknown handle makes the whole line an Error rather than a partial set: "1A
                // 2B" with no entity 2B fails. A line of spaces splits to nothing and gives OK
                // with an empty set.
                List<Entity> picked = text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(FindEntity).ToList();
                selection = picked.Contains(null) ? null : new SelectionSet(picked);
                return selection != null;
            }, PromptingForSelection, PromptedForSelection);
        }

        /// <summary>File names are asked on the command line, as with file dialogs off.</summary>
        public PromptFileNameResult GetFileNameForOpen(PromptOpenFileOptions options)
        {
            // Raises no prompt events; the line is returned as typed.
            return Ask<PromptFileNameResult, string>(options.Message, ParseText);
        }

        public PromptFileNameResult GetFileNameForSave(PromptSaveFileOptions options)
        {
            return Ask<PromptFileNameResult, string>(options.Message, ParseText);
        }

        /// <summary>Asks for the point, then hands it to the sampler as the cursor would.</summary>
        public PromptPointResult Drag(PromptDragOptions options)
        {
            PromptPointResult result = Ask<PromptPointResult, Point3d>(options.Message, ParsePoint);
            Matrix3d transform = new Matrix3d();
            // The callback runs only when a point parsed, so None, Cancel and Error return without
            // calling it.
            if (result.Status == PromptStatus.OK)
                options.Callback(result.Value, ref transform);
            return result;
        }

        /// <summary>Only the "near" mode: the nearest point on the drawing's lines.</summary>
        public Point3d Snap(string snapMode, Point3d input)
        {
            Point3d? nearest = null;
            double nearestDistance = double.MaxValue;
            foreach (Line line in document.Database.Entities.OfType<Line>())
            {
                List<Point3d> ends = line.Points();
                Vector3d along = ends[0].GetVectorTo(ends[1]);
                double length = Dot(along, along);
                // t is the projection of input onto the segment, clamped to [0,1], so points
                // beyond an end snap to that end; a zero-length line gives its start. Example:
                // line (0,0,0)-(10,0,0) with input (4,3,0) gives along (10,0,0), length 100, t =
                // 40/100 = 0.4, point (4,0,0) and squared distance 9.
                double t = length == 0 ? 0 : Math.Max(0, Math.Min(1, Dot(ends[0].GetVectorTo(input), along) / length));
                Point3d point = new Point3d(ends[0].X + t * along.X, ends[0].Y + t * along.Y, ends[0].Z + t * along.Z);
                Vector3d away = input.GetVectorTo(point);
                // Squared distances are compared, so no square root is needed; on a tie the
                // earlier line wins because the test is strict.
                if (Dot(away, away) < nearestDistance)
                {
                    nearest = point;
                    nearestDistance = Dot(away, away);
                }
            }
            // Throws when the drawing holds no Line entities, or when the mode is anything but
            // "near" in any case.
            if (nearest == null || !snapMode.Equals("near", StringComparison.OrdinalIgnoreCase))
                throw new Teigha.Runtime.Exception("No snap point found.");
            return nearest.Value;
        }

        public PromptSelectionResult SelectAll(SelectionFilter filter)
        {
            // Scans every entity in database order. No match gives Error with a null Value rather
            // than an empty set, unlike GetSelection.
            List<Entity> matching = document.Database.Entities.Where(filter.Matches).ToList();
            return new PromptSelectionResult
            {
                Status = matching.Count > 0 ? PromptStatus.OK : PromptStatus.Error,
                Value = matching.Count > 0 ? new SelectionSet(matching) : null
            };
        }

        public void SetImpliedSelection(SelectionSet selection)
        {
            ImpliedSelection = selection;
        }

        /// <summary>
        /// Raises the prompting event, writes the prompt and reads one line: empty gives None, end
        /// of input Cancel, text that does not parse Error; then raises the prompted event.
        /// </summary>
        private TResult Ask<TResult, T>(string message, Parser<T> parse, Delegate prompting = null, Delegate prompted = null) where TResult : PromptResult<T>, new()
        {
            Raise(prompting);
            Console.Write(message + ": ");
            string text = ReadLine();
            // Stays default(T) for Cancel and None, because parse is not called for them.
            T value = default(T);
            // The order matters: null (end of input) is tested first, then empty, and only then is
            // parse called.
            PromptStatus status = text == null ? PromptStatus.Cancel
                : text.Length == 0 ? PromptStatus.None
                : parse(text, out value) ? PromptStatus.OK : PromptStatus.Error;
            // value as string is non-null only for a string T; for other types the raw text is
            // kept.
            TResult result = new TResult { Status = status, StringResult = value as string ?? text, Value = value };
            // Raised after the result is built, but its args are a new empty instance that carries
            // none of the result.
            Raise(prompted);
            return result;
        }

        /// <summary>Raises a PromptingFor... or PromptedFor... event with new arguments of its type.</summary>
        private void Raise(Delegate handler)
        {
            // The args type is read from the delegate's own generic type EventHandler<TArgs>, so
            // only EventHandler<T> fields fit here. A null field (no subscribers) does nothing,
            // and DynamicInvoke wraps a handler's exception in TargetInvocationException.
            handler?.DynamicInvoke(this, Activator.CreateInstance(handler.GetType().GetGenericArguments()[0]));
        }

        /// <summary>
        /// Each character goes through the message loop as WM_KEYDOWN with its key code, then
        /// WM_CHAR with the character; the line takes the characters as the handlers leave them.
        /// Esc cancels nothing here and is left out of the line.
        /// </summary>
        private static string ReadLine()
        {
            StringBuilder line = new StringBuilder();
            int c;
            while ((c = Console.In.Read()) != -1)
            {
                // '\n' is sent as VK_RETURN and other characters in upper case, so 'a' gives key
                // code 0x41, like the A key. What handlers do to this keydown message is not read
                // back.
                Application.TranslateMessage(new MSG { message = WM_KEYDOWN, wParam = (IntPtr)(c == '\n' ? VK_RETURN : char.ToUpperInvariant((char)c)) });
                // A handler may change wParam, and the changed code is the one tested and
                // appended, so turning it into '\n' ends the line early.
                c = Application.TranslateMessage(new MSG { message = WM_CHAR, wParam = (IntPtr)c }).wParam.ToInt32();
                if (c == '\n')
                    return line.ToString();
                // Dropping '\r' makes Windows line endings give the same text as '\n' alone.
                if (c != '\r' && c != VK_ESCAPE)
                    line.Append((char)c);
            }
            // At end of input a last line without a newline is still returned; only an empty one
            // gives null, which Ask reports as Cancel.
            return line.Length > 0 ? line.ToString() : null;
        }

        private static double Dot(Vector3d a, Vector3d b)
        {
            return a.X * b.X + a.Y * b.Y + a.Z * b.Z;
        }

        private static bool ParseText(string text, out string value)
        {
            value = text;
            return true;
        }

        private static bool ParseDouble(string text, out double value)
        {
            return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        }

        /// <summary>A point typed as x,y or x,y,z.</summary>
        private static bool ParsePoint(string text, out Point3d point)
        {
            // Two parts leave z at 0, so "1, 2" gives (1,2,0) with spaces trimmed from each part.
            // "1,2,3,4" is an Error, and parsing stops at the first bad part.
            string[] parts = text.Split(',');
            double[] xyz = new double[3];
            bool ok = parts.Length >= 2 && parts.Length <= 3;
            for (int i = 0; ok && i < parts.Length; i++)
                ok = ParseDouble(parts[i].Trim(), out xyz[i]);
            point = new Point3d(xyz[0], xyz[1], xyz[2]);
            return ok;
        }

        private bool ParseEntity(string text, out ObjectId id)
        {
            // The handle is trimmed and matched ignoring case; Error when no entity has it.
            Entity entity = FindEntity(text.Trim());
            id = new ObjectId(entity);
            return entity != null;
        }

        /// <summary>The entity with that handle (group 5).</summary>
        private Entity FindEntity(string handle)
        {
            // First match in database order, with case ignored, so "1a" and "1A" find the same
            // entity.
            return document.Database.Entities.FirstOrDefault(e => string.Equals(e.Group(5), handle, StringComparison.OrdinalIgnoreCase));
        }
    }
}
