/*
 * Edits the Civil 3D Attach Referenced Template dialog automatically through UI Automation.
 * AddReferenceTemplateListener hooks the active document's CommandWillStart. When the reference
 * template attach command starts, the handler unhooks itself and starts a background worker. That
 * worker waits, finds the dialog and walks its template rows from bottom to top. Rows whose file
 * name holds a remove string are deleted. Other rows whose path holds a find string are rewritten
 * by pasting the replaced path into the cell. The worker then presses OK. QTO holds nothing beyond
 * an empty constructor.
 */
using Autodesk.AutoCAD.Runtime;
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Windows;

namespace DalnoLio.Acad
{
    public class ReferenceTemplates
    {
        /// <summary>
        /// Brings the dialog to the front before rows are invoked, because SendKeys types into
        /// whichever window has the foreground.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        /// <summary>
        /// Find and Remove are semicolon-separated lists, while Replace is a single string. All
        /// three are upper-cased, and "/" is turned into "\", when the dialog is edited.
        /// </summary>
        public string Find { get; set; }
        public string Replace { get; set; }
        public string Remove { get; set; }
        public string LogFile { get; set; }

        /// <summary>
        /// With the default empty log file, File.Exists is false, so success messages are not
        /// written.
        /// </summary>
        public ReferenceTemplates(string findString, string replaceString, string removeString, string logFile="")
        {
            this.Find = findString;
            this.Replace = replaceString;
            this.Remove = removeString;
            this.LogFile = logFile;
        }

        //https://forums.autodesk.com/t5/net-forum/autodesk-civil-3d-ui-automation/td-p/6709569
        public void AddReferenceTemplateListener()
        {
            // Hack... This is a global variable to allow the reference template path column to display more of the
            // path. When Civil 3D opens this dialog it sets the width of the column back to the original width, so
            // this hack bypasses that.
            Workspace_Support.SetAttachReferenceTemplateColumnWidth("400");

            // Only the document active at this call is watched. The handler removes itself on the
            // first matching command, so one call edits the dialog once.
            var autoCADApp = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            autoCADApp.CommandWillStart += new Autodesk.AutoCAD.ApplicationServices.CommandEventHandler(Doc_CommandWillStart);
        }

        private void Doc_CommandWillStart(object sender, Autodesk.AutoCAD.ApplicationServices.CommandEventArgs e)
        {
            if (e.GlobalCommandName.ToUpper() == "AECCATTACHREFERENCETEMPLATE")
            {
                ((Autodesk.AutoCAD.ApplicationServices.Document)sender).CommandWillStart -= Doc_CommandWillStart;

                // The edit runs on a worker thread so the command can go on and open its dialog
                // while the worker waits for it.
                BackgroundWorker worker = new BackgroundWorker();
                worker.DoWork += Worker_DoWork;
                worker.RunWorkerCompleted += Worker_RunWorkerCompleted;
                worker.RunWorkerAsync();
            }
        }

        private void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            ((BackgroundWorker)sender).DoWork -= Worker_DoWork;
        }

        private void Worker_DoWork(object sender, DoWorkEventArgs e)
        {
            System.Threading.Thread.Sleep(2000);
            this.EditRefTemplateUI();
        }

        private void EditRefTemplateUI()
        {
            // For example, Find "a/old;b" becomes {"A\OLD", "B"}. An empty Remove becomes {""},
            // which the != "" checks below skip.
            string[] findStrings = this.Find.Replace("/", @"\").ToUpper().Split(';');
            string replaceString = this.Replace.Replace("/", @"\").ToUpper();
            string[] removeStrings = this.Remove.Replace("/", @"\").ToUpper().Split(';');

            // At this point the ref template dialog should be open, it takes a couple
            // seconds for AutoCAD to finish launching this dialog, hence thread sleeps.

            // Set up UI Automation
            var automation = new UIAutomationClient.CUIAutomation();
            var mainWindow = automation.ElementFromHandle(Autodesk.AutoCAD.ApplicationServices.Core.Application.MainWindow.Handle);
            if (mainWindow == null) { return; }

            // The dialog is found by its window title anywhere under the main window. If it has
            // not appeared after the wait, nothing is changed.
            var refTemplateWindowCond = automation.CreatePropertyCondition(UIAutomationClient.UIA_PropertyIds.UIA_NamePropertyId, "Attach Referenced Template");
            var refTemplateWindow = mainWindow.FindFirst(UIAutomationClient.TreeScope.TreeScope_Descendants, refTemplateWindowCond);
            if (refTemplateWindow == null) { return; }

            // Find the template list control by its automation id (1318)
            var templatePathCondition = automation.CreatePropertyCondition(UIAutomationClient.UIA_PropertyIds.UIA_AutomationIdPropertyId, "1318");
            var templatePathElement = refTemplateWindow.FindFirst(UIAutomationClient.TreeScope.TreeScope_Children, templatePathCondition);

            UIAutomationClient.IUIAutomationScrollPattern retrievedPattern = templatePathElement.GetCurrentPattern(UIAutomationClient.UIA_PatternIds.UIA_ScrollPatternId);
            // SetScrollPercent takes the horizontal value first, so the list is scrolled fully
            // right while its vertical position is kept.
            retrievedPattern.SetScrollPercent(100, retrievedPattern.CurrentVerticalScrollPercent);

            var removeRefTemplateCond = automation.CreatePropertyCondition(UIAutomationClient.UIA_PropertyIds.UIA_AutomationIdPropertyId, "1316");
            var removeRefTemplate = refTemplateWindow.FindFirst(UIAutomationClient.TreeScope.TreeScope_Children, removeRefTemplateCond);
            var allChildrenCond = automation.CreateTrueCondition();
            var templateListRows = templatePathElement.FindAll(UIAutomationClient.TreeScope.TreeScope_Children, allChildrenCond);

            // loop through each reference template
            if (templateListRows.Length == 0) { return; }

            // Walks the rows from last to first, so deleting a row does not shift the indexes of
            // rows still to be visited.
            for (int i = templateListRows.Length - 1; i >= 0; i--)
            {
                var rowElement = templateListRows.GetElement(i);

                // rowElement.CurrentName is never populated by the UIA. Going to use FindAll and GetElement to get the template path,
                // but fragile since this is index-based. Potentially unreliable, but preferable to deprecated coordinate mappings.
                if (rowElement.CurrentName == "")
                {
                    // The path is read from the row's fourth child (index 3) and upper-cased to
                    // match the upper-cased find and remove strings.
                    var path = rowElement.FindAll(UIAutomationClient.TreeScope.TreeScope_Children, allChildrenCond).GetElement(3).CurrentName.ToUpper();

                    bool removed = false;
                    foreach (string removeString in removeStrings)
                    {
                        // Remove strings are matched against the file name only. On a match, the
                        // row is selected, the control with automation id 1316 is invoked, and the
                        // row is marked so that no replacement is tried on it.
                        if (removeString != "" && Path.GetFileName(path).Contains(removeString.ToUpper()))
                        {
                            SetForegroundWindow(refTemplateWindow.CurrentNativeWindowHandle);
                            ((UIAutomationClient.IUIAutomationInvokePattern)rowElement.GetCurrentPattern(UIAutomationClient.UIA_PatternIds.UIA_InvokePatternId)).Invoke();
                            System.Threading.Thread.Sleep(2000);

                            ((UIAutomationClient.IUIAutomationInvokePattern)removeRefTemplate.GetCurrentPattern(UIAutomationClient.UIA_PatternIds.UIA_InvokePatternId)).Invoke();
                            System.Threading.Thread.Sleep(2000);
                            
                            if (File.Exists(this.LogFile)) { Common.WriteLog(LogFile, $"{DateTime.Now:H:mm:ss}: {path} removed.", true); }
                            System.Threading.Thread.Sleep(2000);
                            removed = true;
                            break;
                        }
                    }

                    // Every find string found in the original path is applied on its own. For
                    // example, "A\OLD\X.DWT" with find "A\OLD" and replace "B\NEW" gives
                    // "B\NEW\X.DWT".
                    foreach (string findString in findStrings)
                    {
                        if (!removed && findString != "" && path.Contains(findString))
                        {
                            var newPath = path.Replace(findString, replaceString);
                            // The new path is put on the clipboard so the keystrokes below can
                            // paste it into the selected cell.
                            Common.SetTheClipboard(newPath);

                            // The cell is edited only when the new file exists. Otherwise a line
                            // saying it does not exist is logged instead.
                            if (File.Exists(newPath))
                            {
                                SetForegroundWindow(refTemplateWindow.CurrentNativeWindowHandle);
                                
                                ((UIAutomationClient.IUIAutomationInvokePattern)rowElement.GetCurrentPattern(UIAutomationClient.UIA_PatternIds.UIA_InvokePatternId)).Invoke();
                                System.Threading.Thread.Sleep(2000);

                                //Simulate a CTRL-A, CTRL-V and Enter keystroke on the template column
                                System.Windows.Forms.SendKeys.SendWait("^A");
                                System.Windows.Forms.SendKeys.SendWait("^V");
                                System.Windows.Forms.SendKeys.SendWait("{ENTER}");

                                if (File.Exists(LogFile)) { Common.WriteLog(LogFile, $"{DateTime.Now:H:mm:ss}: {path} updated to {newPath}", true); }
                                System.Threading.Thread.Sleep(2000);
                            }
                            else
                                Common.WriteLog(LogFile, $"{DateTime.Now:H:mm:ss}: {path} not updated to {newPath} Does not exist.", true);
                        }
                    }
                }
            }

            // close the dialog with its OK button
            var okBtnCond = automation.CreatePropertyCondition(UIAutomationClient.UIA_PropertyIds.UIA_AutomationIdPropertyId, "1");
            // Pressing OK closes the dialog after every row has been handled.
            var okBtn = refTemplateWindow.FindFirst(UIAutomationClient.TreeScope.TreeScope_Children, okBtnCond);
            ((UIAutomationClient.IUIAutomationInvokePattern)okBtn.GetCurrentPattern(UIAutomationClient.UIA_PatternIds.UIA_InvokePatternId)).Invoke();
        }
    }
}
namespace DalnoLio.Acad
{
    /// <summary>
    /// Has no fields or members beyond a parameterless constructor.
    /// </summary>
    public class QTO
    {
        public QTO() { }
    }
}
