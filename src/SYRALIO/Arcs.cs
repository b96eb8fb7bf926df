namespace SYRALIO
{
    using System;
    using System.Drawing;

    /// <summary>The arcs of a panel.</summary>
    public partial class Arcs : ObjectCollection<ArcObject>
    {
        public Arcs() { }

        public override object Clone()
        {
            return CloneInto(new Arcs(), a => a.Clone());
        }

        /// <summary>The first arc other than except with an end at point (within the tolerance), or null.</summary>
        public ArcObject SearchByEnd(string[] layers, PointF point, ArcObject except = null)
        {
            return Find(a => a != except && OnLayers(a, layers) &&
                (ObjectBase.Distance(a.Start, point) < ObjectBase.Tolerance || ObjectBase.Distance(a.End, point) < ObjectBase.Tolerance));
        }

        public Arcs SearchByLayer(string layer)
        {
            Arcs result = new Arcs();
            foreach (ArcObject a in this) if (a.Layer == layer) result.Add(a);
            return result;
        }
    }
}
