// Stand-in for the host's number prompts the alignment and profile jobs use (Autodesk.AutoCAD.EditorInput): whether Enter
// or zero answer a number prompt, and the integer prompt.
using System.Globalization;

namespace Autodesk.AutoCAD.EditorInput
{
    public partial class PromptDoubleOptions
    {
        // whether Enter alone answers the prompt (PromptStatus.None)
        public bool AllowNone { get; set; }
        public bool AllowZero { get; set; } = true;
    }

    public partial class PromptIntegerOptions : PromptOptions
    {
        private int defaultValue;

        public PromptIntegerOptions(string message) : base(message)
        {
        }

        public bool UseDefaultValue { get; set; }
        public bool AllowNone { get; set; }
        public int LowerLimit { get; set; } = int.MinValue;
        public int UpperLimit { get; set; } = int.MaxValue;

        public int DefaultValue
        {
            get => defaultValue;
            // Setting a default here also turns UseDefaultValue on; in AutoCAD the two are set
            // apart, and UseDefaultValue stays false until set.
            set
            {
                defaultValue = value;
                UseDefaultValue = true;
            }
        }

        internal override string DefaultText => UseDefaultValue ? DefaultValue.ToString(CultureInfo.InvariantCulture) : null;
    }

    public partial class PromptIntegerResult : PromptResult
    {
        internal PromptIntegerResult(PromptStatus status, int value = 0) : base(status)
        {
            Value = value;
        }

        public int Value { get; }
    }

    public sealed partial class Editor
    {
        // Enter takes the default, or none where the options allow it; a number outside the limits is asked again
        public PromptIntegerResult GetInteger(PromptIntegerOptions options)
        {
            while (true)
            {
                string answer = Ask(options);
                if (IsCancel(answer))
                {
                    return new PromptIntegerResult(PromptStatus.Cancel);
                }
                if (answer.Length == 0)
                {
                    if (options.UseDefaultValue || options.AllowNone)
                    {
                        return options.UseDefaultValue ? new PromptIntegerResult(PromptStatus.OK, options.DefaultValue) : new PromptIntegerResult(PromptStatus.None);
                    }
                    continue;
                }
                if (!int.TryParse(answer, NumberStyles.Integer, CultureInfo.InvariantCulture, out int value))
                {
                    WriteMessage("\nRequires an integer value.");
                    continue;
                }
                if (value < options.LowerLimit || value > options.UpperLimit)
                {
                    WriteMessage("\nValue must be between " + options.LowerLimit + " and " + options.UpperLimit + ".");
                    continue;
                }
                return new PromptIntegerResult(PromptStatus.OK, value);
            }
        }
    }
}
