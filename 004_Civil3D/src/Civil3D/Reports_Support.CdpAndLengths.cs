/*
 * Checks drawing and XML files against a fixed set of rules and writes length reports to Excel.
 * ProcessCDPFile either opens a DWG in a side database and looks for references, underlays, Civil
 * 3D objects and the wrong file version, or scans a LandXML-style XML file for surfaces,
 * boundaries, breaklines and units. It returns "PASS", "FAIL" followed by reasons, or "File
 * error". ExportCDPStatusToExcel lays such rows out in a new workbook. ReportLengths measures
 * selected objects in the active drawing and finds their station range and side against a named
 * alignment. It then writes, totals, sorts and saves those rows in a chosen worksheet. Both Excel
 * methods release their COM references and leave Excel visible for the user instead of quitting
 * it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;
//AutoCad API
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Geometry;
//Civil3D API
using Autodesk.Civil.DatabaseServices;
using Autodesk.Civil.ApplicationServices;
//Excel
using Microsoft.Office.Interop.Excel;
using Excel = Microsoft.Office.Interop.Excel;

namespace DalnoLio.Civil3D
{
	internal partial class Reports_Support
	{
		private static string source = null;
		private static string surfDesc = null;

		/// <summary>
		/// Returns an empty list for any extension other than .dwg or .xml. For a DWG it returns
		/// ["File error"] if reading or scanning throws, ["PASS"], or "FAIL" followed by one
		/// message per failed check. For XML it returns ["PASS"] or "FAIL" plus reasons.
		/// </summary>
		internal static List<string> ProcessCDPFile(string fileName)
		{
			List<string> results = new List<string>();
			bool invalidVersion = false;

			// GetDWGVersion is called for every file, but the flag is set only for .dwg files, so
			// XML files never fail on version.
			if (Acad.Doc_Support.GetDWGVersion(fileName) != "AutoCAD 2010" && System.IO.Path.GetExtension(fileName).ToLower() == ".dwg")
			{
				invalidVersion = true;
			}

			if (System.IO.Path.GetExtension(fileName).ToLower() == ".dwg")
			{
				bool isXref = false;

				bool containsRaster = false;

				bool containsPDF = false;

				bool containsDGN = false;

				bool containsDWF = false;

				bool hasCivilObjects = false;

				// A side database built without a default drawing and without a document; the
				// using block disposes it on every return path.
				using (Database db = new Database(false, true))
				{
					try
					{
						db.ReadDwgFile(fileName, FileOpenMode.OpenForReadAndReadShare, false, null);

						using (Transaction tr = db.TransactionManager.StartTransaction())
						{
							// The host drawing is itself a node of the graph, so more than one
							// node means at least one external reference is attached.
							if (db.GetHostDwgXrefGraph(false).NumNodes > 1)
							{
								isXref = true;
							}

							containsRaster = Acad.XReferences_Support.HasImageReferences(tr, db);

							containsPDF = Acad.XReferences_Support.HasPdfUnderlay(tr, db);

							containsDGN = Acad.XReferences_Support.HasDgnUnderlay(tr, db);

							containsDWF = Acad.XReferences_Support.HasDwfUnderlay(tr, db);

							DBDictionary namedObjectDict = tr.GetObject(db.NamedObjectsDictionaryId, OpenMode.ForRead) as DBDictionary;

							// Civil objects are looked for only when the named object dictionary
							// has a "Root" entry; otherwise hasCivilObjects stays false and the
							// drawing can still pass.
							if (namedObjectDict.Contains("Root"))
							{
								BlockTable blockTable = tr.GetObject(db.BlockTableId, OpenMode.ForRead) as BlockTable;
								BlockTableRecord modelSpaceRecord = tr.GetObject(blockTable[BlockTableRecord.ModelSpace], OpenMode.ForRead) as BlockTableRecord;

								foreach (ObjectId id in modelSpaceRecord)
								{
									DBObject entity = tr.GetObject(id, OpenMode.ForRead);
									// Type.GetType is called without throwing and ignoring case,
									// so an assembly that is not loaded gives null and the
									// comparison is false. The named types must match exactly, so
									// subclasses are caught only by the Feature test. The loop
									// stops at the first match.
									if (entity.GetType() == Type.GetType("Autodesk.Civil.DatabaseServices.Alignment,AeccDbMgd", false, true)
										|| entity.GetType() == Type.GetType("Autodesk.Civil.DatabaseServices.AutoFeatureLine,AeccDbMgd", false, true)
										|| entity.GetType() == Type.GetType("Autodesk.Civil.DatabaseServices.AutoCorridorFeatureLine,AeccDbMgd", false, true)
										|| entity.GetType() == Type.GetType("Autodesk.Civil.DatabaseServices.CorridorFeatureLine,AeccDbMgd", false, true)
										|| entity.GetType() == Type.GetType("Autodesk.Civil.DatabaseServices.FeatureLine,AeccDbMgd", false, true)
										|| entity.GetType() == Type.GetType("Autodesk.Civil.DatabaseServices.Surface,AeccDbMgd", false, true)
										|| entity.GetType() == Type.GetType("Autodesk.Civil.DatabaseServices.TinSurface,AeccDbMgd", false, true)
										|| entity.GetType().IsSubclassOf(typeof(Autodesk.Civil.DatabaseServices.Feature)))
									{
										hasCivilObjects = true;
										break;
									}
								}
							}
						}
					}
					catch
					{
						// The list is still empty here, so the caller gets exactly one entry.
						results.Add("File error");
						return results;
					}
					// Raster images and PDF, DGN or DWF underlays are all reported under the same
					// "Contains XRefs." message. For example, a 2010 drawing whose only problem is
					// a PDF underlay gives ["FAIL", "Contains XRefs."].
					if (isXref || hasCivilObjects ||invalidVersion || containsRaster || containsPDF || containsDWF || containsDGN)
					{
						results.Add("FAIL");
						if (isXref || containsRaster || containsPDF || containsDWF || containsDGN)
						{
							results.Add("Contains XRefs.");
						}
						if (hasCivilObjects)
						{
							results.Add("Database contains Civil 3D objects.Export to AutoCAD required.");
						}
						if (invalidVersion)
						{
							results.Add("DWG not version 2010. Export to AutoCAD 2010 DWG.");
						}
					}
					else
					{
						results.Add("PASS");
					}

					return results;
				}
			}
			else if (System.IO.Path.GetExtension(fileName).ToLower() == ".xml")
			{
				int surfaceCount = 0;
				bool hasBoundaries = false;
				bool hasBreaklines = false;
				bool nonUsFeet = false;

				using (XmlReader reader = XmlReader.Create(fileName))
				{
					// reader.Name is tested on every node, end tags included. A
					// <Surface>…</Surface> pair therefore adds 2 to surfaceCount and a
					// self-closing <Surface/> adds 1, so the limit of 2 below admits one surface
					// written with open and close tags.
					while (reader.Read())
					{
						switch (reader.Name)
						{
							case "Surface":
								surfaceCount += 1;
								break;
							case "Boundaries":
								hasBoundaries = true;
								break;
							case "Breaklines":
								hasBreaklines = true;
								break;
							case "Imperial":
								// An Imperial start tag with attributes but no linearUnit also
								// fails, since GetAttribute gives null. An Imperial tag without
								// attributes, such as an end tag, leaves the flag unchanged.
								if (reader.HasAttributes && reader.GetAttribute("linearUnit") != "USSurveyFoot")
								{
									nonUsFeet = true;
								}
								break;
							case "Metric":
								// Any Metric node, start or end tag, fails the units check.
								nonUsFeet = true;
								break;
						}
					}
				}
				if (surfaceCount <= 2 && hasBoundaries == false && hasBreaklines == false && nonUsFeet == false)
				{
					results.Add("PASS");
					return results;
				}
				else
				{
					// Reasons are added in a fixed order: units, surface count, boundaries,
					// breaklines.
					results.Add("FAIL");
					if (nonUsFeet)
					{
						results.Add("Units are not US Survey Foot.");
					}
					if (surfaceCount > 2)
					{
						results.Add("Contains multiple surfaces.");
					}
					if (hasBoundaries)
					{
						results.Add("Contains boundary data.");
					}
					if (hasBreaklines)
					{
						results.Add("Contains breakline data.");
					}
				}
			}
			return results;
		}

		/// <summary>
		/// Each row needs at least one element, because row[0] is read. ColumnCount becomes the
		/// widest row. fileRowLength is set to the number of rows with a non-empty first cell seen
		/// before the last row whose first cell is empty. For example, for rows "a", "b", "", "c"
		/// it ends at 2.
		/// </summary>
		internal static void ExportCDPStatusToExcel(string fileName, List<List<string>> contents)
		{
			Excel.Application excelApp = new Excel.Application
			{
				DisplayAlerts = false,
				Visible = false
			};
			int ColumnCount = 0;
			int fileCount = 0;
			int fileRowLength = 0;
			foreach (List<string> row in contents)
			{
				if (row.Count > ColumnCount) ColumnCount = row.Count;
				if (row[0] == "")
				{
					fileRowLength = fileCount;
				}
				else
				{
					fileCount += 1;
				}
			}

			// lastCol is the letter XlUtilities returns for ColumnCount - 1, and it is the right
			// edge of every styled range below.
			string lastCol = XlUtilities.NumberToLetter(ColumnCount - 1);
			int rowCount = contents.Count;
			Excel.Workbook workbook = excelApp.Workbooks.Add();
			Excel.Worksheet summarySheet = workbook.Worksheets[1];
			summarySheet.Name = "CDP_Report";

			XlUtilities.ExcelSetGlobalCellSettings(summarySheet, Excel.XlHAlign.xlHAlignCenter, Excel.XlVAlign.xlVAlignBottom, "Calibri Light", 8);

			XlUtilities.ExcelAddData(summarySheet, contents, 1, 1, false, "Building Excel Workbook...");

			// Rows 1 to fileRowLength get column A bold and right-aligned and column B
			// left-aligned. With fileRowLength 2, that is A1:A2 and B1:B2.
			XlUtilities.ExcelCellFontSettings(summarySheet, "A1", "A" + fileRowLength.ToString(), Excel.XlHAlign.xlHAlignRight, Excel.XlVAlign.xlVAlignBottom, "Calibri Light", 8, true, false, false);
			XlUtilities.ExcelCellFontSettings(summarySheet, "B1", "B" + fileRowLength.ToString(), Excel.XlHAlign.xlHAlignLeft, Excel.XlVAlign.xlVAlignBottom, "Calibri Light", 8, false, false, false);

			// Thin rules go under row fileRowLength and under the row after it. That next row is
			// then merged from C to lastCol and made bold, and the rows below it are left-aligned
			// in B and in D to lastCol.
			XlUtilities.ExcelApplyBorderToRange(summarySheet, "A" + fileRowLength.ToString(), lastCol + fileRowLength.ToString(), new Excel.XlBordersIndex[] { Excel.XlBordersIndex.xlEdgeBottom }, Excel.XlLineStyle.xlContinuous, Excel.XlBorderWeight.xlThin);
			XlUtilities.ExcelApplyBorderToRange(summarySheet, "A" + (fileRowLength + 1).ToString(), lastCol + (fileRowLength + 1).ToString(), new Excel.XlBordersIndex[] { Excel.XlBordersIndex.xlEdgeBottom }, Excel.XlLineStyle.xlContinuous, Excel.XlBorderWeight.xlThin);

			XlUtilities.ExcelMergeRange(summarySheet, "C" + (fileRowLength + 1).ToString(), lastCol + (fileRowLength + 1).ToString(), Excel.XlHAlign.xlHAlignCenter, Excel.XlVAlign.xlVAlignBottom);

			XlUtilities.ExcelCellFontSettings(summarySheet, "B" + (fileRowLength + 1).ToString(), lastCol + (fileRowLength + 1).ToString(), Excel.XlHAlign.xlHAlignCenter, Excel.XlVAlign.xlVAlignBottom, "Calibri Light", 8, true, false, false);

			XlUtilities.ExcelCellFontSettings(summarySheet, "B" + (fileRowLength + 2).ToString(), "B" + rowCount.ToString(), Excel.XlHAlign.xlHAlignLeft, Excel.XlVAlign.xlVAlignBottom, "Calibri Light", 8, false, false, false);

			XlUtilities.ExcelCellFontSettings(summarySheet, "D" + (fileRowLength + 2).ToString(), lastCol + rowCount.ToString(), Excel.XlHAlign.xlHAlignLeft, Excel.XlVAlign.xlVAlignBottom, "Calibri Light", 8, false, false, false);

			XlUtilities.ExcelFitColumns(summarySheet, "A1", lastCol + rowCount.ToString());

			// A failed save is ignored; the unsaved workbook is still shown once Excel is made
			// visible.
			try
			{
				workbook.SaveAs(fileName);
			}
			catch
			{
				//pass
			}

			// COM references are released before Excel is made visible and handed over, without
			// calling Quit.
			if (Marshal.IsComObject(summarySheet)) Marshal.ReleaseComObject(summarySheet);
			if (Marshal.IsComObject(workbook)) Marshal.ReleaseComObject(workbook);

			excelApp.Visible = true;
			excelApp.DisplayAlerts = true;
			if (Marshal.IsComObject(excelApp)) Marshal.ReleaseComObject(excelApp);
		}

		/// <summary>
		/// Builds a table with a title row, a header row and one row per object. Object rows are
		/// added only when aliName is given. Each row holds start station, "-", end station, side,
		/// alignment name, length and layer, and the table is written to worksheetName in the
		/// workbook at filepath.
		/// </summary>
		internal static void ReportLengths(ObjectIdCollection objects, string aliName, int lengthPrecision, int stationPrecision, string filepath, string worksheetName)
		{
			// Get the current document and database
			Document acDoc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
			Editor acEd = acDoc.Editor;
			Database acCurDb = acDoc.Database;
			CivilDocument cDoc = CivilApplication.ActiveDocument;

			double totalLength = 0.0;

			List<List<string>> TotalLength = new List<List<string>>();
			List<string> TitleRow = new List<string>() { "3D LENGTHS" };
			List<string> exportLabels = new List<string>() { "STATION", "-", "STATION", "", "LOCATION", "LF", "LAYER" };
			TotalLength.Add(TitleRow);
			TotalLength.Add(exportLabels);

			// The document is locked for the whole read transaction over the selected objects.
			using (acDoc.LockDocument())
			{
				using (Transaction acTrans = acCurDb.TransactionManager.StartTransaction())
				{
					foreach (ObjectId objId in objects)
					{
						string dxfName = objId.ObjectClass.DxfName;
						double featureLength = 0.0;
						string lineLayer = "";

						Curve3d curve3d;
						// Objects are told apart by DXF class name. Alignments report their plan
						// length and feature lines their 3D length. Both are flattened onto the
						// default Plane to get a geometry curve for sampling.
						if (dxfName == "AECC_ALIGNMENT")
						{
							Alignment al = (acTrans.GetObject(objId, OpenMode.ForRead)) as Alignment;
							lineLayer = al.Layer;
							featureLength = al.Length;
							Curve orthoCurve = al.GetOrthoProjectedCurve(new Autodesk.AutoCAD.Geometry.Plane());
							curve3d = orthoCurve.GetGeCurve();
							orthoCurve.Dispose();
						}
						else if (dxfName == "AECC_SVFIGURE" || dxfName == "AECC_FEATURE_LINE" || dxfName == "AECC_AUTO_CORRIDOR_FEATURE_LINE" || dxfName == "AECC_AUTO_FEATURE_LINE" || dxfName == "AECC_SVFIGURE")
						{
							FeatureLine fl = (acTrans.GetObject(objId, OpenMode.ForRead)) as FeatureLine;
							lineLayer = fl.Layer;
							featureLength = fl.Length3D;
							Curve orthoCurve = fl.GetOrthoProjectedCurve(new Autodesk.AutoCAD.Geometry.Plane());
							curve3d = orthoCurve.GetGeCurve();
							orthoCurve.Dispose();
						}
						else
						{
							// For any other object the cast must give a Curve. featureLength stays
							// 0 here, so the length is measured from the geometry curve below.
							Curve curveBase = (acTrans.GetObject(objId, OpenMode.ForRead)) as Curve;
							lineLayer = curveBase.Layer;
							curve3d = curveBase.GetGeCurve();
							curveBase.Dispose();
						}

						List<string> line = new List<string>();

						Interval interval = curve3d.GetInterval();
						double idAbsIntervalMinDbl = interval.LowerBound;
						double endLength = interval.UpperBound;

						// The fallback measures the whole parameter interval. It also runs when an
						// alignment or feature line reports a length of exactly 0.
						if (featureLength == 0.0)
						{
							featureLength = curve3d.GetLength(idAbsIntervalMinDbl, endLength, 0.0);
						}

						totalLength += featureLength;

						// Sample points along the curve are later projected onto the named
						// alignment to find the station span and side.
						PointOnCurve3d[] pts = curve3d.GetSamplePoints(idAbsIntervalMinDbl, endLength, 0.01);

						if (aliName != "" && aliName != null)
						{
							Alignment al = (acTrans.GetObject(Alignments_Support.GetAlignmentIdByName(aliName), OpenMode.ForRead)) as Alignment;

							List<double> stas = new List<double>();
							List<double> offs = new List<double>();
							List<double> Xs = new List<double>();
							List<double> Ys = new List<double>();

							double staPoi = double.NaN;
							double offPoi = double.NaN;

							foreach (PointOnCurve3d pt in pts)
							{
								Point3d p = pt.Point;
								Xs.Add(p.X);
								Ys.Add(p.Y);
								try
								{
									// Points beyond the alignment make StationOffset throw. The
									// point is then moved to the closest point on the alignment
									// without extending it, and if that also throws, station and
									// offset fall back to 0.
									al.StationOffset(p.X, p.Y, ref staPoi, ref offPoi);
								}
								catch
								{
									try
									{
										Point3d clsPt = al.GetClosestPointTo(p, false);
										al.StationOffset(clsPt.X, clsPt.Y, ref staPoi, ref offPoi);

									}
									catch
									{
										staPoi = 0.0;
										offPoi = 0.0;
									}
								}
								stas.Add(staPoi);
								offs.Add(offPoi);
								pt.Dispose();
							}

							// The lowest and highest sampled stations become start and end. The
							// "+" is stripped so the cell holds digits only, and the 0+00 number
							// format applied later to columns A and C is what shows the plus.
							string startStationString = Alignments_Support.GetStationWithEqAndPrecision(aliName, stas.Min(), stationPrecision, false).Replace("+", "");

							string endStationString = Alignments_Support.GetStationWithEqAndPrecision(aliName, stas.Max(), stationPrecision, false).Replace("+", "");

							string LT_RT = "";
							// All offsets at or above 0 give RT and all at or below 0 give LT, so
							// a run lying exactly on the alignment reads RT. A mix of both sides
							// leaves the column blank.
							if (offs.All(val => val >= 0))
							{
								LT_RT = "RT";
							}
							else if (offs.All(val => val <= 0))
							{
								LT_RT = "LT";
							}
							else
							{
								LT_RT = "";
							}

							string featureLengthString = "0";


							featureLengthString = featureLength.ToString("F" + lengthPrecision.ToString());

							curve3d.Dispose();
							line.Add(startStationString);
							// The leading apostrophe makes Excel store the dash as text.
							line.Add("'-");
							line.Add(endStationString);
							line.Add(LT_RT);
							line.Add(aliName);
							line.Add(featureLengthString);
							line.Add(lineLayer);
							TotalLength.Add(line);
						}
					}

					acTrans.Commit();
				}
			}
			if (aliName != "")
			{
				// Data rows start at sheet row 3, after the title and header, so before the total
				// row is added TotalLength.Count is the last data row. For example, 4 objects give
				// a Count of 6, the formula =SUM(F3:F6), and the total on row 7.
				List<string> totLine = new List<string>() { "", "", "", "", "TOTAL", "=SUM(F3:F" + Convert.ToString(TotalLength.Count) + ")" };
				TotalLength.Add(totLine);

				Excel.Application excelApp = new Excel.Application
				{
					Visible = false,
					DisplayAlerts = false
				};

				Excel.Workbook wb;
				// Any failure opening an existing file is reported as the workbook being open, and
				// Excel is quit.
				if (File.Exists(filepath))
				{
					try
					{
						wb = excelApp.Workbooks.Open(filepath);
					}
					catch
					{
						MessageBox.Show("Workbook is open.\nClose the Workbook and try again.", "Lengths Report", MessageBoxButtons.OK, MessageBoxIcon.Error);
						excelApp.Quit();
						return;
					}
				}
				else
				{
					try
					{
						wb = excelApp.Workbooks.Add();
					}
					catch (System.Exception e)
					{
						MessageBox.Show(e.Message, "Lengths Report", MessageBoxButtons.OK, MessageBoxIcon.Error);
						excelApp.Quit();
						return;
					}
				}


				// If a sheet with the target name exists, the user chooses whether to overwrite
				// it. "No" closes the workbook and quits Excel; "Yes" clears all of the sheet's
				// cells.
				foreach (Worksheet sheet in wb.Sheets)
				{
					if (sheet.Name == worksheetName)
					{
						if (MessageBox.Show("Worksheet already exists.\nOverwrite?", "Lengths Report", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
						{
							wb.Close();
							if (Marshal.IsComObject(wb)) Marshal.ReleaseComObject(wb);
							excelApp.Quit();
							return;
						}
						sheet.Cells.Clear();
						break;
					}
				}


				Excel.Worksheet worksheet;
				try
				{
					// Indexing Sheets by a missing name throws, so the catch adds a new sheet at
					// the end and names it. A name Excel rejects ends the report.
					worksheet = wb.Sheets[worksheetName];
				}
				catch
				{
					worksheet = wb.Sheets.Add(After: wb.Sheets[wb.Sheets.Count]);
					try
					{
						worksheet.Name = worksheetName;
					}
					catch (System.Exception e)
					{
						MessageBox.Show(e.Message, "Lengths Report", MessageBoxButtons.OK, MessageBoxIcon.Error);
						if (Marshal.IsComObject(worksheet)) Marshal.ReleaseComObject(worksheet);
						if (Marshal.IsComObject(wb)) Marshal.ReleaseComObject(wb);
						excelApp.Quit();
						return;
					}
				}

				worksheet.Activate();

				XlUtilities.ExcelSetGlobalCellSettings(worksheet, Excel.XlHAlign.xlHAlignCenter, Excel.XlVAlign.xlVAlignBottom, "Calibri Light", 8);

				XlUtilities.ExcelAddData(worksheet, TotalLength, 1, 1, true, "Building Excel Workbook...");

				// The title is merged across A1:F1.
				XlUtilities.ExcelMergeRange(worksheet, "A1", "F1", Excel.XlHAlign.xlHAlignCenter, Excel.XlVAlign.xlVAlignBottom);

				XlUtilities.ExcelFitColumns(worksheet, "A2", "F" + Convert.ToString(TotalLength.Count));

				XlUtilities.ExcelUnderlineEveryNRows(worksheet, "A", 7, "F", TotalLength.Count - 1, 5, true);

				Excel.XlBordersIndex[] Bottom = new Excel.XlBordersIndex[] { Excel.XlBordersIndex.xlEdgeBottom };

				// Row Count - 1 is the last data row, because the total occupies row Count. Medium
				// rules go under it and under the header in row 2.
				XlUtilities.ExcelApplyBorderToRange(worksheet, "A" + Convert.ToString(TotalLength.Count - 1), "F" + Convert.ToString(TotalLength.Count - 1), Bottom, Excel.XlLineStyle.xlContinuous, Excel.XlBorderWeight.xlMedium);
				XlUtilities.ExcelApplyBorderToRange(worksheet, "A2", "F2", Bottom, Excel.XlLineStyle.xlContinuous, Excel.XlBorderWeight.xlMedium);
				XlUtilities.ExcelCellFontSettings(worksheet, "A1", "A1", Excel.XlHAlign.xlHAlignCenter, Excel.XlVAlign.xlVAlignCenter, "Calibri Light", 8, false, false, true);

				// Both station columns, A and C, over the data rows get the same format. For
				// example, a stationPrecision of 2 gives "0+00.00".
				Excel.Range DataToSort = worksheet.Range["A3", "A" + Convert.ToString(TotalLength.Count - 1)];
				Excel.Range StartStaToSort = worksheet.Range["C3", "C" + Convert.ToString(TotalLength.Count - 1)];

				string ssAdd = "";
				if (stationPrecision > 0)
				{
					ssAdd = "." + new String('0', stationPrecision);
				}

				DataToSort.NumberFormat = @"0+00" + ssAdd;
				StartStaToSort.NumberFormat = @"0+00" + ssAdd;

				if (Marshal.IsComObject(DataToSort)) Marshal.ReleaseComObject(DataToSort);
				if (Marshal.IsComObject(StartStaToSort)) Marshal.ReleaseComObject(StartStaToSort);

				// The sort covers A3 to G on the last data row, so the title, header and total row
				// stay in place and the SUM range stays valid. The first key passed is column A,
				// the start station, and column D, the side, breaks ties.
				Excel.Range dataToSort = worksheet.Range["A3", "G" + Convert.ToString(TotalLength.Count - 1)];
				Excel.Range firstKeyToSort = dataToSort.Columns[4];
				Excel.Range secondKeyToSort = dataToSort.Columns[1];
				dataToSort.Sort(secondKeyToSort, Excel.XlSortOrder.xlAscending, firstKeyToSort, Type.Missing,
				Excel.XlSortOrder.xlAscending, Type.Missing, Excel.XlSortOrder.xlAscending, Excel.XlYesNoGuess.xlNo, Type.Missing, Type.Missing,
				Excel.XlSortOrientation.xlSortColumns, Excel.XlSortMethod.xlPinYin, Excel.XlSortDataOption.xlSortNormal, Excel.XlSortDataOption.xlSortNormal, Excel.XlSortDataOption.xlSortNormal);

				// A failed save is ignored; Excel is still shown with the report.
				try
				{
					wb.SaveAs(filepath);
				}
				catch
				{

				}
				// The range, sheet and workbook references are released before Excel is made
				// visible and handed to the user.
				if (Marshal.IsComObject(firstKeyToSort)) Marshal.ReleaseComObject(firstKeyToSort);
				if (Marshal.IsComObject(secondKeyToSort)) Marshal.ReleaseComObject(secondKeyToSort);
				if (Marshal.IsComObject(dataToSort)) Marshal.ReleaseComObject(dataToSort);

				if (Marshal.IsComObject(worksheet)) Marshal.ReleaseComObject(worksheet);
				if (Marshal.IsComObject(wb)) Marshal.ReleaseComObject(wb);

				excelApp.Visible = true;
				excelApp.DisplayAlerts = true;

				if (Marshal.IsComObject(excelApp)) Marshal.ReleaseComObject(excelApp);
			}
		}
	}
}
