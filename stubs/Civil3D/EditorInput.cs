// Stand-in for the host's Autodesk.AutoCAD.EditorInput: prompts answered by the host's script lines, selections and jigs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.GraphicsInterface;

namespace Autodesk.AutoCAD.EditorInput
{
    /// <summary>
    /// Answers the editor's prompts from a queue of script lines held by the document manager: each
    /// prompt writes its text followed by the answer it took, and an empty queue reads as *Cancel*.
    /// An entity is picked by typing its handle in hex, optionally followed by the picked point; a
    /// point parses with Point3d.Parse; keywords match by their first word, ignoring case. An
    /// answer that is rejected writes a message and the next line is asked for. Command pushes its
    /// arguments onto the same queue, runs the command, then drops those it left unread, and Drag
    /// samples a jig with its point prompt answered from the queue.
    /// </summary>
    public enum PromptStatus
    {
        None = 5000,
        Modeless = 5027,
        Other = 5028,
        OK = 5100,
        Keyword = -5005,
        Cancel = -5002,
        Error = -5001
    }

    [Flags]
    public enum UserInputControls
    {
        Accept3dCoordinates = 0x80,
        GovernedByUCSDetect = 0x2000,
        UseBasePointElevation = 0x4000
    }

    public enum CursorType
    {
        NotSet = -1,
        Crosshair = 0,
        RubberBand = 2
    }

    public enum SamplerStatus
    {
        OK = 0,
        NoChange = 1,
        Cancel = 2
    }

    public partial class KeywordCollection : IEnumerable<string>
    {
        private readonly List<string> keywords = new List<string>();

        public string Default { get; set; }

        public void Add(string globalName)
        {
            keywords.Add(globalName);
        }

        // a keyword of several words is known by its first (the host's keyword list is separated by spaces)
        internal string Match(string answer) => keywords.Select(k => k.Split(' ')[0]).FirstOrDefault(k => string.Equals(k, answer.Trim(), StringComparison.OrdinalIgnoreCase));

        internal string Display => keywords.Count == 0 ? "" : " [" + string.Join("/", keywords) + "]";

        public IEnumerator<string> GetEnumerator() => keywords.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public abstract partial class PromptOptions
    {
        protected PromptOptions(string message)
        {
            Message = message;
        }

        public string Message { get; set; }
        public KeywordCollection Keywords { get; } = new KeywordCollection();
        public bool AppendKeywordsToMessage { get; set; } = true;

        internal virtual string DefaultText => Keywords.Default;

        // the message, its keywords and default, then one colon
        internal string Text => (Message ?? "").TrimEnd().TrimEnd(':') + (AppendKeywordsToMessage ? Keywords.Display : "") + (string.IsNullOrEmpty(DefaultText) ? "" : " <" + DefaultText + ">") + ": ";
    }

    public partial class PromptEntityOptions : PromptOptions
    {
        private readonly List<Tuple<Type, bool>> allowed = new List<Tuple<Type, bool>>();
        private string rejectMessage = "";

        public PromptEntityOptions(string message) : base(message)
        {
        }

        public bool AllowNone { get; set; }
        /// <summary>
        /// Not read by GetEntity: an entity on a locked layer is taken whatever this says, while
        /// the host rejects it when this is false.
        /// </summary>
        public bool AllowObjectOnLockedLayer { get; set; }

        public void SetRejectMessage(string message)
        {
            rejectMessage = message;
        }

        public void AddAllowedClass(Type type, bool exactMatch)
        {
            allowed.Add(Tuple.Create(type, exactMatch));
        }

        internal string RejectMessage => rejectMessage;

        internal bool Allows(Type type) => allowed.Count == 0 || allowed.Any(a => a.Item2 ? a.Item1 == type : a.Item1.IsAssignableFrom(type));
    }

    public partial class PromptDoubleOptions : PromptOptions
    {
        private double defaultValue;

        public PromptDoubleOptions(string message) : base(message)
        {
        }

        public bool AllowNegative { get; set; }
        public bool UseDefaultValue { get; set; }

        public double DefaultValue
        {
            get => defaultValue;
            set
            {
                defaultValue = value;
                UseDefaultValue = true;
            }
        }

        internal override string DefaultText => UseDefaultValue ? DefaultValue.ToString(CultureInfo.InvariantCulture) : null;
    }

    public partial class PromptKeywordOptions : PromptOptions
    {
        public PromptKeywordOptions(string message) : base(message)
        {
        }

        // the message shows the keywords itself; the global names are separated by spaces
        public PromptKeywordOptions(string messageAndKeywords, string globalKeywords) : base(messageAndKeywords)
        {
            foreach (string keyword in globalKeywords.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
            {
                Keywords.Add(keyword);
            }
            AppendKeywordsToMessage = false;
        }

        /// <summary>
        /// GetKeywords reads neither of these: Enter gives None unless a default is set, and text
        /// that is no keyword is refused and asked again, while the host lets any text through when
        /// AllowArbitraryInput is set.
        /// </summary>
        public bool AllowNone { get; set; }
        public bool AllowArbitraryInput { get; set; }
    }

    public partial class PromptStringOptions : PromptOptions
    {
        public PromptStringOptions(string message) : base(message)
        {
        }

        /// <summary>
        /// Not read: the whole script line, spaces included, is the answer, while the host ends the
        /// input at a space when this is false.
        /// </summary>
        public bool AllowSpaces { get; set; }
    }

    public partial class PromptPointOptions : PromptOptions
    {
        public PromptPointOptions(string message) : base(message)
        {
        }

        public bool UseBasePoint { get; set; }
        public Point3d BasePoint { get; set; }
    }

    public partial class JigPromptPointOptions : PromptOptions
    {
        public JigPromptPointOptions() : base("")
        {
        }

        public JigPromptPointOptions(string message) : base(message)
        {
        }

        public UserInputControls UserInputControls { get; set; }
        public CursorType Cursor { get; set; }
    }

    public partial class PromptResult
    {
        internal PromptResult(PromptStatus status, string stringResult = null)
        {
            Status = status;
            StringResult = stringResult;
        }

        public PromptStatus Status { get; }
        public string StringResult { get; }
    }

    public partial class PromptEntityResult : PromptResult
    {
        internal PromptEntityResult(PromptStatus status, ObjectId id = default, Point3d picked = default, string keyword = null) : base(status, keyword)
        {
            ObjectId = id;
            PickedPoint = picked;
        }

        public ObjectId ObjectId { get; }
        public Point3d PickedPoint { get; }
    }

    public partial class PromptPointResult : PromptResult
    {
        internal PromptPointResult(PromptStatus status, string stringResult = null, Point3d value = default) : base(status, stringResult)
        {
            Value = value;
        }

        public Point3d Value { get; }
    }

    public partial class PromptDoubleResult : PromptResult
    {
        internal PromptDoubleResult(PromptStatus status, double value = 0, string keyword = null) : base(status, keyword)
        {
            Value = value;
        }

        public double Value { get; }
    }

    public partial class PromptSelectionResult : PromptResult
    {
        internal PromptSelectionResult(PromptStatus status, SelectionSet value) : base(status)
        {
            Value = value;
        }

        public SelectionSet Value { get; }
    }

    public partial class SelectedObject
    {
        internal SelectedObject(ObjectId id)
        {
            ObjectId = id;
        }

        public ObjectId ObjectId { get; }
    }

    public partial class SelectionSet : IEnumerable<SelectedObject>
    {
        private readonly List<SelectedObject> items;

        internal SelectionSet(IEnumerable<ObjectId> ids)
        {
            items = ids.Select(id => new SelectedObject(id)).ToList();
        }

        public int Count => items.Count;

        public ObjectId[] GetObjectIds() => items.Select(i => i.ObjectId).ToArray();

        public IEnumerator<SelectedObject> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public abstract partial class Jig
    {
        internal abstract SamplerStatus Sample(JigPrompts prompts);
    }

    public abstract partial class DrawJig : Jig
    {
        protected abstract bool WorldDraw(WorldDraw draw);
        protected abstract SamplerStatus Sampler(JigPrompts prompts);

        internal override SamplerStatus Sample(JigPrompts prompts)
        {
            SamplerStatus status = Sampler(prompts);
            if (status == SamplerStatus.OK)
            {
                WorldDraw(new WorldDraw());
            }
            return status;
        }
    }

    public partial class JigPrompts
    {
        private readonly Editor editor;

        internal JigPrompts(Editor editor)
        {
            this.editor = editor;
        }

        internal PromptPointResult LastResult { get; private set; }

        public PromptPointResult AcquirePoint(JigPromptPointOptions options)
        {
            LastResult = editor.AskPoint(options);
            return LastResult;
        }
    }

    public sealed partial class Editor
    {
        private readonly Document document;

        internal Editor(Document document)
        {
            this.document = document;
        }

        // the pickfirst set (the host's PICKFIRST line)
        internal List<ObjectId> PickFirst { get; } = new List<ObjectId>();

        // the current view of the document's model space
        internal ViewTableRecord View { get; } = new ViewTableRecord();

        public Matrix3d CurrentUserCoordinateSystem { get; set; } = Matrix3d.Identity;

        public ViewTableRecord GetCurrentView() => new ViewTableRecord
        {
            CenterPoint = View.CenterPoint,
            Height = View.Height,
            Width = View.Width,
            ViewTwist = View.ViewTwist,
            ViewDirection = View.ViewDirection,
            Target = View.Target
        };

        public void SetCurrentView(ViewTableRecord value)
        {
            View.CenterPoint = value.CenterPoint;
            View.Height = value.Height;
            View.Width = value.Width;
            View.ViewTwist = value.ViewTwist;
            View.ViewDirection = value.ViewDirection;
            View.Target = value.Target;
        }

        /// <summary>
        /// Nothing is regenerated here; the host regenerates the drawing.
        /// </summary>
        public void Regen()
        {
        }

        /// <summary>
        /// Does nothing here; the host refreshes the screen.
        /// </summary>
        public void UpdateScreen()
        {
        }

        // the world point under a pixel of the screen (SCREENSIZE), in the current view (twist left out)
        public Point3d PointToWorld(System.Drawing.Point pt, int vportNumber)
        {
            // vportNumber is not read: the editor's one view is used, where the host uses the
            // viewport of that number.
            Point2d screen = (Point2d)Application.GetSystemVariable("SCREENSIZE");
            double scale = View.Height / screen.Y;
            return new Point3d(View.CenterPoint.X + (pt.X - screen.X / 2) * scale, View.CenterPoint.Y + (screen.Y / 2 - pt.Y) * scale, 0);
        }

        // runs a command at once: the first value is the command, the others answer its prompts (those it does not take are dropped)
        public void Command(params object[] parameter)
        {
            DocumentCollection manager = Application.DocumentManager;
            int waiting = manager.Answers.Count;
            manager.PushAnswers(parameter.Skip(1).Select(p => p is IFormattable f ? f.ToString(null, CultureInfo.InvariantCulture) : Convert.ToString(p)));
            manager.Execute(Convert.ToString(parameter[0]));
            while (manager.Answers.Count > waiting)
            {
                manager.Answers.Dequeue();
            }
        }

        // Enter is taken only where the options allow none
        public PromptPointResult GetPoint(PromptPointOptions options)
        {
            while (true)
            {
                PromptPointResult result = AskPoint(options);
                if (result.Status != PromptStatus.None || options.AllowNone)
                {
                    return result;
                }
            }
        }

        public PromptResult GetString(PromptStringOptions options)
        {
            string answer = Ask(options);
            return IsCancel(answer) ? new PromptResult(PromptStatus.Cancel)
                : new PromptResult(PromptStatus.OK, answer.Length == 0 && options.UseDefaultValue ? options.DefaultValue : answer);
        }

        public void WriteMessage(string message, params object[] parameter)
        {
            Application.DocumentManager.Output.Write(parameter.Length == 0 ? message : string.Format(message, parameter));
        }

        // writes the prompt, takes the next script line as the answer (none left: Esc)
        private string Ask(PromptOptions options)
        {
            Queue<string> answers = Application.DocumentManager.Answers;
            string answer = answers.Count > 0 ? answers.Dequeue() : "*Cancel*";
            WriteMessage(options.Text + answer + "\n");
            return answer.Trim();
        }

        private static bool IsCancel(string answer) => answer.Equals("*Cancel*", StringComparison.OrdinalIgnoreCase);

        public PromptSelectionResult SelectImplied()
        {
            ObjectId[] ids = PickFirst.Where(id => id.IsValid).ToArray();
            return ids.Length == 0
                ? new PromptSelectionResult(PromptStatus.Error, null)
                : new PromptSelectionResult(PromptStatus.OK, new SelectionSet(ids));
        }

        public PromptEntityResult GetEntity(PromptEntityOptions options)
        {
            while (true)
            {
                string answer = Ask(options);
                if (IsCancel(answer))
                {
                    return new PromptEntityResult(PromptStatus.Cancel);
                }
                if (answer.Length == 0)
                {
                    return new PromptEntityResult(PromptStatus.None);
                }
                if (options.Keywords.Match(answer) != null)
                {
                    return new PromptEntityResult(PromptStatus.Keyword, default, default, options.Keywords.Match(answer));
                }
                string[] parts = answer.Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
                Entity entity = long.TryParse(parts[0], NumberStyles.HexNumber, CultureInfo.InvariantCulture, out long handle)
                    ? document.Database.Find(handle) as Entity : null;
                if (entity == null)
                {
                    WriteMessage("\n*Invalid selection*");
                    continue;
                }
                if (!options.Allows(entity.GetType()))
                {
                    WriteMessage(options.RejectMessage);
                    continue;
                }
                return new PromptEntityResult(PromptStatus.OK, entity.ObjectId, parts.Length > 1 ? Point3d.Parse(parts[1]) : default);
            }
        }

        public PromptDoubleResult GetDouble(PromptDoubleOptions options)
        {
            while (true)
            {
                string answer = Ask(options);
                if (IsCancel(answer))
                {
                    return new PromptDoubleResult(PromptStatus.Cancel);
                }
                if (answer.Length == 0)
                {
                    return options.UseDefaultValue ? new PromptDoubleResult(PromptStatus.OK, options.DefaultValue) : new PromptDoubleResult(PromptStatus.None);
                }
                if (options.Keywords.Match(answer) != null)
                {
                    return new PromptDoubleResult(PromptStatus.Keyword, 0, options.Keywords.Match(answer));
                }
                if (!double.TryParse(answer, NumberStyles.Float, CultureInfo.InvariantCulture, out double value))
                {
                    WriteMessage("\nRequires numeric distance or two points.");
                    continue;
                }
                if (value < 0 && !options.AllowNegative)
                {
                    WriteMessage("\nValue must be positive.");
                    continue;
                }
                if (value == 0 && !options.AllowZero)
                {
                    WriteMessage("\nValue must be nonzero.");
                    continue;
                }
                return new PromptDoubleResult(PromptStatus.OK, value);
            }
        }

        public PromptResult GetKeywords(PromptKeywordOptions options)
        {
            while (true)
            {
                string answer = Ask(options);
                if (IsCancel(answer))
                {
                    return new PromptResult(PromptStatus.Cancel);
                }
                if (answer.Length == 0)
                {
                    return options.Keywords.Default != null ? new PromptResult(PromptStatus.OK, options.Keywords.Default) : new PromptResult(PromptStatus.None);
                }
                string keyword = options.Keywords.Match(answer);
                if (keyword != null)
                {
                    return new PromptResult(PromptStatus.OK, keyword);
                }
                WriteMessage("\nInvalid option keyword.");
            }
        }

        // a point prompt that also takes the options' keywords
        internal PromptPointResult AskPoint(PromptOptions options)
        {
            while (true)
            {
                string answer = Ask(options);
                if (IsCancel(answer))
                {
                    return new PromptPointResult(PromptStatus.Cancel);
                }
                if (answer.Length == 0)
                {
                    return new PromptPointResult(PromptStatus.None);
                }
                string keyword = options.Keywords.Match(answer);
                if (keyword != null)
                {
                    return new PromptPointResult(PromptStatus.Keyword, keyword);
                }
                try
                {
                    return new PromptPointResult(PromptStatus.OK, null, Point3d.Parse(answer));
                }
                catch (FormatException)
                {
                    WriteMessage("\nInvalid point.");
                }
            }
        }

        // one sample of the jig with the next answer
        public PromptResult Drag(Jig jig)
        {
            // The jig is sampled only once, with one answer; the host samples it again at each
            // cursor move until a point is accepted or the prompt is cancelled.
            JigPrompts prompts = new JigPrompts(this);
            SamplerStatus status = jig.Sample(prompts);
            if (status == SamplerStatus.Cancel || prompts.LastResult == null)
            {
                return new PromptPointResult(PromptStatus.Cancel);
            }
            return prompts.LastResult;
        }
    }
}
