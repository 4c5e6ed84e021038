/*
 * Lookup helpers for Civil 3D sample lines and their groups, each reading through its own
 * transaction on the active document's database. A sample line reaches its group through GroupId,
 * and groups are reached from alignments, so the alignment-level lookups walk every alignment of
 * the active Civil document. Other helpers read a line's station, the last line of a group, the
 * TIN or grid surfaces a group samples, its quantity takeoff mapping names, and whether any
 * section view group uses the group. No state is kept between calls.
 */
using System;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.Civil.ApplicationServices;
using Autodesk.Civil.DatabaseServices;
using AcApp = Autodesk.AutoCAD.ApplicationServices.Application;

namespace DalnoLio.Civil3D {
    internal class SampleLines_Support {
        /// <summary>
        /// Finds the alignment that owns the sample line by checking which alignment's sample line
        /// group ids contain the line's group. Returns the first match's name, or string.Empty when
        /// no alignment contains the group.
        /// </summary>
        internal static string GetSampleLineAlignmentName(ObjectId sampleLineId) {
            Database acCurDb = AcApp.DocumentManager.MdiActiveDocument.Database;
            CivilDocument acCivDoc = CivilApplication.ActiveDocument;
            string alignName = string.Empty;

            using (Transaction tr = acCurDb.TransactionManager.StartTransaction()) {
                SampleLine SL = tr.GetObject(sampleLineId, OpenMode.ForRead) as SampleLine;
                ObjectId groupId = SL.GroupId;

                // Only alignments listed by the Civil document are searched, so a group that none
                // of them holds yields no name.
                ObjectIdCollection alignIds = acCivDoc.GetAlignmentIds();
                foreach (ObjectId alignID in alignIds) {
                    Alignment alignment = tr.GetObject(alignID, OpenMode.ForRead) as Alignment;
                    ObjectIdCollection sampleGroupIds = alignment.GetSampleLineGroupIds();
                    if (sampleGroupIds.Contains(groupId)) {
                        alignName = alignment.Name;
                        break;
                    }
                }
                tr.Commit();
            }
            return alignName;
        }

        /// <summary>
        /// Gathers the sample line group ids of every alignment into one flat collection, in
        /// alignment order; the alignment ids are read before the transaction starts.
        /// </summary>
        internal static ObjectIdCollection GetSampleLineGroupIds() {
            Database acCurDb = AcApp.DocumentManager.MdiActiveDocument.Database;
            CivilDocument acCivDoc = CivilApplication.ActiveDocument;
            ObjectIdCollection alignIds = acCivDoc.GetAlignmentIds();
            ObjectIdCollection sampleLineGroupIds = new ObjectIdCollection();
            using (Transaction tr = acCurDb.TransactionManager.StartTransaction()) {
                foreach (ObjectId alignID in alignIds) {
                    Alignment alignment = tr.GetObject(alignID, OpenMode.ForRead) as Alignment;
                    ObjectIdCollection sampleGroupIds = alignment.GetSampleLineGroupIds();
                    foreach (ObjectId groupID in sampleGroupIds) {
                        sampleLineGroupIds.Add(groupID);
                    }
                }
                tr.Commit();
            }
            return sampleLineGroupIds;
        }

        /// <summary>
        /// Reads one sample line's Station value in its own short transaction.
        /// </summary>
        internal static double GetSampleLineRawStation(ObjectId sampleLineId) {
            Database db = AcApp.DocumentManager.MdiActiveDocument.Database;
            double rawStation;
            using (Transaction tr = db.TransactionManager.StartTransaction()) {
                SampleLine SL = tr.GetObject(sampleLineId, OpenMode.ForRead) as SampleLine;
                rawStation = SL.Station;
                tr.Commit();
            }
            return rawStation;
        }

        /// <summary>
        /// Returns the id of the group that holds the sample line; the surface and material helpers
        /// below follow the same GroupId link.
        /// </summary>
        internal static ObjectId GetSampleLineGroupIdFromSampleLine(ObjectId sampleLineId) {
            Database acCurDb = AcApp.DocumentManager.MdiActiveDocument.Database;
            ObjectId groupId = ObjectId.Null;
            using (Transaction tr = acCurDb.TransactionManager.StartTransaction()) {
                SampleLine SL = tr.GetObject(sampleLineId, OpenMode.ForRead) as SampleLine;
                groupId = SL.GroupId;
                tr.Commit();
            }
            return groupId;
        }

        /// <summary>
        /// The group must hold at least one sample line: the last id is taken at index Count - 1,
        /// so a group of 5 lines yields the id at index 4.
        /// </summary>
        internal static ObjectId GetLastSampleLineIdinGroup(ObjectId sampleLineGroupId) {
            Database acCurDb = AcApp.DocumentManager.MdiActiveDocument.Database;
            ObjectId sampleLineId = ObjectId.Null;

            using (Transaction tr = acCurDb.TransactionManager.StartTransaction()) {
                SampleLineGroup SLG = tr.GetObject(sampleLineGroupId, OpenMode.ForRead) as SampleLineGroup;
                var SLIds = SLG.GetSampleLineIds();
                sampleLineId = SLIds[SLIds.Count - 1];
                tr.Commit();
            }
            return sampleLineId;
        }

        /// <summary>
        /// Names come only from section sources that are TIN or grid surfaces and are marked as
        /// sampled; each matching surface is opened to read its name.
        /// </summary>
        internal static System.Collections.Generic.List<string> GetSampledSurfaceNames(ObjectId sampleLineId) {
            Database acCurDb = AcApp.DocumentManager.MdiActiveDocument.Database;
            System.Collections.Generic.List<string> surfNames = new System.Collections.Generic.List<string>();
            using (Transaction tr = acCurDb.TransactionManager.StartTransaction()) {
                SampleLine SL = tr.GetObject(sampleLineId, OpenMode.ForRead) as SampleLine;
                ObjectId idSLGroup = SL.GroupId;
                SampleLineGroup SLG = tr.GetObject(idSLGroup, OpenMode.ForWrite) as SampleLineGroup;
                SectionSourceCollection sources = SLG.GetSectionSources();
                foreach (SectionSource source in sources) {
                    if ((source.SourceType == SectionSourceType.TinSurface) || (source.SourceType == SectionSourceType.GridSurface)) {
                        if (source.IsSampled) {
                            Autodesk.Civil.DatabaseServices.Surface surface = tr.GetObject(source.SourceId, OpenMode.ForRead) as Autodesk.Civil.DatabaseServices.Surface;
                            surfNames.Add(surface.Name);
                        }
                    }
                }
                tr.Commit();
            }
            return surfNames;
        }

        /// <summary>
        /// Uses the same filter as GetSampledSurfaceNames but returns the source ids without
        /// opening the surfaces, so the two lists match item for item in the same order.
        /// </summary>
        internal static System.Collections.Generic.List<ObjectId> GetSampledSurfaceIds(ObjectId sampleLineId) {
            Database acCurDb = AcApp.DocumentManager.MdiActiveDocument.Database;
            System.Collections.Generic.List<ObjectId> surfIds = new System.Collections.Generic.List<ObjectId>();
            using (Transaction tr = acCurDb.TransactionManager.StartTransaction()) {
                SampleLine SL = tr.GetObject(sampleLineId, OpenMode.ForRead) as SampleLine;
                ObjectId idSLGroup = SL.GroupId;
                SampleLineGroup SLG = tr.GetObject(idSLGroup, OpenMode.ForWrite) as SampleLineGroup;
                SectionSourceCollection sources = SLG.GetSectionSources();
                foreach (SectionSource source in sources) {
                    if ((source.SourceType == SectionSourceType.TinSurface) || (source.SourceType == SectionSourceType.GridSurface)) {
                        if (source.IsSampled) {
                            surfIds.Add(source.SourceId);
                        }
                    }
                }
                tr.Commit();
            }
            return surfIds;
        }

        /// <summary>
        /// The result starts as an empty array and is replaced by whatever GetQTOMappingNames
        /// returns for the line's group; the read is done under a document lock.
        /// </summary>
        internal static string[] GetMaterialLists(ObjectId sampleLineId) {
            Document acDoc = AcApp.DocumentManager.MdiActiveDocument;
            Database acCurDb = acDoc.Database;
            string[] qtoPropNames = new string[0];
            using (DocumentLock docLock = acDoc.LockDocument()) {
                using (Transaction tr = acCurDb.TransactionManager.StartTransaction()) {
                    // Need to get sample line db to view its settings
                    SampleLine sampleLine = tr.GetObject(sampleLineId, OpenMode.ForRead) as SampleLine;
                    SampleLineGroup sampleLineGroup = tr.GetObject(sampleLine.GroupId, OpenMode.ForWrite) as SampleLineGroup;
                    qtoPropNames = sampleLineGroup.GetQTOMappingNames();
                    tr.Commit();
                }
            }
            return qtoPropNames;
        }

        /// <summary>
        /// Returns true when the group already has at least one section view group, and false
        /// otherwise.
        /// </summary>
        internal static bool SampleLineGroupIsUsed(
            ObjectId sampleLineGroupId) {
            Database acCurDb = AcApp.DocumentManager.MdiActiveDocument.Database;
            CivilDocument acCivDoc = CivilApplication.ActiveDocument;
            CorridorCollection corridors = acCivDoc.CorridorCollection;
            using (Transaction tr = acCurDb.TransactionManager.StartTransaction()) {
                SampleLineGroup SLG = tr.GetObject(sampleLineGroupId, OpenMode.ForRead) as SampleLineGroup;
                if (SLG.SectionViewGroups.Count > 0) {
                    return true;
                }

                tr.Commit();
            }
            return false;
        }
    }
}
