/*
 * Hosts the rebar drawing designer and wires its start-up, shutdown and keyboard navigation around
 * a shared Rbf settings object and a DrawingPanel. On load it reads configuration, makes sure the
 * table and undo/redo folders and their template files are in place, fills the recent-file menu,
 * and sets up the panel's snapping and line patterns before drawing the base lines. Closing asks
 * for confirmation and writes the configuration, and the closed handler then releases the
 * background image and clears undo/redo files. Resize, Home and PageUp/PageDown all share
 * m_ZoomRatio, so any of them changes where the next zoom step starts from.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Management;
using System.IO;
using Microsoft.Win32;
using SYRALIO;

namespace RebarFactory
{
    public partial class frmDesigner : Form
    {
        #region コントロール
        private StatusStrip sts;
        private ToolStripStatusLabel slExplain;
        private ToolStripStatusLabel slCoordinate;
        private ToolStripStatusLabel slNote;
        private MenuStrip mnu;
        private ToolStripMenuItem mnuFile;
        private ToolStripMenuItem mnuView;
        private ToolStripMenuItem mnuEdit;
        private ToolStrip ts;
        private ToolStripButton tbtNew;
        private ToolStripButton tbtOpen;
        private ToolStripButton tbtSave;
        private ToolStripButton tbtOverWrite;
        private ToolStripButton tbtInfo;
        private ToolStripButton tbtGenerateBaseLines;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripDropDownButton tdbSelectArea;
        private ToolStripMenuItem tmnAreaMove;
        private ToolStripMenuItem tmnAreaCopy;
        private ToolStripMenuItem tmnAreaDelete;
        private ToolStripDropDownButton tdbSelectMulti;
        private ToolStripMenuItem tmnMultiMove;
        private ToolStripMenuItem tmnMultiCopy;
        private ToolStripMenuItem tmnMultiDelete;
        private ToolStripDropDownButton tdbSelectAll;
        private ToolStripMenuItem tmnAllMove;
        private ToolStripMenuItem tmnAllCopy;
        private ToolStripMenuItem tmnAllDelete;
        private ToolStripButton tbtStretch;
        private ToolStripMenuItem mnuNew;
        private ToolStripMenuItem mnuOpen;
        private ToolStripMenuItem mnuSave;
        private ToolStripMenuItem mnuOverWrite;
        private ToolStripMenuItem mnuInfo;
        private ToolStripMenuItem mnuGenerateBaseLines;
        private ToolStripMenuItem mnuImage;
        private ToolStripSeparator mnuSep0;
        private ToolStripMenuItem mnuConfig;
        private ToolStripMenuItem mnuLicenseKey;
        private ToolStripMenuItem mnuFooting;
        private ToolStripMenuItem mnuTable;
        private ToolStripSeparator mnuSep1;
        private ToolStripMenuItem mnuRecentFile0;
        private ToolStripMenuItem mnuRecentFile1;
        private ToolStripMenuItem mnuRecentFile2;
        private ToolStripSeparator mnuSep2;
        private ToolStripMenuItem mnuQuit;
        private ToolStripMenuItem mnuImageInsert;
        private ToolStripMenuItem mnuImageAdjust;
        private ToolStripMenuItem mnuImageDelete;
        private DrawingPanel dp;
        private TabControl tab;
        private TabPage tab0;
        private TabPage tab1;
        private TabPage tab2;
        private TabPage tab3;
        private GroupBox grpLayer;
        private RadioButton rdoBaseLine;
        private CheckBox chkBaseLine;
        private RadioButton rdoBlockParts;
        private CheckBox chkBlockParts;
        private RadioButton rdoHokyo;
        private CheckBox chkHokyo;
        private RadioButton rdoJoint;
        private CheckBox chkJoint;
        private RadioButton rdoUnit;
        private CheckBox chkUnit;
        private RadioButton rdoOutline;
        private CheckBox chkOutline;
        private RadioButton rdoSubLine;
        private CheckBox chkSubLine;
        private LinkLabel lnkCheckOff;
        private LinkLabel lnkCheckOn;
        private CheckBox chkCode;
        private RadioButton rdoText;
        private CheckBox chkText;
        private RadioButton rdoSlab;
        private CheckBox chkSlab;
        private GroupBox grpCommand;
        private Button btnDelete;
        private Button btnCopy;
        private Button btnMove;
        private Button btnEdit;
        private Button btnAdd;
        private ToolStripMenuItem mnuFootingFolder;
        private ToolStripMenuItem mnuFootingData;
        private ToolStripMenuItem mnuAssign;
        private ToolStripMenuItem mnuSum;
        private ToolStripMenuItem mnuDrawing;
        private ToolStripMenuItem mnuTool;
        private ToolStripMenuItem mnuHelp;
        private ToolStripMenuItem mnuManual;
        private ToolStripMenuItem mnuVersion;
        private ToolStripMenuItem mnuMeasure;
        private ToolStripMenuItem mnuDistanceFromLtoL;
        private ToolStripMenuItem mnuDistanceFromPtoP;
        private ToolStripMenuItem mnuAngle;
        private ToolStripMenuItem mnuArea;
        private ToolStripMenuItem mnuZoom;
        private ToolStripMenuItem mnuAreaZoom;
        private ToolStripMenuItem mnuDisplayAll;
        private ToolStripMenuItem mnuCustomerContractor;
        private ToolStripMenuItem mnuCustomer;
        private ToolStripMenuItem mnuContractor;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripDropDownButton tdbAssign;
        private ToolStripMenuItem tmnAssignUnit;
        private ToolStripMenuItem tmnAssignJoint;
        private ToolStripMenuItem tmnAssignBlockParts;
        private ToolStripMenuItem tmnAssignSlab;
        private ToolStripDropDownButton tdbSum;
        private ToolStripMenuItem tmnSumAll;
        private ToolStripMenuItem tmnSumUnit;
        private ToolStripMenuItem tmnSumJoint;
        private ToolStripMenuItem tmnSumHokyo;
        private ToolStripMenuItem tmnSumSlab;
        private ToolStripMenuItem tmnSumUnitParts;
        private ToolStripMenuItem tmnSumBlockParts;
        private ToolStripDropDownButton tdbDrawing;
        private ToolStripMenuItem tmnConstructionDrawing;
        private ToolStripMenuItem tmnProductsDrawing;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripDropDownButton tdbMeasure;
        private ToolStripMenuItem tmnDistanceFromPtoP;
        private ToolStripMenuItem tmnDistanceFromLtoL;
        private ToolStripMenuItem tmnAngle;
        private ToolStripMenuItem tmnArea;
        private ToolStripDropDownButton tdbZoom;
        private ToolStripMenuItem tmnAreaZoom;
        private ToolStripMenuItem tmnDisplayAll;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripButton tbtUndo;
        private ToolStripButton tbtRedo;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripLabel tslSnap;
        private ToolStripComboBox tcbSnap;
        private ToolStripLabel tslRemain;
        private ToolStripMenuItem mnuShowAll;
        private ToolStripMenuItem mnuHideAll;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripMenuItem mnuShowBaseLine;
        private ToolStripMenuItem mnuShowSubLine;
        private ToolStripMenuItem mnuShowOutline;
        private ToolStripMenuItem mnuShowUnit;
        private ToolStripMenuItem mnuShowJoint;
        private ToolStripMenuItem mnuShowHokyo;
        private ToolStripMenuItem mnuShowBlockParts;
        private ToolStripMenuItem mnuShowSlab;
        private ToolStripMenuItem mnuShowText;
        private ToolStripMenuItem mnuShowCode;
        private ToolStripMenuItem mnuSelectArea;
        private ToolStripMenuItem mnuAreaMove;
        private ToolStripMenuItem mnuAreaCopy;
        private ToolStripMenuItem mnuAreaDelete;
        private ToolStripMenuItem mnuSelectMulti;
        private ToolStripMenuItem mnuSelectAll;
        private ToolStripMenuItem mnuAllMove;
        private ToolStripMenuItem mnuAllCopy;
        private ToolStripMenuItem mnuAllDelete;
        private ToolStripMenuItem mnuMultiMove;
        private ToolStripMenuItem mnuMultiCopy;
        private ToolStripMenuItem mnuMultiDelete;
        private ToolStripMenuItem mnuLock;
        private ToolStripMenuItem mnuSetLock;
        private ToolStripMenuItem mnuReleaseLock;
        private ToolStripMenuItem mnuStretch;
        private ToolStripDropDownButton tdbLock;
        private ToolStripMenuItem tmnSetLock;
        private ToolStripMenuItem tmnReleaseLock;
        private ToolStripMenuItem mnuDelete;
        private ToolStripMenuItem mnuDeleteUnit;
        private ToolStripMenuItem mnuDeleteJoint;
        private ToolStripMenuItem mnuDeleteHokyo;
        private ToolStripMenuItem mnuDeleteBlockParts;
        private ToolStripMenuItem mnuDeleteSlab;
        private ToolStripMenuItem mnuAssignUnit;
        private ToolStripMenuItem mnuAssignJoint;
        private ToolStripMenuItem mnuAssignBlockParts;
        private ToolStripMenuItem mnuAssignSlab;
        private ToolStripMenuItem mnuSumAll;
        private ToolStripMenuItem mnuSumUnit;
        private ToolStripMenuItem mnuSumUnitParts;
        private ToolStripMenuItem mnuSumJoint;
        private ToolStripMenuItem mnuSumHokyo;
        private ToolStripMenuItem mnuSumBlockParts;
        private ToolStripMenuItem mnuSumSlab;
        private ToolStripMenuItem mnuConstructionDrawing;
        private ToolStripMenuItem mnuProductsDrawing;
        private ToolTip tip;
        private OpenFileDialog ofd;
        private SaveFileDialog sfd;
        private FolderBrowserDialog fbd;
        private PrintDocument pd;
        private System.Windows.Forms.Timer tm;
        private ContextMenuStrip ctmUnit;
        private ToolStripMenuItem ctmIntegrated;
        private ToolStripMenuItem ctmBeam;
        private ToolStripMenuItem ctmBase;
        private ContextMenuStrip ctmSlab;
        private ToolStripMenuItem ctmSlabArea;
        private ToolStripMenuItem ctmHSlabArea;
        private ToolStripMenuItem ctmVSlabArea;
        private ContextMenuStrip ctmOutline;
        private ToolStripMenuItem ctmPolygon;
        private ToolStripMenuItem ctmLine;
        private ContextMenuStrip ctmMove;
        private ToolStripMenuItem ctmPMove;
        private ToolStripMenuItem ctmNMove;
        private ContextMenuStrip ctmCopy;
        private ToolStripMenuItem ctmPCopy;
        private ToolStripMenuItem ctmNCopy;
        private ToolStripMenuItem mnuJointTable;
        private ToolStripMenuItem mnuSlabTable;
        private ToolStripMenuItem mnuBlockPartsTable;
        private ToolStripMenuItem mnuBarPartsTable;
        private ToolStripMenuItem mnuPartsInfo;
        private ToolStripMenuItem mnuUnitInfo;
        private ToolStripMenuItem mnuCutLength;
        private CheckBox chkImage;
        private ToolStripMenuItem mnuShowImage;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripSeparator toolStripSeparator8;
        private ToolStripMenuItem mnuUndo;
        private ToolStripMenuItem mnuRedo;
        private ToolStripMenuItem mnuTutorialVideo;
        private ToolStripMenuItem mnuParameter;
        private ToolStripMenuItem mnuInquiry;
        private ToolStripButton tbt3D;
        private ToolStripMenuItem mnu3D;
        private ToolStripMenuItem mnuImportCsv;
        #endregion

        #region フィールド
        /// <summary>
        /// Settings and file helper supplied by the constructor; the load, closing and closed
        /// handlers all call into it, so it must not be null when the form is shown.
        /// </summary>
        private Rbf m_Rbf = null;
        private SelectedModeEnum m_Mode = SelectedModeEnum.BaseLine;
        private SelectedCommandEnum m_Command = SelectedCommandEnum.Neutral;
        private LayerEnum m_Layer = LayerEnum.BaseLine;
        /// <summary>
        /// Stays null until frmDesigner_Load creates it from the undo and redo folders, so anything
        /// reading Urm before the form loads gets null.
        /// </summary>
        private UndoRedoManager m_Urm = null;
        private string m_FileName = string.Empty;
        private Font m_Font = new Font("ＭＳ ゴシック", 9);
        private frmParts m_FormParts = null;
        private frmLayoutBlockParts m_FormLayoutBlockParts = null;
        private frmLocation m_FormLocation = null;
        private frmSelectFooting m_FormSelectFooting = null;
        private frmSlabArea m_FormSlabArea = null;
        private frmSlabBars m_FormSlabBars = null;
        private frm3D m_Form3D = null;
        /// <summary>
        /// Background image; the closed handler disposes it when it is not null.
        /// </summary>
        private Image m_Image = null;
        private string m_ImageFile = string.Empty;
        private Point m_ImagePoint1 = Point.Empty;
        private Point m_ImagePoint2 = Point.Empty;
        private Point m_ImageBase1 = Point.Empty;
        private Point m_ImageBase2 = Point.Empty;
        private float m_ImageRatio = 1.0f;
        private float m_PrevX = 0;
        private float m_PrevY = 0;
        private string m_PrevParts = string.Empty;
        private string m_PrevExtract = string.Empty;
        private LineObject m_OutlineClone = null;
        private PolygonObject m_OutlinePolygonClone = null;
        private LineObject m_UnitTypeClone = null;
        private LineObject m_UnitClone = null;
        private RectangleObject m_SlabClone = null;
        /// <summary>
        /// Current zoom factor handed to dp.Zoom; Resize and Home reset it to 1, and the key
        /// handler keeps it between 0.1 and 20.
        /// </summary>
        private float m_ZoomRatio = 1;
        /// <summary>
        /// Step factor for PageUp, which multiplies the ratio by it, and PageDown, which divides by
        /// it; starting from 1, two PageUp presses give 1.2 and then 1.44.
        /// </summary>
        private float m_ZoomUnit = 1.2F;
        /// <summary>
        /// Distance passed to dp.Shift for each arrow key press, with the sign set per direction in
        /// ProcessCmdKey.
        /// </summary>
        private float m_Delta = 500;
        private bool m_AvoidLayerStatusChanged = false;
        #endregion

        #region プロパティ
        /// <summary>
        /// Read-only access to the undo/redo manager, which is null until the load handler has run.
        /// </summary>
        public UndoRedoManager Urm 
        {
            get { return m_Urm; }
        }
        #endregion

        #region 初期化
        private IContainer components = null;

        /// <summary>
        /// InitializeComponent builds the controls first, and rbf is only stored; it is not used
        /// until the Load event fires.
        /// </summary>
        public frmDesigner(Rbf rbf)
        {
            InitializeComponent();
            m_Rbf = rbf;
        }
        #endregion

        #region フォームイベント
        /// <summary>
        /// ロード時イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmDesigner_Load(object sender, EventArgs e)
        {
            // Any failure during start-up is shown as a warning rather than closing the form, and
            // the finally block still runs AddHandler, so event handlers are attached even after a
            // partial setup.
            try
            {
                // The title starts with the product name and the new-document marker, because no
                // file is open yet.
                Text = Application.ProductName + ":新規";

                // ．ﾚｼﾞｽﾄﾘを登録
                if (!m_Rbf.HasRegistryKey()) m_Rbf.LinkExtToApp();
                // ﾌｧｲﾙを選択しないでﾌﾟﾛｸﾞﾗﾑが起動した時に、設定から初期値をｾｯﾄ
                m_Rbf.ReadConfig();

                // An empty user name means no configuration has been entered yet, so the
                // configuration menu handler is called directly before the folder checks that rely
                // on those settings.
                if (m_Rbf.UserName == string.Empty)
                {
                    MessageBox.Show("初期設定を行って下さい。", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    mnuConfig_Click(this, EventArgs.Empty);
                }

                string src;
                string dst;
                // The footing folder list is copied from the program folder only when the table
                // folder exists and has no copy yet; the File.Exists guard means an existing file
                // is never replaced, even though the overwrite flag is true.
                if (Directory.Exists(m_Rbf.TableFolder))
                {
                    src = Application.StartupPath + @"\FootingFolder.xml";
                    dst = m_Rbf.TableFolder + @"\FootingFolder.xml";
                    if (!File.Exists(dst)) File.Copy(src, dst, true);
                }
                else { MessageBox.Show("ﾃｰﾌﾞﾙﾌｫﾙﾀﾞが見つかりません。", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning); }

                // UndoRedoManagerのﾌｧｲﾙ保存ﾌｫﾙﾀﾞを作成する
                m_Rbf.CreateUndoRedoFolder();
                // The folders are created on the line above first, because the manager is given
                // their paths and works with files in them.
                m_Urm = new UndoRedoManager(m_Rbf.UndoFolder, m_Rbf.RedoFolder);
                m_Rbf.CopyBaseInfo();
                m_Rbf.CopyDefaultSetting();
                m_Rbf.CopyFootingTemplate();
                m_Rbf.ReadPalette();
                m_Rbf.ReadParameter();

                m_Rbf.SetCustomerList();
                m_Rbf.SetContractorList();
                // The snap combo box starts on its first entry.
                tcbSnap.SelectedIndex = 0;

                // ﾌｧｲﾙ一覧を読込
                List<string> file = m_Rbf.RecentFiles;
                // The newest recent file is the last element of the list, so item 0 shows
                // file[Count-1]; with five entries the three menu items show indexes 4, 3 and 2.
                // Text holds the name without its extension, Tag the full path, and the separator
                // appears only when at least one entry exists.
                if (file.Count > 0)
                {
                    mnuSep1.Visible = true;
                    mnuRecentFile0.Visible = true;
                    mnuRecentFile0.Text = Rbf.GetFileNameWithoutExt(file[file.Count - 1]);
                    mnuRecentFile0.Tag = file[file.Count - 1];
                }
                if (file.Count > 1)
                {
                    mnuRecentFile1.Visible = true;
                    mnuRecentFile1.Text = Rbf.GetFileNameWithoutExt(file[file.Count - 2]);
                    mnuRecentFile1.Tag = file[file.Count - 2];
                }
                if (file.Count > 2)
                {
                    mnuRecentFile2.Visible = true;
                    mnuRecentFile2.Text = Rbf.GetFileNameWithoutExt(file[file.Count - 3]);
                    mnuRecentFile2.Tag = file[file.Count - 3];
                }

                // The panel starts in neutral mode with every snap kind turned on and with dot,
                // dash and dash-dot patterns taken from Rbf.
                dp.Mode = ModeEnum.Neutral;
                dp.SnapPointObject = true;
                dp.SnapLineEnd = true;
                dp.SnapPolygonVertex = true;
                dp.SnapCrossPoint = true;
                dp.SnapPolygonSideCrossPoint = true;
                dp.DotPattern = Rbf.DotPattern;
                dp.DashPattern = Rbf.DashPattern;
                dp.DashDotPattern = Rbf.DashDotPattern;

                DrawBaseLine();
                // Drawing the base lines marks the panel as changed, so the flag is cleared here;
                // otherwise the closing handler would warn about unsaved changes on a file that
                // was never edited.
                dp.Changed = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                AddHandler();
            }
        }

        /// <summary>
        /// Runs once the form is visible, so the new-version notice appears over the loaded
        /// designer; a failed check is only reported as a warning.
        /// </summary>
        private void frmDesigner_Shown(object sender, EventArgs e)
        {
            try
            {
                if (Rbf.ExistNewVersion())
                {
                    MessageBox.Show("最新版がﾘﾘｰｽされています。ｳｪﾌﾞｻｲﾄをご覧下さい。\r\n https://vendor.example/", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        
        /// <summary>
        /// ﾘｻｲｽﾞｲﾍﾞﾝﾄ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmDesigner_Resize(object sender, EventArgs e)
        {
            // Resets the view after a resize: Zoom is called at the origin with ratio 0 and the
            // same 1.2/0.833 factors the keys use, the X/Y offsets go back to 0, and m_ZoomRatio
            // returns to 1 so the next PageUp starts from 1.
            Point or = Point.Empty;
            dp.Zoom(or, 0f, 1.2f, 0.833f);
            dp.X = 0;
            dp.Y = 0;
            m_ZoomRatio = 1;
        }
        
        /// <summary>
        /// ﾌｫｰﾑｸﾛｰｼﾞﾝｸﾞ時ﾊﾝﾄﾞﾗ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmDesigner_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // Unsaved changes get a discard-and-quit warning, while a clean document gets a
                // plain quit prompt; either way Cancel sets e.Cancel to keep the form open.
                if (dp.Changed)
                {
                    DialogResult res = MessageBox.Show("ﾃﾞｰﾀは変更されています。\n変更を破棄してｱﾌﾟﾘｹｰｼｮﾝを終了します。\nよろしいですか？", Application.ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                    if (res == DialogResult.Cancel)
                    {
                        e.Cancel = true;
                        // Returning from inside try still runs the finally block, so the
                        // configuration is written even when the user cancels closing.
                        return;
                    }
                }
                else
                {
                    DialogResult res = MessageBox.Show("ｱﾌﾟﾘｹｰｼｮﾝを終了します。\nよろしいですか？", Application.ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                    if (res == DialogResult.Cancel)
                    {
                        e.Cancel = true;
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                // Configuration is written here only when a company name is set.
                if (m_Rbf.CompanyName != string.Empty) m_Rbf.WriteConfig();
            }
        }
        
        /// <summary>
        /// ﾌｫｰﾑｸﾛｰｽﾞﾄﾞ時ﾊﾝﾄﾞﾗ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmDesigner_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                // Releases the background image, removes the undo/redo files created during the
                // session, then writes the configuration again, this time without the company name
                // check.
                if (m_Image != null) m_Image.Dispose();
                m_Rbf.DeleteUndoRedoFiles();
                m_Rbf.WriteConfig();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        #endregion
        /// <summary>
        /// key代理ﾊﾝﾄﾞﾗ
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="keyData"></param>
        /// <returns></returns>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // r starts from the current zoom ratio, and each zoom branch turns it into the new
            // value.
            float r = 1.0f;
            r = m_ZoomRatio;

            // The screen mouse position is converted to panel client coordinates, so zooming
            // centres on the cursor.
            Point p = (dp as Control).PointToClient(new Point(MousePosition.X, MousePosition.Y));
            // Masking with Keys.KeyCode strips Shift, Ctrl and Alt, so for example Ctrl+PageUp
            // still zooms in.
            Keys keyCode = keyData & Keys.KeyCode;

            // Home has the same effect as a resize, except that Zoom gets the cursor point instead
            // of the origin.
            if (keyCode == Keys.Home)
            {
                dp.Zoom(p, 0, 1.2f, 0.833f);
                dp.X = 0;
                dp.Y = 0;
                m_ZoomRatio = 1;
            }
            else if (keyCode == Keys.PageUp)
            {
                // The ratio is multiplied by 1.2 and snapped to exactly 1 when within 0.1 of it,
                // which removes float drift: 0.833 times 1.2 gives about 0.9996, which becomes
                // 1.0. The result is capped at 20.
                r = r * m_ZoomUnit;
                if (Math.Abs(r - 1.0) < 0.1) r = 1.0f;
                if (r > 20.0) r = 20.0f;
                dp.Zoom(p, r, 1.2f, 0.833f);
                m_ZoomRatio = r;
            }
            else if (keyCode == Keys.PageDown)
            {
                // The ratio is divided by 1.2 with the same snap to 1, and floored at 0.1; from 1
                // it becomes 0.833, which is 0.167 from 1 and so is kept.
                r = r * (1 / m_ZoomUnit);
                if (Math.Abs(r - 1.0) < 0.1) r = 1.0f;
                if (r < 0.1) r = 0.1f;
                dp.Zoom(p, r, 1.2f, 0.833f);
                m_ZoomRatio = r;
            }
            else if (keyCode == Keys.Left)
            {
                // Left and Right shift the view horizontally by opposite signs of m_Delta, and Up
                // and Down do the same vertically; the panel's Shift method decides how the sign
                // maps to the direction on screen.
                dp.Shift(m_Delta, 0);
            }
            else if (keyCode == Keys.Right)
            {
                dp.Shift(-m_Delta, 0);
            }
            else if (keyCode == Keys.Up)
            {
                dp.Shift(0, -m_Delta);
            }
            else if (keyCode == Keys.Down)
            {
                dp.Shift(0, m_Delta);
            }
            else
            {
                // Keys not handled above, including F1, are passed on to the base handler.
                return base.ProcessCmdKey(ref msg, keyData);
            }
            // Only the keys handled above reach this repaint.
            dp.Refresh();
            
            // Returning true marks the key as handled, so the focused control does not also act on
            // it, for example by moving focus with the arrow keys.
            return true;
        }
    }
}
