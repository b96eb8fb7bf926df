/*
 * Declares part of a WinForms dialog that edits the rebar layout of a slab area. Horizontal and
 * vertical bars each get a diameter, pitch, start, remainder and chidori option, plus end shapes,
 * end lengths and joint length, and each has a matching lower-bar set. The constructor stores the
 * three collaborators passed in, and write-only properties configure the dialog before it is
 * shown. The editing state fields start empty or at defaults, and nothing in this part changes
 * them after that.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SYRALIO;

namespace RebarFactory
{
  public partial class frmSlabArea : Form
  {
    #region Controls

    /// <summary>
    /// Every control field has no initializer, so each stays null until something assigns it.
    /// </summary>
    private ErrorProvider err;
    private StatusStrip sts;
    private ToolStripStatusLabel sl;
    private OpenFileDialog ofd;
    private Label lblPrompt;
    private TextBox txtThickness;
    private Label lblThickness;
    private GroupBox grpHorizontal;
    private Label lblHDiameter;
    private TextBox txtMinLength;
    private Label lblMinLength;
    private TextBox txtMaxLength;
    private Label lblMaxLength;
    private TextBox txtLevel;
    private Label lblLevel;
    private CheckBox chkHChidori;
    private TextBox txtHRemain;
    private Label lblHRemain;
    private TextBox txtHStart;
    private Label lblHStart;
    private TextBox txtHPitch;
    private Label lblHPitch;
    private ComboBox cboHDiameter;
    private GroupBox grpHSep;
    private RadioButton rdoHSlabTable;
    private TextBox txtHSlabTable;
    private Label lblHSlabTable;
    private RadioButton rdoHMaxLength;
    private ComboBox cboHRightShape;
    private Label lblHRightShape;
    private ComboBox cboHLeftShape;
    private Label lblHLeftShape;
    private Button btnHSlabTable;
    private TextBox txtHJointLength;
    private Label lblHJointLength;
    private TextBox txtHRightLength;
    private Label lblHRightLength;
    private TextBox txtHLeftLength;
    private Label lblHLeftLength;
    private GroupBox grpHLowerBar;
    private GroupBox grpHLowerAssign;
    private TextBox txtHLowerJointLength;
    private Label lblHLowerJointLength;
    private TextBox txtHLowerRightLength;
    private Label lblHLowerRightLength;
    private TextBox txtHLowerLeftLength;
    private Label lblHLowerLeftLength;
    private ComboBox cboHLowerRightShape;
    private Label lblHLowerRightShape;
    private ComboBox cboHLowerLeftShape;
    private Label lblHLowerLeftShape;
    private TextBox txtHSpare;
    private Label lblHSpare;
    private TextBox txtHLowerStart;
    private Label lblHLowerStart;
    private TextBox txtHLowerPitch;
    private Label lblHLowerPitch;
    private ComboBox cboHLowerDiameter;
    private Label lblHLowerDiameter;
    private GroupBox grpVertical;
    private Label lblVAssign;
    private GroupBox grpVLowerAssign;
    private TextBox txtVLowerJointLength;
    private Label lblVLowerJointLength;
    private TextBox txtVLowerRightLength;
    private Label lblVLowerRightLength;
    private TextBox txtVLowerLeftLength;
    private Label lblVLowerLeftLength;
    private ComboBox cboVLowerRightShape;
    private Label lblVLowerRightShape;
    private ComboBox cboVLowerLeftShape;
    private Label lblVLowerLeftShape;
    private GroupBox grpVLowerBar;
    private TextBox txtVLowerStart;
    private Label lblVLowerStart;
    private TextBox txtVLowerPitch;
    private Label lblVLowerPitch;
    private ComboBox cboVLowerDiameter;
    private Label lblVLowerDiameter;
    private TextBox txtVJointLength;
    private Label lblVJointLength;
    private TextBox txtVRightLength;
    private Label lblVRightLength;
    private TextBox txtVLeftLength;
    private Label lblVLeftLength;
    private ComboBox cboVRightShape;
    private Label lblVRightShape;
    private ComboBox cboVLeftShape;
    private Label lblVLeftShape;
    private Button btnVSlabTable;
    private TextBox txtVSlabTable;
    private Label lblVSlabTable;
    private RadioButton rdoVMaxLength;
    private RadioButton rdoVSlabTable;
    private GroupBox grpVSep;
    private CheckBox chkVChidori;
    private TextBox txtVRemain;
    private Label lblVRemain;
    private TextBox txtVStart;
    private Label lblVStart;
    private TextBox txtVPitch;
    private Label lblVPitch;
    private ComboBox cboVDiameter;
    private Label lblVDiameter;
    private Label lblHAssign;
    private LinkLabel lnkCopyToHorizontal;
    private LinkLabel lnkCopyToVertical;
    private Button btnCancel;
    private Button btnUpdate;
    private TextBox txtVSpare;
    private Label lblVSpare;

    #endregion


    #region UserDefinitions

    /// <summary>
    /// These three hold the constructor arguments unchanged; nothing here checks them for null.
    /// </summary>
    private Rbf m_Rbf = null;
    private frmDesigner m_FormDesigner = null;

    private DrawingPanel m_Dp = null;

    /// <summary>
    /// Stays at -1 until the Index setter assigns a value.
    /// </summary>
    private int m_Index = -1;

    /// <summary>
    /// The source and object fields both start null, and nothing in this part sets them.
    /// </summary>
    private RectangleObject? m_Source = null;

    private RectangleObject? m_Object = null;

    /// <summary>
    /// Starts null; it is paired with m_IsMulti, which also starts off (false).
    /// </summary>
    private Rectangles? m_MultiObjects = null;

    private bool m_IsMulti = false;

    /// <summary>
    /// Starts as Both, so slabs of either type are covered until the value is changed.
    /// </summary>
    private SlabTypeEnum m_SlabType = SlabTypeEnum.Both;

    /// <summary>
    /// The dialog starts unchanged (false) and cancelled (true), so cancel is the default result.
    /// </summary>
    private bool m_Changed = false;

    private bool m_Cancel = true;

    /// <summary>
    /// Starts null, the usual designer container for components that need disposing.
    /// </summary>
    private IContainer components = null;

    #endregion


    #region Constructors

    public frmSlabArea(Rbf rbf, frmDesigner frm, DrawingPanel dp)
    {
      // ShowCancelButton dereferences btnCancel and btnUpdate, so the form relies on this call
      // having created them before that setter runs.
      InitializeComponent();

      m_Rbf = rbf;

      m_FormDesigner = frm;

      m_Dp = dp;
    } //frmSlabArea()

    /// <summary>
    /// Write-only, with no range check: any int, including a negative one, is stored into m_Index
    /// as given.
    /// </summary>
    public int Index
    {
      set
      {
        m_Index = value;
      }
    } //Index


    /// <summary>
    /// Write-only; it only records the flag and changes no controls by itself.
    /// </summary>
    public bool IsMulti
    {
      set
      {
        m_IsMulti = value;
      }
    } //IsMulti


    /// <summary>
    /// Each assignment redoes the button layout, so setting it again with the opposite value fully
    /// undoes the earlier setting.
    /// </summary>
    public bool ShowCancelButton
    {
      set
      {
        btnCancel.Visible = value;

        // With Cancel shown, Update is labelled OK and sits at x=450. With Cancel hidden, it moves
        // 65 pixels right to x=515 and gets its other label. The y position of 465 is the same in
        // both cases.
        if (value == true)
        {
          btnUpdate.Location = new Point(450, 465);
          btnUpdate.Text = "OK";
        }
        else
        {
          btnUpdate.Location = new Point(515, 465);
          btnUpdate.Text = "更新";
        }
      }
    } //bool ShowCancelButton

    #endregion

  } //Class frmSlabArea
} //Namespace RebarFactory
