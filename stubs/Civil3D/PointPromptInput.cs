// Stand-in for the host's point prompt option AllowArbitraryInput (Autodesk.AutoCAD.EditorInput.PromptPointOptions).
namespace Autodesk.AutoCAD.EditorInput
{
    public partial class PromptPointOptions
    {
        // whether any text is taken as an answer; the host's point prompt takes points and keywords only, as when false
        public bool AllowArbitraryInput { get; set; }
    }
}
