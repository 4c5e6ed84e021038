using Autodesk.AutoCAD.ApplicationServices;
using Application = Autodesk.AutoCAD.ApplicationServices.Core.Application;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.Civil;
using Autodesk.Civil.ApplicationServices;
using Autodesk.Civil.DatabaseServices;
using Autodesk.Civil.DatabaseServices.Styles;
using System.Collections.Generic;
using System.IO;

namespace DalnoLio.Civil3D
{
    public static class Styles
    {
        public static void ImportPointStylesFromFile(string fileName)
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;

            if (!File.Exists(fileName))
            {
                ed.WriteMessage($"\nSource file does not exist.");
                return;
            }
            ObjectIdCollection styleIds = new ObjectIdCollection();
            using (Database sourceDB = new Database(false, true))
            {
                sourceDB.ReadDwgFile(fileName, FileShare.ReadWrite, true, "");

                CivilDocument civilDoc = CivilDocument.GetCivilDocument(sourceDB);

                //Get the point styles and label styles collection from civil document
                PointStyleCollection pointStyles = civilDoc.Styles.PointStyles;
                LabelStyleCollection labelStyles = civilDoc.Styles.LabelStyles.PointLabelStyles.LabelStyles;

                //Add the ids of point style to the above object id collection to export to
                foreach (ObjectId id in pointStyles)
                    styleIds.Add(id);

                //Add the ids of label styles to the above object id collection to export to
                foreach (ObjectId id in labelStyles)
                    styleIds.Add(id);

                //Call the StyleBase method to import into destination drawing
                StyleBase.ExportTo(styleIds, db, StyleConflictResolverType.OverwriteAlways);
            }
        }

        public static void ImportCodeSetStylesFromFile(string fileName, List<string> codeSetStyleNames)
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;

            if (!File.Exists(fileName))
            {
                ed.WriteMessage($"\nSource file does not exist.");
                return;
            }

            ObjectIdCollection styleIds = new ObjectIdCollection();
            using (Database sourceDB = new Database(false, true))
            {
                sourceDB.ReadDwgFile(fileName, FileShare.ReadWrite, true, "");

                CivilDocument civilDoc = CivilDocument.GetCivilDocument(sourceDB);

                //Get the code set styles collection from civil document
                CodeSetStyleCollection codeSetStyles = civilDoc.Styles.CodeSetStyles;

                //Add the ids of the requested code set styles to the above object id collection to export to
                foreach (string codeSetStyleName in codeSetStyleNames)
                {
                    if (codeSetStyles.Contains(codeSetStyleName))
                    {
                        styleIds.Add(codeSetStyles[codeSetStyleName]);
                    }
                }

                //Call the StyleBase method to import into destination drawing
                StyleBase.ExportTo(styleIds, db, StyleConflictResolverType.OverwriteAlways);
            }
        }
        public static void ImportAllCodeSetStylesFromFile(string fileName)
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;

            if (!File.Exists(fileName))
            {
                ed.WriteMessage($"\nSource file does not exist.");
                return;
            }

            ObjectIdCollection styleIds = new ObjectIdCollection();
            using (Database sourceDB = new Database(false, true))
            {
                sourceDB.ReadDwgFile(fileName, FileShare.ReadWrite, true, "");

                CivilDocument civilDoc = CivilDocument.GetCivilDocument(sourceDB);

                //Get the code set styles collection from civil document
                CodeSetStyleCollection codeSetStyles = civilDoc.Styles.CodeSetStyles;

                //Add the ids of all code set styles to the above object id collection to export to
                foreach (ObjectId codeSetStyle in codeSetStyles)
                {
                    styleIds.Add(codeSetStyle);
                }

                //Call the StyleBase method to import into destination drawing
                StyleBase.ExportTo(styleIds, db, StyleConflictResolverType.OverwriteAlways);
            }
        }
        public static void InsertPartsLists(string sourceFileName, string payItemFile, string payItemCategoryFile)
        {
            Editor ed = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor;

            QTOUtility.OpenPayItemFile(PayItemFileFormat.Version3, payItemFile, payItemCategoryFile);

            Autodesk.AutoCAD.ApplicationServices.Core.Application.SetSystemVariable("CMDECHO", 0);
            ed.Command("-INSERT", sourceFileName, "0,0", "1", "", "0");

            ed.Command("ERASE", "L", "");

            ed.Command("-PURGE", "B", "ref-pipe", "N");
            ed.Command("-PURGE", "B", ".u#*", "N");
            ed.Command("AUDIT", "Y");

            Autodesk.AutoCAD.ApplicationServices.Core.Application.SetSystemVariable("CMDECHO", 1);
            ed.WriteMessage("\nDalnoLio Parts Lists loaded...");
        }
    }
}
