// Stand-in for the host's document collection events (Autodesk.AutoCAD.ApplicationServices): DocumentActivated, raised
// when a document opened or made becomes the active one.
namespace Autodesk.AutoCAD.ApplicationServices
{
    public delegate void DocumentCollectionEventHandler(object sender, DocumentCollectionEventArgs e);

    public sealed partial class DocumentCollectionEventArgs : System.EventArgs
    {
        internal DocumentCollectionEventArgs(Document document)
        {
            Document = document;
        }

        public Document Document { get; }
    }

    public sealed partial class DocumentCollection
    {
        public event DocumentCollectionEventHandler DocumentActivated;
    }
}
