// Stand-in for the host's prompt defaults (Autodesk.AutoCAD.EditorInput): a string prompt's default value, taken on Enter.
namespace Autodesk.AutoCAD.EditorInput
{
    public partial class PromptStringOptions
    {
        private string defaultValue;

        public bool UseDefaultValue { get; set; }

        public string DefaultValue
        {
            get => defaultValue;
            set
            {
                defaultValue = value;
                UseDefaultValue = true;
            }
        }

        internal override string DefaultText => UseDefaultValue ? DefaultValue : null;
    }
}
