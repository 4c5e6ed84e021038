// Stand-in for the host's drawing unit settings (Autodesk.Civil.Settings.SettingsUnitZone), held with the drawing
// settings in the drawing.
namespace Autodesk.Civil.Settings
{
    public enum DrawingUnitType
    {
        Feet = 2,
        Meters = 6
    }

    public enum ImperialToMetricConversionType
    {
        InternationalFoot = 536870912,
        UsSurveyFoot = 1073741824
    }

    public partial class SettingsUnitZone
    {
        public DrawingUnitType DrawingUnits { get; set; } = DrawingUnitType.Feet;
        public ImperialToMetricConversionType ImperialToMetricConversion { get; set; } = ImperialToMetricConversionType.UsSurveyFoot;
    }

    public partial class SettingsDrawing
    {
        public SettingsUnitZone UnitZoneSettings { get; set; } = new SettingsUnitZone();
    }
}
