using Autodesk.Civil.DatabaseServices;
using Autodesk.Windows;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using AcadApp = Autodesk.AutoCAD.ApplicationServices.Core.Application;
using AcGe = Autodesk.AutoCAD.Geometry;
using DB = Autodesk.AutoCAD.DatabaseServices;
using MsgBox = System.Windows.Forms.MessageBox;

namespace DalnoLio
{
    public static partial class Common
    {
        #region File Dialog
        /// <summary>
        /// Every cancel path returns the literal string "Cancelled", not null, so callers must
        /// compare against that text. Apply returns defaultCsv without a dialog.
        /// </summary>
        internal static string PromptFilePath(string defaultCsv, string regName, string promptMessage,
            string fileType, bool readOnly = true)
        {
            Autodesk.AutoCAD.ApplicationServices.Document doc = AcadApp.DocumentManager.MdiActiveDocument;
            Autodesk.AutoCAD.EditorInput.Editor ed = doc.Editor;
            Autodesk.AutoCAD.DatabaseServices.Database db = doc.Database;

            //Set the initial directory to read the profile registry for the last used directory
            string initialDir = defaultCsv;
            using (Autodesk.AutoCAD.ApplicationServices.IConfigurationSection config = AcadApp.UserConfigurationManager.OpenCurrentProfile())
            {
                if (config.ContainsSubsection("Dialogs\\" + regName))
                {
                    using (Autodesk.AutoCAD.ApplicationServices.IConfigurationSection dialog = config.OpenSubsection("Dialogs\\" + regName))
                    {
                        initialDir = System.IO.Path.GetDirectoryName((string)dialog.ReadProperty("FileNameMRU0", defaultCsv));
                    }
                }
            }

            //Select the default from the data installation using the options browse current or last
            //If a select option then choose file

            string filepath = defaultCsv;
            string currentDir = defaultCsv;
            bool select = true;
            while (select)
            {
                Autodesk.AutoCAD.EditorInput.PromptKeywordOptions pko = new Autodesk.AutoCAD.EditorInput.PromptKeywordOptions(
                    promptMessage + "[Apply default/View default/browse Current/browse Last]: ","Apply View Current Last");
                pko.AllowNone = false;
                pko.AllowArbitraryInput = false;
                Autodesk.AutoCAD.EditorInput.PromptResult pr = ed.GetKeywords(pko);

                if (pr.Status != Autodesk.AutoCAD.EditorInput.PromptStatus.OK)
                {
                    return "Cancelled";
                }
                switch (pr.StringResult)
                {
                    case "Apply":
                        filepath = defaultCsv;
                        select = false;
                        break;
                    case "View":
                        // View does not end the loop; the prompt repeats after the file is opened.
                        // In read-only mode the read-only attribute is set on the file itself and
                        // is left set.
                        if (readOnly)
                        {
                            FileInfo fileInfo = new FileInfo(defaultCsv);
                            fileInfo.IsReadOnly = true;
                            Process lrdeck = Process.Start(defaultCsv);
                            lrdeck?.WaitForInputIdle(10000);
                        }
                        else
                        {
                            Process lrdeck = Process.Start(defaultCsv);
                        }
                        break;
                    case "Current":
                        currentDir = System.IO.Path.GetDirectoryName(db.Filename);
                        select = false;
                        break;
                    case "Last":
                        currentDir = initialDir;
                        select = false;
                        break;
                };

                // Keywords are restricted by AllowArbitraryInput = false, so only Current and Last
                // reach the dialog, each starting in its own folder.
                if (pr.StringResult != "Apply" && pr.StringResult != "View")
                {
                    Autodesk.AutoCAD.Windows.OpenFileDialog openFileDialog = new Autodesk.AutoCAD.Windows.OpenFileDialog(
                        promptMessage, currentDir, fileType, regName,
                        (Autodesk.AutoCAD.Windows.OpenFileDialog.OpenFileDialogFlags)272);

                    if (openFileDialog.ShowDialog() != DialogResult.OK)
                    {
                        return "Cancelled";
                    }

                    filepath = openFileDialog.Filename;

                }
            }
            return filepath;
        }
        #endregion
        #region Winform Message box
        /// <summary>
        /// An unrecognised button name falls back to OK and an unrecognised icon to None. Error,
        /// Stop and Hand all give the same icon, as do Information/Asterisk and
        /// Warning/Exclamation. It returns the DialogResult name, such as "Yes" or "Cancel".
        /// </summary>
        public static string WinMessageBox(string title, string message, string buttons, string icon)
        {
            MessageBoxButtons mbbutton = MessageBoxButtons.OK;
            MessageBoxIcon mbicon = MessageBoxIcon.None;
            switch (buttons)
            {
                case "OKCancel":
                    mbbutton = MessageBoxButtons.OKCancel;
                    break;
                case "AbortRetryIgnore":
                    mbbutton = MessageBoxButtons.AbortRetryIgnore;
                    break;
                case "OK":
                    mbbutton = MessageBoxButtons.OK;
                    break;
                case "RetryCancel":
                    mbbutton = MessageBoxButtons.RetryCancel;
                    break;
                case "YesNo":
                    mbbutton = MessageBoxButtons.YesNo;
                    break;
                case "YesNoCancel":
                    mbbutton = MessageBoxButtons.YesNoCancel;
                    break;
            }

            switch (icon)
            {
                case "Asterisk":
                    mbicon = MessageBoxIcon.Asterisk;
                    break;
                case "Error":
                    mbicon = MessageBoxIcon.Hand;
                    break;
                case "Exclamation":
                    mbicon = MessageBoxIcon.Exclamation;
                    break;
                case "Hand":
                    mbicon = MessageBoxIcon.Hand;
                    break;
                case "Information":
                    mbicon = MessageBoxIcon.Asterisk;
                    break;
                case "Question":
                    mbicon = MessageBoxIcon.Question;
                    break;
                case "Stop":
                    mbicon = MessageBoxIcon.Hand;
                    break;
                case "Warning":
                    mbicon = MessageBoxIcon.Exclamation;
                    break;
                case "None":
                    mbicon = MessageBoxIcon.None;
                    break;
            }
            return MsgBox.Show(message, title, mbbutton, mbicon).ToString();

        }
        // asks whether to abort, retry or ignore; returns the button's name
        internal static string TaskDialogAbortRetryIgnore(IntPtr owner, string title, string mainInstruction, string content = "")
        {
            // If owner is not the handle of a WinForms control, FromHandle yields null and the box
            // has no explicit owner. With empty content only the main instruction is shown.
            return MsgBox.Show(Control.FromHandle(owner), content.Length > 0 ? mainInstruction + "\n\n" + content : mainInstruction, title,
                MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Warning).ToString();
        }
        #endregion
        #region Write Log File
        /// <summary>
        /// Write message to a log file
        /// </summary>
        /// <param name="logFile">path of the log file.</param>
        /// <param name="message">a string message</param>
        /// <param name="append">flag indicates the message should be appended to existing file (default: yes) 
        /// or create a new one.</param>
        internal static void WriteLog(string logFile, string message, bool append = true)
        {
            // An empty path writes nothing. AppendText creates the file if it is missing, while
            // CreateText overwrites it.
            if (logFile.Length > 0)
            {
                if (append)
                {
                    using (StreamWriter sw = File.AppendText(logFile))
                    {
                        sw.WriteLine(message);
                    }
                }
                else
                {
                    using (StreamWriter sw = File.CreateText(logFile))
                    {
                        sw.WriteLine(message);
                    }
                }
            }
        }

        #endregion
        #region geometry of points and curves

        /// <summary>
        /// The curve is not extended, so a point on the extension past an end returns false. Any
        /// exception from the geometry call also returns false.
        /// </summary>
        internal static bool IsPointOnCurve(Autodesk.AutoCAD.DatabaseServices.Curve cv, Autodesk.AutoCAD.Geometry.Point3d pt)
        {
            try
            {
                AcGe.Vector3d vector = cv.GetClosestPointTo(pt, false) - pt;
                double length = vector.Length;//get the length

                //compare length to tolerance of point if within tolerance then point is on the line
                return length <= AcGe.Tolerance.Global.EqualPoint;
            }
            catch
            {
                //if any error then it is probably not on the line 
            }
            return false;
        }

        /// <summary>
        /// A non-planar curve keeps the Z axis as its normal and the test point is not projected.
        /// </summary>
        internal static bool IsRightSide(Autodesk.AutoCAD.DatabaseServices.Curve pCurv, Autodesk.AutoCAD.Geometry.Point3d testPoint, Autodesk.AutoCAD.Geometry.Vector3d viewDir)
        {
            AcGe.Vector3d pCurvPlaneNormal = AcGe.Vector3d.ZAxis;
            //test if this is elevation view if so get project the testPoint to the curves plane down the plane normal
            //viewDir is either going left to right for plan or right to left for elevation
            if (pCurv.IsPlanar)
            {
                AcGe.Plane pCurvPlane = pCurv.GetPlane(); //get the plane of the curve
                pCurvPlaneNormal = pCurvPlane.Normal; //save the normal of the plane will be z for plan view
                testPoint = testPoint.Project(pCurvPlane, viewDir);//project the testPoint to the centerline plane down the view direction vector
            }


            //get the closest point to testPoint
            AcGe.Point3d cv_cp = pCurv.GetClosestPointTo(testPoint, true); //extends curve to find closest point
            // The curve was extended for the closest point, so points beyond either end are still
            // given a side.
            AcGe.Vector3d vector = testPoint - cv_cp;//find the vector from the closest point to the test point

            AcGe.Vector3d cv_deriv = pCurv.GetFirstDerivative(cv_cp); //get the first derivative to find the direction of travel
            // Normal × direction turns the direction 90° to the left in the curve's plane. With a
            // Z normal, a curve running along +X gives +Y.
            AcGe.Vector3d tangent = pCurvPlaneNormal.CrossProduct(cv_deriv);//create a vector that is perpendicular to the first deriv in the plane

            double crossDot = tangent.DotProduct(vector);//dot product of the perpendicular vector and the vector to the test point
            // Example: for a curve along +X and a point at (0,-1), the perpendicular is (0,1) and
            // the offset is (0,-1). The dot product is -1, so the point is on the right.
            bool isPointRight = (crossDot < 0);//a negative dot product means the test point is to the right of the curve

            return isPointRight;
        }

        #endregion
        /* URL+command pairs are read from the resource file HelpResources.csv.
        * Those resources are connected by the command name. */
        public static string GetHelpResources(String commandName, bool launch = true,
            String defaultUrl = "https://help.example/Content/Default.htm")
        {
            // default should be last line in the HelpResources.csv file
            String reqresfile = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) +
                @"\en-US\HelpResources.csv";
            if (File.Exists(reqresfile))
            {
                // Each row is "name,url". The name is matched case-insensitively and the url is
                // cut at the first comma, so URLs cannot contain commas. DEFAULT and matching rows
                // must have a comma.
                foreach (String line in File.ReadLines(reqresfile))
                {
                    if (line.Split(new char[] { ',' })[0].ToUpper().Equals("DEFAULT"))
                    {
                        // A DEFAULT row only takes effect for rows read after it. A command row
                        // above DEFAULT returns, or falls back, before DEFAULT is seen.
                        defaultUrl = line.Split(new char[] { ',' })[1]; //overwrite default
                    }
                    if (line.Split(new char[] { ',' })[0].ToUpper().Equals(commandName.ToUpper()))
                    {
                        String url = line.Split(new char[] { ',' })[1];
                        // With launch false a matching row is skipped. The whole file is read and
                        // the result is the last DEFAULT url or the parameter.
                        if (launch)
                        {
                            try
                            {
                                Process.Start(url);
                                return url;
                            }
                            catch
                            {
                                Process.Start(defaultUrl);
                                return defaultUrl;
                            }
                        }
                    }
                }

            }
            //ended up here when calling GetHelpResource(commandName,false) to get the defaultUrl
            if (launch)
            {
                //use last default value
                Process.Start(defaultUrl);
            }
            return defaultUrl; //return value
        }

        /// <summary>
        /// Angle is read counterclockwise from east, so 0 is east and 90 is north. The bearing
        /// angle is measured from the N or S axis toward E or W. For example 30 gives N60°E, 120
        /// gives N30°W, 200 gives S70°W and 300 gives S30°E.
        /// </summary>
        internal static string AngleToBearing(double angleDegrees, bool dms = false, int precision = 2)
        {
            String ns;
            String ew;
            double a;
            if (angleDegrees <= 90)
            {
                ns = "N";
                ew = "E";
                a = 90 - angleDegrees;
            }
            else if (angleDegrees <= 180)
            {
                ns = "N";
                ew = "W";
                a = angleDegrees - 90;
            }
            else if (angleDegrees <= 270)
            {
                ns = "S";
                ew = "W";
                a = 270 - angleDegrees;
            }
            else
            {
                ns = "S";
                ew = "E";
                a = angleDegrees - 270;
            }

            double d = Math.Floor(a);
            double allmin = (a - d) * 60;
            double m = Math.Floor(allmin);
            double s = Math.Round(Math.Round((allmin - m) * 60, precision), precision);
            // Rounding can push the seconds to 60 and the carry then ripples upward. For example a
            // = 10.9999999 gives d = 10, m = 59 and s = 60.00. That becomes s = 0 and m = 60, then
            // m = 0 and d = 11, so the result is 11° 00' 00.00".
            if (s >= 60) { s -= 60; m++; }
            if (m >= 60) { m -= 60; d++; }
            // The decimal form is rebuilt from the rounded d, m and s so that both outputs agree
            // after the carry above.
            double dd = ((s / 60) + m) / 60 + d;
            // The parts are padded to two digits only when under 10, so degrees of 100 or more
            // print with three digits.
            String ds = (d < 10) ? "0" + d.ToString("F0") : d.ToString("F0");
            String ms = (m < 10) ? "0" + m.ToString("F0") : m.ToString("F0");
            String ss = (s < 10) ? "0" + s.ToString("F" + precision.ToString()) : s.ToString("F" + precision.ToString());

            if (dms)
                return ns + ds + "° " + ms + "' " + ss + "\"" + ew;
            else
                return ns + dd.ToString("F" + precision.ToString()) + "°" + ew;
        }

        /// <summary>
        /// This is the same split and carry as AngleToBearing but without the quadrant letters. For
        /// example 12.5 gives 12° 30' 00.00".
        /// </summary>
        internal static string DegreestoDMS(double angleDegrees, int precision = 2)
        {
            double d = Math.Floor(angleDegrees);
            double allmin = (angleDegrees - d) * 60;
            double m = Math.Floor(allmin);
            double s = Math.Round(Math.Round((allmin - m) * 60, precision), precision);
            if (s >= 60) { s -= 60; m++; }
            if (m >= 60) { m -= 60; d++; }
            string ds = (d < 10) ? "0" + d.ToString("F0") : d.ToString("F0");
            string ms = (m < 10) ? "0" + m.ToString("F0") : m.ToString("F0");
            string ss = (s < 10) ? "0" + s.ToString("F" + precision.ToString()) : s.ToString("F" + precision.ToString());

            return ds + "° " + ms + "' " + ss + "\"";
        }

        /// <summary>
        /// This repeats until the user presses Enter or cancels. Every hyperlink on the picked
        /// object is started in turn.
        /// </summary>
        public static void OpenHyperlink()
        {
            Autodesk.AutoCAD.ApplicationServices.Document doc = AcadApp.DocumentManager.MdiActiveDocument;
            Autodesk.AutoCAD.EditorInput.Editor ed = doc.Editor;
            Autodesk.AutoCAD.DatabaseServices.Database db = doc.Database;
            bool looping = true;
            while (looping)
            {
                Autodesk.AutoCAD.EditorInput.PromptEntityOptions peo = new Autodesk.AutoCAD.EditorInput.PromptEntityOptions("\nSelect Object: ");
                peo.AllowNone = true;
                peo.AllowObjectOnLockedLayer = true;

                Autodesk.AutoCAD.EditorInput.PromptEntityResult per = ed.GetEntity(peo);
                if (per.Status != Autodesk.AutoCAD.EditorInput.PromptStatus.OK)
                    return;

                using (Autodesk.AutoCAD.DatabaseServices.Transaction tr = db.TransactionManager.StartTransaction())
                {
                    DB.HyperLinkCollection hlc = (tr.GetObject(per.ObjectId, DB.OpenMode.ForRead) as DB.Entity).Hyperlinks;
                    // continue leaves the using block, so the read-only transaction is disposed
                    // without a commit before the next pick.
                    if (hlc.Count == 0)
                    {
                        ed.WriteMessage("\nNo hyperlinks attached to object.");
                        continue;
                    }

                    foreach (DB.HyperLink h in hlc)
                    {
                        Process.Start(h.Name);
                    }
                }
            }
        }
        /// <summary>
        /// A folder in from must end with a separator or its last segment is treated as a file
        /// name. From C:\a\b\ to C:\a\c\d.txt gives ..\c\d.txt, but from C:\a\b it gives c\d.txt.
        /// </summary>
        internal static string RelativePathTo(this string from, string to)
        {
            /*this method takes a from path and a to path as absolute paths
             * and returns a relative path to use in the sheet manager collection 
             * file path should always use the system file directory characters rather
             * than the slashes in the URL */

            Uri fromuri = new Uri(from); // wrap in Uri for MakeRelativeUri method
            Uri touri = new Uri(to);

            //MakeRelativeUri is a method of Uri and takes another Uri
            //the result is converted from uri to string and the / characters are replaced with the system file directory characters
            //it returns the path as from\to
            //Unescape is used to convert the %20 used for spaces in web to a space in path name
            return Uri.UnescapeDataString(fromuri.MakeRelativeUri(touri).ToString())
                .Replace('/', Path.DirectorySeparatorChar);
        }
        internal static string GetRelativePathTo(this FileSystemInfo from, FileSystemInfo to)
        {
            // these extensive Funcs retain spaces in names
            // For FileInfo or FilesystemInfo get the full name
            // For Directory info the get the full name and end with a \ character

            Func<FileSystemInfo, string> getPath = fsi =>
            {
                // Only a DirectoryInfo has a trailing directory separator character
                // FileInfo has a trailing file name
                if (fsi is DirectoryInfo dirInfo) // C# 7 Syntax
                {
                    // Exactly one trailing separator makes the Uri treat the directory as a
                    // folder, whether or not FullName already had one.
                    return dirInfo.FullName.TrimEnd(Path.DirectorySeparatorChar)
                        + Path.DirectorySeparatorChar;
                }
                return fsi.FullName;
            };

            string fromPath = getPath(from);
            string toPath = getPath(to);

            Uri fromUri = new Uri(fromPath);
            Uri toUri = new Uri(toPath);

            return Uri.UnescapeDataString(fromUri.MakeRelativeUri(toUri).ToString())
                .Replace('/', Path.DirectorySeparatorChar);
        }

        internal static char[] InvalChar = new char[] { '<', '>', '/', '+', '"', ':', ';', '=', '|', ',', '*', '?', '\'' };

        internal static string GetPathForCurrentUser(string path)
        {
            //this method replaces the user folder of a path under Users with the current user
            string clusterpath = path;
            // The split is limited to 4 so the rest of the path stays whole.
            // C:\Users\bob\Docs\x.dwg becomes C:\Users\<current user>\Docs\x.dwg. Paths with fewer
            // than four parts, or without Users second, are returned as they are.
            string[] p = path.Split(new char[] { '\\' }, 4);
            if (p.Length > 3 && p[1].ToLower() == "users") //second entry should be just Users
            {
                clusterpath = p[0] + @"\Users\" + Environment.UserName + @"\" + p[3];
            }
            return clusterpath;
        }

        /// <summary>
        /// Set the clipboard using a thread
        /// </summary>
        /// <param name="value"></param>
        internal static void SetTheClipboard(string value)
        {
            // Clipboard calls need an STA thread. Join blocks the caller until the text is set.
            Thread staThread = new Thread(
                delegate ()
                {
                    Clipboard.SetText(value);
                });
            // Set the apartment state
            staThread.SetApartmentState(ApartmentState.STA);
            // Start the thread
            staThread.Start();
            // Join the thread with the UI thread
            staThread.Join();
        }

        /// <summary>
        /// Explode fills the collection with new objects that are not in the database. The caller
        /// must add them to a database or dispose them. An id that is not an Entity gives an empty
        /// collection.
        /// </summary>
        internal static Autodesk.AutoCAD.DatabaseServices.DBObjectCollection ExplodeObject(DB.ObjectId oid)
        {
            Autodesk.AutoCAD.DatabaseServices.Database db = AcadApp.DocumentManager.MdiActiveDocument.Database;
            Autodesk.AutoCAD.DatabaseServices.DBObjectCollection dboc = new Autodesk.AutoCAD.DatabaseServices.DBObjectCollection();
            using (Autodesk.AutoCAD.DatabaseServices.Transaction tr = db.TransactionManager.StartTransaction())
            {
                Autodesk.AutoCAD.DatabaseServices.Entity ent = tr.GetObject(oid, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite) as Autodesk.AutoCAD.DatabaseServices.Entity;
                if (ent != null)
                {
                    ent.Explode(dboc);
                }
                tr.Commit();
            }
            return dboc;
        }

        internal static Autodesk.AutoCAD.DatabaseServices.DBObjectCollection ExplodeObject(Autodesk.AutoCAD.DatabaseServices.Entity ent)
        {
            Autodesk.AutoCAD.DatabaseServices.DBObjectCollection dboc = new Autodesk.AutoCAD.DatabaseServices.DBObjectCollection();
            if (ent != null)
            {
                ent.Explode(dboc);
            }
            return dboc;

        }

        internal static void SetEntityDescription(DB.ObjectId objectId, string description)
        {
            Autodesk.AutoCAD.DatabaseServices.Database db = AcadApp.DocumentManager.MdiActiveDocument.Database;
            using (Autodesk.AutoCAD.DatabaseServices.Transaction tr = db.TransactionManager.StartTransaction())
            {
                // Entity here is the Civil type from the using directives, not the AutoCAD one.
                // Other objects give null, and the transaction is then disposed without
                // committing.
                Entity ent = tr.GetObject(objectId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite) as Entity;
                if (ent != null)
                {
                    ent.Description = description;
                    tr.Commit();
                }
            }
        }
    }
    /// <summary>
    /// Split results are cached per string for the comparer's lifetime, so the table grows with
    /// each distinct string. It cannot compare after Dispose.
    /// </summary>
    internal class NaturalComparer : Comparer<string>, IDisposable
    {
        private Dictionary<string, string[]> table;
        public NaturalComparer()
        {
            table = new Dictionary<string, string[]>();
        }
        public void Dispose()
        {
            table.Clear();
            table = null;
        }
        //Test for alpha, alphadash
        public override int Compare(string x, string y)
        {
            //this handles test: a10 = a10
            if (x == y) return 0; //handles case where A = A

            string[] xarray, yarray;
            if (!table.TryGetValue(x, out xarray))
            {
                // The capture group keeps the digit runs in the array. "f10b" gives ["f","10","b"]
                // and "a2" gives ["a","2",""]. Spaces are removed first, so "a 10" and "a10"
                // compare as equal.
                xarray = System.Text.RegularExpressions.Regex.Split(x.Replace(" ", ""), "([0-9]+)");//handles two digits
                table.Add(x, xarray);
            }
            if (!table.TryGetValue(y, out yarray))
            {
                yarray = System.Text.RegularExpressions.Regex.Split(y.Replace(" ", ""), "([0-9]+)");//inserts parts of name separated by digits
                table.Add(y, yarray);
            }
            
            //this handles Test a-a-a, a-a-a, a
            for (int i = 0; i < xarray.Length && i < yarray.Length; i++)
            {
                //only the parts that are not equal are evaluated
                //for the tests described above the first comparison
                //returns the comparison between 'a' as an independant string
                //fixes the issue of returning incorrect results f0.1 f1.1
                if (xarray[i] != yarray[i]) return PartCompare(xarray[i], yarray[i]);
            }
            // When one array is a prefix of the other, the longer sorts first. For example "a1"
            // sorts before "a".
            if (yarray.Length > xarray.Length) return 1;
            if (xarray.Length > yarray.Length) return -1;
            return 0;
        }
        private static int PartCompare(string left, string right)
        {
            // Numbers are compared numerically only when both parts parse as int. Runs beyond int
            // range and mixed parts use culture string comparison, so "10" vs "9x" compares as
            // text.
            if (!int.TryParse(left, out int x))
                return left.CompareTo(right);

            if (!int.TryParse(right, out int y))
                return left.CompareTo(right);

            return x.CompareTo(y);
        }
    }

    internal class ButtonCommandHandler : System.Windows.Input.ICommand
    {
        #region ICommand Members

        /// <summary>
        /// This is not used by AutoCAD keyboard accelerators.
        /// </summary>
        public event EventHandler CanExecuteChanged { add { } remove { } }

        /// <summary>
        /// This gets executed when the ribbon button or keyboard accelerator is used.
        /// Important note: This is never executed from the QACCUI menu file. If you plan on adding your
        /// button to the QACCUI menu file, you need to add the normal Execute(object parameter) method in
        /// addition to this method.
        /// Reference: https://forums.autodesk.com/t5/net/handling-a-ribboncommanditem-keyboard-accelerator/m-p/8257929#M90827
        /// </summary>
        public void Execute(object parameter)
        {
            // The command string is sent as typed, so it must include its own terminating space or
            // newline to run. A parameter that is not a RibbonButton does nothing.
            var button = parameter as RibbonButton;
            if (button != null)
            {
                AcadApp.DocumentManager.MdiActiveDocument.SendStringToExecute(
                    (string)button.CommandParameter, true, false, true);
            }
        }

        /// <summary>
        /// The CanExecute method should avoid calling any methods that do not belong to .NET Framework
        /// or System.Windows.Controls.Ribbon assemblies.
        /// This will function as an AutoCAD accelerator, but it will break the ribbon UI!!! Do not
        /// use accelerators *and* the button commandhandler.
        /// </summary>
        public bool CanExecute(object parameter) { return true; }

        #endregion
    }
}
