using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using Autodesk.AutoCAD.DatabaseServices;

namespace DalnoLio.Acad
{
    /// <summary>
    /// Form listing the image files under a folder that no drawing there refers to, and deleting the checked ones
    /// </summary>
    internal partial class RemoveOrphanedImagesModalDialog : Form
    {
        /// <summary>
        /// Determine if the dialog is open.
        /// </summary>
        public static bool IsRunning = false;

        /// <summary>
        /// Extensions are compared with the lower-cased file extension, so entries must stay lower
        /// case.
        /// </summary>
        private static readonly string[] ImageExtensions = { ".png", ".jpg", ".jpeg", ".tif", ".tiff", ".bmp", ".gif" };

        private string HelpKey { get; set; }

        private string Folder { get; set; }

        // ctor
        public RemoveOrphanedImagesModalDialog(string folder, string helpKey)
        {
            // this call is required by designer
            InitializeComponent();

            HelpKey = helpKey;
            Folder = folder;
            IsRunning = true;

            // Holds full paths, compared without case, so they match Path.GetFullPath of each
            // image file.
            HashSet<string> used = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (string dwg in Directory.GetFiles(folder, "*.dwg", SearchOption.AllDirectories))
            {
                List<string> files = GetImageFiles(dwg);
                // One unreadable drawing stops the scan before any image is listed, so the list
                // stays empty rather than offering images that drawing may use.
                if (files == null)
                {
                    MessageBox.Show("Cannot read " + dwg, Text);
                    return;
                }
                used.UnionWith(files);
            }

            foreach (string image in Directory.GetFiles(folder, "*.*", SearchOption.AllDirectories).Where(f => ImageExtensions.Contains(Path.GetExtension(f).ToLower())).OrderBy(f => f))
            {
                if (!used.Contains(Path.GetFullPath(image)))
                {
                    // Items are stored relative to the folder. For example, "C:\Jobs" and
                    // "C:\Jobs\img\a.png" give "img\a.png"; Delete rebuilds the full path with
                    // Path.Combine.
                    chkLstBxImages.Items.Add(image.Substring(folder.Length).TrimStart(Path.DirectorySeparatorChar));
                }
            }
        }

        // full paths of the image files a drawing refers to (a relative path is taken from the drawing's folder), or null if it cannot be read
        private static List<string> GetImageFiles(string dwg)
        {
            List<string> files = new List<string>();
            using (Database db = new Database(false, true))
            {
                try
                {
                    db.ReadDwgFile(dwg, FileOpenMode.OpenForReadAndAllShare, true, "");
                }
                catch
                {
                    return null;
                }

                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    ObjectId dictId = RasterImageDef.GetImageDictionary(db);
                    if (!dictId.IsNull)
                    {
                        foreach (DBDictionaryEntry entry in tr.GetObject(dictId, OpenMode.ForRead) as DBDictionary)
                        {
                            // A relative source resolves from the drawing's folder. For example,
                            // "C:\Jobs\a.dwg" with "..\img\x.png" gives "C:\img\x.png".
                            string source = (tr.GetObject(entry.Value, OpenMode.ForRead) as RasterImageDef).SourceFileName.Replace('\\', Path.DirectorySeparatorChar);
                            files.Add(Path.GetFullPath(Path.IsPathRooted(source) ? source : Path.Combine(Path.GetDirectoryName(dwg), source)));
                        }
                    }
                    tr.Commit();
                }
            }
            return files;
        }

        // button click event for Delete button: deletes the checked image files
        private void BtnClick_Delete(object sender, EventArgs e)
        {
            // CheckedItems is copied first because items are removed inside the loop. A failed
            // delete reports the error, keeps its item and continues.
            foreach (string image in chkLstBxImages.CheckedItems.Cast<string>().ToList())
            {
                try
                {
                    File.Delete(Path.Combine(Folder, image));
                    chkLstBxImages.Items.Remove(image);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, Text);
                }
            }
        }

        // button click event for Close button
        private void BtnClick_Close(object sender, EventArgs e)
        {
            Close();
        }

        // button click event for Dialog help button
        private void BtnClick_Help(object sender, EventArgs e)
        {
            Common.GetHelpResources(HelpKey);
        }

        // Form X button click event.  Set IsRunning bool to false.
        private void RemoveOrphanedImagesModalDialog_FormClosed(object sender, FormClosedEventArgs e)
        {
            IsRunning = false;
        }
    }
}
