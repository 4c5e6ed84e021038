/*
 * Declares a feature-line support class that has no fields, and whose only member is an empty
 * public constructor. Creating an instance therefore does nothing and holds no state.
 */
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.EditorInput;
using AcBr = Autodesk.AutoCAD.BoundaryRepresentation;

using Autodesk.Civil.DatabaseServices;
using Autodesk.Civil.ApplicationServices;
using Autodesk.Civil.DatabaseServices.Styles;
using Autodesk.Civil;

namespace DalnoLio.Civil3D
{
  /// <summary>
  /// Class contains common feature line methods.
  /// </summary>
  class FeatureLines_Support
  {
    #region Class Constructors
    /// <summary>
    /// The body is empty, so construction has no side effects and needs no arguments.
    /// </summary>
    public FeatureLines_Support()
    {
    }
    #endregion // Class Constructors
  }
}
