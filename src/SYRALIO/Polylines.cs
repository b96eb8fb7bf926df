/*
 * Holds a panel's polylines. Copy adds a shifted clone, Move shifts the given polyline in place,
 * and SearchByLayer gathers those whose Layer equals one name exactly.
 */
namespace SYRALIO
{
    using System;

    /// <summary>The polylines of a panel.</summary>
    public partial class Polylines : ObjectCollection<PolylineObject>
    {
        public override object Clone()
        {
            // Polylines has no default pen settings to copy, so each item is simply cloned into a
            // new collection.
            return CloneInto(new Polylines(), p => p.Clone());
        }

        /// <summary>Adds a copy of polyline shifted by (dx, dy).</summary>
        public void Copy(PolylineObject polyline, float dx, float dy)
        {
            PolylineObject copy = polyline.Clone();
            copy.Move(dx, dy);
            Add(copy);
        }

        public void Move(PolylineObject polyline, float dx, float dy)
        {
            polyline.Move(dx, dy);
        }

        public Polylines SearchByLayer(string layer)
        {
            Polylines result = new Polylines();
            foreach (PolylineObject p in this) if (p.Layer == layer) result.Add(p);
            return result;
        }
    }
}
