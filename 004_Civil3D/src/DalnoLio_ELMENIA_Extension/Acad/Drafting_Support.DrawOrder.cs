using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;

namespace DalnoLio.Acad
{
    internal partial class Drafting_Support
    {
        internal static void SendObjectToBack(ObjectId objectId)
        {
            Database database = Application.DocumentManager.MdiActiveDocument.Database;
            using (Transaction transaction = database.TransactionManager.StartTransaction())
            {
                Entity entity = transaction.GetObject(objectId, OpenMode.ForRead) as Entity;
                BlockTableRecord blockTableRecord = transaction.GetObject(entity.BlockId, OpenMode.ForRead) as BlockTableRecord;
                DrawOrderTable drawOrderTable = (transaction.GetObject(blockTableRecord.DrawOrderTableId, OpenMode.ForWrite) as DrawOrderTable);
                ObjectIdCollection objectIdCollection = new ObjectIdCollection();
                objectIdCollection.Add(objectId);
                drawOrderTable.MoveToBottom(objectIdCollection);
                transaction.Commit();
            }
        }

        internal static void BringObjectToFront(ObjectId objectId)
        {
            Database database = Application.DocumentManager.MdiActiveDocument.Database;
            using (Transaction transaction = database.TransactionManager.StartTransaction())
            {
                Entity entity = transaction.GetObject(objectId, OpenMode.ForRead) as Entity;
                BlockTableRecord blockTableRecord = transaction.GetObject(entity.BlockId, OpenMode.ForRead) as BlockTableRecord;
                DrawOrderTable drawOrderTable = (transaction.GetObject(blockTableRecord.DrawOrderTableId, OpenMode.ForWrite) as DrawOrderTable);
                ObjectIdCollection objectIdCollection = new ObjectIdCollection();
                objectIdCollection.Add(objectId);
                drawOrderTable.MoveToTop(objectIdCollection);
                transaction.Commit();
            }
        }
    }
}
