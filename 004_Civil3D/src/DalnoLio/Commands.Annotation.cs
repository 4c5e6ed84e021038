using Autodesk.AutoCAD.Runtime;
using DalnoLio.Acad;

namespace DalnoLio
{
    // area E: annotation and tables
    public partial class Commands
    {
        [CommandMethod("DalnoLio", "DOTCreateDataLinksAndTables", CommandFlags.Modal)]
        public void CreateDataLinksAndTables()
        {
            Run("DOTCreateDataLinksAndTables", () => Tables.CreateDataLinksAndTables("DOTCreateDataLinksAndTables"));
        }
    }
}
