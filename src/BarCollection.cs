/*
 * Holds bars as a list and derives collection-wide values from them: deep copies, the highest and
 * lowest bar level, and a list of the bars' point objects.
 */
namespace RebarFactory
{
    using SYRALIO;
    using System.Collections.Generic;

    /// <summary>
    /// 鉄筋の集まり（UnitObject の上主筋・下主筋・腹筋・ベース補助筋）
    /// </summary>
    public partial class BarCollection : List<Bar>
    {
        public BarCollection() { }

        /// <summary>各鉄筋を点オブジェクトごと複製する</summary>
        public BarCollection Clone()
        {
            BarCollection bars = new BarCollection();
            // Each Bar.Clone also clones its point, so the copy shares no point objects with this
            // list.
            for (int i = 0; i < Count; i++) bars.Add(this[i].Clone());
            return bars;
        }

        /// <summary>最も高い鉄筋のレベル（基礎天端レベル + Y）。鉄筋が無ければ 0。</summary>
        public float GetTop()
        {
            if (Count == 0) return 0.0f;
            // Starting from float.MinValue lets the first bar always replace it. For example, bars
            // at footing level 1000 with Y 150 and Y 400 give 1400.
            float top = float.MinValue;
            for (int i = 0; i < Count; i++)
                if (this[i].FootingTopLevel + this[i].Y > top) top = this[i].FootingTopLevel + this[i].Y;
            return top;
        }

        /// <summary>最も低い鉄筋のレベル（基礎天端レベル + Y）。鉄筋が無ければ 0。</summary>
        public float GetBottom()
        {
            if (Count == 0) return 0.0f;
            float bottom = float.MaxValue;
            for (int i = 0; i < Count; i++)
                if (this[i].FootingTopLevel + this[i].Y < bottom) bottom = this[i].FootingTopLevel + this[i].Y;
            return bottom;
        }

        /// <summary>点オブジェクトの一覧（同じオブジェクトを参照する）</summary>
        public Points ToPoints()
        {
            Points points = new Points();
            for (int i = 0; i < Count; i++) points.Add(this[i].Point);
            return points;
        }
    }
}
