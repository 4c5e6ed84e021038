// Stand-in for the host's command events (Autodesk.AutoCAD.ApplicationServices): Document.CommandWillStart,
// raised by the host as a command begins.
using System;

namespace Autodesk.AutoCAD.ApplicationServices
{
    public delegate void CommandEventHandler(object sender, CommandEventArgs e);

    public sealed partial class CommandEventArgs : EventArgs
    {
        internal CommandEventArgs(string globalCommandName)
        {
            GlobalCommandName = globalCommandName;
        }

        public string GlobalCommandName { get; }
    }

    public sealed partial class Document
    {
        public event CommandEventHandler CommandWillStart;

        // the host calls this with the command's global name as the command begins
        internal void RaiseCommandWillStart(string globalCommandName)
        {
            CommandWillStart?.Invoke(this, new CommandEventArgs(globalCommandName));
        }
    }
}
