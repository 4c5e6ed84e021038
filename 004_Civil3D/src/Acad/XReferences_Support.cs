using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

using ap = Autodesk.AutoCAD.ApplicationServices.Application;

namespace DalnoLio.Acad
{
    /// <summary>
    /// Helpers for the active drawing's external references, image attachments, underlays and image
    /// world files.
    /// </summary>
    class XReferences_Support
    {
        /// <summary>
        /// Names of the drawing's xrefs, the current drawing's own name first when asked
        /// </summary>
        /// <param name="includeCurrent">list the current drawing too</param>
        /// <param name="resolvedOnly">only the xrefs whose drawing is found</param>
        internal static List<string> GetXRefNames(bool includeCurrent, bool resolvedOnly)
        {
            List<string> names = new List<string>();
            XrefGraph graph = ap.DocumentManager.MdiActiveDocument.Database.GetHostDwgXrefGraph(false);

            if (includeCurrent)
            {
                // The document name is a full path; only the bare file name is listed.
                names.Add(Path.GetFileNameWithoutExtension(ap.DocumentManager.MdiActiveDocument.Name));
            }

            // Node 0 of the host xref graph is the host drawing itself, so the loop starts at 1
            // and lists only the attached xrefs.
            for (int i = 1; i < graph.NumNodes; i++)
            {
                XrefGraphNode node = graph.GetXrefNode(i);
                if (!resolvedOnly || node.XrefStatus == XrefStatus.Resolved)
                {
                    names.Add(node.Name);
                }
            }
            return names;
        }

        internal static bool HasImageReferences(Transaction tr, Database db)
        {
            ObjectId dictId = RasterImageDef.GetImageDictionary(db);
            // An image dictionary that exists but is empty also counts as having no images.
            return !dictId.IsNull && (tr.GetObject(dictId, OpenMode.ForRead) as DBDictionary).Count > 0;
        }

        internal static bool HasPdfUnderlay(Transaction tr, Database db)
        {
            return HasUnderlay(tr, db, typeof(PdfDefinition));
        }

        internal static bool HasDgnUnderlay(Transaction tr, Database db)
        {
            return HasUnderlay(tr, db, typeof(DgnDefinition));
        }

        internal static bool HasDwfUnderlay(Transaction tr, Database db)
        {
            return HasUnderlay(tr, db, typeof(DwfDefinition));
        }

        // the drawing's dictionary of that kind of underlay definition holds one
        private static bool HasUnderlay(Transaction tr, Database db, Type definitionType)
        {
            DBDictionary nod = tr.GetObject(db.NamedObjectsDictionaryId, OpenMode.ForRead) as DBDictionary;
            string key = UnderlayDefinition.GetDictionaryKey(definitionType);
            // False both when the drawing has no dictionary under that key and when the dictionary
            // is empty.
            return nod.Contains(key) && (tr.GetObject(nod.GetAt(key), OpenMode.ForRead) as DBDictionary).Count > 0;
        }

        /// <summary>
        /// Detaches the named image definitions
        /// </summary>
        /// <param name="imageNames">names in the image dictionary</param>
        /// <param name="eraseImages">erase the images placed from them too; when false a definition still used stays</param>
        internal static void DetachRasterImages(Transaction tr, Database db, List<string> imageNames, bool eraseImages)
        {
            ObjectId dictId = RasterImageDef.GetImageDictionary(db);
            if (dictId.IsNull)
            {
                return;
            }

            DBDictionary dict = tr.GetObject(dictId, OpenMode.ForWrite) as DBDictionary;
            BlockTable blockTable = tr.GetObject(db.BlockTableId, OpenMode.ForRead) as BlockTable;

            // Names not in the image dictionary are skipped without a message.
            foreach (string name in imageNames.Where(n => dict.Contains(n)))
            {
                ObjectId defId = dict.GetAt(name);
                // Every block table record is searched, including layouts and block definitions,
                // so images nested in blocks also count as uses. The whole drawing is scanned
                // again for each name.
                List<RasterImage> images = blockTable.Cast<ObjectId>()
                    .SelectMany(btrId => (tr.GetObject(btrId, OpenMode.ForRead) as BlockTableRecord).Cast<ObjectId>())
                    .Select(id => tr.GetObject(id, OpenMode.ForRead) as RasterImage)
                    .Where(image => image != null && image.ImageDefId == defId).ToList();

                // A definition still in use is left in place, together with its images.
                if (images.Count > 0 && !eraseImages)
                {
                    continue;
                }

                foreach (RasterImage image in images)
                {
                    // The images were opened for read by the query, so each must be upgraded
                    // before it can be erased.
                    image.UpgradeOpen();
                    image.Erase();
                }
                // The definition is erased only after its images, so no remaining image points to
                // it.
                tr.GetObject(defId, OpenMode.ForWrite).Erase();
            }
        }

        /// <summary>
        /// Attaches an image file (path from the drawing's folder) into model space, width by height drawing units
        /// </summary>
        /// <param name="insertionPoint">the image's lower left corner</param>
        /// <param name="transparent">the image's transparency (its background not drawn)</param>
        /// <param name="brightness">0 to 100</param>
        /// <param name="contrast">0 to 100</param>
        /// <param name="boundary">the clip boundary, taken when clip</param>
        /// <param name="layerName">the image's layer ("" for the current one)</param>
        internal static ObjectId AttachRasterImage(Transaction tr, Database db, string imagePath, double width, double height, Point3d insertionPoint, bool transparent,
            double brightness, double contrast, Point2dCollection boundary, bool clip, string layerName)
        {
            // Backslashes become the platform separator so the base name comes out right for
            // Windows-style paths. It is the dictionary key, so a second file with the same base
            // name goes under the same key.
            string name = Path.GetFileNameWithoutExtension(imagePath.Replace('\\', Path.DirectorySeparatorChar));

            ObjectId dictId = RasterImageDef.GetImageDictionary(db);
            if (dictId.IsNull)
            {
                dictId = RasterImageDef.CreateImageDictionary(db);
            }

            DBDictionary dict = tr.GetObject(dictId, OpenMode.ForWrite) as DBDictionary;
            RasterImageDef rasterDef = new RasterImageDef();
            rasterDef.SourceFileName = imagePath;
            rasterDef.Load();
            ObjectId defId = dict.SetAt(name, rasterDef);
            tr.AddNewlyCreatedDBObject(rasterDef, true);

            RasterImage image = new RasterImage();
            image.ImageDefId = defId;
            // The U and V vectors give the image's size and keep it unrotated. Example: width 100
            // and height 50 at (10,20) covers (10,20) to (110,70).
            image.Orientation = new CoordinateSystem3d(insertionPoint, new Vector3d(width, 0, 0), new Vector3d(0, height, 0));
            image.ImageTransparency = transparent;
            // The 0 to 100 range fits in an sbyte.
            image.Brightness = (sbyte)brightness;
            image.Contrast = (sbyte)contrast;
            if (!string.IsNullOrEmpty(layerName))
            {
                image.Layer = layerName;
            }

            BlockTableRecord modelSpace = tr.GetObject(SymbolUtilityServices.GetBlockModelSpaceId(db), OpenMode.ForWrite) as BlockTableRecord;
            ObjectId imageId = modelSpace.AppendEntity(image);
            tr.AddNewlyCreatedDBObject(image, true);

            // Association needs the image already in the database, which is why it comes after the
            // append.
            RasterImage.EnableReactors(true);
            image.AssociateRasterDef(rasterDef);

            // A polygon clip needs at least three points; with fewer the image stays unclipped.
            // The boundary is read only when clip is set.
            if (clip && boundary.Count > 2)
            {
                image.SetClipBoundary(ClipBoundaryType.Poly, boundary);
            }
            return imageId;
        }

        /// <summary>
        /// Writes the world file of an image (beside it, .png: .pgw, .jpg: .jgw, .tif: .tfw)
        /// </summary>
        /// <param name="lowerLeft">the image's lower left corner (its upper left pixel is height above it)</param>
        internal static void GenerateWorldFile(string imagePath, double width, double height, Point3d lowerLeft, double pixelSizeX, double pixelSizeY)
        {
            string ext = Path.GetExtension(imagePath);
            // Takes the first and last letters of the extension and adds "w". ".png" gives ".pgw"
            // and ".tif" gives ".tfw". A path without an extension makes Substring throw.
            string worldFile = Path.ChangeExtension(imagePath, ext.Substring(0, 2) + ext.Substring(ext.Length - 1) + "w");

            // The six lines are: pixel width, two zero rotation terms, negative pixel height (rows
            // run downward), then the centre of the upper-left pixel. Example: lower left
            // (1000,2000), height 50, pixel 0.5 gives 1000.25 and 2049.75. InvariantCulture keeps
            // the decimal point a dot.
            string[] text = { pixelSizeX.ToString(CultureInfo.InvariantCulture), "0", "0", (-pixelSizeY).ToString(CultureInfo.InvariantCulture), (lowerLeft.X + pixelSizeX / 2).ToString(CultureInfo.InvariantCulture), (lowerLeft.Y + height - pixelSizeY / 2).ToString(CultureInfo.InvariantCulture) };
            // An existing world file is overwritten.
            File.WriteAllLines(worldFile, text);
        }
    }
}
