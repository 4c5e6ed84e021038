// Stand-in for the host's extended entity data and entity layers (Autodesk.AutoCAD.DatabaseServices): result buffers,
// Entity.XData, Entity.LayerId (the layer record of the entity's layer name), and 3D polylines.
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public partial class ResultBuffer : List<TypedValue>, System.IDisposable
    {
        public new ResultBufferEnumerator GetEnumerator() => new ResultBufferEnumerator(this);

        public TypedValue[] AsArray() => ToArray();

        /// <summary>
        /// This stub's Dispose does nothing, while AutoCAD's ResultBuffer frees its unmanaged
        /// result-buffer chain here.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public partial class ResultBufferEnumerator : IEnumerator
    {
        private readonly List<TypedValue> values;
        private int index = -1;

        internal ResultBufferEnumerator(List<TypedValue> values)
        {
            this.values = values;
        }

        public TypedValue Current => values[index];
        object IEnumerator.Current => Current;

        public bool MoveNext() => ++index < values.Count;

        public void Reset()
        {
            index = -1;
        }
    }

    public abstract partial class Entity
    {
        public ResultBuffer XData { get; set; }

        [XmlIgnore]
        public ObjectId LayerId
        {
            get
            {
                LayerTable layers = (LayerTable)Database.Find(Database.LayerTableId.Handle.Value);
                return layers.Has(Layer) ? layers[Layer] : ObjectId.Null;
            }
            set
            {
                Layer = ((LayerTableRecord)value.GetObject(OpenMode.ForRead)).Name;
            }
        }
    }

    public partial class Polyline3d : Curve
    {
    }
}
