/*
 * Declares two private enums nested in the designer form, one for commands and one for modes, each
 * with explicit values numbered from zero without gaps.
 */
#nullable disable
using System.Windows.Forms;

namespace RebarFactory;

public partial class frmDesigner : Form
{
    private enum SelectedCommandEnum
    {
        /// <summary>
        /// Neutral is zero, so an unassigned field of this type reads as Neutral.
        /// </summary>
        Neutral = 0,
        Add = 1,
        Edit = 2,
        Delete = 3,
        Move = 4,
        PMove = 5,
        Copy = 6,
        PCopy = 7
    }

    private enum SelectedModeEnum
    {
        /// <summary>
        /// BaseLine is zero, so it is this enum's default value.
        /// </summary>
        BaseLine = 0,
        SubLine = 1,
        OutlinePolygon = 2,
        Outline = 3,
        Integrated = 4,
        Beam = 5,
        Base = 6,
        StandAlone = 7,
        SlabArea = 8,
        HSlabArea = 9,
        VSlabArea = 10,
        Joint = 11,
        Hokyo = 12,
        BlockParts = 13,
        VentHole = 14,
        Text = 15
    }
}
