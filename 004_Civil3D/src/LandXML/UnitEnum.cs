/*
 * Enumerations naming imperial units for linear, area, diameter, volume, temperature and pressure
 * values, plus a unit-system choice and angle formats. Members get the default integer values,
 * starting at 0 in each enum.
 */
namespace LandXML
{
    internal enum UnitType
    {
        Imperial,
        Metric
    }
    internal enum impLinear
    {
        foot,
        USSurveyFoot,
        inch,
        mile
    }
    internal enum impArea
    {
        acre,
        squareFoot,
        squareInch,
        squareMiles
    }
    internal enum impDiameter
    {
        foot,
        USSurveyFoot,
        inch
    }
    internal enum impVolume
    {
        US_gallon,
        IMP_gallon,
        cubicInch,
        cubicFeet,
        cubicYard,
        acreFeet
    }
    internal enum impTempurature
    {
        fahrenheit,
        kelvin
    }
    internal enum impPressure
    {
        /// <summary>
        /// inchHG and inHG are separate members, with the values 0 and 1.
        /// </summary>
        inchHG,
        inHG
    }
    /// <summary>
    /// The angle formats are not split into imperial and metric sets.
    /// </summary>
    internal enum angularType
    {
        radians,
        grads,
        decimalDegrees,
        decimalDMS
    }
}
