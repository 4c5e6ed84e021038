/*
 * Interactive command loop for editing control profiles, the profiles on an alignment named
 * "ZCP-<alignment>-...". ControlProfileEditor takes the alignment from the current selection or
 * asks for it. It then keeps offering keywords until eXit, Enter or cancel: Create hands off to
 * the support code, while Add, Remove, Elevation, Station and Copy first ask for one control
 * profile and a PVI station through SelectControlProfile and GetNumber. A PVI is read as an array
 * whose index 1 is the station and index 2 the elevation. After each change that succeeds, the
 * profile's PVIs are printed. CopyPVI shows a modal dialog to pick a target profile and how to set
 * the copied elevation.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.Civil.DatabaseServices;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DalnoLio.Civil3D
{
    public static class Profiles
    {
        /// <summary>
        /// Creates or edits the control profiles (ZCP-alignment-name) of the picked alignment
        /// </summary>
        /// <param name="defaultCsv">Control profile data file the creation offers by default</param>
        /// <param name="commandName">Command name, the help key</param>
        public static void ControlProfileEditor(string defaultCsv, string commandName)
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;

            // the alignment right-clicked, or picked now
            ObjectId alignId = ObjectId.Null;
            // When several alignments are selected, the last one found is used.
            foreach (ObjectId id in Acad.Doc_Support.GetSelection())
            {
                if (id.ObjectClass.DxfName == "AECC_ALIGNMENT")
                {
                    alignId = id;
                }
            }
            // The selection is cleared so it does not carry into the prompts that follow.
            Acad.Doc_Support.ClearSelection();
            if (alignId.IsNull)
            {
                alignId = Acad.Doc_Support.SelectObject("\nSelect Alignment: ", "\nNot an Alignment", new List<string> { "Alignment" }, false, true, true);
            }
            if (alignId.IsNull)
            {
                return;
            }
            // The alignment name forms the prefix that picks out its control profiles.
            string aliNm = Acad.Doc_Support.GetObjectNameFromId(alignId);

            while (true)
            {
                // The list is read again on each pass, so changes and new profiles show up. The
                // trailing dash keeps alignment "A1" from matching "ZCP-A10-x".
                List<string> ctrlNms = Profiles_Support.GetProfileNamesByAlignmentId(alignId).Where(n => n.StartsWith("ZCP-" + aliNm + "-")).ToList();
                ctrlNms.Sort();

                PromptKeywordOptions pko = new PromptKeywordOptions("");
                // With no control profiles, only Create and eXit are offered.
                pko.Message = ctrlNms.Count == 0 ? "\nNo control profiles on " + aliNm + ": " : "\nControl profiles of " + aliNm + ": ";
                pko.Keywords.Add("Create");
                if (ctrlNms.Count > 0)
                {
                    pko.Keywords.Add("Add");
                    pko.Keywords.Add("Remove");
                    pko.Keywords.Add("Elevation");
                    pko.Keywords.Add("Station");
                    pko.Keywords.Add("Copy");
                }
                pko.Keywords.Add("eXit");
                // eXit is the default, and an empty reply also ends the loop through the status
                // check below.
                pko.Keywords.Default = "eXit";
                pko.AllowNone = true;
                PromptResult pr = ed.GetKeywords(pko);
                if (pr.Status != PromptStatus.OK || pr.StringResult == "eXit")
                {
                    return;
                }

                if (pr.StringResult == "Create")
                {
                    // Control profile creation is left to the support code with the default data
                    // file, and the loop then lists the profiles again.
                    Profiles_Support.CreateControlProfiles(defaultCsv);
                    continue;
                }

                // the control profile to edit and one of its PVIs
                ObjectId profId = SelectControlProfile(ed, alignId, ctrlNms, "\nControl profile");
                if (profId.IsNull)
                {
                    continue;
                }
                double sta = GetNumber(ed, "\nPVI station: ");
                if (double.IsNaN(sta))
                {
                    continue;
                }
                // The PVI at the typed station, within 0.0001, or null when none matches. Add and
                // Elevation go ahead without a match.
                double[] pvi = Profiles_Support.ProfilePVIs(profId, false).FirstOrDefault(p => Math.Abs(p[1] - sta) < 0.0001);

                bool done = false;
                switch (pr.StringResult)
                {
                    case "Add":
                        double elev = GetNumber(ed, "\nPVI elevation: ");
                        // Cancelling the elevation prompt yields NaN, so nothing is added.
                        done = !double.IsNaN(elev) && Profiles_Support.AddProfilePVI(profId, new double[] { sta, elev });
                        break;
                    case "Remove":
                        // The PVI is removed by its exact stored station and elevation, not by the
                        // typed values.
                        done = pvi != null && Profiles_Support.RemoveProfilePVI(profId, new double[] { pvi[1], pvi[2] });
                        break;
                    case "Elevation":
                        double newElev = GetNumber(ed, "\nNew elevation: ");
                        done = !double.IsNaN(newElev) && Profiles_Support.ChangePVIElevAtStation(profId, sta, newElev);
                        break;
                    case "Station":
                        double newSta = GetNumber(ed, "\nNew station: ");
                        if (!double.IsNaN(newSta) && pvi != null)
                        {
                            // When the typed station is the profile's start and there are more
                            // than two PVIs, the first-PVI routine is used. For a profile starting
                            // at 100.0 with three PVIs, typing 100.0 takes that path, and any
                            // other station uses ChangePVIStation.
                            done = Math.Abs(Profiles_Support.GetProfileStartEndRawStation(profId)[0] - sta) < 0.0001 && Profiles_Support.ProfilePVIs(profId, false).Count > 2
                                ? Profiles_Support.ChangeFirstPVIStation(profId, newSta)
                                : Profiles_Support.ChangePVIStation(profId, sta, newSta);
                        }
                        break;
                    case "Copy":
                        // The source profile is left out of the copy targets.
                        done = pvi != null && CopyPVI(alignId, ctrlNms.Where(n => n != Acad.Doc_Support.GetObjectNameFromId(profId)).ToList(), pvi);
                        break;
                }

                // Each PVI prints as its station with equations and its elevation to two decimals.
                ed.WriteMessage(done ? "\n" + Acad.Doc_Support.GetObjectNameFromId(profId) + " PVIs:" : "\nNo PVI changed.");
                if (done)
                {
                    foreach (double[] p in Profiles_Support.ProfilePVIs(profId, false))
                    {
                        ed.WriteMessage("\n  " + Alignments_Support.GetStationWithEqAndPrecision(alignId, p[1]) + "  " + p[2].ToString("0.00"));
                    }
                }
            }
        }

        /// <summary>
        /// Copies a PVI to another control profile chosen in CopyPVIModalDialog, with a new elevation or offset from the source
        /// </summary>
        private static bool CopyPVI(ObjectId alignId, List<string> destNms, double[] pvi)
        {
            // The copy keeps the source station. Its elevation is the dialog's new value, or the
            // source elevation plus the dialog's offset, or else the source elevation unchanged.
            // For example, 812.50 with an offset of 1.25 gives 813.75. The result is false when
            // the dialog is cancelled or no target is chosen.
            using (CopyPVIModalDialog dialog = new CopyPVIModalDialog(destNms))
            {
                if (Application.ShowModalDialog(Application.MainWindow.Handle, dialog, false) != System.Windows.Forms.DialogResult.OK || dialog.Selection == null)
                {
                    return false;
                }
                double elev = pvi[2];
                if (dialog.UseNewValue)
                {
                    elev = dialog.NewValue;
                }
                else if (dialog.UseOsValue)
                {
                    elev += dialog.OsValue;
                }
                return Profiles_Support.AddProfilePVI(Profiles_Support.GetProfileIdByName(alignId, dialog.Selection), new double[] { pvi[1], elev });
            }
        }

        /// <summary>
        /// An empty reply takes the first profile in the sorted list, which is shown as the
        /// default, and a name not in the list returns a null id. ctrlNms must not be empty.
        /// </summary>
        private static ObjectId SelectControlProfile(Editor ed, ObjectId alignId, List<string> ctrlNms, string message)
        {
            PromptStringOptions pso = new PromptStringOptions(message + " <" + ctrlNms[0] + ">: ");
            pso.AllowSpaces = true;
            PromptResult pr = ed.GetString(pso);
            if (pr.Status != PromptStatus.OK)
            {
                return ObjectId.Null;
            }
            string name = pr.StringResult.Length == 0 ? ctrlNms[0] : pr.StringResult;
            if (!ctrlNms.Contains(name))
            {
                ed.WriteMessage("\n" + name + " is not a control profile of this alignment.");
                return ObjectId.Null;
            }
            return Profiles_Support.GetProfileIdByName(alignId, name);
        }

        /// <summary>
        /// Negative numbers are allowed, and a cancelled prompt yields NaN, which every caller
        /// checks.
        /// </summary>
        private static double GetNumber(Editor ed, string message)
        {
            PromptDoubleOptions pdo = new PromptDoubleOptions(message);
            pdo.AllowNegative = true;
            PromptDoubleResult pdr = ed.GetDouble(pdo);
            return pdr.Status == PromptStatus.OK ? pdr.Value : double.NaN;
        }
    }
}
