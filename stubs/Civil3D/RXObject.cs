// Stand-in for the host's Autodesk.AutoCAD.Runtime.RXObject: the runtime class of a managed type.
using System;

namespace Autodesk.AutoCAD.Runtime
{
    public abstract partial class RXObject
    {
        public static RXClass GetClass(Type type) => RXClass.Of(type);
    }
}
