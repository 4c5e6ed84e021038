/*
 * Modal dialog that reports the plan (2D) and sloped (3D) areas of the TIN surfaces chosen in a
 * multi-select list, in square feet and acres, to an Excel workbook. OK requires an output path
 * and at least one surface. ReportSurfaceAreas then reads every surface's terrain properties in
 * one read transaction and builds rows of text: five header rows, then one row per surface. The
 * rows are passed to the XlUtilities helpers to fill and format a new hidden workbook, which is
 * saved to the chosen path and then shown.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.Civil.DatabaseServices;
using Microsoft.Office.Interop.Excel;

namespace DalnoLio.Civil3D
{
    partial class Report3DSurfAreasModalDialog : Form
    {
        public Report3DSurfAreasModalDialog(string helpKey)
        {
            InitializeComponent();

            this.HelpKey = helpKey;

            // Cancel closes the dialog with a Cancel result, while OK leaves it open after the
            // report is made.
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;

            // Surfaces are listed in the order the support call returns them.
            foreach (string name in TinSurfaces_Support.GetSurfaceNames())
            {
                lstBxSurfs.Items.Add(name);
            }

            this.saveFileDialog1.InitialDirectory = Acad.Doc_Support.CurrentDirectory();
        }

        #region EventHandlers
        private void SaveAsButton_Click(object sender, System.EventArgs e)
        {
            // Clears the red marker that an empty path set.
            this.FilePath.BackColor = SystemColors.Window;

            if (this.saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                this.FilePath.Text = this.saveFileDialog1.FileName;
            }
        }

        private void btnOK_Click(object sender, System.EventArgs e)
        {
            // Only emptiness is checked here, not whether the path can be written.
            if (FilePath.Text == "")
            {
                this.FilePath.BackColor = System.Drawing.Color.Red;
                return;
            }
            if (lstBxSurfs.SelectedItems.Count == 0)
            {
                Autodesk.AutoCAD.ApplicationServices.Application.ShowAlertDialog("No surface selected");
                return;
            }

            // The wait cursor covers the whole report, including the Excel work.
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            ReportSurfaceAreas();

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

        private void btnHelp_Click(object sender, System.EventArgs e)
        {
            Common.GetHelpResources(HelpKey, true, "https://kb.example/Content/Default.htm");
        }

        string HelpKey { get; set; }
        #endregion

        // each surface chosen with its plan (2D) and sloped (3D) area, to the workbook named
        private void ReportSurfaceAreas()
        {
            Database db = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Database;

            // The five header rows put the first surface on row 6, which the B6 and D6 number
            // formats below rely on.
            List<List<string>> data = new List<List<string>>();
            data.Add(new List<string> { "3D SURFACE AREAS" });
            data.Add(new List<string> { "CREATED BY: " + Environment.UserName });
            data.Add(new List<string> { "CREATED ON: " + DateTime.Now.ToString("MM/dd/yy H:mm:ss") });
            data.Add(new List<string> { "" });
            data.Add(new List<string> { "SURFACE", "2D AREA (SF)", "3D AREA (SF)", "2D AREA (AC)", "3D AREA (AC)" });

            using (Transaction trax = db.TransactionManager.StartTransaction())
            {
                foreach (string name in lstBxSurfs.SelectedItems)
                {
                    TinSurface surface = trax.GetObject(TinSurfaces_Support.GetSurfaceIdByName(name), OpenMode.ForRead) as TinSurface;
                    TerrainSurfaceProperties properties = surface.GetTerrainProperties();
                    // Dividing square feet by 43560 gives acres, so 87120 SF shows as 2.000 AC.
                    data.Add(new List<string> { name, properties.SurfaceArea2D.ToString("F2"), properties.SurfaceArea3D.ToString("F2"),
                        (properties.SurfaceArea2D / 43560).ToString("F3"), (properties.SurfaceArea3D / 43560).ToString("F3") });
                }
                trax.Commit();
            }

            // The last used row. Three surfaces give 5 + 3 = 8.
            int endRows = data.Count;

            Microsoft.Office.Interop.Excel.Application excelApp = new Microsoft.Office.Interop.Excel.Application();
            // With alerts off, Excel asks no questions while it builds and saves, such as whether
            // to overwrite an existing file.
            excelApp.DisplayAlerts = false;
            excelApp.Visible = false;

            Workbook workbook = excelApp.Workbooks.Add(Type.Missing);
            // Excel collections are 1-based, so this is the first sheet.
            Worksheet sheet = workbook.Worksheets[1];

            sheet.Name = "SurfaceAreas";

            XlUtilities.ExcelSetGlobalCellSettings(sheet, XlHAlign.xlHAlignCenter, XlVAlign.xlVAlignBottom, "Calibri Light", 8);
            // The rows are written starting at cell A1.
            XlUtilities.ExcelAddData(sheet, data, 1, 1, true, "Building Excel Workbook...");

            // Column A is left-aligned, the title in A1 is made bold, and the column heads in row
            // 5 are bold and centered over a thin bottom rule.
            XlUtilities.ExcelCellFontSettings(sheet, "A1", "A" + endRows, XlHAlign.xlHAlignLeft, XlVAlign.xlVAlignBottom, "Calibri Light", 8, false, false, false);
            XlUtilities.ExcelCellFontSettings(sheet, "A1", "A1", XlHAlign.xlHAlignLeft, XlVAlign.xlVAlignBottom, "Calibri Light", 8, true, false, false);
            XlUtilities.ExcelCellFontSettings(sheet, "A5", "E5", XlHAlign.xlHAlignCenter, XlVAlign.xlVAlignBottom, "Calibri Light", 8, true, false, false);
            XlUtilities.ExcelApplyBorderToRange(sheet, "A5", "E5", new XlBordersIndex[] { XlBordersIndex.xlEdgeBottom }, XlLineStyle.xlContinuous, XlBorderWeight.xlThin);
            // Square-foot columns get two decimals and acre columns three, as in the text built
            // above.
            XlUtilities.ExcelFormatNumbers(sheet, "B6", "C" + endRows, "0.00");
            XlUtilities.ExcelFormatNumbers(sheet, "D6", "E" + endRows, "0.000");

            XlUtilities.ExcelFitColumns(sheet, "A5", "E" + endRows);

            try { workbook.SaveAs(FilePath.Text); }
            catch { }
            // The COM references are released. Excel itself stays open and visible with the
            // workbook.
            if (Marshal.IsComObject(sheet)) Marshal.ReleaseComObject(sheet);
            if (Marshal.IsComObject(workbook)) Marshal.ReleaseComObject(workbook);

            // Excel is shown only after the save, with its alerts turned back on for the user.
            excelApp.Visible = true;
            excelApp.DisplayAlerts = true;
            if (Marshal.IsComObject(excelApp)) Marshal.ReleaseComObject(excelApp);
        }
    }
}
