/*
 * Static helpers that work on the active Civil 3D drawing's pipe networks. They look up networks,
 * structures, pipes, parts lists, part families and sizes by name, swap part families and sizes,
 * lower structure sumps, read catchment and structure values, test whether a network is referenced
 * elsewhere, copy a tree-ordered selection of families and sizes into a new parts list, and export
 * structures as LandXML CgPoints. Each method opens its own transaction on the active document's
 * database, so callers pass only names, ids or UI collections. Some methods feed others:
 * GetPartSizeandFamilyIds supplies SwapParts, GetStructureIdByName supplies
 * GetStructureProperties, GetStructureIds supplies the structure lookups and GetNetworkIdByName
 * supplies both XML exports.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.Civil.ApplicationServices;
using Autodesk.Civil.DatabaseServices;
using Autodesk.Civil.DatabaseServices.Styles;
using Autodesk.AutoCAD.GraphicsInterface;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Customization;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.BoundaryRepresentation;
using System.Xml;
using DalnoLio.Acad;
using System.Windows.Forms;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.Civil.Settings;
using LandXML;
using System.IO;



namespace DalnoLio.Civil3D
{
    /// <summary>
    /// Stateless collection of internal static helpers; it holds no fields, so every call reads the
    /// current MdiActiveDocument and CivilApplication.ActiveDocument afresh.
    /// </summary>
    class Networks_Support
    {
        /// <summary>
        /// Swaps every part in objectIds to the family and size named by partPath
        /// ("PartsList\Family\Size"). The ids are resolved once, before the transaction, and shared
        /// by all parts.
        /// </summary>
        internal static void SwapParts(ObjectIdCollection objectIds, string partPath)
        {
            // Index 0 is the part family id and index 1 is the part size id, in the order
            // GetPartSizeandFamilyIds adds them.
            ObjectIdCollection newPartIds = GetPartSizeandFamilyIds(partPath);
            var doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            var db = doc.Database;
            var ed = doc.Editor;

            // The document lock and the single transaction cover every part, so all swaps that
            // succeed are committed together even if some parts fail.
            using (doc.LockDocument())
            {
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    foreach (ObjectId id in objectIds)
                    {
                        Part part = tr.GetObject(id, OpenMode.ForWrite) as Part;
                        try
                        {
                            // A part that refuses the swap, for example a structure given a pipe
                            // family, throws here; the catch reports it and the loop carries on
                            // with the next part.
                            part.SwapPartFamilyAndSize(newPartIds[0], newPartIds[1]);
                        }
                        catch
                        {
                            // Reports the failure on the command line by part name instead of
                            // aborting the whole batch.
                            ed.WriteMessage("\n'" + part.Name + "' could not be swapped.");
                        }
                    }
                    // Commits once after the loop, so the swaps that did succeed are kept.
                    tr.Commit();
                }
            }
        }

        /// <summary>
        /// Resolves a backslash-separated path "PartsList\Family\Size" into a two-item collection:
        /// the part family id first, then the part size id.
        /// </summary>
        internal static ObjectIdCollection GetPartSizeandFamilyIds(string partPath)
        {
            var db = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database;
            var civDoc = CivilApplication.ActiveDocument;
            ObjectIdCollection ids = new ObjectIdCollection();

            // For "ListA\FamilyB\SizeC", p becomes ["ListA", "FamilyB", "SizeC"]; a path with
            // fewer than three segments fails on the indexing below.
            string[] p = partPath.Split('\\');

            // Looks up the parts list by name in the document's parts list set; the family and
            // size lookups below depend on this id.
            ObjectId partslistId = civDoc.Styles.PartsListSet[p[0]];
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                // The PartsList indexer takes a family name and returns that family's id inside
                // this list.
                ObjectId partFamilyId = (tr.GetObject(partslistId, OpenMode.ForRead) as PartsList)[p[1]];
                ids.Add(partFamilyId);

                // The PartFamily indexer takes a size name; the size id is added second, which
                // SwapParts relies on.
                ObjectId partSizeId = (tr.GetObject(partFamilyId, OpenMode.ForRead) as PartFamily)[p[2]];
                ids.Add(partSizeId);
                // Only reads were made, so the transaction is aborted; the ids stay valid after it
                // ends.
                tr.Abort();
            }

            return ids;
        }

        /// <summary>
        /// For each circular structure, lowers the sump when the deepest connected pipe bottom sits
        /// below the current sump, and writes one status message per structure to the command line.
        /// </summary>
        internal static void AdjustSumps(ObjectIdCollection structureIds)
        {
            var doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            var ed = doc.Editor;

            using (Transaction tr = doc.Database.TransactionManager.StartTransaction())
            {
                foreach (ObjectId id in structureIds)
                {
                    Structure structure = tr.GetObject(id, OpenMode.ForRead) as Structure;
                    string message = "\nStructure " + structure.Name;
                    // Only circular structures are considered; any other part type is reported as
                    // "sump not changed".
                    if (structure.PartType == PartType.Circular)
                    {
                        string partSizeName = structure.PartSizeName;
                        double rimElevation = structure.RimElevation;
                        double sumpElevation = structure.SumpElevation;
                        double lowest = double.NaN;

                        try
                        {
                            // The getter throws when no pipes are connected; lowest then stays NaN
                            // and the structure is skipped after a "no pipes connected" message.
                            lowest = structure.PipeLowestBottomDepth;
                        }
                        catch
                        {
                            message += " no pipes connected. Sump not changed.";
                        }

                        if (!double.IsNaN(lowest))
                        {
                            // Converts the lowest pipe bottom depth to an elevation: rim 100.0 and
                            // depth 8.5 give 91.5.
                            double resultant = rimElevation - lowest;

                            // Part sizes whose name contains "MANHOLES 4S-" or "MANHOLES 4T-" are
                            // always left unchanged.
                            if (!partSizeName.Contains("MANHOLES 4S-") && !partSizeName.Contains("MANHOLES 4T-"))
                            {
                                try
                                {
                                    // The sump is only ever lowered. With sump elevation 92.0 and
                                    // resultant 91.5 it changes; with a resultant of 92.5 it stays
                                    // as it is.
                                    if (resultant < sumpElevation)
                                    {
                                        // The structure was opened for read, so it is upgraded to
                                        // write only when a change is actually needed.
                                        structure.UpgradeOpen();
                                        // Honors the structure's sump control mode. By elevation,
                                        // the sump is set to 91.5 directly. By depth, the depth
                                        // grows by the difference (92.0 − 91.5 = 0.5), which moves
                                        // the sump to the same elevation.
                                        if (structure.ControlSumpBy == StructureControlSumpType.Elevation)
                                        {
                                            structure.SumpElevation = resultant;
                                        }
                                        else
                                        {
                                            structure.SumpDepth += sumpElevation - resultant;
                                        }

                                        // Reports the resulting depth multiplied by 12 with one
                                        // decimal, so a depth of 2.5 is shown as "30.0-inches".
                                        message += " sump depth set to " + string.Format("{0:0.0}", structure.SumpDepth * 12.0) + "-inches.";
                                    }
                                    else
                                    {
                                        message += " sump not changed.";
                                    }
                                }
                                catch
                                {
                                    message += " sump not changed.";
                                }
                            }
                            else
                            {
                                message += " sump not changed.";
                            }
                        }
                    }
                    else
                    {
                        message += " sump not changed.";
                    }
                    // Exactly one message is written per structure, whatever branch it took.
                    ed.WriteMessage(message);
                }
                // Commits so that sumps changed inside the loop are saved.
                tr.Commit();
            }
        }


        /// <summary>
        /// Scans model space for the first Catchment whose referenced structure name equals
        /// structureName and returns its id, or ObjectId.Null when none matches.
        /// </summary>
        internal static ObjectId GetStructureCatchmentId(string structureName)
        {
            var db = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database;
            ObjectId catchmentArea = ObjectId.Null;

            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                BlockTable blockTable = tr.GetObject(db.BlockTableId, OpenMode.ForRead) as BlockTable;
                // Only model space is searched; catchments in other block table records are not
                // found.
                BlockTableRecord curSpace = tr.GetObject(blockTable[BlockTableRecord.ModelSpace], OpenMode.ForRead) as BlockTableRecord;

                foreach (ObjectId id in curSpace)
                {
                    Autodesk.AutoCAD.DatabaseServices.DBObject obj = tr.GetObject(id, OpenMode.ForRead);
                    // The exact type comparison means only objects whose runtime type is exactly
                    // Catchment are tested; the name comparison is case-sensitive.
                    if (obj.GetType() == typeof(Catchment) && (obj as Catchment).ReferencePipeNetworkStructureName == structureName)
                    {
                        return id;
                    }
                }
            }

            // Reached only when no catchment matched.
            return catchmentArea;
        }

        /// <summary>
        /// Returns the catchment area in acres and the time of concentration under the keys "Area"
        /// and "Tc". Both stay NaN when catchmentId is null.
        /// </summary>
        internal static IDictionary<string, double> GetCatchmentProperties(ObjectId catchmentId)
        {
            var db = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database;
            // NaN defaults let callers detect a structure with no catchment without a separate
            // check.
            IDictionary<string, double> catProperties = new Dictionary<string, double>() { { "Area", double.NaN }, { "Tc", double.NaN } };

            if (!catchmentId.IsNull)
            {
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    Catchment cat = tr.GetObject(catchmentId, OpenMode.ForRead) as Catchment;
                    // Divides the 2D area by 43560, the number of square feet in an acre, which
                    // assumes drawing units of feet: 87120 becomes 2.0.
                    catProperties["Area"] = cat.Area2d / 43560.0;
                    // Time of concentration is floored at 2, so a value of 1.2 is returned as 2
                    // and 7.5 stays 7.5.
                    catProperties["Tc"] = Math.Max(2, cat.TimeOfConcentration);
                }
            }

            return catProperties;
        }

        /// <summary>
        /// Reads a structure's part size name and cover into a string dictionary; the structure is
        /// found by name through GetStructureIdByName.
        /// </summary>
        internal static IDictionary<string, string> GetStructureProperties(string structureName)
        {
            var db = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database;
            // The keys exist from the start, so callers can index "PartSizeName" and "Cover"
            // without checking for them.
            IDictionary<string, string> properties = new Dictionary<string, string>() { { "PartSizeName", "" }, { "Cover", "" } };

            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                // Expects the name to match an existing structure; for an unknown name the lookup
                // returns ObjectId.Null, which cannot be opened.
                Structure s = tr.GetObject(GetStructureIdByName(structureName), OpenMode.ForRead) as Structure;
                properties["PartSizeName"] = s.PartSizeName;
                properties["Cover"] = s.Cover;
            }

            return properties;
        }


        /// <summary>
        /// Lists the names of all pipe networks in the active Civil document, in the order
        /// GetPipeNetworkIds returns them.
        /// </summary>
        internal static List<string> GetPipeNetworkNames()
        {
            var doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            var civDoc = CivilApplication.ActiveDocument;
            var db = doc.Database;
            List<string> pipeNetworkNames = new List<string>();
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                // Network ids come from the Civil document, not from model space, so every pipe
                // network is included.
                ObjectIdCollection networkIds = civDoc.GetPipeNetworkIds();
                foreach (ObjectId id in networkIds)
                {
                    Network pipeNetwork = tr.GetObject(id, OpenMode.ForRead) as Network;
                    pipeNetworkNames.Add(pipeNetwork.Name);
                }
                tr.Commit();
            }
            return pipeNetworkNames;
        }

        /// <summary>
        /// Returns the id of the first pipe network whose name equals name (case-sensitive), or
        /// ObjectId.Null if none matches.
        /// </summary>
        internal static ObjectId GetNetworkIdByName(string name)
        {
            var doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            var civDoc = CivilApplication.ActiveDocument;
            var database = doc.Database;
            ObjectId pipeNetwork = ObjectId.Null;
            using (Transaction tr = database.TransactionManager.StartTransaction())
            {
                ObjectIdCollection networkIds = civDoc.GetPipeNetworkIds();
                foreach (ObjectId id in networkIds)
                {
                    Network pn = tr.GetObject(id, OpenMode.ForRead) as Network;
                    // Stops at the first match; later networks with the same name are never
                    // returned.
                    if (pn.Name == name)
                    {
                        pipeNetwork = pn.ObjectId;
                        break;
                    }
                }
                tr.Commit();
            }
            return pipeNetwork;
        }

        /// <summary>
        /// Gathers the structure ids of every pipe network into one flat collection, grouped
        /// network by network.
        /// </summary>
        internal static ObjectIdCollection GetStructureIds()
        {
            var doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            var civDoc = CivilApplication.ActiveDocument;
            var db = doc.Database;
            ObjectIdCollection structureIds = new ObjectIdCollection();
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                ObjectIdCollection networkIds = civDoc.GetPipeNetworkIds();
                foreach (ObjectId id in networkIds)
                {
                    Network pipeNetwork = tr.GetObject(id, OpenMode.ForRead) as Network;
                    // Each network's structure ids are appended in turn; no de-duplication is
                    // needed because a structure belongs to only one network.
                    ObjectIdCollection ids = pipeNetwork.GetStructureIds();
                    foreach (ObjectId newId in ids)
                    {
                        structureIds.Add(newId);
                    }
                }
                tr.Commit();
            }
            return structureIds;
        }

        /// <summary>
        /// Same walk as GetStructureIds, but collects pipe ids from every network.
        /// </summary>
        internal static ObjectIdCollection GetPipeIds()
        {
            var doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            var civDoc = CivilApplication.ActiveDocument;
            var db = doc.Database;
            ObjectIdCollection pipeIds = new ObjectIdCollection();
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                ObjectIdCollection networkIds = civDoc.GetPipeNetworkIds();
                foreach (ObjectId id in networkIds)
                {
                    Network pipeNetwork = tr.GetObject(id, OpenMode.ForRead) as Network;
                    ObjectIdCollection ids = pipeNetwork.GetPipeIds();
                    foreach (ObjectId newId in ids)
                    {
                        pipeIds.Add(newId);
                    }
                }
                tr.Commit();
            }
            return pipeIds;
        }

        /// <summary>
        /// Returns structure names in the same order as GetStructureIds, one entry per structure,
        /// duplicates included.
        /// </summary>
        internal static List<string> GetStructureNames()
        {
            List<string> names = new List<string>();
            ObjectIdCollection ids = GetStructureIds();
            foreach (ObjectId id in ids)
            {
                // The name is resolved by Doc_Support.GetObjectNameFromId for each id.
                names.Add(Doc_Support.GetObjectNameFromId(id));
            }
            return names;
        }

        /// <summary>
        /// Returns the first structure across all networks whose name equals name, or ObjectId.Null
        /// when there is no match.
        /// </summary>
        internal static ObjectId GetStructureIdByName(string name)
        {
            var doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            var civDoc = CivilApplication.ActiveDocument;
            var db = doc.Database;
            ObjectId feature = ObjectId.Null;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                // The ids are collected by GetStructureIds, which starts its own transaction
                // inside this one; AutoCAD permits nested transactions.
                ObjectIdCollection featureIds = GetStructureIds();
                foreach (ObjectId id in featureIds)
                {
                    Structure StructureFeature = tr.GetObject(id, OpenMode.ForRead) as Structure;
                    // Names are compared exactly; when two networks contain structures with the
                    // same name, the one in the earlier network wins.
                    if (StructureFeature.Name == name)
                    {
                        feature = StructureFeature.ObjectId;
                        break;
                    }
                }
                tr.Commit();
            }
            return feature;
        }

        /// <summary>
        /// Returns the names of all parts lists in the drawing, sorted.
        /// </summary>
        internal static List<string> GetPartsListsNames()
        {
            var doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            var civDoc = CivilApplication.ActiveDocument;
            var db = doc.Database;
            List<string> names = new List<string>();

            PartsListCollection partsListSet = civDoc.Styles.PartsListSet;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                foreach (ObjectId pId in partsListSet)
                {
                    PartsList pl = tr.GetObject(pId, OpenMode.ForRead) as PartsList;
                    names.Add(pl.Name);
                }
                tr.Commit();
            }

            // Sorted with the default string comparer, so the order does not depend on how the
            // parts list set is stored.
            names.Sort();
            return names;
        }

        /// <summary>
        /// Returns the names of the families in the named parts list that belong to the given
        /// domain (pipe or structure), unsorted.
        /// </summary>
        internal static List<string> GetPartFamilyNames(string partsListName, DomainType domain)
        {
            var db = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database;
            var civDoc = CivilApplication.ActiveDocument;
            List<string> names = new List<string>();

            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                PartsList pl = tr.GetObject(civDoc.Styles.PartsListSet[partsListName], OpenMode.ForRead) as PartsList;
                // Filtering by domain keeps pipe families and structure families apart, because
                // one list holds both.
                foreach (ObjectId pfId in pl.GetPartFamilyIdsByDomain(domain))
                {
                    names.Add((tr.GetObject(pfId, OpenMode.ForRead) as PartFamily).Name);
                }
                tr.Commit();
            }
            return names;
        }

        /// <summary>
        /// Returns the size names of one family in one parts list, in the family's own index order.
        /// </summary>
        internal static List<string> GetPartSizeNames(string partsListName, string partFamilyName)
        {
            var db = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database;
            var civDoc = CivilApplication.ActiveDocument;
            List<string> names = new List<string>();

            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                PartsList pl = tr.GetObject(civDoc.Styles.PartsListSet[partsListName], OpenMode.ForRead) as PartsList;
                PartFamily pf = tr.GetObject(pl[partFamilyName], OpenMode.ForRead) as PartFamily;
                // Sizes are reached by index from 0 to PartSizeCount − 1, so the result follows
                // the family's internal order.
                for (int i = 0; i < pf.PartSizeCount; i++)
                {
                    names.Add((tr.GetObject(pf[i], OpenMode.ForRead) as PartSize).Name);
                }
                tr.Commit();
            }
            return names;
        }

        /// <summary>
        /// Returns true when the network is referenced anywhere: a pipe or structure shown in a
        /// profile or section view, a model-space catchment pointing to it, or a sample line group
        /// sampling it. Otherwise it returns false.
        /// </summary>
        internal static bool PipeNetworkIsused(ObjectId pipeNetworkId)
        {
            var doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            var civDoc = CivilApplication.ActiveDocument;
            var db = doc.Database;

            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                Network pipeNetwork = tr.GetObject(pipeNetworkId, OpenMode.ForRead) as Network;

                //Check to see if any features are actively showing
                ObjectIdCollection pipeFeatureIds = pipeNetwork.GetPipeIds();
                // Pipes are checked first; one pipe shown in any view is enough to return true.
                foreach (ObjectId id in pipeFeatureIds)
                {
                    Pipe feature = tr.GetObject(id, OpenMode.ForRead) as Pipe;
                    if (feature.GetProfileViewsDisplayingMe().Count > 0 || feature.GetSectionViewsDisplayingMe().Count > 0)
                    {
                        // Each early return aborts the transaction, because nothing was changed.
                        tr.Abort();
                        return true;
                    }
                }
                // Structures get the same profile-view and section-view test as pipes.
                var structFeatureIds = pipeNetwork.GetStructureIds();
                foreach (ObjectId id in structFeatureIds)
                {
                    Structure feature = tr.GetObject(id, OpenMode.ForRead) as Structure;
                    if (feature.GetProfileViewsDisplayingMe().Count > 0 || feature.GetSectionViewsDisplayingMe().Count > 0)
                    {
                        tr.Abort();
                        return true;
                    }
                }

                //Check to see if any catchments areas are using this network
                var modelSpaceId = SymbolUtilityServices.GetBlockModelSpaceId(db);
                // Catchments and sample line groups are found by scanning model space entities.
                BlockTableRecord modelSpace = tr.GetObject(modelSpaceId, OpenMode.ForRead) as BlockTableRecord;
                foreach (ObjectId id in modelSpace)
                {
                    // Reading the DXF class name from the ObjectId avoids opening every entity;
                    // only the two matching classes are opened.
                    string name = id.ObjectClass.Name;
                    if (name == "AeccDbCatchmentArea")
                    {
                        Catchment catchment = tr.GetObject(id, OpenMode.ForRead) as Catchment;
                        if (catchment.ReferencePipeNetworkId.Equals(pipeNetworkId))
                        {
                            tr.Abort();
                            return true;
                        }
                    }
                    if (name == "AeccDbSampleLineGroup")
                    {
                        // Opened for write with forceOpenOnLockedLayer true, so a sample line
                        // group on a locked layer can still be opened here.
                        SampleLineGroup sampleLineGroup = tr.GetObject(id, OpenMode.ForWrite, false, true) as SampleLineGroup;
                        var sources = sampleLineGroup.GetSectionSources();
                        foreach (SectionSource source in sources)
                        {
                            // Counts only a section source that is both this network and actually
                            // sampled; an unsampled source does not mark the network as used.
                            if (source.SourceId.Equals(pipeNetworkId) && source.IsSampled)
                            {
                                tr.Abort();
                                return true;
                            }
                        }
                    }
                }

                // Reached only when no reference was found; nothing was modified.
                tr.Commit();
            }
            return false;
        }

        /// <summary>
        /// Builds or refills a parts list called name from the source parts list, taking only the
        /// families and sizes in pipeTree and structureTree, in tree order. Family node text must
        /// equal a source family name, and child node text must equal a size name in that family.
        /// </summary>
        internal static void CreatedOrganizedPartsList(string name, ObjectId sourcePLId, TreeNodeCollection pipeTree, TreeNodeCollection structureTree, int nodeCount)
        {
            var doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            var civDoc = CivilApplication.ActiveDocument;
            var db = doc.Database;

            PartsListCollection partsListSet = civDoc.Styles.PartsListSet;
            ObjectId newPLId;
            // Reuses a parts list that already has this name instead of adding a duplicate.
            if (!partsListSet.Contains(name))
            {
                newPLId = partsListSet.Add(name);
            }
            else
            {
                newPLId = partsListSet[name];
            }

            // The meter limit is nodeCount; it ticks once per family node and once per size node,
            // so nodeCount is expected to be the total of both.
            ProgressMeter progressMeter = new ProgressMeter();
            progressMeter.SetLimit(nodeCount);

            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                // The source families are opened for write later in the loop, so the source list
                // is opened for write as well.
                PartsList sourcePartsList = tr.GetObject(sourcePLId, OpenMode.ForWrite) as PartsList;
                PartsList newPartsList = tr.GetObject(newPLId, OpenMode.ForWrite) as PartsList;

                // Pipe and structure family ids are read once and matched by name against the tree
                // nodes.
                ObjectIdCollection sPFIds = sourcePartsList.GetPartFamilyIdsByDomain(DomainType.Pipe);
                ObjectIdCollection sSFIds = sourcePartsList.GetPartFamilyIdsByDomain(DomainType.Structure);


                progressMeter.Start("Building Parts List...");

                // Each top-level pipe node names a family; its child nodes name the sizes to copy,
                // in the order wanted.
                foreach (TreeNode pipeFamilyNode in pipeTree)
                {
                    string guid = "";
                    progressMeter.MeterProgress();

                    // Add new PartFamily Item
                    foreach (ObjectId pfId in sPFIds)
                    {
                        PartFamily pf = tr.GetObject(pfId, OpenMode.ForWrite) as PartFamily;
                        // The family is matched by exact name against the node text; the inner
                        // loop breaks after the first match.
                        if (pf.Name == pipeFamilyNode.Text)
                        {
                            guid = pf.GUID;
                            // The family is added to the new list by GUID, and that GUID is then
                            // used to find the family copy inside the new list.
                            newPartsList.AddPartFamilyByGuid(DomainType.Pipe, guid);
                            ObjectIdCollection newPartFamilyIds = newPartsList.GetPartFamilyIdsByDomain(DomainType.Pipe);
                            PartFamily pNPF = pf;
                            // Searches the new list's pipe families for the copy with the same
                            // GUID and upgrades it to write so sizes can be added.
                            foreach (ObjectId newPfId in newPartFamilyIds)
                            {
                                pNPF = tr.GetObject(newPfId, OpenMode.ForRead) as PartFamily;
                                if (pNPF.GUID == pf.GUID)
                                {
                                    pNPF.UpgradeOpen();
                                    break;
                                }
                            }
                            // A source family with no sizes is left empty in the new list, and the
                            // search moves on to the next tree node.
                            if (pf.PartSizeCount <= 0)
                            {
                                break;
                            }

                            int sCount = 0;
                            foreach (TreeNode sizeNode in pipeFamilyNode.Nodes)
                            {
                                progressMeter.MeterProgress();
                                // The size is looked up by the node text in the source family; a
                                // name missing from that family throws and ends the method.
                                PartDataRecord sourceRecord = (tr.GetObject(pf[sizeNode.Text], OpenMode.ForRead) as PartSize).SizeDataRecord;

                                PartDataField[] fields = sourceRecord.GetAllDataFields();
                                // The filter record is built from the source family here, and its
                                // parameters are filled from the source size's data fields.
                                SizeFilterRecord tempRecord = new SizeFilterRecord(pf);

                                // Every data field is copied by its context and index; fields that
                                // have no matching parameter throw, and those are skipped
                                // silently.
                                foreach (PartDataField field in fields)
                                {
                                    try
                                    {
                                        (tempRecord.GetParamByContextAndIndex(field.Context, field.Index)).Value = field.Value;
                                    }
                                    catch
                                    {
                                    }
                                }

                                // The record and the source data record are disposed right after
                                // use, since they are only temporary.
                                pNPF.AddPartSize(tempRecord);
                                tempRecord.Dispose();
                                sourceRecord.Dispose();
                                sCount++;
                                // When adding a size does not raise the count to match sCount, for
                                // example because an identical size already exists, the loop
                                // stops.
                                if (pNPF.PartSizeCount != sCount)
                                {
                                    break;
                                }
                            }
                            // Runs from the last index to the first, so removing a size in the
                            // catch does not shift the indices still to be visited.
                            for (int i = pNPF.PartSizeCount - 1; i >= 0; i--)
                            {
                                PartSize existingPartSize = tr.GetObject(pNPF[i], OpenMode.ForWrite) as PartSize;
                                try
                                {
                                    // The size at index i is paired with the tree node at the same
                                    // index, then renamed and given the source size's data, styles
                                    // and pay items. With 3 sizes, i runs 2, 1, 0.
                                    string sizeName = pipeFamilyNode.Nodes[i].Text;
                                    PartSize sourcePartSize = tr.GetObject(pf[sizeName], OpenMode.ForRead) as PartSize;

                                    existingPartSize.Name = sizeName;
                                    existingPartSize.SizeDataRecord = sourcePartSize.SizeDataRecord;
                                    existingPartSize.PartStyleId = sourcePartSize.PartStyleId;
                                    existingPartSize.RulesStyleId = sourcePartSize.RulesStyleId;
                                    existingPartSize.MaterialStyleId = sourcePartSize.MaterialStyleId;
                                    existingPartSize.PayItems = sourcePartSize.PayItems;
                                }
                                catch
                                {
                                    // A size that has no matching node, or whose source size
                                    // cannot be found, is removed from the new family.
                                    pNPF.RemovePartSize(pNPF[i]);
                                }
                            }
                            // Ends the search through the source families once the matching family
                            // is done.
                            break;
                        }
                    }
                }

                // Structure families follow the same steps as pipes, with the differences noted
                // below.
                foreach (TreeNode structureFamilyNode in structureTree)
                {
                    // Nodes whose text contains "Null" are skipped, and source families named with
                    // "Null" are never matched.
                    if (!structureFamilyNode.Text.Contains("Null"))
                    {
                        string guid = "";
                        progressMeter.MeterProgress();
                        // Add new PartFamily Item
                        foreach (ObjectId sfId in sSFIds)
                        {
                            PartFamily sf = tr.GetObject(sfId, OpenMode.ForWrite) as PartFamily;
                            if (!sf.Name.Contains("Null") && sf.Name == structureFamilyNode.Text)
                            {
                                guid = sf.GUID;
                                newPartsList.AddPartFamilyByGuid(DomainType.Structure, guid);
                                ObjectIdCollection newPartFamilyIds = newPartsList.GetPartFamilyIdsByDomain(DomainType.Structure);
                                PartFamily sNSF = sf;
                                foreach (ObjectId newSfId in newPartFamilyIds)
                                {
                                    sNSF = tr.GetObject(newSfId, OpenMode.ForRead) as PartFamily;
                                    if (sNSF.GUID == sf.GUID)
                                    {
                                        sNSF.UpgradeOpen();
                                        break;
                                    }
                                }
                                if (sf.PartSizeCount <= 0)
                                {
                                    break;
                                }

                                int sCount = 0;
                                foreach (TreeNode sizeNode in structureFamilyNode.Nodes)
                                {
                                    progressMeter.MeterProgress();
                                    PartDataRecord sourceRecord = (tr.GetObject(sf[sizeNode.Text], OpenMode.ForRead) as PartSize).SizeDataRecord;

                                    PartDataField[] fields = sourceRecord.GetAllDataFields();
                                    // Unlike the pipe branch, the filter record here is built from
                                    // the new family copy and not from the source family.
                                    SizeFilterRecord tempRecord = new SizeFilterRecord(sNSF);

                                    // Only writable parameters are filled, each from the source
                                    // field with the same name; read-only parameters keep their
                                    // defaults.
                                    for (int i = 0; i < tempRecord.ParamCount; i++)
                                    {
                                        SizeFilterField p = tempRecord[i];
                                        if (!p.IsReadOnly)
                                        {
                                            foreach (PartDataField field in fields)
                                            {
                                                // Matching is by exact field name; if two fields
                                                // share a name, the last one wins.
                                                if (field.Name == p.Name)
                                                {
                                                    p.Value = field.Value;
                                                }
                                            }
                                        }
                                    }

                                    sNSF.AddPartSize(tempRecord);
                                    tempRecord.Dispose();
                                    sourceRecord.Dispose();

                                    sCount++;
                                    // Same guard as for pipes: the loop stops when a size was not
                                    // actually added.
                                    if (sNSF.PartSizeCount != sCount)
                                    {
                                        break;
                                    }
                                }
                                // Reverse pass, as for pipes: renames each size, copies its data,
                                // styles and pay items, and removes any size that has no usable
                                // node.
                                for (int i = sNSF.PartSizeCount - 1; i >= 0; i--)
                                {
                                    PartSize existingPartSize = tr.GetObject(sNSF[i], OpenMode.ForWrite) as PartSize;
                                    try
                                    {
                                        string sizeName = structureFamilyNode.Nodes[i].Text;
                                        PartSize sourcePartSize = tr.GetObject(sf[sizeName], OpenMode.ForRead) as PartSize;

                                        existingPartSize.Name = sizeName;
                                        existingPartSize.SizeDataRecord = sourcePartSize.SizeDataRecord;
                                        existingPartSize.PartStyleId = sourcePartSize.PartStyleId;
                                        existingPartSize.RulesStyleId = sourcePartSize.RulesStyleId;
                                        existingPartSize.MaterialStyleId = sourcePartSize.MaterialStyleId;
                                        existingPartSize.PayItems = sourcePartSize.PayItems;
                                    }
                                    catch
                                    {
                                        sNSF.RemovePartSize(sNSF[i]);
                                    }
                                }
                                // Only the first source family matching this node is processed.
                                break;
                            }
                        }
                    }
                }
                // One commit saves every family and size added in both passes; the meter is
                // stopped after the commit.
                tr.Commit();
                progressMeter.Stop();
            }
        }

        /// <summary>
        /// Copies the template XML to saveFile, stamps it, adds one CgPoints group per selected
        /// network with one CgPoint per structure, and saves it back to saveFile.
        /// </summary>
        internal static void StructuresToPointXML(ListBox.SelectedObjectCollection pipeNetworks, string templatePath, string saveFile)
        {
            var doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            var db = doc.Database;

            //Create new document based on the template
            File.Copy(templatePath, saveFile, true);
            // The copy overwrites any existing saveFile, so the saved file is the template plus
            // new points.
            XmlDocument doc2 = new XmlDocument();
            doc2.Load(saveFile);
            XmlElement xmlRootElement = doc2.DocumentElement;
            // Date and time are set as separate root attributes, and the Application element gets
            // the combined timestamp.
            xmlRootElement.SetAttribute("date", DateTime.Now.ToString("yyyy-MM-dd"));
            xmlRootElement.SetAttribute("time", DateTime.Now.ToString("HH:mm:ss"));
            // The root must contain Project and Application child elements; the indexer returns
            // null when one is missing, and the SetAttribute call then fails.
            xmlRootElement["Project"].SetAttribute("name", doc.Name);
            xmlRootElement["Application"].SetAttribute("timeStamp", DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss"));

            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                // Each selected item must be a string naming a pipe network; the name is resolved
                // through GetNetworkIdByName.
                foreach (string networkName in pipeNetworks)
                {
                    Network network = tr.GetObject(GetNetworkIdByName(networkName), OpenMode.ForRead) as Network;

                    // Elements are created in the LandXML 1.2 namespace, so they belong to the
                    // same namespace as a template whose default namespace is LandXML 1.2.
                    XmlElement cgPoints = doc2.CreateElement("CgPoints", "http://www.landxml.org/schema/LandXML-1.2");
                    xmlRootElement.AppendChild(cgPoints);
                    cgPoints.SetAttribute("name", networkName);

                    foreach (ObjectId structureId in network.GetStructureIds())
                    {
                        Structure structure = tr.GetObject(structureId, OpenMode.ForRead) as Structure;

                        XmlElement cgPoint = doc2.CreateElement("CgPoint", "http://www.landxml.org/schema/LandXML-1.2");
                        
                        cgPoint.SetAttribute("name", structure.Name);
                        
                        // Coordinates are written as "northing easting rim elevation" with
                        // invariant formatting, so decimal points stay periods in every locale.
                        // For example, 5000.5 2000.25 101.3.
                        cgPoint.InnerText = FormattableString.Invariant($"{structure.Northing} {structure.Easting} {structure.RimElevation}");                        
                        cgPoints.AppendChild(cgPoint);
                    }
                }
                tr.Commit();
            }

            // Saves over the copied template only after all networks have been written.
            doc2.Save(saveFile);
            Autodesk.AutoCAD.ApplicationServices.Core.Application.ShowAlertDialog("XML Export Complete.");
        }

        /// <summary>
        /// Builds the same CgPoint export as the template overload, but through the LandXML object
        /// model and without a template.
        /// </summary>
        internal static void StructuresToPointXML(ListBox.SelectedObjectCollection pipeNetworks, string saveFile)
        {
            var doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            var db = doc.Database;
            var civDoc = CivilApplication.ActiveDocument;

            // The LandXml object owns the XmlDocument; every element below is created against it,
            // and it is passed by reference.
            LandXml landxml = new LandXml();

            XmlDocument xmlDoc = landxml.xmlDoc;
            landxml.File = saveFile;      

            //LandXML environment
            //  Project
            Project proj = new LandXML.Project(ref xmlDoc);
            // The project name is the drawing's document name.
            proj.name = doc.Name;
            landxml.Project = proj;

            //  Application
            LandXML.Application app = null;
            app = new LandXML.Application(ref xmlDoc);
            landxml.Application = app;

            app.name = "AutoCAD Civil 3D";
            app.desc = "Civil 3D";
            app.manufacturer = "Autodesk, Inc.";
            app.version = "2022";
            app.manufacturerURL = "www.autodesk.com/civil";
            app.timeStamp = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss");

            //Units
            LandXML.Units units = null;

            // Units follow the Civil document's LandXML export setting. Only Foot and USSurveyFoot
            // are handled; for any other value no Units object is created or assigned.
            switch (civDoc.Settings.LandXMLSettings.Export.Data.ImperialUnits) 
            {
                // International foot: areas in square feet, lengths in feet, volumes in cubic
                // yards.
                case LandXMLLinearUnits.Foot:
                    units = new LandXML.Units(ref xmlDoc, LandXML.UnitType.Imperial);
                    landxml.Units = units;

                    units.setImperialElement(); 
                    units.areaUnit = "squareFoot";
                    units.linearUnit = "foot";
                    units.volumeUnit = "cubicYard";
                    units.temperatureUnit = "fahrenheit";
                    units.pressureUnit = "inchHG";
                    units.angularUnit = "decimal dd.mm.ss";
                    units.directionUnit = "decimal dd.mm.ss";
                    break;
                // Same as the foot case, except the linear unit is USSurveyFoot.
                case LandXMLLinearUnits.USSurveyFoot:
                    units = new LandXML.Units(ref xmlDoc, LandXML.UnitType.Imperial);
                    landxml.Units = units;

                    units.setImperialElement();
                    units.areaUnit = "squareFoot";
                    units.linearUnit = "USSurveyFoot";
                    units.volumeUnit = "cubicYard";
                    units.temperatureUnit = "fahrenheit";
                    units.pressureUnit = "inchHG";
                    units.angularUnit = "decimal dd.mm.ss";
                    units.directionUnit = "decimal dd.mm.ss";
                    break;
            }


            // Holds one CgPoints group per selected network, in selection order.
            List<CgPoints> cgp = new List<CgPoints>();

            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                foreach (string networkName in pipeNetworks)
                {
                    // A fresh group and point list are created for each network, so each network's
                    // points stay under its own name.
                    CgPoints cgp1 = new CgPoints(ref xmlDoc);
                    List<CgPoint> cgp1Collection = new List<CgPoint>();
                    Network network = tr.GetObject(GetNetworkIdByName(networkName), OpenMode.ForRead) as Network;
                    
                    cgp1.name = networkName;
                    foreach (ObjectId structureId in network.GetStructureIds())
                    {
                        
                        CgPoint pt = new CgPoint(ref xmlDoc, "CgPoint");
                        Structure structure = tr.GetObject(structureId, OpenMode.ForRead) as Structure;

                        pt.name = structure.Name;
                        // X holds the easting and Y the northing, and Z holds the rim elevation.
                        pt.X = structure.Easting;
                        pt.Y = structure.Northing;
                        pt.Z = structure.RimElevation;

                        // The coordinate text is written as Y X Z, that is northing easting
                        // elevation, with invariant formatting, which matches the template
                        // overload.
                        pt.Coordinates = FormattableString.Invariant($"{pt.Y} {pt.X} {pt.Z}");
                        cgp1Collection.Add(pt);
                    }
                    cgp1.CgPointCollection = cgp1Collection;
                    cgp.Add(cgp1);
                    
                }
                tr.Commit();
            }
            // The groups are handed to the LandXml object only after the transaction closes,
            // because every value was already copied into the points.
            landxml.CgPointsCollection = cgp;
            // The file is written from the collected project, application, units and point groups,
            // and the alert is shown only after this call returns.
            landxml.writeXmlFile();
            Autodesk.AutoCAD.ApplicationServices.Core.Application.ShowAlertDialog("XML Export Complete.");
        }

        }//End Networks_Support Class
    }//End Namespace
