// Stand-in for the host's main window (Autodesk.AutoCAD.Windows.Window) and its modal dialogs: real WinForms dialogs,
// with no host window to own them.
using System;
using System.Windows.Forms;

namespace Autodesk.AutoCAD.Windows
{
    public partial class Window
    {
        internal Window()
        {
        }

        // the host has no window of its own
        public IntPtr Handle => IntPtr.Zero;
    }
}

namespace Autodesk.AutoCAD.ApplicationServices
{
    public static partial class Application
    {
        public static Autodesk.AutoCAD.Windows.Window MainWindow { get; } = new Autodesk.AutoCAD.Windows.Window();

        public static DialogResult ShowModalDialog(IntPtr owner, Form formToShow, bool persistSizeAndPosition) => formToShow.ShowDialog();

        // a modeless dialog stays open while the host goes on
        public static void ShowModelessDialog(IntPtr owner, Form formToShow, bool persistSizeAndPosition)
        {
            formToShow.Show();
        }
    }
}

namespace Autodesk.AutoCAD.ApplicationServices.Core
{
    public static partial class Application
    {
        public static Autodesk.AutoCAD.Windows.Window MainWindow => ApplicationServices.Application.MainWindow;
    }
}
