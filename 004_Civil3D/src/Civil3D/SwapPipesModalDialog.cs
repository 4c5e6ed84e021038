using Autodesk.Civil.DatabaseServices;

namespace DalnoLio.Civil3D
{
    // picks the pipe part (parts list, family, size) the selected pipes are swapped to
    internal class SwapPipesModalDialog : SwapPartModalDialog
    {
        // ctor
        public SwapPipesModalDialog(string helpKey) : base(helpKey, DomainType.Pipe, "Swap Pipes")
        {
        }
    }
}
