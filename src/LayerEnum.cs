/*
 * Drawing layer names as an enum of 38 members in ordinal alphabetical order, with implicit values
 * 0 to 37 taken from their position.
 */
namespace RebarFactory
{
    using SYRALIO;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;

    public enum LayerEnum
    {
        BarLegend,
        Base,
        BaseBar,
        BaseHokyo,
        BaseJoint,
        BaseLine,
        BaseOther,
        BaseType,
        Beam,
        BeamHokyo,
        BeamJoint,
        BeamOther,
        BeamType,
        BlockOther,
        Dimension,
        ElevationLegend,
        HSlabArea,
        Integrated,
        IntegratedType,
        LowerMainBar,
        MidBar,
        Outline,
        Parts,
        Section,
        SlabArea,
        SlabBarH,
        SlabBarV,
        StandAlone,
        Stirrup,
        SubLine,
        TextBase,
        TextBeam,
        TextSlab,
        TextType,
        TransmitBar,
        UpperMainBar,
        VSlabArea,
        /// <summary>
        /// Being last, VentHole has the value 37; a member inserted in alphabetical order shifts
        /// the values of every member after it.
        /// </summary>
        VentHole,
    }
}
