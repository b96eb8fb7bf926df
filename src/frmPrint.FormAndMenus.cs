/*
 * Builds and runs the print-layout window for one plan drawing, as either product sheets or
 * assignment sheets. On load it sorts the plan panel's lines, points and rectangles into unit,
 * joint, other and slab lists, sizes the paper against the tab area, reads the frame, and fills
 * tab pages with drawing and table panels. The paper's placement on screen is held in m_LeftTop,
 * m_Ratio and m_ZoomRatio. Paper dragging and wheel zoom change those values, and tp_Paint
 * repositions panels when they differ from the cached m_Updated* values. The mouse handlers share
 * m_OperationMode, which switches between adding a panel, dragging the paper and moving a group of
 * panels. A right-click stores m_ContextPanel and m_ContextPoint, which the panel menu commands
 * then act on; layouts can be saved, reopened and printed one tab at a time.
 */
namespace RebarFactory
{
    using SYRALIO;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Printing;
    using System.IO;
    using System.Windows.Forms;

    public partial class frmPrint
    {
        #region コンストラクタ・フィールド

        /// <summary>
        /// 割付図（isProducts = false）または製品図（true）の印刷レイアウト
        /// </summary>
        /// <param name="rbf">設定</param>
        /// <param name="dp">平面図のパネル</param>
        /// <param name="fileName">平面図のファイル(*.rbf)</param>
        /// <param name="isProducts">製品図</param>
        /// <param name="showImage">インポート図面を表示する</param>
        public frmPrint(Rbf rbf, DrawingPanel dp, string fileName, bool isProducts, bool showImage)
        {
            // The designer controls are created first, and AddHandler is called last, so any
            // handler it attaches finds the lists and settings already set.
            InitializeComponent();

            m_Rbf = rbf;
            m_Dp = dp;
            m_PlanFileName = fileName;
            m_IsProducts = isProducts;
            m_ShowImage = showImage;

            // These lists start empty and are filled by CollectObjects during Load, not here.
            m_Layouts = new List<Layout>();
            m_UnitList = new List<UnitObject>();
            m_JointList = new List<PointObject>();
            m_OtherList = new List<PointObject>();
            m_SlabList = new List<RectangleObject>();
            m_FrameLine = new List<LineObject>();
            m_FrameText = new List<StringObject>();

            // These are defaults only: Load replaces m_Scale (10 for product sheets, otherwise
            // GetPlanScale), and LoadData in OpenLayout may replace the paper.
            m_Paper = "A3";
            // Margins are read in the order left, top, right, bottom in mm: pd_PrintPage subtracts
            // [0] and [2] from the width and [1] and [3] from the height, then shifts the origin
            // by [0],[1].
            m_Margin = new float[] { 0f, 0f, 0f, 0f };
            m_Scale = 50f;
            // Each wheel step multiplies or divides m_ZoomRatio by m_ZoomUnit, so two steps in
            // give 1.2 × 1.2 = 1.44 and one step out from 1 gives about 0.833.
            m_ZoomRatio = 1;
            m_ZoomUnit = 1.2;
            // Placeholder until Load reads the real screen DPI.
            m_DpiRatio = 1;
            m_BackColor = Color.Gray;
            m_PaperColor = Color.White;
            // 図面の文字の大きさは用紙上の mm
            m_DrawingFont = new Font("ＭＳ ゴシック", 2.5f, GraphicsUnit.Millimeter);
            m_DrawingTitleFont = new Font("ＭＳ ゴシック", 4f, GraphicsUnit.Millimeter);
            m_DrawingNumberFont = new Font("ＭＳ ゴシック", 4f, GraphicsUnit.Millimeter);
            // Frame definition file in the application data folder, read by ReadFrame for the
            // current paper.
            m_FrameFileName = m_Rbf.AppDataFolder + @"\Frame.xml";

            // 平面図の画像サイズ(m_Rbf.ImageSize)は取込み時の比率(InitialDpRatio)のもの
            m_DpRate = m_Dp.Ratio / m_Rbf.InitialDpRatio;

            // The caption names the sheet type until a layout file is opened or saved, when it
            // changes to that file's name.
            this.Text = Application.ProductName + "：" + (m_IsProducts ? "製品図" : "割付図");
            // Handlers are attached after every field above is set, because they read these lists
            // and settings.
            AddHandler();
        }

        // 平面図のパネル
        private DrawingPanel m_Dp;

        // 平面図パネルの比率と画像取込み時の比率の比
        private float m_DpRate;

        // 図枠ファイル(%APPDATA%\Rbf\Frame.xml)
        private string m_FrameFileName;

        // 印刷パネルの画像表示の初期値
        private float m_InitialDpRatio = 1f;
        /// <summary>
        /// These stay empty until a panel image becomes the reference; while m_InitialDpSize is
        /// empty, FitImage leaves images untouched.
        /// </summary>
        private SizeF m_InitialDpSize = SizeF.Empty;
        private PointF m_InitialOrigin = PointF.Empty;
        private Point m_InitialOriginPx = Point.Empty;
        private Size m_InitialSizePx = Size.Empty;

        // 平面図の継手筋・その他の部材・スラブ
        private List<PointObject> m_JointList;
        private List<PointObject> m_OtherList;
        private List<RectangleObject> m_SlabList;
        /// <summary>
        /// m_UnitList holds one UnitObject per plan line on a unit layer, each built together with
        /// its footing file.
        /// </summary>
        private List<UnitObject> m_UnitList;

        // 余白・用紙
        private float[] m_Margin;
        /// <summary>
        /// Paper name passed to Rbf.GetPaperSize and ReadFrame; each Layout also carries its own
        /// Paper, which printing uses.
        /// </summary>
        private string m_Paper;

        // 平面図ファイル
        private string m_PlanFileName;

        // 印刷レイアウトファイル
        private string m_LayoutFileName = string.Empty;

        private bool m_ShowImage;

        // 操作の状態
        private OperationMode m_OperationMode = OperationMode.Neutral;

        // 前回のマウス位置（スクリーン座標）
        private Point m_MovePoint;

        // パネル追加時の範囲（タブページ座標）
        private Point m_RubberStart;
        /// <summary>
        /// Rectangle.Empty means no rubber band is being dragged; tp_MouseMove and tp_Paint only
        /// act on it when it is not empty.
        /// </summary>
        private Rectangle m_RubberRect = Rectangle.Empty;

        // 選択中のパネル
        private List<DrawingPanel> m_SelectedPanels = new List<DrawingPanel>();

        // コンテキストメニューを開いたパネルと位置
        private DrawingPanel m_ContextPanel;
        /// <summary>
        /// Point in the panel's client pixels from dp_MouseDown; ctmAddText_Click converts it with
        /// ConvertToWcs.
        /// </summary>
        private Point m_ContextPoint;

        // スケール選択の変更を処理しない
        private bool m_AvoidScaleChanged;

        // 最後にパネルを配置した状態
        private TabPage m_UpdatedPage;
        /// <summary>
        /// Paper state at the last panel placement; tp_Paint calls UpdatePanel when any of these
        /// differs, and setting m_UpdatedPage to null forces the next paint to place panels again.
        /// </summary>
        private Point m_UpdatedLeftTop;
        private double m_UpdatedRatio;
        private double m_UpdatedZoom;

        // 図枠名
        private const string FrameName = "標準";

        // パネルのテキスト・寸法線のコマンド
        private static readonly ModeEnum[] PanelModes = { ModeEnum.ADD_DIMENSION, ModeEnum.EDIT_TEXT, ModeEnum.MOVE_TEXT, ModeEnum.DELETE_TEXT, ModeEnum.EDIT_DIMENSION, ModeEnum.DELETE_DIMENSION };

        /// <summary>
        /// Menu, dialog and status controls referenced by the handlers below.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem ctmAddDimension;
        private System.Windows.Forms.ToolStripMenuItem ctmAddPanel;
        private System.Windows.Forms.ToolStripMenuItem ctmAddText;
        private System.Windows.Forms.ToolStripMenuItem ctmAlign;
        private System.Windows.Forms.ToolStripMenuItem ctmAlignLeft;
        private System.Windows.Forms.ToolStripMenuItem ctmAlignTop;
        private System.Windows.Forms.ToolStripMenuItem ctmDeleteDimension;
        private System.Windows.Forms.ToolStripMenuItem ctmDeleteText;
        private System.Windows.Forms.ToolStripMenuItem ctmDimension;
        private System.Windows.Forms.ToolStripMenuItem ctmDivide1;
        private System.Windows.Forms.ToolStripMenuItem ctmDivide2;
        private System.Windows.Forms.ToolStripMenuItem ctmDivide3;
        private System.Windows.Forms.ToolStripMenuItem ctmDivide4;
        private System.Windows.Forms.ToolStripMenuItem ctmDivideTable;
        private System.Windows.Forms.ToolStripMenuItem ctmEditDimension;
        private System.Windows.Forms.ToolStripMenuItem ctmEditText;
        private System.Windows.Forms.ToolStripMenuItem ctmMoveText;
        private System.Windows.Forms.ToolStripMenuItem ctmScale;
        private System.Windows.Forms.ToolStripMenuItem ctmSelectAll;
        private System.Windows.Forms.ToolStripMenuItem ctmText;
        private System.Windows.Forms.ToolStripMenuItem mnuClose;
        private System.Windows.Forms.ToolStripMenuItem mnuEdit;
        private System.Windows.Forms.ToolStripMenuItem mnuFile;
        private System.Windows.Forms.ToolStripMenuItem mnuManual;
        private System.Windows.Forms.ToolStripMenuItem mnuOpen;
        private System.Windows.Forms.ToolStripMenuItem mnuOverWrite;
        private System.Windows.Forms.ToolStripMenuItem mnuPrint;
        private System.Windows.Forms.ToolStripMenuItem mnuSave;
        private System.Windows.Forms.ToolStripMenuItem mnuVersion;
        private System.Windows.Forms.ContextMenuStrip ctmPage;
        private System.Windows.Forms.MenuStrip mnu;
        private System.Windows.Forms.ToolStripSeparator mnuSep0;
        private System.Windows.Forms.OpenFileDialog ofd;
        private System.Windows.Forms.SaveFileDialog sfd;
        private System.Windows.Forms.ToolStripStatusLabel sl;
        private System.Windows.Forms.StatusStrip sts;
        /// <summary>
        /// Items are strings of the form "1/n": ctmPanel_Opening looks them up with IndexOf, and
        /// tcbScale_SelectedIndexChanged parses the number after "1/".
        /// </summary>
        private System.Windows.Forms.ToolStripComboBox tcbScale;

        #endregion

        #region フォーム

        /// <summary>
        /// Runs all setup; if any step throws, the message is shown and the window stays open with
        /// whatever tabs were added before the failure.
        /// </summary>
        private void frmPrint_Load(object sender, EventArgs e)
        {
            // A Graphics object is created only to read the screen DPI and is disposed in finally,
            // even on failure.
            Graphics g = null;
            try
            {
                Cursor = Cursors.WaitCursor;
                g = CreateGraphics();
                // At 96 DPI this gives 1; at 144 DPI it gives 1.5.
                m_DpiRatio = g.DpiX / 96f;

                // Must run before any Add method, since they draw from the lists it fills.
                CollectObjects();

                // 製品図の縮尺は1/10固定
                m_Scale = m_IsProducts ? 10f : GetPlanScale();
                // SetInitialRatio and ReadFrame both use m_Paper, so they run before any panel or
                // sheet is added.
                SetInitialRatio();
                ReadFrame(m_Paper, FrameName);

                if (m_IsProducts)
                {
                    // Product sheets use the fixed 1/10 scale chosen above.
                    AddProducts();
                    AddLegend();
                    AddSection();
                    AddBeforeBend();
                    AddUnitList();
                    AddCutList();
                }
                else
                {
                    // Assignment sheets: construction, unit, joint and other plans, then their
                    // lists and the slab sheets.
                    AddConstruction();
                    AddUnit("ユニット(立上り)", true);
                    AddUnit("ユニット(ベース)", true);
                    // 継手筋・その他のタブは，ユニットを灰色で描いた割付図の上に部材を置く
                    AddUnit("継手筋(立上り)", false);
                    AddUnit("継手筋(ベース)", false);
                    AddUnit("その他(立上り)", false);
                    AddUnit("その他(ベース)", false);
                    // Each of the four combinations of the two flags is passed once, in the same
                    // order as the list calls below.
                    AddJointOther(true, true);
                    AddJointOther(true, false);
                    AddJointOther(false, true);
                    AddJointOther(false, false);
                    AddUnitList(true, m_UnitList);
                    AddUnitList(false, m_UnitList);
                    AddJointOtherList(true, true);
                    AddJointOtherList(true, false);
                    AddJointOtherList(false, true);
                    AddJointOtherList(false, false);
                    // AddSlab's result goes straight to AddSlabBarList, so each slab drawing is
                    // built before its bar list.
                    AddSlabBarList(true, AddSlab(true));
                    AddSlabBarList(false, AddSlab(false));
                    // Every tab whose caption does not contain スラブ gets a bar legend; for example,
                    // ユニット(立上り) gets one and a slab tab does not.
                    for (int i = 0; i < tab.TabPages.Count; i++)
                    {
                        TabPage tp = tab.TabPages[i];
                        if (tp.Text.IndexOf("スラブ") == -1) AddBarLegend(tp);
                    }
                }

                // Runs after all panels exist on every tab, so the stacking order takes all of
                // them into account.
                foreach (TabPage tp in tab.TabPages) BringSmallToFront(tp);
                if (tab.TabPages.Count == 0) sl.Text = "出力するﾃﾞｰﾀがありません。";
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                // The Graphics object is disposed and the cursor is restored whether or not setup
                // succeeded.
                if (g != null) g.Dispose();
                Cursor = Cursors.Default;
            }
        }

        private void frmPrint_Shown(object sender, EventArgs e)
        {
            // 最大化後のタブページに用紙を配置し直す
            ResetView();
        }

        private void frmPrint_Resize(object sender, EventArgs e)
        {
            // A minimized window is skipped, so the paper is not recentred against a collapsed tab
            // area.
            if (WindowState == FormWindowState.Minimized) return;
            ResetView();
        }

        /// <summary>
        /// 用紙を等倍でタブページの中央に置き直す
        /// </summary>
        private void ResetView()
        {
            // Guards against calls made before the constructor has created m_Layouts.
            if (m_Layouts == null) return;
            // Clearing the left-top point also makes tp_MouseWheel ignore zooming until the paper
            // is placed again, since it checks for Point.Empty.
            m_LeftTop = Point.Empty;
            m_ZoomRatio = 1;
            // m_PaperChanged tells the drawing code that the paper must be placed again on the
            // next paint.
            m_PaperChanged = true;
            if (tab.SelectedTab != null) tab.SelectedTab.Invalidate();
        }

        /// <summary>
        /// 平面図からユニット・継手筋・その他の部材・スラブを集める
        /// </summary>
        private void CollectObjects()
        {
            // Only lines on the Beam, Base and Integrated layers become units; each unit's footing
            // file is found from the line's Name in the current job folder.
            string[] unitLayers = { LayerEnum.Beam.ToString(), LayerEnum.Base.ToString(), LayerEnum.Integrated.ToString() };
            for (int i = 0; i < m_Dp.Lines.Count; i++)
            {
                LineObject obj = m_Dp.Lines[i];
                if (Array.IndexOf(unitLayers, obj.Layer) == -1) continue;
                string footingFile = Rbf.GetFootingFile(m_Rbf.CurrentJobFolder, obj.Name);
                m_UnitList.Add(new UnitObject(m_Rbf, obj, footingFile));
            }

            // Because of the else-if, a point goes into at most one list; points on any other
            // layer are ignored.
            string[] jointLayers = { LayerEnum.BeamJoint.ToString(), LayerEnum.BaseJoint.ToString() };
            string[] otherLayers = { LayerEnum.BeamHokyo.ToString(), LayerEnum.BeamOther.ToString(), LayerEnum.BaseHokyo.ToString(), LayerEnum.BaseOther.ToString() };
            for (int i = 0; i < m_Dp.Points.Count; i++)
            {
                PointObject po = m_Dp.Points[i];
                if (Array.IndexOf(jointLayers, po.Layer) != -1) m_JointList.Add(po);
                else if (Array.IndexOf(otherLayers, po.Layer) != -1) m_OtherList.Add(po);
            }

            // Rectangles on the three slab-area layers are kept; all other rectangles are skipped.
            string[] slabLayers = { LayerEnum.SlabArea.ToString(), LayerEnum.HSlabArea.ToString(), LayerEnum.VSlabArea.ToString() };
            for (int i = 0; i < m_Dp.Rectangles.Count; i++)
            {
                RectangleObject ro = m_Dp.Rectangles[i];
                if (Array.IndexOf(slabLayers, ro.Layer) != -1) m_SlabList.Add(ro);
            }
        }

        /// <summary>
        /// パネルを作る前に，用紙の比率と左上の位置をタブの大きさから決める
        /// </summary>
        private void SetInitialRatio()
        {
            // A temporary page sized to the tab's display area lets the paper be measured before
            // any real page exists; the using block disposes it.
            using (TabPage tp = new TabPage())
            {
                tp.Size = tab.DisplayRectangle.Size;
                Size sz = GetDrawSize(tp);
                // Paper width divided by drawn width in pixels: a paper 420 wide drawn across 840
                // pixels gives 0.5 paper units per pixel.
                m_Ratio = Rbf.GetPaperSize(m_Paper).Width / sz.Width;
                // Centres the drawn paper; in a 1000-pixel-wide page with an 840-pixel paper the
                // left edge is (1000 − 840) / 2 = 80.
                m_LeftTop = new Point((tp.Width - sz.Width) / 2, (tp.Height - sz.Height) / 2);
            }
        }

        #endregion

        #region ファイルメニュー

        private void mnuOpen_Click(object sender, EventArgs e)
        {
            try
            {
                // The dialog starts in the current job folder, or on the desktop if that folder
                // does not exist.
                ofd.FileName = string.Empty;
                ofd.Filter = "印刷ﾚｲｱｳﾄﾌｧｲﾙ (*.rbp)|*.rbp";
                if (Directory.Exists(m_Rbf.CurrentJobFolder))
                    ofd.InitialDirectory = m_Rbf.CurrentJobFolder;
                else
                    ofd.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                if (ofd.ShowDialog() != DialogResult.OK) return;

                Cursor = Cursors.WaitCursor;
                // Any exception from reading the file is caught below and shown as a warning.
                OpenLayout(ofd.FileName);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// 表示中の図面を閉じて，印刷レイアウトファイルを開く
        /// </summary>
        private void OpenLayout(string fileName)
        {
            // Selection, the context panel and the placement cache are cleared first, so nothing
            // keeps working with panels that are disposed below.
            ClearSelection();
            m_ContextPanel = null;
            m_UpdatedPage = null;
            // Pages are removed from index 0 until none remain, and each one is disposed along
            // with its panels.
            while (tab.TabPages.Count > 0)
            {
                TabPage tp = tab.TabPages[0];
                tab.TabPages.Remove(tp);
                tp.Dispose();
            }
            // The layout list and paper placement are reset so that LoadData starts from an empty
            // form.
            m_Layouts.Clear();
            m_LeftTop = Point.Empty;
            m_ZoomRatio = 1;

            LoadData(fileName);

            // 用紙が変わることがあるので図枠を読み直す
            ReadFrame(m_Paper, FrameName);
            m_PaperChanged = true;
            // Recording the file lets mnuOverWrite_Click save without a dialog.
            m_LayoutFileName = fileName;
            this.Text = Application.ProductName + "：" + Rbf.GetFileNameWithoutExt(fileName);
            if (tab.SelectedTab != null) tab.SelectedTab.Invalidate();
        }

        private void mnuSave_Click(object sender, EventArgs e)
        {
            try
            {
                if (Directory.Exists(m_Rbf.CurrentJobFolder))
                    sfd.InitialDirectory = m_Rbf.CurrentJobFolder;
                else
                    sfd.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                sfd.Filter = "印刷ﾚｲｱｳﾄﾌｧｲﾙ (*.rbp)|*.rbp";
                // A layout that has never been saved gets a name built from the plan file name
                // plus _製品図 or _割付図; otherwise its current file name is offered.
                sfd.FileName = m_LayoutFileName == string.Empty
                    ? Rbf.GetFileNameWithoutExt(m_PlanFileName) + (m_IsProducts ? "_製品図" : "_割付図")
                    : Path.GetFileName(m_LayoutFileName);
                if (sfd.ShowDialog() != DialogResult.OK) return;

                Cursor = Cursors.WaitCursor;
                SaveData(sfd.FileName);
                // The file name is recorded only after SaveData returns, so a failed save keeps
                // the previous name.
                m_LayoutFileName = sfd.FileName;
                this.Text = Application.ProductName + "：" + Rbf.GetFileNameWithoutExt(m_LayoutFileName);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        private void mnuOverWrite_Click(object sender, EventArgs e)
        {
            try
            {
                // まだ保存していないレイアウトは「名前を付けて保存」
                if (!File.Exists(m_LayoutFileName))
                {
                    mnuSave_Click(this, EventArgs.Empty);
                    return;
                }

                // Saving happens only on OK; Cancel leaves the file unchanged.
                DialogResult result = MessageBox.Show(m_LayoutFileName + "\n" + "に上書きします。よろしいですか？",
                    Application.ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                if (result == DialogResult.OK) SaveData(m_LayoutFileName);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void mnuPrint_Click(object sender, EventArgs e)
        {
            PrintDialog pdl = null;
            try
            {
                TabPage tp = tab.SelectedTab;
                if (tp == null) return;
                // The layout is matched to the tab through the page's Name.
                Layout lt = m_Layouts.Find(l => l.Name == tp.Name);

                // Selection is cleared so the panels return to their unselected look, without
                // corner markers.
                ClearSelection();
                pd.DocumentName = tp.Text;
                // Printing is set to landscape here, before the dialog opens, so the user can
                // still change it.
                pd.DefaultPageSettings.Landscape = true;
                // プリンタに同じ名前の用紙があれば，それを使う
                PaperSize ps = GetPaper(lt.Paper);
                if (ps != null) pd.DefaultPageSettings.PaperSize = ps;

                pdl = new PrintDialog();
                pdl.Document = pd;
                // pd.Print raises pd_PrintPage, which draws the selected tab.
                if (pdl.ShowDialog() == DialogResult.OK) pd.Print();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                if (pdl != null) pdl.Dispose();
            }
        }

        /// <summary>
        /// 表示中の図面（図枠，タイトル，図番と全パネル）を用紙に描く。
        /// 用紙の座標は mm で，レイアウトの余白の内側に収まるように縮小する。
        /// </summary>
        private void pd_PrintPage(object sender, PrintPageEventArgs e)
        {
            SolidBrush bs = null;
            Pen pen = null;
            try
            {
                // One page per print job: only the selected tab is printed.
                e.HasMorePages = false;
                TabPage tp = tab.SelectedTab;
                if (tp == null) return;
                Layout lt = m_Layouts.Find(l => l.Name == tp.Name);
                SizeF paper = Rbf.GetPaperSize(lt.Paper);

                Graphics g = e.Graphics;
                g.PageUnit = GraphicsUnit.Millimeter;
                g.SmoothingMode = SmoothingMode.AntiAlias;

                // 用紙の大きさ（1/100インチ → mm）
                float pw = e.PageBounds.Width * 0.254f;
                float ph = e.PageBounds.Height * 0.254f;
                float[] mg = lt.Margin;
                // The factor that fits the layout paper inside the margins while keeping its
                // shape: a 420×297 page with 10 mm margins and a 420×297 layout gives min(400/420,
                // 277/297) ≈ 0.933.
                float s = Math.Min((pw - mg[0] - mg[2]) / paper.Width, (ph - mg[1] - mg[3]) / paper.Height);
                // 描画の原点はプリンタの印刷可能領域の左上なので，用紙の左上に戻す
                g.TranslateTransform(-e.PageSettings.HardMarginX * 0.254f, -e.PageSettings.HardMarginY * 0.254f);
                // The margin shift is applied before scaling, so margins stay in true mm while
                // everything drawn after is scaled by s.
                g.TranslateTransform(mg[0], mg[1]);
                g.ScaleTransform(s, s);

                // 図枠（画面の1ピクセルを0.25mmとする）
                bs = new SolidBrush(Color.Black);
                // The default pen is 2 screen pixels, which at 0.25 mm per pixel is 0.5 mm.
                pen = new Pen(Color.Black, 2 * 0.25f);
                // A palette entry for 図枠, if present, replaces the frame's colour, dash style and
                // width; its width is in screen pixels and is converted at 0.25 mm each.
                Palette pl = m_Rbf.Palettes.Find(p => p.Object == "図枠");
                if (pl != null)
                {
                    bs.Color = pl.Color;
                    pen.Color = pl.Color;
                    pen.DashStyle = pl.Style;
                    pen.Width = pl.Width * 0.25f;
                }
                // Frame lines and texts are already in paper mm, so they are drawn without
                // conversion.
                for (int i = 0; i < m_FrameLine.Count; i++)
                {
                    LineObject lo = m_FrameLine[i];
                    g.DrawLine(pen, lo.Sx, lo.Sy, lo.Ex, lo.Ey);
                }
                for (int i = 0; i < m_FrameText.Count; i++)
                {
                    StringObject so = m_FrameText[i];
                    g.DrawString(so.Text, so.Font, bs, so.X, so.Y);
                }
                string t = tp.Text + (m_IsProducts ? "製品図" : "割付図");
                g.DrawString(t, m_DrawingTitleFont, bs, m_DrawingTitlePoint);
                // The drawing number is the tab's 1-based position, so the first tab prints "1".
                string n = (tab.TabPages.IndexOf(tp) + 1).ToString();
                g.DrawString(n, m_DrawingNumberFont, bs, m_DrawingNumberPoint);

                // パネル（位置・大きさは用紙上の mm）
                using (Pen bp = new Pen(Color.Black, 0.25f))
                {
                    // Only panels that are in the layout and still on the page are printed; their
                    // place and size come from the "x,y" strings in JobInfo, in paper mm.
                    foreach (DrawingPanel dp in lt.Panels)
                    {
                        if (!tp.Controls.Contains(dp)) continue;
                        // The values are parsed with the current culture, the same culture
                        // float.ToString used when they were written.
                        string[] lv = dp.JobInfo["Location"].ToString().Split(',');
                        string[] sv = dp.JobInfo["Size"].ToString().Split(',');
                        RectangleF rc = new RectangleF(Convert.ToSingle(lv[0]), Convert.ToSingle(lv[1]),
                            Convert.ToSingle(sv[0]), Convert.ToSingle(sv[1]));
                        // Each panel image is disposed as soon as it has been drawn.
                        using (Image img = dp.GetImage()) g.DrawImage(img, rc);
                        // Bordered panels get a 0.25 mm outline; borderless panels are drawn
                        // without one.
                        if (dp.BorderStyle != BorderStyle.None) g.DrawRectangle(bp, rc.X, rc.Y, rc.Width, rc.Height);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                if (bs != null) bs.Dispose();
                if (pen != null) pen.Dispose();
            }
        }

        private void mnuClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void mnuManual_Click(object sender, EventArgs e)
        {
            try
            {
                // The manual PDF is expected next to the executable and is opened through the
                // shell.
                string strPath = Application.StartupPath + @"\マニュアル.pdf";
                if (File.Exists(strPath))
                {
                    Process process = new Process();
                    process.StartInfo.FileName = strPath;
                    process.StartInfo.UseShellExecute = true;
                    process.Start();
                }
                else MessageBox.Show(strPath + "\nが見つかりません。", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void mnuVersion_Click(object sender, EventArgs e)
        {
            try
            {
                frmVersion frm = new frmVersion();
                frm.ShowDialog();
                frm.Dispose();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void Control_MouseEnter(object sender, EventArgs e)
        {
            string s = string.Empty;
            // Status-bar hint for the menu item under the mouse; any other sender clears the text.
            if (sender == mnuOpen) s = "保存した印刷ﾚｲｱｳﾄを開きます。";
            else if (sender == mnuSave) s = "印刷ﾚｲｱｳﾄに名前を付けて保存します。";
            else if (sender == mnuOverWrite) s = "印刷ﾚｲｱｳﾄを上書き保存します。";
            else if (sender == mnuPrint) s = "表示中の図面を印刷します。";
            else if (sender == mnuClose) s = "この画面を閉じます。";
            else if (sender == mnuManual) s = "操作マニュアルを表示します。";
            else if (sender == mnuVersion) s = "バージョン情報を表示します。";
            sl.Text = s;
        }

        private void Control_MouseLeave(object sender, EventArgs e)
        {
            sl.Text = string.Empty;
        }

        #endregion

        #region タブ・タブページ

        /// <summary>
        /// Tabs are owner-drawn: the selected tab is filled with the paper colour and its caption
        /// drawn in bold, the others use the form's back colour.
        /// </summary>
        private void tab_DrawItem(object sender, DrawItemEventArgs e)
        {
            if (e.Index < 0 || e.Index >= tab.TabPages.Count) return;
            bool selected = e.Index == tab.SelectedIndex;
            using (SolidBrush back = new SolidBrush(selected ? m_PaperColor : BackColor))
            using (StringFormat sf = new StringFormat())
            {
                sf.Alignment = StringAlignment.Center;
                sf.LineAlignment = StringAlignment.Center;
                e.Graphics.FillRectangle(back, e.Bounds);
                // A bold font is created only for the selected tab, so only that one is disposed;
                // e.Font belongs to the event.
                Font ft = selected ? new Font(e.Font, FontStyle.Bold) : e.Font;
                e.Graphics.DrawString(tab.TabPages[e.Index].Text, ft, Brushes.Black, e.Bounds, sf);
                if (selected) ft.Dispose();
            }
        }

        private void tab_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Commands and selection on the previous tab are ended before switching.
            ClearSelection();
            ResetPanelMode();
            TabPage tp = tab.SelectedTab;
            if (tp == null) return;

            // 新しいタブのパネルを今の用紙位置に置き直す
            m_UpdatedPage = null;
            // Together with clearing m_UpdatedPage, this makes the next paint place the new tab's
            // panels at the current paper position.
            m_PaperChanged = true;
            tp.Invalidate();
            BringSmallToFront(tp);

            Layout lt = m_Layouts.Find(l => l.Name == tp.Name);
            // The status bar shows the paper and scale stored in that tab's layout.
            if (lt != null) sl.Text = "用紙：" + lt.Paper + "  縮尺：" + lt.ScaleString;
        }

        private void tp_Paint(object sender, PaintEventArgs e)
        {
            TabPage tp = sender as TabPage;
            if (tp == null) return;

            // DrawArea は渡した Graphics を破棄する
            DrawArea(tp, tp.CreateGraphics());
            // The wheel flag is reset after drawing, so only the paint right after a wheel event
            // sees it.
            m_IsWheeling = false;

            // 用紙の位置・比率・倍率が変わったらパネルを置き直す
            if (m_UpdatedPage != tp || m_UpdatedLeftTop != m_LeftTop || m_UpdatedRatio != m_Ratio || m_UpdatedZoom != m_ZoomRatio)
            {
                // The current paper state is cached so that later paints with no change skip
                // UpdatePanel.
                m_UpdatedPage = tp;
                m_UpdatedLeftTop = m_LeftTop;
                m_UpdatedRatio = m_Ratio;
                m_UpdatedZoom = m_ZoomRatio;
                UpdatePanel(tp);
            }

            // The rubber band is drawn only while a panel is being added and a drag has started.
            if (m_OperationMode == OperationMode.AddPanel && m_RubberRect != Rectangle.Empty)
            {
                using (Pen pen = new Pen(Color.Blue, 1))
                {
                    pen.DashStyle = DashStyle.Dash;
                    e.Graphics.DrawRectangle(pen, m_RubberRect);
                }
            }
        }

        private void tp_Click(object sender, EventArgs e)
        {
            // A click on the empty page clears the selection and command mode only when no page
            // operation is active.
            if (m_OperationMode != OperationMode.Neutral) return;
            ClearSelection();
            ResetPanelMode();
        }

        private void tp_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return;
            TabPage tp = sender as TabPage;
            tp.Focus();
            if (m_OperationMode == OperationMode.AddPanel)
            {
                // Starts a zero-size rubber band at the press point; its size comes from
                // tp_MouseMove.
                m_RubberStart = e.Location;
                m_RubberRect = new Rectangle(e.Location, Size.Empty);
            }
            else
            {
                // 用紙のドラッグ移動
                m_OperationMode = OperationMode.MovePaper;
                // Screen coordinates are used for the drag, so each delta is measured in screen
                // pixels.
                m_MovePoint = Cursor.Position;
            }
        }

        private void tp_MouseMove(object sender, MouseEventArgs e)
        {
            TabPage tp = sender as TabPage;
            if (e.Button != MouseButtons.Left) return;

            if (m_OperationMode == OperationMode.AddPanel && m_RubberRect != Rectangle.Empty)
            {
                // Min/max normalises the rectangle so dragging up or left also works: start
                // (100,100) to (60,140) gives x 60–100 and y 100–140.
                m_RubberRect = Rectangle.FromLTRB(Math.Min(m_RubberStart.X, e.X), Math.Min(m_RubberStart.Y, e.Y),
                    Math.Max(m_RubberStart.X, e.X), Math.Max(m_RubberStart.Y, e.Y));
                tp.Invalidate();
            }
            else if (m_OperationMode == OperationMode.MovePaper)
            {
                Point p = Cursor.Position;
                // The paper moves by the cursor delta since the last move, for example 15 pixels
                // right if the cursor moved 15 right.
                m_LeftTop = new Point(m_LeftTop.X + p.X - m_MovePoint.X, m_LeftTop.Y + p.Y - m_MovePoint.Y);
                m_MovePoint = p;
                tp.Invalidate();
            }
        }

        private void tp_MouseUp(object sender, MouseEventArgs e)
        {
            TabPage tp = sender as TabPage;
            try
            {
                if (m_OperationMode == OperationMode.AddPanel)
                {
                    // Drags of 5 pixels or less in either direction add nothing, but the mode is
                    // still ended below.
                    if (e.Button == MouseButtons.Left && m_RubberRect.Width > 5 && m_RubberRect.Height > 5)
                    {
                        // 指定された範囲に空のパネルを追加する
                        Layout lt = m_Layouts.Find(l => l.Name == tp.Name);
                        // The new empty panel uses the form's current scale, recorded as for
                        // example "1/50".
                        DrawingPanel dp = GetDefaultPanel(m_RubberRect.Location, m_RubberRect.Size, m_Scale);
                        dp.JobInfo.Set("ObjectScale", "1/" + m_Scale.ToString());
                        tp.Controls.Add(dp);
                        // The panel is added both to the page and to the layout, because printing
                        // uses lt.Panels and skips panels that are not on the page.
                        lt.Panels.Add(dp);
                        BringSmallToFront(tp);
                    }
                    m_OperationMode = OperationMode.Neutral;
                    m_RubberRect = Rectangle.Empty;
                    tp.Cursor = Cursors.Default;
                    sl.Text = string.Empty;
                    tp.Invalidate();
                }
                else if (m_OperationMode == OperationMode.MovePaper)
                {
                    m_OperationMode = OperationMode.Neutral;
                }
                else if (e.Button == MouseButtons.Right && m_Layouts.Exists(l => l.Name == tp.Name))
                {
                    // The page menu opens only for a right click on a page that has a layout.
                    ctmPage.Show(tp, e.Location);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void tp_MouseWheel(object sender, MouseEventArgs e)
        {
            TabPage tp = sender as TabPage;
            if (e.Delta == 0) return;
            // 用紙が置かれてから，カーソル位置を中心に拡大・縮小する
            if (m_LeftTop == Point.Empty) return;
            m_IsWheeling = true;
            m_IsExpand = e.Delta > 0;
            // Zoom grows geometrically: 1 becomes 1.2, then 1.44.
            if (m_IsExpand) m_ZoomRatio *= m_ZoomUnit;
            else m_ZoomRatio /= m_ZoomUnit;
            tp.Invalidate();
        }

        #endregion

        #region ページのコンテキストメニュー

        private void ctmAddPanel_Click(object sender, EventArgs e)
        {
            TabPage tp = tab.SelectedTab;
            if (tp == null) return;
            ClearSelection();
            ResetPanelMode();
            // The next left drag on the page draws the rubber band for the new panel.
            m_OperationMode = OperationMode.AddPanel;
            m_RubberRect = Rectangle.Empty;
            tp.Cursor = Cursors.Cross;
            sl.Text = "追加するﾊﾟﾈﾙの範囲をﾄﾞﾗｯｸﾞして下さい。";
        }

        private void ctmSelectAll_Click(object sender, EventArgs e)
        {
            TabPage tp = tab.SelectedTab;
            if (tp == null) return;
            ClearSelection();
            // Every DrawingPanel on the current page is selected; other controls are skipped.
            foreach (Control c in tp.Controls)
            {
                DrawingPanel dp = c as DrawingPanel;
                if (dp != null) SelectPanel(dp);
            }
        }

        #endregion

        #region パネルのコンテキストメニュー

        private void ctmPanel_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Falls back to the panel recorded at right-click when the menu's source is not a
            // panel; with neither, the menu does not open.
            DrawingPanel dp = ctmPanel.SourceControl as DrawingPanel;
            if (dp == null) dp = m_ContextPanel;
            if (dp == null)
            {
                e.Cancel = true;
                return;
            }
            m_ContextPanel = dp;

            // 新しいコマンドを選ぶ前に，続いているコマンドを終える
            ResetPanelMode();

            // 表のパネルは分割のみ，図のパネルはテキスト・寸法線・スケール
            bool isTable = dp.Tables.Count > 0;
            // Table panels only offer division; drawing panels offer text, dimensions and scale.
            ctmDivideTable.Visible = isTable;
            ctmText.Visible = !isTable;
            ctmDimension.Visible = !isTable;
            ctmScale.Visible = !isTable;

            // The stored ObjectScale is used first, otherwise the panel's DrawingScale, for
            // example 50 gives "1/50"; a string not in the list gives index −1, which leaves
            // nothing selected.
            string s = dp.JobInfo.ContainsKey("ObjectScale") ? dp.JobInfo["ObjectScale"].ToString() : "1/" + dp.DrawingScale.ToString();
            // Stops tcbScale_SelectedIndexChanged from rescaling the panel while the list is only
            // being synced.
            m_AvoidScaleChanged = true;
            tcbScale.SelectedIndex = tcbScale.Items.IndexOf(s);
            m_AvoidScaleChanged = false;
        }

        private void ctmAlignTop_Click(object sender, EventArgs e)
        {
            AlignPanels(true);
        }

        private void ctmAlignLeft_Click(object sender, EventArgs e)
        {
            AlignPanels(false);
        }

        /// <summary>
        /// 選択中のパネルの上端（または左端）を，メニューを開いたパネルに揃える
        /// </summary>
        private void AlignPanels(bool top)
        {
            DrawingPanel target = m_ContextPanel;
            if (target == null) return;
            foreach (DrawingPanel dp in m_SelectedPanels)
            {
                // Only selected panels on the same page as the target are moved; the new position
                // is then stored in JobInfo as paper coordinates for printing.
                if (dp.Parent != target.Parent) continue;
                if (top) dp.Top = target.Top;
                else dp.Left = target.Left;
                PointF ptf = ConvertLocation(dp.Location);
                dp.JobInfo.Set("Location", ptf.X.ToString() + "," + ptf.Y.ToString());
            }
            BringSmallToFront(tab.SelectedTab);
        }

        private void ctmAddText_Click(object sender, EventArgs e)
        {
            frmText frm = null;
            try
            {
                DrawingPanel dp = m_ContextPanel;
                if (dp == null) return;
                // Text entry starts empty at angle 0 in the drawing font; a cancelled dialog or
                // blank text adds nothing.
                frm = new frmText(0f);
                frm.Text = Application.ProductName + "－ﾃｷｽﾄ";
                frm.DrawingText = string.Empty;
                frm.DrawingFont = m_DrawingFont;
                frm.DrawingAngle = 0;
                frm.Location = Cursor.Position;
                frm.ShowDialog();
                if (frm.Cancel || frm.DrawingText.Trim() == string.Empty) return;

                // 右クリックした位置に置く。フォントは図面の文字と同じ
                PointF pt = dp.ConvertToWcs(m_ContextPoint);
                // The text is placed at the right-click point converted to drawing coordinates, in
                // black.
                StringObject so = new StringObject(frm.DrawingText, pt, frm.DrawingAngle, m_DrawingFont, Color.Black);
                dp.Strings.Add(so);
                dp.Refresh();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                // The dialog is disposed in finally, even after an early return.
                frm?.Dispose();
            }
        }

        private void ctmEditText_Click(object sender, EventArgs e)
        {
            // The panel stays in this mode until ResetPanelMode runs on a tab change, a page click
            // or the next panel menu.
            SetPanelMode(ModeEnum.EDIT_TEXT, "編集するﾃｷｽﾄを選択して下さい。（右ｸﾘｯｸで終了）");
        }

        private void ctmMoveText_Click(object sender, EventArgs e)
        {
            SetPanelMode(ModeEnum.MOVE_TEXT, "移動するﾃｷｽﾄをﾄﾞﾗｯｸﾞして下さい。（右ｸﾘｯｸで終了）");
        }

        private void ctmDeleteText_Click(object sender, EventArgs e)
        {
            SetPanelMode(ModeEnum.DELETE_TEXT, "削除するﾃｷｽﾄを選択して下さい。（右ｸﾘｯｸで終了）");
        }

        private void ctmAddDimension_Click(object sender, EventArgs e)
        {
            // 2点を指示すると寸法線ができ，dp_DimensionDrawn で寸法値を入力する
            SetPanelMode(ModeEnum.ADD_DIMENSION, "寸法線の始点と終点をｸﾘｯｸして下さい。（右ｸﾘｯｸで終了）");
        }

        private void ctmEditDimension_Click(object sender, EventArgs e)
        {
            SetPanelMode(ModeEnum.EDIT_DIMENSION, "編集する寸法線を選択して下さい。（右ｸﾘｯｸで終了）");
        }

        private void ctmDeleteDimension_Click(object sender, EventArgs e)
        {
            SetPanelMode(ModeEnum.DELETE_DIMENSION, "削除する寸法線を選択して下さい。（右ｸﾘｯｸで終了）");
        }

        /// <summary>
        /// 「表の分割」：2/3/4分割，分割無し
        /// </summary>
        private void mnuDivideTable_Click(object sender, EventArgs e)
        {
            try
            {
                DrawingPanel dp = m_ContextPanel;
                if (dp == null || dp.Tables.Count == 0) return;
                // n stays 1 for ctmDivide1 or any other sender, which means no division.
                int n = 1;
                if (sender == ctmDivide2) n = 2;
                else if (sender == ctmDivide3) n = 3;
                else if (sender == ctmDivide4) n = 4;

                // Only the first table of the panel is divided; style and title are then rebuilt
                // for the new division.
                dp.Tables[0].NofDivide = n;
                SetTableStyle(dp);
                SetTitle(dp);
                dp.Refresh();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void ctmScale_Click(object sender, EventArgs e)
        {
            // スケールの一覧を開く
            tcbScale.DroppedDown = true;
        }

        private void tcbScale_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Skips the change made while the menu syncs the list, and an empty selection.
                if (m_AvoidScaleChanged || tcbScale.SelectedIndex < 0) return;
                DrawingPanel dp = m_ContextPanel;
                if (dp == null) return;

                string text = tcbScale.SelectedItem.ToString();
                // Strips "1/" and parses the rest, so "1/25" gives 25.
                float s = Convert.ToSingle(text.Replace("1/", ""));
                dp.DrawingScale = s;
                // Both dimension end sizes are set to the scale in both directions.
                dp.Dimensions.StartSize = new SizeF(s, s);
                dp.Dimensions.EndSize = new SizeF(s, s);
                dp.JobInfo.Set("ObjectScale", text);
                if (dp.JobInfo.ContainsKey("Title"))
                {
                    string t = dp.JobInfo["Title"].ToString();
                    // The title is rewritten from its first "1/" onward with the new scale, so
                    // "平面図 1/50" becomes "平面図 1/25"; a title with no "1/" is left unchanged.
                    int n = t.IndexOf("1/");
                    if (n != -1) dp.JobInfo.Set("Title", t.Substring(0, n) + text);
                }
                // The ratio is updated before FitImage, which reads dp.Ratio.
                dp.UpdateRatio();
                FitImage(dp);
                SetTitle(dp);
                dp.Refresh();
                ctmPanel.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        #endregion

        #region パネル

        private void dp_Click(object sender, EventArgs e)
        {
            DrawingPanel dp = sender as DrawingPanel;
            if (dp == null) return;
            // Ctrl を押しながらで追加選択
            if ((ModifierKeys & Keys.Control) == 0) ClearSelection();
            SelectPanel(dp);
        }

        private void dp_MouseDown(object sender, MouseEventArgs e)
        {
            DrawingPanel dp = sender as DrawingPanel;
            if (dp == null) return;
            try
            {
                if (e.Button == MouseButtons.Right)
                {
                    // The right-pressed panel and point are recorded for the panel menu commands.
                    m_ContextPanel = dp;
                    m_ContextPoint = e.Location;
                    return;
                }
                if (e.Button != MouseButtons.Left) return;

                // A group move starts only when more than one panel is selected and the pressed
                // panel is one of them.
                if (m_SelectedPanels.Count > 1 && m_SelectedPanels.Contains(dp))
                {
                    // 選択中のパネルをまとめて移動する
                    m_OperationMode = OperationMode.WaitMovePanel;
                    m_MovePoint = Cursor.Position;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void dp_MouseMove(object sender, MouseEventArgs e)
        {
            DrawingPanel dp = sender as DrawingPanel;
            if (dp == null) return;

            if (e.Button == MouseButtons.Left &&
                (m_OperationMode == OperationMode.WaitMovePanel || m_OperationMode == OperationMode.MovePanel))
            {
                // Waiting turns into moving only on the first drag, so a click without movement
                // never rewrites stored locations.
                m_OperationMode = OperationMode.MovePanel;
                Point p = Cursor.Position;
                int dx = p.X - m_MovePoint.X;
                int dy = p.Y - m_MovePoint.Y;
                m_MovePoint = p;
                // Every selected panel moves by the same screen delta.
                foreach (DrawingPanel sp in m_SelectedPanels) sp.Location = new Point(sp.Left + dx, sp.Top + dy);
                return;
            }

            // 図面の座標（ﾊﾟﾈﾙの縮尺）。コマンド中は指示の表示を残す
            if (dp.Tables.Count == 0 && Array.IndexOf(PanelModes, dp.Mode) == -1) sl.Text = dp.GetWcsPointString(e.Location);
        }

        private void dp_MouseUp(object sender, MouseEventArgs e)
        {
            if (m_OperationMode == OperationMode.MovePanel)
            {
                // After a real move, each panel's new location is stored as paper coordinates for
                // printing and saving.
                foreach (DrawingPanel sp in m_SelectedPanels)
                {
                    PointF ptf = ConvertLocation(sp.Location);
                    sp.JobInfo.Set("Location", ptf.X.ToString() + "," + ptf.Y.ToString());
                }
                BringSmallToFront(tab.SelectedTab);
            }
            if (m_OperationMode == OperationMode.WaitMovePanel || m_OperationMode == OperationMode.MovePanel)
                m_OperationMode = OperationMode.Neutral;
        }

        private void dp_Resize(object sender, EventArgs e)
        {
            try
            {
                DrawingPanel dp = sender as DrawingPanel;
                // A zero-sized panel is skipped; otherwise the ratio, image and title are
                // recomputed in that order.
                if (dp == null || dp.Width == 0 || dp.Height == 0) return;
                dp.UpdateRatio();
                FitImage(dp);
                SetTitle(dp);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// インポート図面の大きさをパネルの比率に合わせる（基準は最初に画像を置いたパネル）
        /// </summary>
        private void FitImage(DrawingPanel dp)
        {
            if (dp.ImageData == null || m_InitialDpSize == SizeF.Empty) return;
            // Scales the reference image size by the ratio change: with ratio 2 a 400×300
            // reference becomes 800×600, at the same origin.
            float ratio = dp.Ratio / m_InitialDpRatio;
            dp.ImageOrigin = m_InitialOrigin;
            dp.ImageSize = new Size((int)(ratio * m_InitialSizePx.Width), (int)(ratio * m_InitialSizePx.Height));
        }

        /// <summary>
        /// メニューを開いたパネルをテキスト・寸法線の編集モードにする
        /// </summary>
        private void SetPanelMode(ModeEnum mode, string prompt)
        {
            DrawingPanel dp = m_ContextPanel;
            if (dp == null) return;
            dp.Mode = mode;
            sl.Text = prompt;
        }

        /// <summary>
        /// テキスト・寸法線のモードを終える
        /// </summary>
        private void ResetPanelMode()
        {
            // Searches every page and returns any panel in a text or dimension mode to Editing;
            // panels in other modes are left alone.
            foreach (TabPage tp in tab.TabPages)
            {
                foreach (Control c in tp.Controls)
                {
                    DrawingPanel dp = c as DrawingPanel;
                    if (dp != null && Array.IndexOf(PanelModes, dp.Mode) != -1)
                    {
                        dp.Mode = ModeEnum.Editing;
                        sl.Text = string.Empty;
                    }
                }
            }
        }

        /// <summary>
        /// パネルを選択する。複数選択中はまとめて移動するので，パネル単独の移動を止める
        /// </summary>
        private void SelectPanel(DrawingPanel dp)
        {
            // The panel is added only once, even if it is selected again.
            if (!m_SelectedPanels.Contains(dp)) m_SelectedPanels.Add(dp);
            dp.ShowConerMarker = true;
            // Panels can move themselves only while at most one is selected; with two or more,
            // dragging goes through the group move in dp_MouseMove.
            bool single = m_SelectedPanels.Count < 2;
            foreach (DrawingPanel sp in m_SelectedPanels) sp.AllowMove = single;
            dp.Refresh();
        }

        /// <summary>
        /// パネルの選択を解除する
        /// </summary>
        private void ClearSelection()
        {
            // Each panel regains its own move ability and loses its corner markers before the list
            // is emptied.
            foreach (DrawingPanel dp in m_SelectedPanels)
            {
                dp.AllowMove = true;
                dp.ShowConerMarker = false;
                dp.Refresh();
            }
            m_SelectedPanels.Clear();
            if (tab.SelectedTab != null) EraseMarker(tab.SelectedTab);
        }

        #endregion
    }
}
