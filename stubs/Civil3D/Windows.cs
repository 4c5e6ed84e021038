// Stand-in for the host's Autodesk.AutoCAD.Windows (file dialogs: asked on the command line, as with FILEDIA 0)
// and Autodesk.Windows (ribbon items).
using System;
using System.Windows.Forms;
using Autodesk.AutoCAD.EditorInput;
using AcApp = Autodesk.AutoCAD.ApplicationServices.Application;

namespace Autodesk.AutoCAD.Windows
{
    public partial class OpenFileDialog
    {
        [Flags]
        public enum OpenFileDialogFlags
        {
            NoUrls = 16,
            DoNotTransferRemoteFiles = 64,
            DefaultIsFolder = 256
        }

        private readonly string title;

        public OpenFileDialog(string title, string defaultName, string extension, string dialogName, OpenFileDialogFlags flags)
        {
            this.title = title;
        }

        public string Filename { get; private set; }

        // the next answer is the file name; Enter or Esc cancel
        public DialogResult ShowDialog()
        {
            PromptResult result = AcApp.DocumentManager.MdiActiveDocument.Editor.GetString(new PromptStringOptions("\n" + title + " Enter file name") { AllowSpaces = true });
            if (result.Status != PromptStatus.OK || result.StringResult.Length == 0)
            {
                return DialogResult.Cancel;
            }
            Filename = result.StringResult;
            return DialogResult.OK;
        }
    }
}

namespace Autodesk.Windows
{
    public partial class RibbonButton
    {
        public object CommandParameter { get; set; }
    }
}
