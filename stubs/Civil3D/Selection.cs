// Stand-in for the host's selections (Autodesk.AutoCAD.EditorInput and DatabaseServices): selection filters by DXF type
// name and layer, selection prompts answered by handles or ALL, select all, the pickfirst set.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Autodesk.AutoCAD.DatabaseServices;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public enum DxfCode
    {
        Operator = -4,
        Start = 0,
        LayerName = 8
    }

    public partial struct TypedValue
    {
        public TypedValue(int typeCode, object value)
        {
            TypeCode = (short)typeCode;
            Value = value;
        }

        // settable so that extended data can be read back from the drawing file
        public short TypeCode { get; set; }
        public object Value { get; set; }
    }
}

namespace Autodesk.AutoCAD.EditorInput
{
    // which entities a selection takes: every condition must hold (a "<and" ... "and>" group too); the type (the DXF
    // name, DxfCode.Start) and the layer (DxfCode.LayerName) are patterns with * and ?, several separated by commas
    public partial class SelectionFilter
    {
        private readonly TypedValue[] values;

        public SelectionFilter(TypedValue[] value)
        {
            values = value;
        }

        public TypedValue[] GetFilter() => values.ToArray();

        internal bool Passes(Entity entity)
        {
            foreach (TypedValue value in values)
            {
                switch ((DxfCode)value.TypeCode)
                {
                    case DxfCode.Operator:
                        string op = Convert.ToString(value.Value).Trim().ToLowerInvariant();
                        if (op != "<and" && op != "and>")
                        {
                            throw new ArgumentException("Selection filter operator not known: " + value.Value);
                        }
                        break;
                    case DxfCode.Start:
                        if (!Matches(entity.ObjectId.ObjectClass.DxfName, value.Value))
                        {
                            return false;
                        }
                        break;
                    case DxfCode.LayerName:
                        if (!Matches(entity.Layer, value.Value))
                        {
                            return false;
                        }
                        break;
                    default:
                        throw new ArgumentException("Selection filter code not known: " + value.TypeCode);
                }
            }
            return true;
        }

        private static bool Matches(string text, object patterns) =>
            Convert.ToString(patterns, CultureInfo.InvariantCulture).Split(',').Any(p => Wildcard.IsMatch(text, p.Trim()));
    }

    // a host pattern: '*' any text, '?' any one character, any case
    internal static class Wildcard
    {
        internal static bool IsMatch(string text, string pattern) =>
            Regex.IsMatch(text ?? "", "^" + Regex.Escape(pattern).Replace(@"\*", ".*").Replace(@"\?", ".") + "$", RegexOptions.IgnoreCase);
    }

    public partial class PromptSelectionOptions
    {
        public bool AllowDuplicates { get; set; }
        public string MessageForAdding { get; set; }
    }

    // the prompt a selection writes
    internal sealed class SelectionPrompt : PromptOptions
    {
        internal SelectionPrompt(string message) : base(message)
        {
        }
    }

    public sealed partial class Editor
    {
        // the entities of model space passing the filter
        private IEnumerable<Entity> Selectable(SelectionFilter filter)
        {
            Database database = document.Database;
            return database.OwnedBy(database.ModelSpaceId).OfType<Entity>().Where(e => filter == null || filter.Passes(e));
        }

        private static PromptSelectionResult Selected(IEnumerable<ObjectId> ids)
        {
            List<ObjectId> list = ids.ToList();
            return list.Count == 0 ? new PromptSelectionResult(PromptStatus.Error, null) : new PromptSelectionResult(PromptStatus.OK, new SelectionSet(list));
        }

        // the answer: handles separated by spaces, or ALL; entities not passing the filter are left out
        public PromptSelectionResult GetSelection(PromptSelectionOptions options) => GetSelection(options, null);

        public PromptSelectionResult GetSelection(PromptSelectionOptions options, SelectionFilter filter)
        {
            string answer = Ask(new SelectionPrompt(string.IsNullOrEmpty(options.MessageForAdding) ? "Select objects" : options.MessageForAdding));
            if (IsCancel(answer))
            {
                return new PromptSelectionResult(PromptStatus.Cancel, null);
            }
            // a keyword goes to the options' handler, then the prompt is asked again
            string keyword = options.Keywords.Match(answer);
            if (keyword != null)
            {
                options.OnKeywordInput(keyword);
                return GetSelection(options, filter);
            }
            List<Entity> selectable = Selectable(filter).ToList();
            if (answer.Equals("ALL", StringComparison.OrdinalIgnoreCase))
            {
                return Selected(selectable.Select(e => e.ObjectId));
            }
            List<ObjectId> ids = new List<ObjectId>();
            foreach (string text in answer.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
            {
                Entity entity = long.TryParse(text, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out long handle)
                    ? selectable.FirstOrDefault(e => e.Handle.Value == handle) : null;
                if (entity != null && (options.AllowDuplicates || !ids.Contains(entity.ObjectId)))
                {
                    ids.Add(entity.ObjectId);
                }
            }
            return Selected(ids);
        }

        public PromptSelectionResult SelectAll(SelectionFilter filter) => Selected(Selectable(filter).Select(e => e.ObjectId));

        public void SetImpliedSelection(ObjectId[] selectedObjects)
        {
            PickFirst.Clear();
            PickFirst.AddRange(selectedObjects);
        }
    }
}
