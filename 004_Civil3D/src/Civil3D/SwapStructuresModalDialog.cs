using Autodesk.Civil.DatabaseServices;

namespace DalnoLio.Civil3D
{
    // picks the structure part (parts list, family, size) the selected structures are swapped to
    internal class SwapStructuresModalDialog : SwapPartModalDialog
    {
        // ctor
        public SwapStructuresModalDialog(string helpKey) : base(helpKey, DomainType.Structure, "Swap Structures")
        {
        }
    }
}
