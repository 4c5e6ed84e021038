// Stand-in for the host's Autodesk.AutoCAD.Runtime.ProgressMeter: the progress of a long task (no status bar here: it is only counted).
namespace Autodesk.AutoCAD.Runtime
{
    public partial class ProgressMeter
    {
        internal string Message { get; private set; }
        internal int Limit { get; private set; }
        internal int Position { get; private set; }
        internal bool Running { get; private set; }

        public void SetLimit(int max)
        {
            Limit = max;
        }

        public void Start(string displayString)
        {
            Message = displayString;
            Position = 0;
            Running = true;
        }

        public void MeterProgress()
        {
            Position++;
        }

        public void Stop()
        {
            Running = false;
        }
    }
}
