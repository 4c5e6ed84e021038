// Stand-in for the host's Autodesk.Civil.Settings: the drawing's settings, held in the drawing (object layers so far).
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.Civil.Settings;

namespace Autodesk.Civil.Settings
{
    public enum SettingsObjectLayerType
    {
        Alignment = 0,
        Profile = 1,
        Surface = 2,
        AlignmentTable = 3,
        Assembly = 4,
        Catchment = 5,
        Corridor = 6,
        CorridorSection = 7,
        FeatureLine = 8,
        GeneralSegmentLabel = 9,
        Grading = 10,
        GridSurface = 11,
        Interference = 12,
        Intersection = 13,
        MassHaulLine = 14,
        MatchLine = 15,
        MaterialSection = 16,
        Parcel = 17,
        ParcelSegment = 18,
        ParcelTable = 19,
        Pipe = 20,
        PointTable = 21,
        ProfileView = 22,
        SampleLine = 23,
        Section = 24,
        SectionView = 25,
        Sheet = 26,
        Structure = 27,
        Subassembly = 28,
        SurveyFigure = 29,
        TinSurface = 30,
        ViewFrame = 31
    }

    public enum ObjectLayerModifierType
    {
        None = 0,
        Prefix = 1,
        Suffix = 2
    }

    // the layer a kind of Civil object is put on, its name changed by a prefix or suffix (ModifierValue; '*' stands for the object's name)
    public partial class SettingsObjectLayer
    {
        public SettingsObjectLayerType ObjectType { get; set; }
        public string LayerName { get; set; } = "0";
        public ObjectLayerModifierType Modifier { get; set; }
        public string ModifierValue { get; set; } = "";
    }

    public partial class SettingsObjectLayers : List<SettingsObjectLayer>
    {
        // the setting of the kind; a kind with none yet gets one (layer 0, no modifier) kept in the drawing
        public SettingsObjectLayer GetObjectLayerSetting(SettingsObjectLayerType settingsType)
        {
            SettingsObjectLayer setting = this.FirstOrDefault(s => s.ObjectType == settingsType);
            if (setting == null)
            {
                setting = new SettingsObjectLayer { ObjectType = settingsType };
                Add(setting);
            }
            return setting;
        }
    }

    // the drawing's settings object
    public partial class SettingsDrawing : DBObject
    {
        public SettingsObjectLayers ObjectLayerSettings { get; set; } = new SettingsObjectLayers();
    }

    public partial class SettingsRoot
    {
        internal SettingsRoot(SettingsDrawing drawingSettings)
        {
            DrawingSettings = drawingSettings;
        }

        public SettingsDrawing DrawingSettings { get; }
    }
}

namespace Autodesk.Civil.ApplicationServices
{
    public sealed partial class CivilDocument
    {
        // the drawing's settings object (put in the drawing the first time it is asked for)
        public SettingsRoot Settings
        {
            get
            {
                SettingsDrawing drawing = Database.Objects.OfType<SettingsDrawing>().FirstOrDefault();
                if (drawing == null)
                {
                    drawing = new SettingsDrawing();
                    Database.Add(drawing, ObjectId.Null);
                }
                return new SettingsRoot(drawing);
            }
        }
    }
}
