/*
 * Sets up a point user-defined-property classification named USWI-ALIGNMENTS in the active Civil
 * 3D document, so each COGO point can carry station, offset and side values against two
 * alignments. BuildUswiUDPs reuses the classification when it already exists and only creates the
 * properties it lacks, so calling it again leaves an existing setup unchanged.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.Civil.ApplicationServices;
using Autodesk.Civil.DatabaseServices;
using Application = Autodesk.AutoCAD.ApplicationServices.Core.Application;

namespace DalnoLio.Civil3D
{
    public static class CogoPoints
    {
        /// <summary>
        /// Builds the USWI-ALIGNMENTS classification of point properties: for each of two alignments its name and description,
        /// the point's station and offset from it, and the side (LT/RT).
        /// </summary>
        public static void BuildUswiUDPs()
        {
            // The AutoCAD document is needed only for its lock, while the classifications come
            // from the Civil document, the active one in both cases.
            Document acDoc = Application.DocumentManager.MdiActiveDocument;
            UDPClassificationCollection classifications = CivilApplication.ActiveDocument.PointUDPClassifications;

            // The classification and its properties are added while the document is locked.
            using (DocumentLock docLock = acDoc.LockDocument())
            {
                UDPClassification classification = classifications.Contains("USWI-ALIGNMENTS")
                    ? classifications["USWI-ALIGNMENTS"]
                    : classifications.Add("USWI-ALIGNMENTS");

                // Each pass adds one set of five properties, all suffixed with the same digit, so
                // the first pass gives ALIGNMENT1, ALIGNDESC1, STA1, OFFSET1 and ALIGN_SIDE1.
                foreach (string n in new[] { "1", "2" })
                {
                    // An empty match for the name means no such property yet, so it is created;
                    // one that is already there is kept as it is.
                    if (classification.UDPs["ALIGNMENT" + n].Length == 0)
                    {
                        classification.CreateUDP(new AttributeTypeInfoString("ALIGNMENT" + n) { Description = "Alignment " + n + " name" });
                    }
                    if (classification.UDPs["ALIGNDESC" + n].Length == 0)
                    {
                        classification.CreateUDP(new AttributeTypeInfoString("ALIGNDESC" + n) { Description = "Alignment " + n + " description" });
                    }
                    if (classification.UDPs["STA" + n].Length == 0)
                    {
                        // Station and offset are stored as doubles, while names, descriptions and
                        // the LT/RT side are strings.
                        classification.CreateUDP(new AttributeTypeInfoDouble("STA" + n) { Description = "Station on alignment " + n });
                    }
                    if (classification.UDPs["OFFSET" + n].Length == 0)
                    {
                        classification.CreateUDP(new AttributeTypeInfoDouble("OFFSET" + n) { Description = "Offset from alignment " + n });
                    }
                    if (classification.UDPs["ALIGN_SIDE" + n].Length == 0)
                    {
                        classification.CreateUDP(new AttributeTypeInfoString("ALIGN_SIDE" + n) { Description = "Side of alignment " + n + " (LT/RT)" });
                    }
                }
            }
        }
    }
}
