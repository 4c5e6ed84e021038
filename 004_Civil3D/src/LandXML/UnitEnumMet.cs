/*
 * Enumerations naming metric units for linear, area, diameter, volume, temperature and pressure
 * values. Member order sets each integer value, starting at 0.
 */
namespace LandXML
{
    internal enum metLinear
    {
        millimeter,
        centimeter,
        meter,
        kilometer
    }
    internal enum metArea
    {
        hectre,
        squareMeter,
        squareMillimeter,
        squareCentimeter
    }
    internal enum metDiameter
    {
        millimeter,
        centimeter,
        meter,
        kilometer,
    }
    internal enum metVolume
    {
        cubicMeter,
        liter,
        hectreMeter
    }
    internal enum metTempurature
    {
        celsius,
        kelvin
    }
    /// <summary>
    /// mmHG and millimeterHG are separate members, with the values 2 and 3.
    /// </summary>
    internal enum metPressure
    {
        HPA,
        milliBars,
        mmHG,
        millimeterHG
    }
}
