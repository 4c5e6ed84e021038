/*
 * Reads text style data from the active drawing's text style table: one method returns all style
 * names in alphabetical order, the other a named style's font file name with its italic and bold
 * flags. Each reads inside its own transaction on the active document's database.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.GraphicsInterface;

namespace DalnoLio.Acad
{
    class Annotate_Support
    {
        //get all the text style names
        internal static List<string> GetTextStyleNames()
        {
            Database userDB = Application.DocumentManager.MdiActiveDocument.Database;
            List<string> textStyles = new List<string>();

            using (Transaction userT = userDB.TransactionManager.StartTransaction())
            {
                TextStyleTable textStyleTable = (TextStyleTable)userT.GetObject(userDB.TextStyleTableId, OpenMode.ForRead, false);
                foreach (ObjectId textStyleId in textStyleTable)
                {
                    TextStyleTableRecord textStyleRecord = userT.GetObject(textStyleId, OpenMode.ForRead) as TextStyleTableRecord;
                    textStyles.Add(textStyleRecord.Name);
                }
                userT.Commit();
            }
            // Names are sorted after the transaction so callers get them in alphabetical order.
            textStyles.Sort();
            return textStyles;
        }

        //get font name, italic on, bold on for text style
        internal static object[] GetTextStyleDefinition(string textStyle)
        {
            Database userDB = Application.DocumentManager.MdiActiveDocument.Database;
            // Fixed layout: index 0 is the font file name without extension, 1 italic, 2 bold; for
            // a style that does not exist all three stay null.
            object[] styleDefinition = new object[3];

            using (Transaction userT = userDB.TransactionManager.StartTransaction())
            {
                TextStyleTable textStyleTable = (TextStyleTable)userT.GetObject(userDB.TextStyleTableId, OpenMode.ForRead, false);
                if (textStyleTable.Has(textStyle) == true)
                {
                    TextStyleTableRecord textStyleRecord = userT.GetObject(textStyleTable[textStyle], OpenMode.ForRead) as TextStyleTableRecord;
                    FontDescriptor fontDescriptor = textStyleRecord.Font;

                    // The name comes from the style's font file, not from the font descriptor.
                    styleDefinition[0] = Path.GetFileNameWithoutExtension(textStyleRecord.FileName);
                    styleDefinition[1] = fontDescriptor.Italic; //italic property
                    styleDefinition[2] = fontDescriptor.Bold;  //bold property
                }
                userT.Commit();
            }
            return styleDefinition;
        }
    }
}
