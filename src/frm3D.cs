/*
 * Builds a 3D OpenGL model of the reinforcement laid out on a plan drawing and lets the user
 * inspect it. When the GL control loads, base lines, slab rectangles, beam lines and joint points
 * become vertex buffers held in four lists. The paint handler draws these lists with
 * fixed-function lighting, filtered by the category check boxes. Mouse and key handlers move a
 * camera that is kept both as eye/target vectors and as azimuth, elevation and distance around the
 * target. A click without a drag renders the pickable buffers in id colours offscreen, reads the
 * pixel under the cursor and highlights every buffer sharing that PickId.
 */
using SYRALIO;
using OpenTK;
using OpenTK.Graphics.OpenGL;
using OpenTK.Mathematics;
using OpenTK.Windowing.Common;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using static SYRALIO.GdiCostants;
using static OpenTK.Graphics.OpenGL.GL;
using static OpenTK.Graphics.OpenGL.PathFontStyle;


namespace RebarFactory
{
    /// <summary>
    /// Form holding the 3D view: the GL control glc, the legend panel, seven category check boxes,
    /// two check-all links and a birds-eye button. It takes the project object and the plan panel
    /// in its constructor and reads them when glc loads, which is the only place in this form where
    /// the buffer lists are built.
    /// </summary>
    public class frm3D : Form
    {
        #region "定数"
        /// <summary>
        /// Lower zoom bound for the wheel handler, in world units. The arrow keys also use it as
        /// their move step, so each press shifts eye and target by 200. Home, PageUp/PageDown, the
        /// birds-eye button and the TargetEye setter place the eye directly and are not clamped to
        /// this range.
        /// </summary>
        private const float m_MinDistance = 200f;    // 最小ズーム
        /// <summary>
        /// Upper zoom bound. The birds-eye button also uses it as the eye height, which puts the
        /// eye 20000 units above the plan centre, well inside the 50000 far plane.
        /// </summary>
        private const float m_MaxDistance = 20000f;  // 最大ズーム
        /// <summary>
        /// Elevation limit in radians, just under π/2 (about 1.5708). It stops the eye from
        /// reaching straight above or below the target, where the view direction would be parallel
        /// to the UnitZ up vector that LookAt uses and the view matrix would be undefined. The
        /// mouse handler clamps elevation to this value and to its negative.
        /// </summary>
        private const float m_ElevationLimit = 1.5607964f; // 上下回転の制限
        /// <summary>
        /// Position from the previous mouse-down or mouse-move event. Each move handler measures dx
        /// and dy from here and then overwrites it, so the deltas are per event, not per press.
        /// </summary>
        private Point m_LastMousePos; // マウス位置記録
        /// <summary>
        /// A single move step larger than this many pixels in x or y marks the press as a drag. A
        /// left release after a drag only rotates and does not pick.
        /// </summary>
        private const int DRAG_THRESHOLD = 4; // ピクセル
        /// <summary>
        /// Radians of azimuth or elevation per pixel of mouse movement: a 100-pixel horizontal drag
        /// turns the view by 0.1 rad, about 5.7 degrees.
        /// </summary>
        private const float m_RotateSpeed = 0.001f;   // 回転感度（小さくすると動きが滑らか）
        /// <summary>
        /// Pan factor per pixel, multiplied by the current distance so panning feels the same at
        /// every zoom: at distance 4000 one pixel moves the target 4 units.
        /// </summary>
        private const float m_PanSpeed = 0.001f;      // パン感度
        /// <summary>
        /// Fraction of the distance changed per wheel notch of 120 delta units: one notch forward
        /// multiplies the distance by 0.9, one notch back by 1.1.
        /// </summary>
        private const float m_ZoomSpeed = 0.1f;      // ズーム感度
        #endregion

        #region "フィールド変数"
        /// <summary>
        /// Project object. SetBeamBar and the joint builders use it for the plan outline and the
        /// current job folder, and pass it to every UnitObject they create.
        /// </summary>
        private Rbf m_Rbf = null;
        /// <summary>
        /// Plan panel whose base lines, rectangles, lines and points are read to build every
        /// buffer; nothing here writes back to it.
        /// </summary>
        private DrawingPanel m_Dp = null;

        /// <summary>
        /// Base line buffers: plain lines and circles with 3 floats per vertex, plus label quads
        /// that also carry a texture id and a separate UV buffer. These buffers are not part of the
        /// pick pass.
        /// </summary>
        private List<BufferGLX> m_BaseLine = new List<BufferGLX>();
        /// <summary>
        /// Slab bar pieces from SetSlabBar: quad bodies and triangle end pieces, drawn as
        /// interleaved position and normal data (6 floats, 24 bytes per vertex).
        /// </summary>
        private List<BufferGLX> m_SlabBar = new List<BufferGLX>();
        /// <summary>
        /// Beam bar buffers for every beam category. glc_Paint matches the Name of each buffer
        /// (UpperMainBar, LowerMainBar, MidBar, TransmitBar, Stirrup, BaseBar) against the check
        /// boxes.
        /// </summary>
        private List<BufferGLX> m_BeamBar = new List<BufferGLX>();
        /// <summary>
        /// Joint bar buffers from SetJointBar. All bars generated from one joint detail entry share
        /// one PickId.
        /// </summary>
        private List<BufferGLX> m_JointBar = new List<BufferGLX>();

        /// <summary>
        /// Point the camera looks at. Mouse rotation and zoom keep it fixed and move only the eye;
        /// panning and the arrow keys move it.
        /// </summary>
        private Vector3 m_Target = Vector3.Zero; // ターゲット位置
        /// <summary>
        /// Camera position, passed with the target to Matrix4.LookAt in glc_Paint. After any direct
        /// change to eye or target, UpdateSphericalFromEye must run; after any change to the
        /// spherical fields, UpdateEyeFromSpherical must run. This keeps both representations
        /// consistent.
        /// </summary>
        private Vector3 m_Eye = Vector3.Zero; // 目位置
        /// <summary>
        /// Midpoint of the outermost base lines, set by SetCenter. It stays Point3D.Empty when
        /// there are fewer than two lines in either direction. The birds-eye button aims at it.
        /// </summary>
        private Point3D m_Center = Point3D.Empty; // 中心位置

        /// <summary>
        /// Eye-to-target distance. The initial 5 is replaced on load; the home camera gives about
        /// 4123.
        /// </summary>
        private float m_Distance = 5f;         // 視点とターゲットの距離
        /// <summary>
        /// Azimuth in radians, measured from +X toward +Y in the XY plane: the Atan2 of the
        /// target-to-eye offset.
        /// </summary>
        private float m_Azimuth = 0f;         // 水平回転角
        /// <summary>
        /// Elevation in radians above the XY plane; a positive value puts the eye above the target.
        /// </summary>
        private float m_Elevation = 0f;        // 垂直回転角

        /// <summary>
        /// Set on left press and cleared on left release; while it is true, mouse moves orbit the
        /// eye.
        /// </summary>
        private bool m_IsRotating = false;
        /// <summary>
        /// Set on right or middle press and cleared on their release. If both flags are set,
        /// rotation wins in the move handler because it is tested first.
        /// </summary>
        private bool m_IsPanning = false;
        /// <summary>
        /// Reset on every press and set once a move step passes DRAG_THRESHOLD; it decides whether
        /// a left release counts as a click.
        /// </summary>
        private bool m_IsDragging = false;

        /// <summary>
        /// Font for base line labels. SetBaseLine measures the longest name with it to size the gap
        /// between line ends and circles, and GetTextBuffer passes it to TextTextureCache for the
        /// label textures.
        /// </summary>
        private Font m_BaseLineFont = new Font("ＭＳ ゴシック", 100);

        /// <summary>
        /// Chooses the slab bar stacking. It is not reassigned in this form, so only its true
        /// branches run. In a single layer the horizontal bars sit one diameter below the vertical
        /// ones. In two layers the horizontal bars take the outer positions, 70 from each face, and
        /// the vertical bars sit one diameter further in.
        /// </summary>
        private bool m_IsHorizontalLower = true;

        /// <summary>
        /// Set while the check-all and uncheck-all links change the seven boxes.
        /// chkVisible_CheckedChanged then skips its refresh until the single refresh at the end.
        /// </summary>
        private bool m_IgnoreEvent = false;

        /// <summary>
        /// View matrix from the last paint. PickRebar reuses it so the pick pass matches what is on
        /// screen.
        /// </summary>
        private Matrix4 m_ViewMatrix = Matrix4.Identity;
        /// <summary>
        /// Projection from the last SetupProjection call, reused by PickRebar for the same reason.
        /// </summary>
        private Matrix4 m_ProjectionMatrix = Matrix4.Identity;

        // 選択された鉄筋群
        private List<BufferGLX> m_SelectedBuffers = new List<BufferGLX>();

        // 配置鉄筋群のPickId生成用
        private int m_NextPickId = 1; // 0は「ヒットなし」扱いにしたいので1から始める

        // PickId → BufferGLX の対応表（検索を速くする用）
        private Dictionary<int, BufferGLX> m_PickIdMap = new Dictionary<int, BufferGLX>();

        /// <summary>
        /// Offscreen framebuffer for picking, with an RGBA8 colour texture and a 24-bit depth
        /// renderbuffer. DeletePickingFbo resets these handles to 0.
        /// </summary>
        private int m_PickFbo;        // フレームバッファ
        private int m_PickColorTex;   // 色テクスチャ (ピック用)
        private int m_PickDepthRbo;   // 深度レンダーバッファ
        /// <summary>
        /// Size the picking buffers were created with. PickRebar rejects clicks outside it and uses
        /// the height to flip Y.
        /// </summary>
        private int m_PickWidth;      // 現在の FBO 幅
        private int m_PickHeight;     // 現在の FBO 高さ
        /// <summary>
        /// True once glc_Load has created the picking framebuffer. glc_Resize recreates it and
        /// PickRebar renders only when this is set.
        /// </summary>
        private bool m_PickFboInitialized = false;
        #endregion

        #region "コントロール"
        /// <summary>
        /// Designer container released in Dispose; InitializeComponent does not assign it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// OpenGL control. Its context must be current before GL calls, which is why the load,
        /// resize, paint and pick paths call MakeCurrent before drawing.
        /// </summary>
        private OpenTK.GLControl.GLControl glc;
        private DrawingPanel dpLegend;
        private CheckBox chkMainBar;
        private CheckBox chkMidBar;
        private CheckBox chkStirrup;
        private CheckBox chkBaseBar;
        private CheckBox chkTransmitBar;
        private CheckBox chkSlabBar;
        private CheckBox chkJointBar;
        private StatusStrip sts;
        private ToolStripStatusLabel sl;
        private LinkLabel lnkCheckOff;
        private LinkLabel lnkCheckOn;
        private Button btnBirdsEye;
        #endregion

        /// <summary>
        /// Stores the project and plan references only; all GL work waits for glc_Load.
        /// </summary>
        public frm3D(Rbf rbf, DrawingPanel dp)
        {
            InitializeComponent();

            m_Rbf = rbf;
            m_Dp = dp;
        }

        /// <summary>ホーム位置</summary>
        private Vector3 TargetHome
        { get { return new Vector3(1000f, 2000f, 0f); } }
        /// <summary>
        /// Home eye position. With the home target it gives the offset (0, -4000, 1000): distance
        /// sqrt(17,000,000) ≈ 4123, elevation asin(1000/4123) ≈ 0.245 rad and azimuth atan2(-4000,
        /// 0) = -π/2. The camera therefore looks along +Y from the -Y side, slightly downward.
        /// </summary>
        private Vector3 EyeHome
        { get { return new Vector3(1000f, -2000f, 1000f); } }

        /// <summary>注視点、視点位置</summary>
        public Vector3[] TargetEye { set { m_Target = value[0]; m_Eye = value[1]; UpdateSphericalFromEye(); glc.Invalidate(); } }

        #region "フォームのコントロールイベント"
        /// <summary>
        /// Form load: sets the title, fills the legend panel and wires the check box, link and
        /// button handlers. GL setup happens in glc_Load, not here.
        /// </summary>
        private void frm3D_Load(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;

                Text = Application.ProductName + "：3D View";

                // A legend error is shown as a warning and does not stop the form from opening.
                DrawLegend();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                // In finally so the handlers are attached even if the legend fails. They are
                // attached only now, so the designer's Checked = true assignments never raised
                // chkVisible_CheckedChanged.
                AddHandler();

                this.Cursor = Cursors.Default;
            }
        }
        // glc や this にフォーカスがあるときに矢印キーなどを処理する
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Removes modifier bits, so for example Shift+Left still matches Keys.Left.
            Keys key = keyData & Keys.KeyCode;

            // 視点方向と右ベクトルを計算
            Vector3 eyeToTarget = new Vector3(m_Target.X - m_Eye.X, m_Target.Y - m_Eye.Y, m_Target.Z - m_Eye.Z);
            // Only the horizontal part of the view direction is used, so the arrow keys move
            // parallel to the ground whatever the tilt.
            Vector3 forward = new Vector3(eyeToTarget.X, eyeToTarget.Y, 0f);
            // When the eye is almost straight above the target, the horizontal part gives no
            // usable direction, so +Y is taken as forward.
            if (forward.LengthSquared > 0.0001f) forward.Normalize(); else forward = new Vector3(0f, 1f, 0f);

            // 右ベクトル（forward を水平面内で回転）
            Vector3 right = new Vector3(forward.Y, -forward.X, 0f);

            // Each arrow press moves eye and target together by 200 units. The right vector
            // (forward.Y, -forward.X, 0) is forward turned clockwise in the XY plane: forward (0,
            // 1, 0) gives right (1, 0, 0).
            float step = m_MinDistance;

            // Home restores the fixed home camera; the spherical fields are recomputed from it
            // after the branch.
            if (key == Keys.Home)
            {
                m_Target = TargetHome;
                m_Eye = EyeHome;
            }
            // Page Up --- 上へ
            else if (key == Keys.PageUp)
            {
                // PageUp and PageDown move only the eye, by 100. The target stays, so distance and
                // elevation change and are recomputed below rather than kept.
                m_Eye.Z += 100;
            }
            // Page Down --- 下へ
            else if (key == Keys.PageDown)
            {
                m_Eye.Z -= 100;
            }
            // ←
            else if (key == Keys.Left)
            {
                // 左に移動（右ベクトルの逆）
                m_Eye.X -= right.X * step;
                m_Eye.Y -= right.Y * step;

                // The target shifts by the same vector as the eye, so the view direction and
                // distance are unchanged and the camera only slides sideways.
                m_Target.X -= right.X * step;
                m_Target.Y -= right.Y * step;
            }
            // →
            else if (key == Keys.Right)
            {
                // 右に移動
                m_Eye.X += right.X * step;
                m_Eye.Y += right.Y * step;

                m_Target.X += right.X * step;
                m_Target.Y += right.Y * step;
            }
            // ↑
            else if (key == Keys.Up)
            {
                // Up moves toward where the camera faces. From the home camera, forward is (0, 1,
                // 0), so the Y of eye and target both grow by 200.
                m_Eye.X += forward.X * step;
                m_Eye.Y += forward.Y * step;

                m_Target.X += forward.X * step;
                m_Target.Y += forward.Y * step;
            }
            // ↓
            else if (key == Keys.Down)
            {
                // Down is the exact reverse of Up.
                m_Eye.X -= forward.X * step;
                m_Eye.Y -= forward.Y * step;

                m_Target.X -= forward.X * step;
                m_Target.Y -= forward.Y * step;
            }
            else
            {
                // Unhandled keys go to the base implementation, so normal form key processing such
                // as Tab navigation still happens.
                return base.ProcessCmdKey(ref msg, keyData);
            }

            // 視点と注視点が再計算されたので球面座標に更新して再描画
            UpdateSphericalFromEye();
            glc.Invalidate();  // 再描画
            // Every key that reaches here was matched above and is reported as handled.
            return true;       // このキーはここで処理した
        }
        /// <summary>
        /// Keeps the viewport, the projection aspect and the picking buffer size in step with the
        /// control. The picking buffers are recreated only after glc_Load has created them and only
        /// for a non-zero size; a zero-size resize keeps the previous ones.
        /// </summary>
        private void glc_Resize(object sender, EventArgs e)
        {
            try
            {
                // Resize can arrive outside painting, so the context is made current before the
                // viewport call.
                glc.MakeCurrent();
                GL.Viewport(0, 0, glc.Width, glc.Height);
                SetupProjection();
                // PickFBO も新しいサイズで再作成
                if (m_PickFboInitialized && glc.Width > 0 && glc.Height > 0)
                {
                    DeletePickingFbo();
                    // The old buffers are deleted before the new ones are created, so the old
                    // texture, renderbuffer and framebuffer handles are released. PickRebar then
                    // reads with the new width and height.
                    InitPickingFbo(glc.Width, glc.Height);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        #endregion
        #region "描画イベント"
        /// <summary>
        /// Builds the GL state and the model once the control's context exists. It clears old text
        /// textures and buffers, sets up lighting, creates the picking buffers, resets the camera,
        /// builds every buffer list, then the PickId map and the projection. The map must come
        /// after the bar builders because it reads the PickIds they assign. An error in any step is
        /// shown as a warning and the remaining steps are skipped.
        /// </summary>
        private void glc_Load(object sender, EventArgs e)
        {
            try
            {
                // ---- ① フォント／テキストテクスチャのクリア ----
                TextTextureCache.Clear();
                // On the first load the lists are still empty, so nothing is deleted. On a
                // repeated load the old VBOs are released before the lists are refilled.
                ClearBuffer();
                // Selection and map are emptied because the buffers they point to are about to be
                // replaced.
                m_SelectedBuffers.Clear();
                m_PickIdMap.Clear();

                // ---- ② コンテキストをカレントにして基本設定 ----
                glc.MakeCurrent();

                // Background colour comes from the control (MintCream in the designer). PickRebar
                // restores it the same way after clearing to black.
                GL.ClearColor(glc.BackColor);

                // 深度テストと各種設定
                GL.Enable(EnableCap.DepthTest);
                // Lighting and ColorMaterial stay enabled for all bar drawing. The base line pass
                // and the pick pass switch lighting off inside their own PushAttrib blocks.
                GL.Enable(EnableCap.ColorMaterial);
                GL.Enable(EnableCap.Lighting);
                GL.Enable(EnableCap.Light0);
                // lighting: 方向性光源（太陽のように平行光を与える）
                GL.Light(LightName.Light0, LightParameter.Position, new float[] { 1.0f, -1.0f, 1.5f, 0.0f });
                // White diffuse light with 0.3 ambient: faces turned away from the light still
                // show the ambient part of their material colour instead of black. A w of 0 in the
                // position makes this a directional light, transformed by the modelview that is
                // current at this call.
                GL.Light(LightName.Light0, LightParameter.Diffuse, new float[] { 1.0f, 1.0f, 1.0f, 1f });
                GL.Light(LightName.Light0, LightParameter.Ambient, new float[] { 0.3f, 0.3f, 0.3f, 1f });

                // ---- ② 色選択用 FBO の初期化（サイズは glc のサイズ）----
                InitPickingFbo(glc.Width, glc.Height);
                // Set only after the framebuffer exists; glc_Resize and PickRebar check this flag.
                m_PickFboInitialized = true;

                // ---- ③ カメラ初期化 ----
                m_Target = TargetHome;
                m_Eye = EyeHome;
                // Derives distance, azimuth and elevation from the home eye and target, so the
                // first mouse rotation starts from this view.
                UpdateSphericalFromEye();

                // ---- ④ 鉄筋表示用バッファを構築 ----
                SetCenter();
                // SetCenter must run first for the birds-eye button. The slab, beam and joint
                // builders run in this order and take consecutive PickIds from m_NextPickId, which
                // keeps counting across reloads, so ids stay unique.
                SetBaseLine();
                SetSlabBar();
                SetBeamBar();
                SetJointBar();

                // ---- ⑤ PickId → BufferGLX マップを構築 ----
                BuildPickIdMap();

                // ---- ⑥ ビューポートと射影行列を初期化 ----
                GL.Viewport(0, 0, glc.Width, glc.Height);
                // Uses the current control size for the aspect ratio; paint then draws with this
                // projection.
                SetupProjection();

                // 最後に再描画
                glc.Invalidate();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        /// <summary>
        /// Draws one frame. It loads the LookAt view with +Z up and draws the slab, beam and joint
        /// buffers lit with a per-buffer material colour, yellow when selected. It then draws the
        /// base lines and their textured labels unlit with alpha blending, and swaps buffers. Each
        /// buffer is drawn through client-state arrays bound from its own VBO.
        /// </summary>
        private void glc_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                glc.MakeCurrent();
                // Depth is cleared together with colour each frame because depth testing stays on
                // for every pass.
                GL.Clear(ClearBufferMask.ColorBufferBit | ClearBufferMask.DepthBufferBit);

                // SetupProjection leaves the matrix mode on Projection, so the mode is switched
                // before the view is loaded.
                GL.MatrixMode(OpenTK.Graphics.OpenGL.MatrixMode.Modelview);
                Matrix4 view = Matrix4.LookAt(m_Eye, m_Target, Vector3.UnitZ);
                // Saved for picking, so a click uses exactly this frame's camera.
                m_ViewMatrix = view;
                GL.LoadMatrix(ref view);

                // ---- スラブ鉄筋 ----
                if (chkSlabBar.Checked)
                {
                    for (int i = 0; i < m_SlabBar.Count; i++)
                    {
                        var iBuf = m_SlabBar[i];

                        GL.EnableClientState(ArrayCap.VertexArray);
                        GL.EnableClientState(ArrayCap.NormalArray);

                        GL.BindBuffer(BufferTarget.ArrayBuffer, iBuf.Number);

                        // 色
                        // 選択されていれば黄色にする
                        Color col = iBuf.Color;
                        // The selection holds the buffers of one PickId, at most a body and its
                        // end piece, so this search is over at most two entries.
                        if (m_SelectedBuffers.Contains(iBuf)) col = Color.Yellow;
                        // Alpha comes from the buffer's own colour, so selection changes only RGB.
                        // The material is set as ambient-and-diffuse for both faces, so back faces
                        // get the same colour.
                        float[] rgba = { col.R / 255f, col.G / 255f, col.B / 255f, iBuf.Color.A / 255f };
                        GL.Material(MaterialFace.FrontAndBack, MaterialParameter.AmbientAndDiffuse, rgba);

                        // stride = 24 bytes (6 floats)
                        // position (3 floats) : offset 0
                        GL.VertexPointer(3, VertexPointerType.Float, 24, 0);
                        // normal (3 floats) : offset 12 bytes
                        GL.NormalPointer(NormalPointerType.Float, 24, 12);

                        // The draw count is NofVertices divided by the 6 floats each vertex uses;
                        // a single quad of 24 floats draws 4 vertices.
                        GL.DrawArrays(iBuf.PrimitiveType, 0, iBuf.NofVertices / 6);

                        // Client states are disabled after each buffer, so the later unlit passes
                        // start without a stale normal array.
                        GL.DisableClientState(ArrayCap.NormalArray);
                        GL.DisableClientState(ArrayCap.VertexArray);
                    }
                }

                // ---- 梁鉄筋 ----
                for (int i = 0; i < m_BeamBar.Count; i++)
                {
                    var iBuf = m_BeamBar[i];
                    bool visible = false;
                    // Beam buffers are filtered by Name, and both main bar names follow
                    // chkMainBar. A name not listed here stays hidden because visible starts
                    // false.
                    if (iBuf.Name == "UpperMainBar" || iBuf.Name == "LowerMainBar")
                        visible = chkMainBar.Checked;
                    else if (iBuf.Name == "MidBar")
                        visible = chkMidBar.Checked;
                    else if (iBuf.Name == "TransmitBar")
                        visible = chkTransmitBar.Checked;
                    else if (iBuf.Name == "Stirrup")
                        visible = chkStirrup.Checked;
                    else if (iBuf.Name == "BaseBar")
                        visible = chkBaseBar.Checked;
                    if (!visible) continue;

                    GL.EnableClientState(ArrayCap.VertexArray);
                    GL.EnableClientState(ArrayCap.NormalArray);

                    GL.BindBuffer(BufferTarget.ArrayBuffer, iBuf.Number);

                    // 色
                    // 選択されていれば黄色にする
                    Color col = iBuf.Color;
                    if (m_SelectedBuffers.Contains(iBuf)) col = Color.Yellow;
                    float[] rgba = { col.R / 255f, col.G / 255f, col.B / 255f, iBuf.Color.A / 255f };
                    GL.Material(MaterialFace.FrontAndBack, MaterialParameter.AmbientAndDiffuse, rgba);

                    // stride = 24 bytes (6 floats)
                    // position (3 floats) : offset 0
                    GL.VertexPointer(3, VertexPointerType.Float, 24, 0);
                    // normal (3 floats) : offset 12 bytes
                    GL.NormalPointer(NormalPointerType.Float, 24, 12);

                    GL.DrawArrays(iBuf.PrimitiveType, 0, iBuf.NofVertices / 6);

                    GL.DisableClientState(ArrayCap.NormalArray);
                    GL.DisableClientState(ArrayCap.VertexArray);
                }

                // ---- 継手鉄筋 ----
                if (chkJointBar.Checked)
                {
                    // Joint bars are drawn only when chkJointBar is checked, in the same way as
                    // slab bars.
                    for (int i = 0; i < m_JointBar.Count; i++)
                    {
                        var iBuf = m_JointBar[i];

                        GL.EnableClientState(ArrayCap.VertexArray);
                        GL.EnableClientState(ArrayCap.NormalArray);

                        GL.BindBuffer(BufferTarget.ArrayBuffer, iBuf.Number);

                        // 色
                        // 選択されていれば黄色にする
                        Color col = iBuf.Color;
                        if (m_SelectedBuffers.Contains(iBuf)) col = Color.Yellow;
                        float[] rgba = { col.R / 255f, col.G / 255f, col.B / 255f, iBuf.Color.A / 255f };
                        GL.Material(MaterialFace.FrontAndBack, MaterialParameter.AmbientAndDiffuse, rgba);

                        // stride = 24 bytes (6 floats)
                        // position (3 floats) : offset 0
                        GL.VertexPointer(3, VertexPointerType.Float, 24, 0);
                        // normal (3 floats) : offset 12 bytes
                        GL.NormalPointer(NormalPointerType.Float, 24, 12);

                        GL.DrawArrays(iBuf.PrimitiveType, 0, iBuf.NofVertices / 6);

                        GL.DisableClientState(ArrayCap.NormalArray);
                        GL.DisableClientState(ArrayCap.VertexArray);
                    }
                }

                // ---- 基準線＋テキスト ----
                GL.PushAttrib(AttribMask.EnableBit | AttribMask.CurrentBit);
                // Lighting is off so GL.Color4 sets the line and label colour directly. PushAttrib
                // saved the enable flags and the current colour, so PopAttrib restores lighting
                // and colour.
                GL.Disable(EnableCap.Lighting);
                GL.Disable(EnableCap.CullFace);
                // 基準線
                for (int i = 0; i < m_BaseLine.Count; i++)
                {
                    BufferGLX iBuf = m_BaseLine[i];
                    // Two passes over the same list: untextured lines and circles first, then the
                    // labels with texture state enabled only once.
                    if (iBuf.IsTextured) continue;

                    GL.EnableClientState(ArrayCap.VertexArray);

                    GL.BindBuffer(BufferTarget.ArrayBuffer, iBuf.Number);

                    // With lighting off, the buffer's Color4 is exactly the colour that appears.
                    GL.Color4(iBuf.Color4);

                    // stride = 12 bytes (3 floats)
                    // position (3 floats) : offset 0
                    GL.VertexPointer(3, VertexPointerType.Float, 12, 0);

                    // Position-only data, 3 floats per vertex.
                    GL.DrawArrays(iBuf.PrimitiveType, 0, iBuf.NofVertices / 3);

                    GL.DisableClientState(ArrayCap.VertexArray);
                }

                // ここからテクスチャ状態
                GL.Enable(EnableCap.Texture2D);
                // Blending by source alpha lets the transparent parts of each label texture show
                // the lines behind.
                GL.Enable(EnableCap.Blend);
                GL.BlendFunc(BlendingFactor.SrcAlpha, BlendingFactor.OneMinusSrcAlpha);

                // テクスチャ環境を先に一度だけ設定
                GL.TexEnv(TextureEnvTarget.TextureEnv, TextureEnvParameter.TextureEnvMode, (float)TextureEnvMode.Modulate);
                // Modulate multiplies each texel by the current colour; white leaves the texture's
                // colours unchanged.
                GL.Color4(1f, 1f, 1f, 1f);    // テクスチャ側の色はここで一度白に

                // 文字列
                for (var i = 0; i < m_BaseLine.Count; ++i)
                {
                    var iBuf = m_BaseLine[i];
                    if (!(iBuf.IsTextured)) continue;

                    // このバッファ用にテクスチャを毎フレームバインド
                    GL.BindTexture(TextureTarget.Texture2D, iBuf.TextureId);

                    // Positions come from the label's main VBO, which is bound before the vertex
                    // pointer is set below.
                    GL.EnableClientState(ArrayCap.VertexArray);

                    GL.BindBuffer(BufferTarget.ArrayBuffer, iBuf.Number);

                    // 頂点（xyz）
                    GL.VertexPointer(3, VertexPointerType.Float, 12, 0);

                    // テクスチャ座標（uv）
                    GL.EnableClientState(ArrayCap.TextureCoordArray);

                    // Binding the UV buffer after VertexPointer does not disturb positions,
                    // because each pointer call records the buffer bound at that moment.
                    GL.BindBuffer(BufferTarget.ArrayBuffer, iBuf.TexCoordNumber);
                    // offset 0
                    GL.TexCoordPointer(2, TexCoordPointerType.Float, 8, 0);

                    // A label is one quad: 12 position floats divided by 3 gives 4 vertices.
                    GL.DrawArrays(iBuf.PrimitiveType, 0, iBuf.NofVertices / 3);

                    GL.DisableClientState(ArrayCap.TextureCoordArray);
                    GL.DisableClientState(ArrayCap.VertexArray);
                }

                // クリーンアップ（次のフレームで一貫した状態を保つ）
                GL.BindTexture(TextureTarget.Texture2D, 0);
                // Unbinding texture and array buffer leaves a neutral state for the next frame and
                // for the pick pass.
                GL.BindBuffer(BufferTarget.ArrayBuffer, 0);
                // Restores the lighting, cull face, texture and blend enables and the current
                // colour saved before the base lines.
                GL.PopAttrib();

                // With double buffering, the finished frame becomes visible only here.
                glc.SwapBuffers();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        /// <summary>
        /// Starts a possible click, rotation or pan by recording where the press happened and which
        /// mode the button selects.
        /// </summary>
        private void glc_MouseDown(object sender, MouseEventArgs e)
        {
            m_LastMousePos = e.Location;
            // Every press starts as a potential click until a move step passes the threshold.
            m_IsDragging = false;
            if (e.Button == MouseButtons.Left)
                m_IsRotating = true;
            else if (e.Button == MouseButtons.Right || e.Button == MouseButtons.Middle)
                m_IsPanning = true;
        }
        /// <summary>
        /// Orbits or pans the camera while a button is held. Rotation changes only azimuth and
        /// elevation around a fixed target. Panning moves the target in the camera's screen plane
        /// and carries the eye with it.
        /// </summary>
        private void glc_MouseMove(object sender, MouseEventArgs e)
        {
            int dx = e.X - m_LastMousePos.X;
            int dy = e.Y - m_LastMousePos.Y;

            // Once set, the flag stays set until the next press, even if later steps are small.
            if (!m_IsDragging && (Math.Abs(dx) > DRAG_THRESHOLD || Math.Abs(dy) > DRAG_THRESHOLD))
            {
                m_IsDragging = true; // ここから本当に「ドラッグと判定」
            }

            if (m_IsRotating)
            {
                // Dragging right lowers the azimuth and dragging down raises the elevation: dx =
                // 50 at 0.001 rad per pixel changes the azimuth by -0.05 rad.
                m_Azimuth -= dx * m_RotateSpeed;
                m_Elevation += dy * m_RotateSpeed;
                // Clamps to ±m_ElevationLimit; the lower bound is written out as the same number.
                m_Elevation = MathHelper.Clamp(m_Elevation, -1.5607964f, m_ElevationLimit);
                // The eye is recomputed from the new angles at the unchanged distance.
                UpdateEyeFromSpherical();
                glc.Invalidate();
            }
            else if (m_IsPanning)
            {
                // Camera basis: view points from eye to target, right = view × UnitZ lies in the
                // ground plane, and up = right × view is perpendicular to both.
                Vector3 view = Vector3.Normalize(m_Target - m_Eye);
                Vector3 right = Vector3.Normalize(Vector3.Cross(view, Vector3.UnitZ));
                Vector3 up = Vector3.Cross(right, view);
                // The pan step grows with distance: at distance 4000 a 10-pixel drag moves the
                // target 40 units.
                float panSpeedScaled = m_PanSpeed * m_Distance; // 距離に比例
                // The target moves against the right vector for positive dx and along up for
                // positive dy (screen Y grows downward), so the scene follows the cursor.
                Vector3 pan = (-right * dx + up * dy) * panSpeedScaled;
                m_Target += pan;
                // Angles and distance are unchanged, so the eye moves by the same pan vector.
                UpdateEyeFromSpherical();
                glc.Invalidate();
            }

            // Updated on every move, including moves with no button held, so the next delta is
            // always taken from the last event.
            m_LastMousePos = e.Location;
        }
        /// <summary>
        /// Ends rotation or panning. A left release after a left press without a drag counts as a
        /// click. It picks the bar under the cursor and replaces the selection with every buffer
        /// sharing its PickId, or clears the selection when nothing is hit.
        /// </summary>
        private void glc_MouseUp(object sender, MouseEventArgs e)
        {
            // ① まず「押していたボタン」の状態をローカルに保存
            bool wasRotating = m_IsRotating;
            bool wasPanning = m_IsPanning;

            if (e.Button == MouseButtons.Left)
            {
                // 左ボタンを離したら回転状態を解除
                m_IsRotating = false;

                // ② 「左ボタンを押していた」&「ドラッグしていない」なら → クリック扱い
                if (wasRotating && !m_IsDragging)
                {
                    // OpenGL / GDI 等で描いている座標系なら、そのままの (X, Y) を渡す
                    BufferGLX hit = PickRebar(e.X, e.Y, m_ViewMatrix, m_ProjectionMatrix);

                    // PickRebar returns null before load, outside the control, on the background,
                    // or for an id not in the map; each of these clears the selection.
                    if (hit != null)
                    {
                        // 同じ PickId の鉄筋をまとめて選択
                        m_SelectedBuffers = GetBuffersByPickId(hit.PickId);
                    }
                    else
                    {
                        // Clears in place, so the next paint draws every bar in its own colour.
                        m_SelectedBuffers.Clear();
                    }

                    glc.Invalidate(); // 再描画して黄色表示を反映
                }
            }
            else if (e.Button == MouseButtons.Right || e.Button == MouseButtons.Middle)
            {
                // 右・中ボタンを離したらパン状態を解除
                m_IsPanning = false;
            }
        }
        /// <summary>
        /// Zooms by scaling the distance, not by moving the target. One notch (Delta 120) gives a
        /// factor of 1 - 1 × 0.1 = 0.9, so 4123 becomes about 3711; a notch back gives 1.1. The
        /// result is clamped to 200..20000 before the eye is recomputed.
        /// </summary>
        private void glc_MouseWheel(object sender, MouseEventArgs e)
        {
            float zoom = 1f - (e.Delta / 120f) * m_ZoomSpeed;
            m_Distance *= zoom;
            m_Distance = MathHelper.Clamp(m_Distance, m_MinDistance, m_MaxDistance);

            UpdateEyeFromSpherical();
            glc.Invalidate();
        }
        #endregion
        #region "ボタンクリックイベント"
        /// <summary>
        /// Refresh paints synchronously, so toggling a box redraws at once. The bulk link handlers
        /// suppress this through m_IgnoreEvent.
        /// </summary>
        private void chkVisible_CheckedChanged(object sender, EventArgs e)
        {
            if (m_IgnoreEvent) return;

            glc.Refresh();
        }
        /// <summary>
        /// Checks all seven categories with one redraw instead of one per box.
        /// </summary>
        private void cnkCheckOn_Click(object sender, EventArgs e)
        {
            m_IgnoreEvent = true;
            chkMainBar.Checked = true;
            chkMidBar.Checked = true;
            chkStirrup.Checked = true;
            chkBaseBar.Checked = true;
            chkTransmitBar.Checked = true;
            chkSlabBar.Checked = true;
            chkJointBar.Checked = true;
            // Reset before the refresh, so later single clicks on a box redraw again.
            m_IgnoreEvent = false;
            glc.Refresh();
        }
        /// <summary>
        /// Unchecks all seven categories with the same suppress-then-refresh pattern as the
        /// check-all link.
        /// </summary>
        private void lnkCheckOff_Click(object sender, EventArgs e)
        {
            m_IgnoreEvent = true;
            chkMainBar.Checked = false;
            chkMidBar.Checked = false;
            chkStirrup.Checked = false;
            chkBaseBar.Checked = false;
            chkTransmitBar.Checked = false;
            chkSlabBar.Checked = false;
            chkJointBar.Checked = false;
            m_IgnoreEvent = false;
            glc.Refresh();
        }
        /// <summary>
        /// Looks down on the plan centre from height 20000. The eye sits 50 units toward -Y of the
        /// centre, so the view is not exactly vertical. LookAt keeps a defined up direction, and
        /// the arrow keys get forward = +Y from the horizontal offset (0, 50, 0).
        /// </summary>
        private void btnBirdsEye_Click(object sender, EventArgs e)
        {
            m_Target = new Vector3(m_Center.X, m_Center.Y, m_Center.Z);
            m_Eye = new Vector3(m_Center.X, m_Center.Y - 50, m_MaxDistance);
            // The distance becomes about 20000 and the elevation about 1.5683 rad, which is above
            // m_ElevationLimit, so the first rotating mouse move clamps it down to the limit.
            UpdateSphericalFromEye();
            glc.Invalidate();
        }
        #endregion

        #region "Private Methods"
        /// <summary>
        /// Attaches the check box, link and button handlers. It runs once from frm3D_Load; running
        /// it again would attach each handler a second time.
        /// </summary>
        private void AddHandler()
        {
            chkMainBar.CheckedChanged += chkVisible_CheckedChanged;
            chkMidBar.CheckedChanged += chkVisible_CheckedChanged;
            chkStirrup.CheckedChanged += chkVisible_CheckedChanged;
            chkBaseBar.CheckedChanged += chkVisible_CheckedChanged;
            chkTransmitBar.CheckedChanged += chkVisible_CheckedChanged;
            chkSlabBar.CheckedChanged += chkVisible_CheckedChanged;
            chkJointBar.CheckedChanged += chkVisible_CheckedChanged;

            lnkCheckOn.Click += cnkCheckOn_Click;
            lnkCheckOff.Click += lnkCheckOff_Click;

            btnBirdsEye.Click += btnBirdsEye_Click;
        }
        /// <summary>バッファを削除</summary>
        private void ClearBuffer()
        {
            try
            {
                // Deletes every VBO handle held by the four lists, including each label's UV
                // buffer, and then empties the lists. Label textures are handled separately
                // through TextTextureCache.Clear in glc_Load.
                if (m_BaseLine != null)
                {
                    foreach (var iBuf in m_BaseLine)
                    {
                        GL.DeleteBuffer(iBuf.Number);                    // VBO
                        // Only label buffers get a UV buffer; a value of 0 is treated as none.
                        if (iBuf.TexCoordNumber != 0)
                            GL.DeleteBuffer(iBuf.TexCoordNumber);        // UV用VBO
                    }
                    m_BaseLine.Clear();
                }

                if (m_SlabBar != null)
                {
                    foreach (var iBuf in m_SlabBar)
                    {
                        GL.DeleteBuffer(iBuf.Number);
                    }
                    m_SlabBar.Clear();
                }

                if (m_BeamBar != null)
                {
                    foreach (var iBuf in m_BeamBar)
                    {
                        GL.DeleteBuffer(iBuf.Number);
                    }
                    m_BeamBar.Clear();
                }

                if (m_JointBar != null)
                {
                    foreach (var iBuf in m_JointBar)
                    {
                        GL.DeleteBuffer(iBuf.Number);
                    }
                    m_JointBar.Clear();
                }
            }
            catch (Exception ex)
            {
                // Rethrown as ApplicationException carrying only the message, which glc_Load shows
                // in a warning box.
                throw new ApplicationException(ex.Message);
            }
        }
        /// <summary>凡例作図</summary>
        private void DrawLegend()
        {
            // Six legend rows from y = 600 down to 100 in steps of 100, one per bar diameter
            // colour defined on Rbf.
            float py = 600f;
            float dy = 100f;

            bool isFill1 = true;
            PointF point1 = new PointF(400f, py);
            PointShapeEnum markerShape1 = PointShapeEnum.Circle;
            SizeF markerSize1 = new SizeF(300f, 40f);
            Color color1 = Rbf.ColorD10;
            float width1 = 1.0f;
            DashStyle style1 = DashStyle.Solid;
            // Filled circle marker, 300 by 40 in legend units, at x = 400, coloured with
            // Rbf.ColorD10.
            PointObject iPo1 = new PointObject(point1, string.Empty, markerShape1, markerSize1, color1, width1, style1) { IsFill = isFill1 };
            dpLegend.Points.Add(iPo1);

            string strString1 = "D10";
            Font font1 = new Font("ＭＳ ゴシック", 9f);
            // Label at x = 50, 30 units above the marker's y.
            PointF strPoint1 = new PointF(50f, py + 30);
            StringObject iSo1 = new StringObject(strString1, strPoint1, 0f, font1, Color.Black);
            dpLegend.Strings.Add(iSo1);

            // Each further row repeats the same pattern 100 units lower with the next diameter.
            py -= dy;
            bool isFill2 = true;
            PointF point2 = new PointF(400f, py);
            PointShapeEnum markerShape2 = PointShapeEnum.Circle;
            SizeF markerSize2 = new SizeF(300f, 40f);
            Color color2 = Rbf.ColorD13;
            float width2 = 1.0f;
            DashStyle style2 = DashStyle.Solid;
            PointObject iPo2 = new PointObject(point2, string.Empty, markerShape2, markerSize2, color2, width2, style2) { IsFill = isFill2 };
            dpLegend.Points.Add(iPo2);

            string strString2 = "D13";
            Font font2 = new Font("ＭＳ ゴシック", 9f);
            PointF strPoint2 = new PointF(50f, py + 30);
            StringObject iSo2 = new StringObject(strString2, strPoint2, 0f, font2, Color.Black);
            dpLegend.Strings.Add(iSo2);

            py -= dy;
            bool isFill3 = true;
            PointF point3 = new PointF(400f, py);
            PointShapeEnum markerShape3 = PointShapeEnum.Circle;
            SizeF markerSize3 = new SizeF(300f, 40f);
            Color color3 = Rbf.ColorD16;
            float width3 = 1.0f;
            DashStyle style3 = DashStyle.Solid;
            PointObject iPo3 = new PointObject(point3, string.Empty, markerShape3, markerSize3, color3, width3, style3) { IsFill = isFill3 };
            dpLegend.Points.Add(iPo3);

            string strString3 = "D16";
            Font font3 = new Font("ＭＳ ゴシック", 9f);
            PointF strPoint3 = new PointF(50f, py + 30);
            StringObject iSo3 = new StringObject(strString3, strPoint3, 0f, font3, Color.Black);
            dpLegend.Strings.Add(iSo3);

            py -= dy;
            bool isFill4 = true;
            PointF point4 = new PointF(400f, py);
            PointShapeEnum markerShape4 = PointShapeEnum.Circle;
            SizeF markerSize4 = new SizeF(300f, 40f);
            Color color4 = Rbf.ColorD19;
            float width4 = 1.0f;
            DashStyle style4 = DashStyle.Solid;
            PointObject iPo4 = new PointObject(point4, string.Empty, markerShape4, markerSize4, color4, width4, style4) { IsFill = isFill4 };
            dpLegend.Points.Add(iPo4);

            string strString4 = "D19";
            Font font4 = new Font("ＭＳ ゴシック", 9f);
            PointF strPoint4 = new PointF(50f, py + 30);
            StringObject iSo4 = new StringObject(strString4, strPoint4, 0f, font4, Color.Black);
            dpLegend.Strings.Add(iSo4);

            py -= dy;
            bool isFill5 = true;
            PointF point5 = new PointF(400f, py);
            PointShapeEnum markerShape5 = PointShapeEnum.Circle;
            SizeF markerSize5 = new SizeF(300f, 40f);
            Color color5 = Rbf.ColorD22;
            float width5 = 1.0f;
            DashStyle style5 = DashStyle.Solid;
            PointObject iPo5 = new PointObject(point5, string.Empty, markerShape5, markerSize5, color5, width5, style5) { IsFill = isFill5 };
            dpLegend.Points.Add(iPo5);

            string strString5 = "D22";
            Font font5 = new Font("ＭＳ ゴシック", 9f);
            PointF strPoint5 = new PointF(50f, py + 30);
            StringObject iSo5 = new StringObject(strString5, strPoint5, 0f, font5, Color.Black);
            dpLegend.Strings.Add(iSo5);

            py -= dy;
            bool isFill6 = true;
            PointF point6 = new PointF(400f, py);
            PointShapeEnum markerShape6 = PointShapeEnum.Circle;
            SizeF markerSize6 = new SizeF(300f, 40f);
            Color color6 = Rbf.ColorD25;
            float width6 = 1.0f;
            DashStyle style6 = DashStyle.Solid;
            PointObject iPo6 = new PointObject(point6, string.Empty, markerShape6, markerSize6, color6, width6, style6) { IsFill = isFill6 };
            dpLegend.Points.Add(iPo6);

            string strString6 = "D25";
            Font font6 = new Font("ＭＳ ゴシック", 9f);
            PointF strPoint6 = new PointF(50f, py + 30);
            StringObject iSo6 = new StringObject(strString6, strPoint6, 0f, font6, Color.Black);
            dpLegend.Strings.Add(iSo6);
        }
        /// <summary>平面の中心座標取得</summary>
        private void SetCenter()
        {
            try
            {
                // Base lines split by direction. Both lists are sorted with LineSortComparer, and
                // their first and last entries are taken as the outer lines.
                List<LineObject> stpHorizontals = m_Dp.BaseLines.GetHorizontals(true).ToList();
                List<LineObject> stpVerticals = m_Dp.BaseLines.GetVerticals(true).ToList();
                // At least two lines in each direction are required; otherwise m_Center keeps its
                // previous value, which is Point3D.Empty on the first load.
                if (stpHorizontals.Count > 1 && stpVerticals.Count > 1)
                {
                    LineSortComparer comparer = new LineSortComparer();

                    stpHorizontals.Sort(comparer);
                    stpVerticals.Sort(comparer);

                    float left = stpVerticals[0].Sx;
                    float right = stpVerticals[stpVerticals.Count - 1].Sx;
                    float bottom = stpHorizontals[0].Sy;
                    float top = stpHorizontals[stpHorizontals.Count - 1].Sy;

                    // Example: vertical lines at X 0 and 6000 and horizontal lines at Y 0 and 4000
                    // give the centre (3000, 2000, 0).
                    float x = (left + right) / 2f;
                    float y = (bottom + top) / 2f;
                    float z = 0f;
                    m_Center = new Point3D(x, y, z);
                }
            }
            catch (Exception ex)
            {
                // Rewrapped with the message only; glc_Load shows it.
                throw new ApplicationException(ex.Message);
            }
        }
        /// <summary>基準線バッファ取得</summary>
        private void SetBaseLine()
        {
            // A GDI+ Graphics of glc is needed only to measure the label text.
            using (Graphics g = this.glc.CreateGraphics())
            {
                try
                {
                    // ---- 既存バッファを削除 ----
                    foreach (var iBuf in m_BaseLine)
                    {
                        // Deletes any previous base line buffers before rebuilding; glc_Load has
                        // normally cleared them already.
                        GL.DeleteBuffer(iBuf.Number);                    // VBO
                        if (iBuf.TexCoordNumber != 0)
                            GL.DeleteBuffer(iBuf.TexCoordNumber);        // UV用VBO
                    }
                    m_BaseLine.Clear();

                    List<BaseLineGLX> lstBaseLines = new List<BaseLineGLX>();
                    // Only lines on the BaseLine layer are converted.
                    List<LineObject> lstStpLines = m_Dp.BaseLines.SearchByLayer(LayerEnum.BaseLine.ToString(), true).ToList();

                    // Longest name by character count; the label gap is sized for it so every
                    // label fits. With ties, the later line in list order is kept.
                    LineObject lastLine = lstStpLines.OrderBy(b => b.Name.Length).LastOrDefault();
                    // Placeholder used when there are no base lines, so the gap is still non-zero.
                    string strLongest = "XXX";
                    int bytesLongest = 3;
                    if (lastLine != null)
                    {
                        strLongest = lastLine.Name;
                        bytesLongest = Encoding.GetEncoding("Shift_JIS").GetByteCount(lastLine.Name);
                    }
                    SizeF sz = g.MeasureString(strLongest, this.m_BaseLineFont);
                    // Half the measured width of the longest name; the end points are pushed out
                    // by this much.
                    float offset = sz.Width / 2f;

                    for (int i = 0; i < lstStpLines.Count; i++)
                    {
                        LineObject iLo = lstStpLines[i];

                        Point3D iPos1 = new Point3D(iLo.Left.X, iLo.Left.Y, 0f);
                        Point3D iPos2 = new Point3D(iLo.Right.X, iLo.Right.Y, 0f);
                        // Extended end points, offset along X; vertical lines are redone along Y
                        // just below. Example: a horizontal line from (0, 0) to (6000, 0) with
                        // offset 300 gives (-300, 0) and (6300, 0).
                        Point3D iPos3 = new Point3D(iPos1.X - offset, iPos1.Y, iPos1.Z);
                        Point3D iPos4 = new Point3D(iPos2.X + offset, iPos2.Y, iPos2.Z);

                        if (iLo.IsVertical)
                        {
                            iPos3 = new Point3D(iPos1.X, iPos1.Y - offset, iPos1.Z);
                            iPos4 = new Point3D(iPos2.X, iPos2.Y + offset, iPos2.Z);
                        }

                        // BaseLineGLX receives the line ends, the extended points, the offset and
                        // the name. Its Start, End, centres, radius, colour and text are read
                        // below.
                        BaseLineGLX iBaseLine = new BaseLineGLX(iPos1, iPos2, iPos3, iPos4, offset, iLo.Name);
                        lstBaseLines.Add(iBaseLine);
                    }

                    // Each base line yields one line buffer and, for each available centre, a
                    // circle and a label quad: up to five buffers.
                    foreach (BaseLineGLX iBaseLine in lstBaseLines)
                    {
                        List<float> vertex = new List<float>()
                        {
                           iBaseLine.Start.X,iBaseLine.Start.Y,iBaseLine.Start.Z,
                           iBaseLine.End.X,iBaseLine.End.Y,iBaseLine.End.Z,
                        };

                        int num = GL.GenBuffer();
                        float[] vbo = vertex.ToArray();
                        GL.BindBuffer(BufferTarget.ArrayBuffer, num);
                        // Size in bytes: 6 floats × 4 = 24.
                        GL.BufferData(BufferTarget.ArrayBuffer, vbo.Length * 4, vbo, BufferUsageHint.StaticDraw);
                        GL.BindBuffer(BufferTarget.ArrayBuffer, 0);

                        var arcLine = new BufferGLX("BaseLine", num, PrimitiveType.Lines, vbo, iBaseLine.Color);
                        m_BaseLine.Add(arcLine);

                        // A centre equal to Point3D.Null means no marker at that end.
                        if (!(iBaseLine.Center1.Equals(Point3D.Null)))
                        {
                            arcLine = GetCircleBuffer("BaseLine", iBaseLine.Center1, iBaseLine.Radius, iBaseLine.Color);
                            m_BaseLine.Add(arcLine);

                            // The label quad is 1.6 × radius on each side: radius 500 gives an 800
                            // by 800 quad centred on the circle.
                            arcLine = GetTextBuffer(iBaseLine.Text, iBaseLine.Center1, iBaseLine.Radius * 1.6f, iBaseLine.Radius * 1.6f, m_BaseLineFont);
                            m_BaseLine.Add(arcLine);
                        }

                        if (!(iBaseLine.Center2.Equals(Point3D.Null)))
                        {
                            arcLine = GetCircleBuffer("BaseLine", iBaseLine.Center2, iBaseLine.Radius, iBaseLine.Color);
                            m_BaseLine.Add(arcLine);

                            arcLine = GetTextBuffer(iBaseLine.Text, iBaseLine.Center2, iBaseLine.Radius * 1.6f, iBaseLine.Radius * 1.6f, m_BaseLineFont);
                            m_BaseLine.Add(arcLine);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The method name is appended so the warning shows where the failure happened.
                    throw new ApplicationException(ex.Message + "(" + this.Name + ".SetBaseLine)");
                }
                finally
                {
                    g.Dispose();
                }
            }
        }
        /// <summary>
        /// Builds a circle outline of n points at constant Z. The default 24 points are 15 degrees
        /// apart and produce 72 floats.
        /// </summary>
        private BufferGLX GetCircleBuffer(string name, Point3D center, float radius, Color color, int n = 24)
        {
            var vertices = new List<float>(n * 3);

            // 円周を n 分割した点を列挙（外周）
            for (int i = 0; i < n; i++)
            {
                // Angle for point i: i = 6 of 24 gives π/2, the top of the circle.
                double t = 2.0 * Math.PI * i / n;
                vertices.Add(center.X + radius * (float)Math.Cos(t));
                vertices.Add(center.Y + radius * (float)Math.Sin(t));
                vertices.Add(center.Z);
            }

            // 外周のみなので LineLoop（最後のセグメントで自動で閉じてくれる）
            return GetBuffer(name, PrimitiveType.LineLoop, vertices, color, center);
        }
        /// <summary>
        /// Makes a textured quad for a label. It fetches or creates the text texture, computes a
        /// rectangle around the centre in the XY plane and uploads positions and UVs into two VBOs.
        /// The returned buffer has the position VBO as Number and the UV VBO as TexCoordNumber,
        /// which glc_Paint's second base line pass uses.
        /// </summary>
        private BufferGLX GetTextBuffer(
           string text,
           Point3D center,
           float width,
           float height,
           System.Drawing.Font font)
        {
            // ① テクスチャを取得 or 生成
            var (texId, texWidth, texHeight) = TextTextureCache.GetOrCreate(text, font);

            // ② ワールド座標での四角の矩形を計算（XY平面に貼る想定）
            float w = (width > 0) ? width : texWidth;
            // A width or height of 0 or less falls back to the texture's pixel size, used as world
            // units.
            float h = (height > 0) ? height : texHeight;

            // Example: centre (1000, 2000) with w = h = 800 gives X 600..1400 and Y 1600..2400.
            float left = center.X - w / 2f;
            float right = center.X + w / 2f;
            float top = center.Y + h / 2f;
            float bottom = center.Y - h / 2f;

            // 4頂点 (x, y, z) を Quads で使えるように周回順に並べる
            // (左上, 右上, 右下, 左下)
            float[] positions = new float[]
            {
                left,  top,    center.Z,    // 左上
                right, top,    center.Z,    // 右上
                right, bottom, center.Z,    // 右下
                left,  bottom, center.Z     // 左下
            };

            // ③ 頂点バッファ作成
            int vboPos = GL.GenBuffer();
            // Byte size is element count × sizeof(float): 12 × 4 = 48.
            GL.BindBuffer(BufferTarget.ArrayBuffer, vboPos);
            GL.BufferData(
                BufferTarget.ArrayBuffer,
                (IntPtr)(positions.Length * sizeof(float)),
                positions,
                BufferUsageHint.StaticDraw);
            GL.BindBuffer(BufferTarget.ArrayBuffer, 0);

            // ④ テクスチャ座標（sまたはt）
            // s: u
            // t: v
            float[] texcoords = new float[]
            {
                0f, 1f,   // 左上
                1f, 1f,   // 右上
                1f, 0f,   // 右下
                0f, 0f    // 左下
            };

            // Separate UV VBO, bound by glc_Paint after the vertex pointer is set. UV (0, 1) goes
            // with the top-left corner and (1, 0) with the bottom-right.
            int vboTex = GL.GenBuffer();
            GL.BindBuffer(BufferTarget.ArrayBuffer, vboTex);
            GL.BufferData(
                BufferTarget.ArrayBuffer,
                (IntPtr)(texcoords.Length * sizeof(float)),
                texcoords,
                BufferUsageHint.StaticDraw);
            GL.BindBuffer(BufferTarget.ArrayBuffer, 0);

            // ⑤ BufferGLX インスタンス生成
            // BufferGLX のコンストラクタシグネチャ：
            // public BufferGLX(string name, int number, PrimitiveType type, float[] verts, Color color, int alpha = 255, int power = 0)
            var buf = new BufferGLX(
                text,                 // name: テキスト文字列を入れておくと デバッグしやすいです
                vboPos,               // number: GL_ARRAY_BUFFER 用の VBO
                PrimitiveType.Quads,
                positions,            // verts: 頂点配列（使わなくても入れておく）
                Color.White);         // color: 必要に応じて指定

            // ⑥ テクスチャ付きバッファとして拡張情報を設定
            buf.DistPoint = center;   // 必要に応じて
            // Texture name from the cache, bound by glc_Paint for each label.
            buf.TextureId = texId;        // テクスチャ名
            buf.TexCoordNumber = vboTex;        // UV 用 VBO
            buf.TexCoords = texcoords;       // UV 配列（4頂点 × (u,v))

            return buf;
        }
        /// <summary>バッファを取得</summary>
        private BufferGLX GetBuffer(string name, PrimitiveType type,
            List<float> lstVertex, Color color, Point3D distPoint)
        {
            // Uploads a float list to a new static VBO and wraps it with name, primitive, colour
            // and DistPoint. ClearBuffer deletes the handle when the lists are rebuilt.
            int num = GL.GenBuffer();
            float[] vbo = lstVertex.ToArray();
            GL.BindBuffer(BufferTarget.ArrayBuffer, num);
            // Byte size = float count × 4.
            GL.BufferData(BufferTarget.ArrayBuffer, vbo.Length * 4, vbo, BufferUsageHint.StaticDraw);
            GL.BindBuffer(BufferTarget.ArrayBuffer, 0);

            BufferGLX buf = new BufferGLX(name, num, type, vbo, color);
            buf.DistPoint = distPoint;
            return buf;

        }
        /// <summary>スラブ鉄筋バッファを取得</summary>
        private void SetSlabBar()
        {
            // Builds slab bars for rectangles on the three slab layers. For each rectangle,
            // horizontal bars (rows along X, stepped in Y) and vertical bars (columns along Y,
            // stepped in X) are built from strings in its Info table, with one or two layers each.
            // Every bar may be split into overlapping pieces with shaped ends. Each piece gets its
            // own PickId; a missing Info key or an unparsable number throws and is rewrapped with
            // the method name.
            try
            {
                // Rebind
                foreach (var iBuf in m_SlabBar)
                {
                    // Old slab VBOs are deleted before the list is refilled.
                    GL.DeleteBuffer(iBuf.Number);
                }
                m_SlabBar.Clear();

                string[] bars = new string[] { "SlabArea", "HSlabArea", "VSlabArea" };
                // Each bar starts and ends 15 units inside the rectangle edges.
                float marginX = 15f;
                for (int i = 0; i < m_Dp.Rectangles.Count; i++)
                {
                    if (bars.Contains(m_Dp.Rectangles[i].Layer))
                    {
                        RectangleObject iRo = m_Dp.Rectangles[i];
                        // Rectangle centre, stored on every piece as DistPoint.
                        Point3D distPoint = new Point3D(iRo.Cx, iRo.Cy, 0f);

                        #region "横筋"
                        if (iRo.Info.ContainsKey("HorizontalBarList"))
                        {
                            // '%' separates the upper and lower layer descriptions; a second part
                            // means a double layer.
                            string[] iArray = iRo.Info["HorizontalBarList"].ToString().Split('%');

                            bool isDouble = iArray.Length == 2;

                            string[] sDiameters = new string[iArray.Length];
                            float[] diameters = new float[iArray.Length];
                            // A diameter text of 6 characters holds two diameters, and the value
                            // used for offsets comes from character 4 onward. Example: "D10D13"
                            // gives 13, while "D13" gives 13 after the D is removed.
                            sDiameters[0] = iRo.Info["HDiameter"].ToString();
                            if (sDiameters[0].Length == 6)
                            { diameters[0] = Convert.ToSingle(sDiameters[0].Substring(4)); }
                            else
                            { diameters[0] = Convert.ToSingle(sDiameters[0].Replace("D", "")); }

                            List<string>[] lstDv = new List<string>[iArray.Length];
                            List<float>[] lstMax = new List<float>[iArray.Length];

                            // One list of entries and one list of piece lengths per layer.
                            for (int j = 0; j < iArray.Length; j++) { lstDv[j] = new List<string>(); lstMax[j] = new List<float>(); }

                            #region "上側"
                            // Only the text before the first '$' is read; '|' separates the pieces
                            // of one bar.
                            string[] jArray = iArray[0].Split('$');
                            string[] kArray = jArray[0].Split('|');
                            for (int j = 0; j < kArray.Length; j++)
                            {
                                lstDv[0].Add(kArray[j]);

                                // An entry without '-' is kept in lstDv but adds no length, so it
                                // produces no piece.
                                int dv = kArray[j].IndexOf("-");
                                if (dv == -1) { continue; }

                                float max = 0;
                                // Lengths after '-' are split by 'x' and the largest is used:
                                // "3000x2500" after the dash gives 3000.
                                string[] dArray = kArray[j].Substring(dv + 1).Split('x');
                                for (int k = 0; k < dArray.Length; k++)
                                {
                                    float val = Convert.ToSingle(dArray[k]);
                                    if (val > max) { max = val; }
                                }
                                lstMax[0].Add(max);
                            }
                            #endregion

                            #region "下側"
                            // Lower layer, parsed the same way from the second part with the
                            // HLower keys.
                            if (isDouble)
                            {
                                sDiameters[1] = iRo.Info["HLowerDiameter"].ToString();
                                if (sDiameters[1].Length == 6)
                                { diameters[1] = Convert.ToSingle(sDiameters[1].Substring(4)); }
                                else
                                { diameters[1] = Convert.ToSingle(sDiameters[1].Replace("D", "")); }

                                jArray = iArray[1].Split('$');
                                kArray = jArray[0].Split('|');
                                for (int j = 0; j < kArray.Length; j++)
                                {
                                    lstDv[1].Add(kArray[j]);

                                    int dv = kArray[j].IndexOf("-");
                                    if (dv == -1) { continue; }

                                    float max = 0;
                                    string[] dArray = kArray[j].Substring(dv + 1).Split('x');
                                    for (int k = 0; k < dArray.Length; k++)
                                    {
                                        float val = Convert.ToSingle(dArray[k]);
                                        if (val > max) { max = val; }
                                    }
                                    lstMax[1].Add(max);
                                }
                            }
                            #endregion

                            // Offsets below are measured downward from this level, so it acts as
                            // the slab top.
                            float level = Convert.ToSingle(iRo.Info["Level"]);
                            float thickness = Convert.ToSingle(iRo.Info["Thickness"]);
                            string hAssign = iRo.Info["HAssign"].ToString();

                            float[] starts = new float[iArray.Length];
                            float[] pitchs = new float[iArray.Length];

                            // Start is measured from the rectangle bottom; pitch is the row
                            // spacing.
                            starts[0] = Convert.ToSingle(iRo.Info["HStart"]);
                            pitchs[0] = Convert.ToSingle(iRo.Info["HPitch"]);
                            float[] offsets = new float[iArray.Length];
                            if (!isDouble)
                            {
                                // Single layer: bars sit half a diameter below mid-depth
                                // (horizontal lower) or half a diameter above it. Example:
                                // thickness 150 and diameter 10 give -80 or -70.
                                if (this.m_IsHorizontalLower)
                                    offsets[0] = -thickness / 2f - diameters[0] / 2f;
                                else
                                    offsets[0] = -thickness / 2f + diameters[0] / 2f;
                            }
                            else
                            {
                                starts[1] = Convert.ToSingle(iRo.Info["HLowerStart"]);
                                pitchs[1] = Convert.ToSingle(iRo.Info["HLowerPitch"]);

                                // Double layer: each layer keeps 70 from its face. With horizontal
                                // lower, the upper layer is at -70 and the lower layer at
                                // -thickness + 70; otherwise both move one diameter inward.
                                float margin = 70f;

                                if (this.m_IsHorizontalLower)
                                {
                                    offsets[0] = -margin;
                                    offsets[1] = -thickness + margin;
                                }
                                else
                                {
                                    offsets[0] = -margin - diameters[0];
                                    offsets[1] = -thickness + margin + diameters[1];
                                }
                            }

                            string[] leftJoints = new string[iArray.Length];
                            string[] rightJoints = new string[iArray.Length];
                            float[] leftLengths = new float[iArray.Length];
                            float[] rightLengths = new float[iArray.Length];
                            float[] jointLengths = new float[iArray.Length];
                            // End shapes and lengths are read only when the assignment is
                            // MaxLength. Otherwise the arrays stay null and zero, and every piece
                            // end is straight.
                            if (hAssign == AngleEnum.MaxLength.ToString())
                            {
                                leftJoints[0] = iRo.Info["HLeftShape"].ToString();
                                rightJoints[0] = iRo.Info["HRightShape"].ToString();
                                leftLengths[0] = Convert.ToSingle(iRo.Info["HLeftLength"]);
                                rightLengths[0] = Convert.ToSingle(iRo.Info["HRightLength"]);
                                jointLengths[0] = Convert.ToSingle(iRo.Info["HJointLength"]);
                                if (isDouble)
                                {
                                    leftJoints[1] = iRo.Info["HLowerLeftShape"].ToString();
                                    rightJoints[1] = iRo.Info["HLowerRightShape"].ToString();
                                    leftLengths[1] = Convert.ToSingle(iRo.Info["HLowerLeftLength"]);
                                    rightLengths[1] = Convert.ToSingle(iRo.Info["HLowerRightLength"]);
                                    jointLengths[1] = Convert.ToSingle(iRo.Info["HLowerJointLength"]);
                                }
                            }

                            for (int j = 0; j < iArray.Length; j++)
                            {
                                float margin = 0f;
                                if (lstDv[j].Count > 1)
                                {
                                    // Overlap between consecutive pieces, chosen so the pieces
                                    // together span the rectangle width minus 15 at each end.
                                    // Example: width 6000 with pieces 3500 and 3000 gives (6500 +
                                    // 30 - 6000) / 1 = 530.
                                    margin = (lstMax[j].Sum() + marginX * 2f - iRo.Size.Width) / (lstMax[j].Count - 1);
                                }
                                List<float> lstVbo = new List<float>();
                                List<float> lstVboEnd = new List<float>();

                                int iCount = 0;
                                // One bar per row, from bottom + start while below the top; pitch
                                // must be positive for the loop to advance. Example: bottom 0,
                                // start 100, pitch 200 and top 1000 give rows at 100, 300, 500,
                                // 700 and 900.
                                for (float ipy = iRo.Bottom + starts[j]; ipy < iRo.Top; ipy += pitchs[j])
                                {
                                    string sDiameter = sDiameters[j];
                                    if (sDiameter.Length == 6)
                                    {
                                        // With two diameters the rows alternate: even rows take
                                        // the characters from index 3 on, odd rows the first
                                        // three. For "D10D13", rows 0, 2 and 4 use "D13" and rows
                                        // 1 and 3 use "D10".
                                        if (iCount % 2 == 0) sDiameter = sDiameter.Substring(3);
                                        else sDiameter = sDiameter.Substring(0, 3);
                                    }
                                    // Colour follows the row's diameter.
                                    Color color = Rbf.GetBarColor(sDiameter);

                                    iCount++;

                                    // The first piece starts 15 units inside the left edge.
                                    float boundM = iRo.Left + marginX;
                                    for (int k = 0; k < lstMax[j].Count; k++)
                                    {
                                        float boundP = boundM + lstMax[j][k];

                                        Point3D p1 = new Point3D(boundM, ipy, level + offsets[j]); // X
                                        Point3D p2 = new Point3D(boundP, ipy, level + offsets[j]);
                                        // Odd pieces are shifted one diameter in Y, so overlapping
                                        // pieces lie side by side instead of inside each other.
                                        if (k % 2 == 1)
                                        {
                                            p1 = new Point3D(boundM, ipy + diameters[j], level + offsets[j]);
                                            p2 = new Point3D(boundP, ipy + diameters[j], level + offsets[j]);
                                        }

                                        string startJoint = AngleEnum.ｽﾄﾚｰﾄ.ToString();
                                        string endJoint = AngleEnum.ｽﾄﾚｰﾄ.ToString();
                                        // Only the first piece can have a left bend or hook and
                                        // only the last piece a right one; a single piece can have
                                        // both.
                                        if (k == 0)
                                        {
                                            if (leftJoints[j] == AngleEnum.L曲げ.ToString()) startJoint = AngleEnum.L曲げ.ToString();
                                            else if (leftJoints[j] == AngleEnum.ﾌｯｸ.ToString()) startJoint = AngleEnum.ﾌｯｸ.ToString();
                                        }
                                        if (k == lstMax[j].Count - 1)
                                        {
                                            if (rightJoints[j] == AngleEnum.L曲げ.ToString()) endJoint = AngleEnum.L曲げ.ToString();
                                            else if (rightJoints[j] == AngleEnum.ﾌｯｸ.ToString()) endJoint = AngleEnum.ﾌｯｸ.ToString();
                                        }
                                        // The lists are reused for each piece and cleared first,
                                        // so each piece gets only its own vertices.
                                        lstVbo.Clear();
                                        lstVboEnd.Clear();
                                        SlabBarGLX iHori = new SlabBarGLX(p1, p2, sDiameter, startJoint, endJoint, leftLengths[j], rightLengths[j]);
                                        // GetVertices fills lstVboEnd with end geometry and
                                        // returns the body vertices.
                                        lstVbo.AddRange(iHori.GetVertices(lstVboEnd, true));

                                        // A piece with no geometry gets no buffer and uses up no
                                        // PickId.
                                        if (lstVbo.Count > 0)
                                        {
                                            // このバー用に PickId を新しく発番
                                            int newPickId = this.m_NextPickId++;

                                            int iNum = GL.GenBuffer();
                                            float[] iVbo = lstVbo.ToArray();
                                            GL.BindBuffer(BufferTarget.ArrayBuffer, iNum);
                                            GL.BufferData(BufferTarget.ArrayBuffer, iVbo.Length * 4, iVbo, BufferUsageHint.StaticDraw);
                                            GL.BindBuffer(BufferTarget.ArrayBuffer, 0);

                                            // The body is drawn as quads; the name records the
                                            // direction.
                                            var iBuf = new BufferGLX("HSlabBar", iNum, PrimitiveType.Quads, iVbo, color);

                                            iBuf.PickId = newPickId;
                                            iBuf.DistPoint = distPoint;
                                            this.m_SlabBar.Add(iBuf);

                                            // End geometry becomes a separate triangle buffer with
                                            // the same PickId, so picking either one selects both.
                                            if (lstVboEnd.Count > 0)
                                            {
                                                int jNum = GL.GenBuffer();
                                                float[] jVbo = lstVboEnd.ToArray();
                                                GL.BindBuffer(BufferTarget.ArrayBuffer, jNum);
                                                GL.BufferData(BufferTarget.ArrayBuffer, jVbo.Length * 4, jVbo, BufferUsageHint.StaticDraw);
                                                GL.BindBuffer(BufferTarget.ArrayBuffer, 0);

                                                var iEnd = new BufferGLX("HSlabBar", jNum, PrimitiveType.Triangles, jVbo, color);
                                                iEnd.PickId = newPickId;
                                                iEnd.DistPoint = distPoint;
                                                this.m_SlabBar.Add(iEnd);
                                            }
                                        }

                                        // The next piece starts margin before this piece ends.
                                        // Continuing the example: the first piece ends at left +
                                        // 3515, and the second starts at left + 2985 and ends at
                                        // left + 5985, 15 inside the right edge of 6000.
                                        boundM = boundP - margin;
                                    }
                                }
                            }
                        }
                        #endregion

                        #region "縦筋"
                        if (iRo.Info.ContainsKey("VerticalBarList"))
                        {
                            // Vertical bars use the same string format with V keys; they are
                            // placed in columns along X and run along Y.
                            string[] iArray = iRo.Info["VerticalBarList"].ToString().Split('%');

                            bool isDouble = iArray.Length == 2;

                            string[] sDiameters = new string[iArray.Length];
                            float[] diameters = new float[iArray.Length];
                            sDiameters[0] = iRo.Info["VDiameter"].ToString();
                            if (sDiameters[0].Length == 6)
                            { diameters[0] = Convert.ToSingle(sDiameters[0].Substring(4)); }
                            else
                            { diameters[0] = Convert.ToSingle(sDiameters[0].Replace("D", "")); }

                            List<string>[] lstDv = new List<string>[iArray.Length];
                            List<float>[] lstMax = new List<float>[iArray.Length];

                            for (int j = 0; j < iArray.Length; j++) { lstDv[j] = new List<string>(); lstMax[j] = new List<float>(); }

                            #region "上側"
                            string[] jArray = iArray[0].Split('$');
                            string[] kArray = jArray[0].Split('|');
                            for (int j = 0; j < kArray.Length; j++)
                            {
                                lstDv[0].Add(kArray[j]);

                                int dv = kArray[j].IndexOf("-");
                                if (dv == -1) { continue; }

                                float max = 0;
                                string[] dArray = kArray[j].Substring(dv + 1).Split('x');
                                for (int k = 0; k < dArray.Length; k++)
                                {
                                    float val = Convert.ToSingle(dArray[k]);
                                    if (val > max) { max = val; }
                                }
                                lstMax[0].Add(max);
                            }
                            #endregion

                            #region "下側"
                            if (isDouble)
                            {
                                sDiameters[1] = iRo.Info["VLowerDiameter"].ToString();
                                if (sDiameters[1].Length == 6)
                                { diameters[1] = Convert.ToSingle(sDiameters[1].Substring(4)); }
                                else
                                { diameters[1] = Convert.ToSingle(sDiameters[1].Replace("D", "")); }

                                jArray = iArray[1].Split('$');
                                kArray = jArray[0].Split('|');
                                for (int j = 0; j < kArray.Length; j++)
                                {
                                    lstDv[1].Add(kArray[j]);

                                    int dv = kArray[j].IndexOf("-");
                                    if (dv == -1) { continue; }

                                    float max = 0;
                                    string[] dArray = kArray[j].Substring(dv + 1).Split('x');
                                    for (int k = 0; k < dArray.Length; k++)
                                    {
                                        float val = Convert.ToSingle(dArray[k]);
                                        if (val > max) { max = val; }
                                    }
                                    lstMax[1].Add(max);
                                }
                            }
                            #endregion

                            float level = Convert.ToSingle(iRo.Info["Level"]);
                            float thickness = Convert.ToSingle(iRo.Info["Thickness"]);
                            string vAssign = iRo.Info["VAssign"].ToString();

                            float[] starts = new float[iArray.Length];
                            float[] pitchs = new float[iArray.Length];

                            starts[0] = Convert.ToSingle(iRo.Info["VStart"]);
                            pitchs[0] = Convert.ToSingle(iRo.Info["VPitch"]);
                            float[] offsets = new float[iArray.Length];
                            // Offsets are mirrored from the horizontal case, so in a single layer
                            // the two directions are one diameter apart. With thickness 150 and
                            // both diameters 10, horizontal bars are at -80 and vertical bars at
                            // -70.
                            if (!isDouble)
                            {
                                if (m_IsHorizontalLower)
                                    offsets[0] = -thickness / 2f + diameters[0] / 2f;
                                else
                                    offsets[0] = -thickness / 2f - diameters[0] / 2f;
                            }
                            else
                            {
                                starts[1] = Convert.ToSingle(iRo.Info["VLowerStart"]);
                                pitchs[1] = Convert.ToSingle(iRo.Info["VLowerPitch"]);

                                // Double layer with horizontal lower: the vertical layers sit one
                                // diameter inward from the horizontal ones, at -70 - d and
                                // -thickness + 70 + d.
                                float margin = 70f;

                                if (m_IsHorizontalLower)
                                {
                                    offsets[0] = -margin - diameters[0];
                                    offsets[1] = -thickness + margin + diameters[1];
                                }
                                else
                                {
                                    offsets[0] = -margin;
                                    offsets[1] = -thickness + margin;
                                }
                            }

                            string[] leftJoints = new string[iArray.Length];
                            string[] rightJoints = new string[iArray.Length];
                            float[] leftLengths = new float[iArray.Length];
                            float[] rightLengths = new float[iArray.Length];
                            float[] jointLengths = new float[iArray.Length];
                            if (vAssign == AngleEnum.MaxLength.ToString())
                            {
                                leftJoints[0] = iRo.Info["VLeftShape"].ToString();
                                rightJoints[0] = iRo.Info["VRightShape"].ToString();
                                leftLengths[0] = Convert.ToSingle(iRo.Info["VLeftLength"]);
                                rightLengths[0] = Convert.ToSingle(iRo.Info["VRightLength"]);
                                jointLengths[0] = Convert.ToSingle(iRo.Info["VJointLength"]);
                                if (isDouble)
                                {
                                    leftJoints[1] = iRo.Info["VLowerLeftShape"].ToString();
                                    rightJoints[1] = iRo.Info["VLowerRightShape"].ToString();
                                    leftLengths[1] = Convert.ToSingle(iRo.Info["VLowerLeftLength"]);
                                    rightLengths[1] = Convert.ToSingle(iRo.Info["VLowerRightLength"]);
                                    jointLengths[1] = Convert.ToSingle(iRo.Info["VLowerJointLength"]);
                                }
                            }

                            for (int j = 0; j < iArray.Length; j++)
                            {
                                float margin = 0f;
                                if (lstDv[j].Count > 1)
                                {
                                    // Same overlap rule, using the rectangle height because
                                    // vertical bars span Y.
                                    margin = (lstMax[j].Sum() + marginX * 2f - iRo.Size.Height) / (lstMax[j].Count - 1);
                                }
                                List<float> lstVbo = new List<float>();
                                List<float> lstVboEnd = new List<float>();

                                int iCount = 0;
                                // Columns from left + start while left of the right edge.
                                for (float ipx = iRo.Left + starts[j]; ipx < iRo.Right; ipx += pitchs[j])
                                {
                                    string sDiameter = sDiameters[j];
                                    if (sDiameter.Length == 6)
                                    {
                                        if (iCount % 2 == 0) sDiameter = sDiameter.Substring(3);
                                        else sDiameter = sDiameter.Substring(0, 3);
                                    }
                                    Color color = Rbf.GetBarColor(sDiameter);

                                    iCount++;

                                    // Pieces start 15 units above the rectangle bottom.
                                    float boundM = iRo.Bottom + marginX;
                                    for (int k = 0; k < lstMax[j].Count; k++)
                                    {
                                        float boundP = boundM + lstMax[j][k];

                                        Point3D p1 = new Point3D(ipx, boundM, level + offsets[j]); // X
                                        Point3D p2 = new Point3D(ipx, boundP, level + offsets[j]);
                                        // Odd pieces are shifted one diameter in X.
                                        if (k % 2 == 1)
                                        {
                                            p1 = new Point3D(ipx + diameters[j], boundM, level + offsets[j]);
                                            p2 = new Point3D(ipx + diameters[j], boundP, level + offsets[j]);
                                        }
                                        string startJoint = AngleEnum.ｽﾄﾚｰﾄ.ToString();
                                        string endJoint = AngleEnum.ｽﾄﾚｰﾄ.ToString();
                                        if (k == 0)
                                        {
                                            if (leftJoints[j] == AngleEnum.L曲げ.ToString()) startJoint = AngleEnum.L曲げ.ToString();
                                            else if (leftJoints[j] == AngleEnum.ﾌｯｸ.ToString()) startJoint = AngleEnum.ﾌｯｸ.ToString();
                                        }
                                        if (k == lstMax[j].Count - 1)
                                        {
                                            if (rightJoints[j] == AngleEnum.L曲げ.ToString()) endJoint = AngleEnum.L曲げ.ToString();
                                            else if (rightJoints[j] == AngleEnum.ﾌｯｸ.ToString()) endJoint = AngleEnum.ﾌｯｸ.ToString();
                                        }

                                        lstVbo.Clear();
                                        lstVboEnd.Clear();
                                        SlabBarGLX iVert = new SlabBarGLX(p1, p2, sDiameter, startJoint, endJoint, leftLengths[j], rightLengths[j]);
                                        lstVbo.AddRange(iVert.GetVertices(lstVboEnd, true));

                                        if (lstVbo.Count > 0)
                                        {
                                            // このバー用に PickId を新しく発番
                                            int newPickId = this.m_NextPickId++;

                                            int iNum = GL.GenBuffer();
                                            float[] iVbo = lstVbo.ToArray();
                                            GL.BindBuffer(BufferTarget.ArrayBuffer, iNum);
                                            GL.BufferData(BufferTarget.ArrayBuffer, iVbo.Length * 4, iVbo, BufferUsageHint.StaticDraw);
                                            GL.BindBuffer(BufferTarget.ArrayBuffer, 0);

                                            var iBuf = new BufferGLX("VSlabBar", iNum, PrimitiveType.Quads, iVbo, color);
                                            iBuf.PickId = newPickId;
                                            iBuf.DistPoint = distPoint;
                                            this.m_SlabBar.Add(iBuf);

                                            if (lstVboEnd.Count > 0)
                                            {
                                                int jNum = GL.GenBuffer();
                                                float[] jVbo = lstVboEnd.ToArray();
                                                GL.BindBuffer(BufferTarget.ArrayBuffer, jNum);
                                                GL.BufferData(BufferTarget.ArrayBuffer, jVbo.Length * 4, jVbo, BufferUsageHint.StaticDraw);
                                                GL.BindBuffer(BufferTarget.ArrayBuffer, 0);

                                                var iEnd = new BufferGLX("VSlabBar", jNum, PrimitiveType.Triangles, jVbo, color);
                                                iEnd.PickId = newPickId;
                                                iEnd.DistPoint = distPoint;
                                                this.m_SlabBar.Add(iEnd);
                                            }
                                        }

                                        boundM = boundP - margin;
                                    }
                                }
                            }
                        }
                        #endregion
                    }
                }
            }
            catch (Exception ex)
            {
                throw new ApplicationException(ex.Message + "(" + this.Name + ".SetSlabBar)");
            }
        }
        /// <summary>梁鉄筋バッファ取得</summary>
        private void SetBeamBar()
        {
            // Builds beam reinforcement for lines on the Beam, Base and Integrated layers. For
            // each line, a UnitObject supplies bar positions in a local frame where the beam runs
            // along +Y from its bottom end. Vertices are built in that frame, rotated into the
            // plan direction around that end, given per-face normals, and stored under the
            // category name glc_Paint filters on.
            try
            {
                // Rebind
                foreach (var iBuf in m_BeamBar)
                {
                    // Old beam VBOs are deleted before rebuilding.
                    GL.DeleteBuffer(iBuf.Number);
                }
                m_BeamBar.Clear();

                string[] bars = new string[] { "Beam", "Base", "Integrated" }; // 梁彩色、基礎梁彩色、ｽﾗﾌﾞ・基礎梁彩色
                // Plan outline. When it is null, every beam counts as inside, so no transmit bars
                // are mirrored.
                PolygonObject iPo = m_Rbf.GetOutline(m_Dp);
                for (int i = 0; i < m_Dp.Lines.Count; i++)
                {
                    if (bars.Contains(m_Dp.Lines[i].Layer))
                    {
                        LineObject iLo = m_Dp.Lines[i];

                        float length = iLo.GetLength();
                        // Beam midpoint, stored as DistPoint on every buffer of this beam.
                        Point3D distPoint = new Point3D(iLo.MidPoint.X, iLo.MidPoint.Y, 0f);
                        // Reference line of the same length, starting at the beam's bottom end and
                        // running along +Y. All geometry is built along it and rotated afterwards.
                        LineObject iStp = new LineObject(iLo.Bottom, new PointF(iLo.Bottom.X, iLo.Bottom.Y + length));

                        // 外周に接する梁かどうか判定
                        PolygonLocationEnum location = PolygonLocationEnum.InPolygon;
                        if (iPo != null)
                            location = iPo.GetDuplicatedLocation(iLo);
                        // A beam touching the outline counts as outer. This mirrors its transmit
                        // bars and is passed to the stirrup geometry.
                        bool isOuter = location == PolygonLocationEnum.InsideOnPolygonCoundary || location == PolygonLocationEnum.OnPolygonCoundary;
                        float angle = 0;
                        // Rotation from the +Y frame into the beam's direction: -90 degrees for
                        // horizontal beams, the angle at the bottom end minus 90 for inclined
                        // ones, and none for vertical ones.
                        if (iLo.IsHorizontal)
                            angle = -90;
                        else if (iLo.IsInclined)
                        {
                            angle = iLo.GetAngle(iLo.Bottom);
                            angle -= 90;
                        }

                        // Bar data comes from the footing file named after the beam, opened for
                        // each beam line.
                        string file = Rbf.GetFootingFile(m_Rbf.CurrentJobFolder, iLo.Name);
                        UnitObject iUo = new UnitObject(m_Rbf, iLo, file);
                        BarCollection[] lstBars = new BarCollection[4] { iUo.UpperMainBars, iUo.LowerMainBars, iUo.MidBars, iUo.TransmitBars };
                        // Keys match the collections by index and become buffer names for the
                        // check box filter.
                        string[] keys = new string[4] { "UpperMainBar", "LowerMainBar", "MidBar", "TransmitBar" };
                        for (int j = 0; j < lstBars.Length; j++)
                        {
                            BarCollection iBars = lstBars[j];
                            string key = keys[j];
                            Color diaColor = Color.White;
                            // One colour per collection, from its first bar's diameter. An empty
                            // collection keeps white but draws nothing.
                            if (iBars.Count > 0) { diaColor = Rbf.GetBarColor(iBars[0].Diameter); }

                            for (int k = 0; k < iBars.Count; k++)
                            {
                                List<float> lstVbo = new List<float>();
                                List<float> lstVboEnd = new List<float>();
                                List<float> lstVboNormal = new List<float>();
                                List<float> lstVboEndNormal = new List<float>();
                                Bar iBar = iBars[k];
                                // A diameter text such as "D13" becomes 13.
                                float diameter = Convert.ToSingle(iBar.Diameter.Replace("D", ""));

                                // Bar X is the offset across the beam and bar Y the height above
                                // the footing top level. The bar runs from LeftClearance to
                                // LeftClearance + Length along the beam.
                                Point3D p1 = new Point3D(iStp.Bottom.X + iBar.X, iStp.Bottom.Y + iUo.LeftClearance, iUo.FootingTopLevel + iBar.Y);
                                Point3D p2 = new Point3D(iStp.Bottom.X + iBar.X, iStp.Bottom.Y + iUo.LeftClearance + iUo.Length, iUo.FootingTopLevel + iBar.Y);
                                // On outer beams, transmit bars are placed on the other side of
                                // the reference line.
                                if (key == "TransmitBar" && isOuter)
                                {
                                    p1 = new Point3D(iStp.Bottom.X - iBar.X, iStp.Bottom.Y + iUo.LeftClearance, iUo.FootingTopLevel + iBar.Y);
                                    p2 = new Point3D(iStp.Bottom.X - iBar.X, iStp.Bottom.Y + iUo.LeftClearance + iUo.Length, iUo.FootingTopLevel + iBar.Y);
                                }
                                // Pipe with both ends closed; GetEndVertices supplies the end
                                // geometry.
                                PipeGLX p = new PipeGLX(p1, p2, diameter, diaColor, false, false);
                                p.CloseStart = true;
                                p.CloseEnd = true;
                                lstVbo.AddRange(p.GetVertices());
                                lstVboEnd.AddRange(p.GetEndVertices());

                                // Rotation changes only the X and Y of each 3-float vertex; Z
                                // stays as built.
                                if (angle != 0)
                                {
                                    for (int l = 0; l < lstVbo.Count; l += 3)
                                    {
                                        PointF pF = ThreeD.Rotate2D(new PointF(lstVbo[l], lstVbo[l + 1]), iLo.Bottom, angle);
                                        lstVbo[l] = pF.X;
                                        lstVbo[l + 1] = pF.Y;
                                    }
                                    for (int l = 0; l < lstVboEnd.Count; l += 3)
                                    {
                                        PointF pF = ThreeD.Rotate2D(new PointF(lstVboEnd[l], lstVboEnd[l + 1]), iLo.Bottom, angle);
                                        lstVboEnd[l] = pF.X;
                                        lstVboEnd[l + 1] = pF.Y;
                                    }
                                }

                                // 四角形ごとに法線を付ける（位置3 + 法線3）
                                for (int l = 0; l < lstVbo.Count; l += 12)
                                {
                                    // Each quad is 12 floats (4 vertices). The cross product of
                                    // its first two edges gives one face normal, which is copied
                                    // to all 4 vertices, turning 12 floats into 24 interleaved
                                    // floats. The vertex winding decides which way the normal
                                    // points.
                                    Vector3 v0 = new Vector3(lstVbo[l], lstVbo[l + 1], lstVbo[l + 2]);
                                    Vector3 v1 = new Vector3(lstVbo[l + 3], lstVbo[l + 4], lstVbo[l + 5]);
                                    Vector3 v2 = new Vector3(lstVbo[l + 6], lstVbo[l + 7], lstVbo[l + 8]);
                                    Vector3 normal = Vector3.Cross(v1 - v0, v2 - v0);
                                    normal.Normalize();
                                    for (int m = 0; m < 4; m++)
                                    {
                                        lstVboNormal.Add(lstVbo[l + m * 3]);
                                        lstVboNormal.Add(lstVbo[l + m * 3 + 1]);
                                        lstVboNormal.Add(lstVbo[l + m * 3 + 2]);
                                        lstVboNormal.Add(normal.X);
                                        lstVboNormal.Add(normal.Y);
                                        lstVboNormal.Add(normal.Z);
                                    }
                                }

                                // 三角形ごとに法線を付ける（端部）
                                for (int l = 0; l < lstVboEnd.Count; l += 9)
                                {
                                    // End geometry comes as triangles of 9 floats, each expanded
                                    // to 18 with the same flat normal.
                                    Vector3 v0 = new Vector3(lstVboEnd[l], lstVboEnd[l + 1], lstVboEnd[l + 2]);
                                    Vector3 v1 = new Vector3(lstVboEnd[l + 3], lstVboEnd[l + 4], lstVboEnd[l + 5]);
                                    Vector3 v2 = new Vector3(lstVboEnd[l + 6], lstVboEnd[l + 7], lstVboEnd[l + 8]);
                                    Vector3 normal = Vector3.Cross(v1 - v0, v2 - v0);
                                    normal.Normalize();
                                    for (int m = 0; m < 3; m++)
                                    {
                                        lstVboEndNormal.Add(lstVboEnd[l + m * 3]);
                                        lstVboEndNormal.Add(lstVboEnd[l + m * 3 + 1]);
                                        lstVboEndNormal.Add(lstVboEnd[l + m * 3 + 2]);
                                        lstVboEndNormal.Add(normal.X);
                                        lstVboEndNormal.Add(normal.Y);
                                        lstVboEndNormal.Add(normal.Z);
                                    }
                                }

                                // このバー用に PickId を新しく発番
                                int newPickId = this.m_NextPickId++;

                                int iNum = GL.GenBuffer();
                                float[] iVbo = lstVboNormal.ToArray();
                                GL.BindBuffer(BufferTarget.ArrayBuffer, iNum);
                                GL.BufferData(BufferTarget.ArrayBuffer, iVbo.Length * 4, iVbo, BufferUsageHint.StaticDraw);
                                GL.BindBuffer(BufferTarget.ArrayBuffer, 0);

                                // Body buffer named with the category key; its end buffer gets the
                                // same name and PickId below.
                                var iBuf = new BufferGLX(key, iNum, PrimitiveType.Quads, iVbo, diaColor);

                                iBuf.PickId = newPickId;
                                iBuf.DistPoint = distPoint;
                                this.m_BeamBar.Add(iBuf);

                                // The end buffer is stored only when end geometry exists.
                                if (lstVboEndNormal.Count > 0)
                                {
                                    int jNum = GL.GenBuffer();
                                    float[] jVbo = lstVboEndNormal.ToArray();
                                    GL.BindBuffer(BufferTarget.ArrayBuffer, jNum);
                                    GL.BufferData(BufferTarget.ArrayBuffer, jVbo.Length * 4, jVbo, BufferUsageHint.StaticDraw);
                                    GL.BindBuffer(BufferTarget.ArrayBuffer, 0);

                                    var iEnd = new BufferGLX(key, jNum, PrimitiveType.Triangles, jVbo, diaColor);
                                    iEnd.PickId = newPickId;
                                    iEnd.DistPoint = distPoint;
                                    this.m_BeamBar.Add(iEnd);
                                }
                            }
                        }

                        #region "スターラップ"
                        // Stirrups are placed along the beam at the unit's pitch; their shape and
                        // dimensions come from the stirrup line drawing held by the UnitObject.
                        if (iUo.Stirrup.Count > 0)
                        {
                            // The shape name must match a RebarShapeEnum member; otherwise
                            // Enum.Parse throws and the whole build fails.
                            string shape = Rbf.GetBarShape(iUo.Stirrup);
                            RebarShapeEnum rebarShape = (RebarShapeEnum)System.Enum.Parse(typeof(RebarShapeEnum), shape);
                            // Diameter and colour are taken from the first stirrup line.
                            string diameter = iUo.Stirrup[0].Info["Diameter"].ToString();
                            Color color = Rbf.GetBarColor(diameter);
                            float pitch = iUo.Pitch;
                            float zTop = 0;
                            float h = 0;
                            float d = 0;
                            float a = 0;
                            float c = 0;

                            // Height comes from the first vertical line, and zTop is its top Y.
                            List<LineObject> lstStpVert = GetStpVertical(iUo.Stirrup);
                            if (lstStpVert.Count > 0)
                            {
                                zTop = lstStpVert[0].Top.Y;
                                h = lstStpVert[0].GetLength();
                            }

                            // D is the vertical rise of the first upward sloping line, if there is
                            // one.
                            LineObject upward = GetStpUpward(iUo.Stirrup);
                            if (upward != null)
                                d = upward.Top.Y - upward.Bottom.Y;

                            List<LineObject> lstStpHori = GetStpHorizontal(iUo.Stirrup);
                            // Horizontal lines are ordered by Sy; the first is used as top and the
                            // last as bottom. Shape K takes both lengths, while J and S take one.
                            LineObject top = lstStpHori.OrderBy(l => l.Sy).FirstOrDefault();
                            LineObject bottom = lstStpHori.OrderBy(l => l.Sy).LastOrDefault();
                            if (rebarShape == RebarShapeEnum.K)
                            {
                                if (top != null && bottom != null)
                                {
                                    a = top.GetLength();
                                    c = bottom.GetLength();
                                }
                            }
                            else if (rebarShape == RebarShapeEnum.J)
                            {
                                if (top != null)
                                    a = top.GetLength();
                            }
                            else if (rebarShape == RebarShapeEnum.S)
                            {
                                if (bottom != null)
                                    a = bottom.GetLength();
                            }
                            else if (rebarShape == RebarShapeEnum.H)
                            {
                                if (bottom != null)
                                    a = top.GetLength();
                            }

                            bool isForced = false;
                            // Positions run from start + LeftClearance + StartPosition while
                            // before start + LeftClearance + Length, where start is the reference
                            // line's bottom Y.
                            for (float x = iStp.Bottom.Y + iUo.LeftClearance + iUo.StartPosition; x < iStp.Bottom.Y + iUo.LeftClearance + iUo.Length;)
                            {
                                // Stirrup origin on the reference line at the current position,
                                // raised by zTop above the footing top level.
                                Point3D p = new Point3D(iStp.Bottom.X, x, iUo.FootingTopLevel + zTop);

                                StirrupGLX iSt = new StirrupGLX(rebarShape, diameter, p);
                                iSt.Z = zTop;
                                iSt.H = h;
                                iSt.D = d;
                                iSt.A = a;
                                iSt.C = c;

                                List<float> lstVboEnd = new List<float>();
                                // isOuter is passed to the stirrup geometry; the call fills
                                // lstVboEnd with end geometry.
                                List<float> lstVbo = iSt.GetVertices(lstVboEnd, false, isOuter);
                                List<float> lstVboNormal = new List<float>();
                                List<float> lstVboEndNormal = new List<float>();

                                if (angle != 0)
                                {
                                    for (int y = 0; y < lstVbo.Count; y += 3)
                                    {
                                        PointF pF = ThreeD.Rotate2D(new PointF(lstVbo[y], lstVbo[y + 1]), iLo.Bottom, angle);
                                        lstVbo[y] = pF.X;
                                        lstVbo[y + 1] = pF.Y;
                                    }

                                    for (int y = 0; y < lstVboEnd.Count; y += 3)
                                    {
                                        PointF pF = ThreeD.Rotate2D(new PointF(lstVboEnd[y], lstVboEnd[y + 1]), iLo.Bottom, angle);
                                        lstVboEnd[y] = pF.X;
                                        lstVboEnd[y + 1] = pF.Y;
                                    }
                                }

                                // 四角形ごとに法線を付ける（位置3 + 法線3）
                                for (int y = 0; y < lstVbo.Count; y += 12)
                                {
                                    Vector3 v0 = new Vector3(lstVbo[y], lstVbo[y + 1], lstVbo[y + 2]);
                                    Vector3 v1 = new Vector3(lstVbo[y + 3], lstVbo[y + 4], lstVbo[y + 5]);
                                    Vector3 v2 = new Vector3(lstVbo[y + 6], lstVbo[y + 7], lstVbo[y + 8]);
                                    Vector3 normal = Vector3.Cross(v1 - v0, v2 - v0);
                                    normal.Normalize();
                                    for (int m = 0; m < 4; m++)
                                    {
                                        lstVboNormal.Add(lstVbo[y + m * 3]);
                                        lstVboNormal.Add(lstVbo[y + m * 3 + 1]);
                                        lstVboNormal.Add(lstVbo[y + m * 3 + 2]);
                                        lstVboNormal.Add(normal.X);
                                        lstVboNormal.Add(normal.Y);
                                        lstVboNormal.Add(normal.Z);
                                    }
                                }

                                // 三角形ごとに法線を付ける（端部）
                                for (int y = 0; y < lstVboEnd.Count; y += 9)
                                {
                                    Vector3 v0 = new Vector3(lstVboEnd[y], lstVboEnd[y + 1], lstVboEnd[y + 2]);
                                    Vector3 v1 = new Vector3(lstVboEnd[y + 3], lstVboEnd[y + 4], lstVboEnd[y + 5]);
                                    Vector3 v2 = new Vector3(lstVboEnd[y + 6], lstVboEnd[y + 7], lstVboEnd[y + 8]);
                                    Vector3 normal = Vector3.Cross(v1 - v0, v2 - v0);
                                    normal.Normalize();
                                    for (int m = 0; m < 3; m++)
                                    {
                                        lstVboEndNormal.Add(lstVboEnd[y + m * 3]);
                                        lstVboEndNormal.Add(lstVboEnd[y + m * 3 + 1]);
                                        lstVboEndNormal.Add(lstVboEnd[y + m * 3 + 2]);
                                        lstVboEndNormal.Add(normal.X);
                                        lstVboEndNormal.Add(normal.Y);
                                        lstVboEndNormal.Add(normal.Z);
                                    }
                                }

                                // After each step, once x passes the last allowed position (end -
                                // StartPosition), the gap from the previous stirrup to the end is
                                // checked. If it exceeds MaxRemain, one more stirrup is forced at
                                // end - StartPosition. Example: range 0..1000, StartPosition 50,
                                // pitch 200 and MaxRemain 100 give 50, 250, 450, 650 and 850; the
                                // gap of 150 then forces 950.
                                x += pitch;
                                if (x > iStp.Bottom.Y + iUo.LeftClearance + iUo.Length - iUo.StartPosition)
                                {
                                    float remain = iStp.Bottom.Y + iUo.LeftClearance + iUo.Length - (x - pitch);
                                    if (remain > iUo.MaxRemain && !isForced)
                                    {
                                        // The forced stirrup is placed at most once, so the loop
                                        // ends even when StartPosition exceeds MaxRemain.
                                        isForced = true;
                                        x = iStp.Bottom.Y + iUo.LeftClearance + iUo.Length - iUo.StartPosition;
                                    }
                                }

                                // このバー用に PickId を新しく発番
                                int newPickId = this.m_NextPickId++;

                                // Each stirrup gets its own body buffer and PickId.
                                int iNum = GL.GenBuffer();
                                float[] iVbo = lstVboNormal.ToArray();
                                GL.BindBuffer(BufferTarget.ArrayBuffer, iNum);
                                GL.BufferData(BufferTarget.ArrayBuffer, iVbo.Length * 4, iVbo, BufferUsageHint.StaticDraw);
                                GL.BindBuffer(BufferTarget.ArrayBuffer, 0);

                                var iBuf = new BufferGLX("Stirrup", iNum, PrimitiveType.Quads, iVbo, color);

                                iBuf.PickId = newPickId;
                                iBuf.DistPoint = distPoint;
                                this.m_BeamBar.Add(iBuf);

                                if (lstVboEndNormal.Count > 0)
                                {
                                    int jNum = GL.GenBuffer();
                                    float[] jVbo = lstVboEndNormal.ToArray();
                                    GL.BindBuffer(BufferTarget.ArrayBuffer, jNum);
                                    GL.BufferData(BufferTarget.ArrayBuffer, jVbo.Length * 4, jVbo, BufferUsageHint.StaticDraw);
                                    GL.BindBuffer(BufferTarget.ArrayBuffer, 0);

                                    var iBufOpen = new BufferGLX("Stirrup", jNum, PrimitiveType.Triangles, jVbo, color);
                                    iBufOpen.PickId = newPickId;
                                    iBufOpen.DistPoint = distPoint;
                                    this.m_BeamBar.Add(iBufOpen);
                                }
                            }
                        }
                        #endregion

                        #region "ベース筋"
                        // Base bars use the same placement loop as stirrups, built from the base
                        // bar drawing.
                        if (iUo.BaseBar.Count > 0)
                        {
                            string shape = Rbf.GetBarShape(iUo.BaseBar);
                            RebarShapeEnum rebarShape = (RebarShapeEnum)System.Enum.Parse(typeof(RebarShapeEnum), shape);
                            string diameter = iUo.BaseBar[0].Info["Diameter"].ToString();
                            Color color = Rbf.GetBarColor(diameter);
                            float pitch = iUo.Pitch;
                            float zBottom = 0;
                            float zTop = 0;
                            float d = 0;
                            float a = 0;
                            float c = 0;

                            // Vertical extent from the collection's lowest and highest points; D
                            // is their difference.
                            zBottom = iUo.BaseBar.GetBottom();
                            zTop = iUo.BaseBar.GetTop();
                            d = zTop - zBottom;

                            List<LineObject> lstStpHori = GetStpHorizontal(iUo.BaseBar);
                            LineObject top = lstStpHori.OrderBy(l => l.Sy).FirstOrDefault();
                            LineObject bottom = lstStpHori.OrderBy(l => l.Sy).LastOrDefault();
                            LineObject upward = GetStpUpward(iUo.BaseBar);
                            LineObject downward = GetStpDownward(iUo.BaseBar);
                            // Shape W takes both horizontal lengths, U and Y take the top one, and
                            // X takes the bottom one.
                            if (rebarShape == RebarShapeEnum.W)
                            {
                                if (top != null && bottom != null)
                                {
                                    a = top.GetLength();
                                    c = bottom.GetLength();
                                }
                            }
                            else if (rebarShape == RebarShapeEnum.U || rebarShape == RebarShapeEnum.Y)
                            {
                                if (top != null)
                                    a = top.GetLength();
                            }
                            else if (rebarShape == RebarShapeEnum.X)
                            {
                                if (bottom != null)
                                    c = bottom.GetLength();
                            }

                            // Same placement loop as the stirrups, with the same forced last bar.
                            bool isForced = false;
                            for (float x = iStp.Bottom.Y + iUo.LeftClearance + iUo.StartPosition; x < iStp.Bottom.Y + iUo.LeftClearance + iUo.Length;)
                            {
                                // Base bar origin on the reference line, zBottom above the footing
                                // top level.
                                Point3D p = new Point3D(iStp.Bottom.X, x, iUo.FootingTopLevel + zBottom);

                                BaseBarGLX iSt = new BaseBarGLX(rebarShape, diameter, p);
                                iSt.Z = zBottom;
                                iSt.D = d;
                                iSt.A = a;
                                iSt.C = c;

                                List<float> lstVboEnd = new List<float>();
                                // The third argument is 0 here, where stirrups pass isOuter.
                                List<float> lstVbo = iSt.GetVertices(lstVboEnd, false, 0f);
                                List<float> lstVboNormal = new List<float>();
                                List<float> lstVboEndNormal = new List<float>();

                                if (angle != 0)
                                {
                                    for (int y = 0; y < lstVbo.Count; y += 3)
                                    {
                                        PointF pF = ThreeD.Rotate2D(new PointF(lstVbo[y], lstVbo[y + 1]), iLo.Bottom, angle);
                                        lstVbo[y] = pF.X;
                                        lstVbo[y + 1] = pF.Y;
                                    }

                                    for (int y = 0; y < lstVboEnd.Count; y += 3)
                                    {
                                        PointF pF = ThreeD.Rotate2D(new PointF(lstVboEnd[y], lstVboEnd[y + 1]), iLo.Bottom, angle);
                                        lstVboEnd[y] = pF.X;
                                        lstVboEnd[y + 1] = pF.Y;
                                    }
                                }

                                // 四角形ごとに法線を付ける（位置3 + 法線3）
                                for (int y = 0; y < lstVbo.Count; y += 12)
                                {
                                    Vector3 v0 = new Vector3(lstVbo[y], lstVbo[y + 1], lstVbo[y + 2]);
                                    Vector3 v1 = new Vector3(lstVbo[y + 3], lstVbo[y + 4], lstVbo[y + 5]);
                                    Vector3 v2 = new Vector3(lstVbo[y + 6], lstVbo[y + 7], lstVbo[y + 8]);
                                    Vector3 normal = Vector3.Cross(v1 - v0, v2 - v0);
                                    normal.Normalize();
                                    for (int m = 0; m < 4; m++)
                                    {
                                        lstVboNormal.Add(lstVbo[y + m * 3]);
                                        lstVboNormal.Add(lstVbo[y + m * 3 + 1]);
                                        lstVboNormal.Add(lstVbo[y + m * 3 + 2]);
                                        lstVboNormal.Add(normal.X);
                                        lstVboNormal.Add(normal.Y);
                                        lstVboNormal.Add(normal.Z);
                                    }
                                }

                                // 三角形ごとに法線を付ける（端部）
                                for (int y = 0; y < lstVboEnd.Count; y += 9)
                                {
                                    Vector3 v0 = new Vector3(lstVboEnd[y], lstVboEnd[y + 1], lstVboEnd[y + 2]);
                                    Vector3 v1 = new Vector3(lstVboEnd[y + 3], lstVboEnd[y + 4], lstVboEnd[y + 5]);
                                    Vector3 v2 = new Vector3(lstVboEnd[y + 6], lstVboEnd[y + 7], lstVboEnd[y + 8]);
                                    Vector3 normal = Vector3.Cross(v1 - v0, v2 - v0);
                                    normal.Normalize();
                                    for (int m = 0; m < 3; m++)
                                    {
                                        lstVboEndNormal.Add(lstVboEnd[y + m * 3]);
                                        lstVboEndNormal.Add(lstVboEnd[y + m * 3 + 1]);
                                        lstVboEndNormal.Add(lstVboEnd[y + m * 3 + 2]);
                                        lstVboEndNormal.Add(normal.X);
                                        lstVboEndNormal.Add(normal.Y);
                                        lstVboEndNormal.Add(normal.Z);
                                    }
                                }

                                x += pitch;
                                if (x > iStp.Bottom.Y + iUo.LeftClearance + iUo.Length - iUo.StartPosition)
                                {
                                    float remain = iStp.Bottom.Y + iUo.LeftClearance + iUo.Length - (x - pitch);
                                    if (remain > iUo.MaxRemain && !isForced)
                                    {
                                        isForced = true;
                                        x = iStp.Bottom.Y + iUo.LeftClearance + iUo.Length - iUo.StartPosition;
                                    }
                                }

                                // Buffers and a PickId are created only when the base bar produced
                                // vertices.
                                if (lstVboNormal.Count > 0)
                                {
                                    // このバー用に PickId を新しく発番
                                    int newPickId = this.m_NextPickId++;

                                    int iNum = GL.GenBuffer();
                                    float[] iVbo = lstVboNormal.ToArray();
                                    GL.BindBuffer(BufferTarget.ArrayBuffer, iNum);
                                    GL.BufferData(BufferTarget.ArrayBuffer, iVbo.Length * 4, iVbo, BufferUsageHint.StaticDraw);
                                    GL.BindBuffer(BufferTarget.ArrayBuffer, 0);

                                    var iBuf = new BufferGLX("BaseBar", iNum, PrimitiveType.Quads, iVbo, color);

                                    iBuf.PickId = newPickId;
                                    iBuf.DistPoint = distPoint;
                                    this.m_BeamBar.Add(iBuf);

                                    if (lstVboEndNormal.Count > 0)
                                    {
                                        int jNum = GL.GenBuffer();
                                        float[] jVbo = lstVboEndNormal.ToArray();
                                        GL.BindBuffer(BufferTarget.ArrayBuffer, jNum);
                                        GL.BufferData(BufferTarget.ArrayBuffer, jVbo.Length * 4, jVbo, BufferUsageHint.StaticDraw);
                                        GL.BindBuffer(BufferTarget.ArrayBuffer, 0);

                                        var iBufOpen = new BufferGLX("BaseBar", jNum, PrimitiveType.Triangles, jVbo, color);
                                        iBufOpen.PickId = newPickId;
                                        iBufOpen.DistPoint = distPoint;
                                        this.m_BeamBar.Add(iBufOpen);
                                    }
                                }
                            }
                        }
                        #endregion
                    }
                }
            }
            catch (Exception ex)
            {
                throw new ApplicationException(ex.Message + "(" + this.Name + ".SetBeamBar)");
            }
        }
        /// <summary>継手筋バッファ取得</summary>
        private void SetJointBar()
        {
            // Builds splice bars at joint points on the BeamJoint and BaseJoint layers. Each
            // point's JointDetail holds entries separated by '|'. Each entry is parsed into
            // diameter, joint mark, lengths and bar name, and passed to the builder for that mark
            // and symbol (S, C, H, O, U or Z), which appends vertices for every matching bar.
            // Everything from one entry shares one buffer pair and one PickId.
            try
            {
                // Rebind
                m_JointBar.Clear();

                string[] strLayers = new string[] { "BeamJoint", "BaseJoint" };
                // Beam layers searched for lines through each joint point.
                string[] strLayers2 = new string[] { "Beam", "Base", "Integrated" };
                for (int i = 0; i < m_Dp.Points.Count; i++)
                {
                    if (strLayers.Contains(m_Dp.Points[i].Layer))
                    {
                        #region "継手詳細取得"
                        PointObject iPo = m_Dp.Points[i];
                        // Points lacking JointType or JointDetail are skipped.
                        if (iPo.Info.ContainsKey("JointType") && iPo.Info.ContainsKey("JointDetail"))
                        {
                            // Beam lines through the joint point; the builders choose among them.
                            List<LineObject> lstLos = m_Dp.Lines.SearchByPoint(strLayers2, iPo.Point, true).ToList();

                            string sym = string.Empty;
                            // Without a Symbol, the empty string matches none of the symbol checks
                            // below, so only an S mark can still produce geometry.
                            if (iPo.Info.ContainsKey("Symbol")) sym = iPo.Info["Symbol"].ToString();
                            string[] sArray = iPo.Info["JointDetail"].ToString().Split('|');
                            for (int j = 0; j < sArray.Length; j++)
                            {
                                List<float> lstVbo = new List<float>();
                                List<float> lstVboEnd = new List<float>();

                                // Fields: 0 is the joint code, 1 a count, and 2 the bar name used
                                // to select bars from each beam.
                                string[] tArray = sArray[j].Split(',');

                                #region "継手記号"
                                int tIdx = tArray[0].IndexOf("-");
                                // Code layout: two diameter digits, the mark up to '-', then the
                                // lengths. Example: "13C-500x600" gives diameter "D13", mark "C"
                                // and lengths 500 and 600.
                                string diameter = "D" + tArray[0].Substring(0, 2);
                                float diaValue = Convert.ToSingle(diameter.Replace("D", ""));
                                Color color = Rbf.GetBarColor(diameter);

                                string mark = tArray[0].Substring(2, tIdx - 2);
                                // Any mark containing OA is reduced to OA.
                                if (mark.IndexOf("OA") != -1) mark = "OA";

                                int num = Convert.ToInt32(tArray[1]);
                                string barName = tArray[2];
                                string[] dArray = tArray[0].Substring(tIdx + 1).Split('x');
                                float[] ds = new float[dArray.Length];
                                for (int k = 0; k < dArray.Length; k++)
                                {
                                    ds[k] = Convert.ToSingle(dArray[k]);
                                }
                                #endregion

                                #region "継手バッファ取得"
                                // S joints: for three-way joint types, a corner symbol is mapped
                                // to a straight one. C1–C4 become S1 or S2 and C5–C8 become S3 or
                                // S4, depending on whether the type is top/bottom or left/right.
                                if (mark == JointEnum.S.ToString())
                                {
                                    string sp = sym;
                                    if (sym != SymbolEnum.S1.ToString() && sym != SymbolEnum.S2.ToString() && sym != SymbolEnum.S3.ToString() && sym != SymbolEnum.S4.ToString())
                                    {
                                        if (iPo.Info.ContainsKey("JointType"))
                                        {
                                            string type = iPo.Info["JointType"].ToString();
                                            if (type == JointShapeEnum.ThreeBottom.ToString() || type == JointShapeEnum.ThreeTop.ToString())
                                            {
                                                if (sym == SymbolEnum.C1.ToString() || sym == SymbolEnum.C2.ToString() || sym == SymbolEnum.C3.ToString() || sym == SymbolEnum.C4.ToString())
                                                {
                                                    sp = SymbolEnum.S1.ToString();
                                                }
                                                else if (sym == SymbolEnum.C5.ToString() || sym == SymbolEnum.C6.ToString() || sym == SymbolEnum.C7.ToString() || sym == SymbolEnum.C8.ToString())
                                                {
                                                    sp = SymbolEnum.S3.ToString();
                                                }
                                            }
                                            else if (type == JointShapeEnum.ThreeLeft.ToString() || type == JointShapeEnum.ThreeRight.ToString())
                                            {
                                                if (sym == SymbolEnum.C1.ToString() || sym == SymbolEnum.C2.ToString() || sym == SymbolEnum.C3.ToString() || sym == SymbolEnum.C4.ToString())
                                                {
                                                    sp = SymbolEnum.S2.ToString();
                                                }
                                                else if (sym == SymbolEnum.C5.ToString() || sym == SymbolEnum.C6.ToString() || sym == SymbolEnum.C7.ToString() || sym == SymbolEnum.C8.ToString())
                                                {
                                                    sp = SymbolEnum.S4.ToString();
                                                }
                                            }
                                        }
                                    }

                                    SetSJ(iPo, barName, diameter, sp, ds, lstLos, lstVbo, lstVboEnd);
                                }
                                else if (mark == JointEnum.C.ToString())
                                {
                                    // Corner symbols go straight to SetCJ.
                                    if (sym == SymbolEnum.C1.ToString() || sym == SymbolEnum.C2.ToString() || sym == SymbolEnum.C3.ToString() || sym == SymbolEnum.C4.ToString()
                                        || sym == SymbolEnum.C5.ToString() || sym == SymbolEnum.C6.ToString() || sym == SymbolEnum.C7.ToString() || sym == SymbolEnum.C8.ToString())
                                    {
                                        SetCJ(iPo, barName, diameter, sym, ds, lstLos, lstVbo, lstVboEnd);
                                    }
                                    else if (sym == SymbolEnum.T1.ToString())
                                    {
                                        // T symbols build two corners into the same vertex lists:
                                        // T1 = C1 + C3, T2 = C2 + C4, T3 = C3 + C4, T4 = C1 + C2.
                                        SetCJ(iPo, barName, diameter, SymbolEnum.C1.ToString(), ds, lstLos, lstVbo, lstVboEnd);
                                        SetCJ(iPo, barName, diameter, SymbolEnum.C3.ToString(), ds, lstLos, lstVbo, lstVboEnd);
                                    }
                                    else if (sym == SymbolEnum.T2.ToString())
                                    {
                                        SetCJ(iPo, barName, diameter, SymbolEnum.C2.ToString(), ds, lstLos, lstVbo, lstVboEnd);
                                        SetCJ(iPo, barName, diameter, SymbolEnum.C4.ToString(), ds, lstLos, lstVbo, lstVboEnd);
                                    }
                                    else if (sym == SymbolEnum.T3.ToString())
                                    {
                                        SetCJ(iPo, barName, diameter, SymbolEnum.C3.ToString(), ds, lstLos, lstVbo, lstVboEnd);
                                        SetCJ(iPo, barName, diameter, SymbolEnum.C4.ToString(), ds, lstLos, lstVbo, lstVboEnd);
                                    }
                                    else if (sym == SymbolEnum.T4.ToString())
                                    {
                                        SetCJ(iPo, barName, diameter, SymbolEnum.C1.ToString(), ds, lstLos, lstVbo, lstVboEnd);
                                        SetCJ(iPo, barName, diameter, SymbolEnum.C2.ToString(), ds, lstLos, lstVbo, lstVboEnd);
                                    }
                                }
                                else if ((mark == JointEnum.H.ToString() || mark == JointEnum.HA.ToString()) && (sym == SymbolEnum.S1.ToString() || sym == SymbolEnum.S2.ToString()))
                                {
                                    // H joints are built only for S1 or S2.
                                    SetHJ(iPo, barName, diameter, sym, ds, lstLos, lstVbo, lstVboEnd);
                                }
                                else if ((mark == JointEnum.O.ToString() || mark == JointEnum.OA.ToString()) && (sym == SymbolEnum.C1.ToString() || sym == SymbolEnum.C2.ToString() || sym == SymbolEnum.C3.ToString() || sym == SymbolEnum.C4.ToString()))
                                {
                                    // O joints are built only for corners C1–C4.
                                    SetOJ(iPo, barName, diameter, sym, ds, lstLos, lstVbo, lstVboEnd);
                                }
                                else if (mark == JointEnum.U.ToString() && (sym == SymbolEnum.U1.ToString() || sym == SymbolEnum.U2.ToString() || sym == SymbolEnum.U3.ToString() || sym == SymbolEnum.U4.ToString()))
                                {
                                    SetUJ(iPo, barName, diameter, sym, ds, lstLos, lstVbo, lstVboEnd);
                                }
                                else if (mark == JointEnum.Z.ToString() && (sym == SymbolEnum.Z1.ToString() || sym == SymbolEnum.Z2.ToString() || sym == SymbolEnum.Z3.ToString() || sym == SymbolEnum.Z4.ToString()))
                                {
                                    SetZJ(iPo, barName, diameter, sym, ds, lstLos, lstVbo, lstVboEnd);
                                }

                                // One PickId for everything this entry produced, including both
                                // corners of a T joint.
                                if (lstVbo.Count > 0)
                                {
                                    // この継手用に PickId を新しく発番
                                    int newPickId = this.m_NextPickId++;

                                    int iNum = GL.GenBuffer();
                                    float[] iVbo = lstVbo.ToArray();
                                    GL.BindBuffer(BufferTarget.ArrayBuffer, iNum);
                                    GL.BufferData(BufferTarget.ArrayBuffer, iVbo.Length * 4, iVbo, BufferUsageHint.StaticDraw);
                                    GL.BindBuffer(BufferTarget.ArrayBuffer, 0);

                                    // Quad body buffer; joint buffers carry no DistPoint.
                                    var iBuf = new BufferGLX("JointBar", iNum, PrimitiveType.Quads, iVbo, color);

                                    iBuf.PickId = newPickId;
                                    m_JointBar.Add(iBuf);

                                    if (lstVboEnd.Count > 0)
                                    {
                                        int jNum = GL.GenBuffer();
                                        float[] jVbo = lstVboEnd.ToArray();
                                        GL.BindBuffer(BufferTarget.ArrayBuffer, jNum);
                                        GL.BufferData(BufferTarget.ArrayBuffer, jVbo.Length * 4, jVbo, BufferUsageHint.StaticDraw);
                                        GL.BindBuffer(BufferTarget.ArrayBuffer, 0);

                                        var iEnd = new BufferGLX("JointBar", jNum, PrimitiveType.Triangles, jVbo, color);
                                        iEnd.PickId = newPickId;
                                        m_JointBar.Add(iEnd);
                                    }
                                }
                                #endregion
                            }
                        }
                        #endregion
                    }
                }
            }
            catch (Exception ex)
            {
                throw new ApplicationException(ex.Message + "(" + this.Name + ".SetJointBar)");
            }
        }
        /// <summary>SJ継手バーの頂点座標を取得</summary>
        private void SetSJ(PointObject joint, string bar, string diameter,
            string symbol, float[] length, List<LineObject> lstBeam, List<float> lstVbo, List<float> lstVboEnd)
        {
            // Straight splice where two collinear beams meet: the beam ending at the joint and the
            // beam starting there. Bars are paired by index after sorting, and the splice height
            // sits one diameter inside the pair. A straight bar of length[0] centred on the joint
            // is built for each pair.
            try
            {
                List<Bar> lstSubBars = new List<Bar>();
                List<Bar> lstMainBars = new List<Bar>();

                // S2 and S4 mean beams along Y; other symbols mean beams along X.
                bool isVertical = (symbol == SymbolEnum.S2.ToString() || symbol == SymbolEnum.S4.ToString());

                // Base joints look up Base layer beams; other joints look up Beam layer beams.
                string layer = LayerEnum.Beam.ToString();
                if (joint.Layer == LayerEnum.BaseJoint.ToString())
                    layer = LayerEnum.Base.ToString();

                // The beam whose right end is the joint point and the beam whose left end is;
                // exact point equality is required.
                LineObject lo1 = lstBeam.Find(b => b.Layer == layer && b.IsVertical == isVertical && b.Right == joint.Point);
                LineObject lo2 = lstBeam.Find(b => b.Layer == layer && b.IsVertical == isVertical && b.Left == joint.Point);
                float topLevel1 = 0;
                float topLevel2 = 0;
                if (lo1 != null)
                {
                    string file = Rbf.GetFootingFile(m_Rbf.CurrentJobFolder, lo1.Name);
                    UnitObject uo = new UnitObject(m_Rbf, lo1, file);
                    lstMainBars = uo.GetBar(bar);
                    // Top bars are sorted highest first and others lowest first, so index 0 is the
                    // outermost bar on both sides.
                    if (bar == "主筋(上)") lstMainBars = lstMainBars.OrderByDescending(b => b.Y).ToList();
                    else lstMainBars = lstMainBars.OrderBy(b => b.Y).ToList();

                    topLevel1 = uo.FootingTopLevel;
                }
                if (lo2 != null)
                {
                    string file = Rbf.GetFootingFile(m_Rbf.CurrentJobFolder, lo2.Name);
                    UnitObject uo = new UnitObject(m_Rbf, lo2, file);
                    lstSubBars = uo.GetBar(bar);
                    if (bar == "主筋(上)") lstSubBars = lstSubBars.OrderByDescending(b => b.Y).ToList();
                    else lstSubBars = lstSubBars.OrderBy(b => b.Y).ToList();

                    topLevel2 = uo.FootingTopLevel;
                }

                // Only as many splices as the shorter side has bars.
                int num1 = lstMainBars.Count;
                if (lstSubBars.Count < num1) num1 = lstSubBars.Count;
                if (num1 > 0)
                {
                    float dia = Convert.ToSingle(diameter.Replace("D", ""));

                    for (int i = 0; i < num1; i++)
                    {
                        Bar iBar1 = null;
                        Bar iBar2 = null;
                        float z1 = 0f;
                        float z2 = 0f;

                        // Cross-beam coordinate: X for beams along Y, Y for beams along X; the
                        // bar's X offset is added below.
                        float x = joint.X;
                        if (!isVertical)
                            x = joint.Y;

                        if (i < lstMainBars.Count)
                        {
                            iBar1 = lstMainBars[i];
                            z1 = topLevel1 + iBar1.Y;

                        }
                        if (i < lstSubBars.Count)
                        {
                            iBar2 = lstSubBars[i];
                            z2 = topLevel2 + iBar2.Y;
                        }

                        float zJoint = 0;
                        // Top bars go one diameter below the lower of the two, other bars one
                        // diameter above the higher. Example with top bars, z1 = -100, z2 = -120
                        // and D13: z1 > z2, so zJoint = -120 - 13 = -133 and the offset comes from
                        // the second beam's bar.
                        if (iBar1 != null && iBar2 != null)
                        {
                            if (z1 <= z2)
                            {
                                if (bar == "主筋(上)")
                                {
                                    zJoint = z1 - dia;
                                    x += iBar1.X;
                                }
                                else
                                {
                                    zJoint = z2 + dia;
                                    x += iBar2.X;
                                }
                            }
                            else
                            {
                                if (bar == "主筋(上)")
                                {
                                    zJoint = z2 - dia;
                                    x += iBar2.X;
                                }
                                else
                                {
                                    zJoint = z1 + dia;
                                    x += iBar1.X;
                                }
                            }
                        }
                        else if (iBar1 != null)
                        {
                            if (bar == "主筋(上)")
                            {
                                zJoint = z1 - dia;
                            }
                            else
                            {
                                zJoint = z1 + dia;
                            }
                            x += iBar1.X;
                        }
                        else if (iBar2 != null)
                        {
                            if (bar == "主筋(上)")
                            {
                                zJoint = z2 - dia;
                            }
                            else
                            {
                                zJoint = z2 + dia;
                            }
                            x += iBar2.X;
                        }

                        Point3D[] vertex = new Point3D[2];
                        if (!isVertical)
                        {
                            // Along X and centred on the joint: length 800 spans joint.X - 400 to
                            // joint.X + 400.
                            vertex[0] = new Point3D(joint.X - length[0] / 2f, x, zJoint);
                            vertex[1] = new Point3D(joint.X + length[0] / 2f, x, zJoint);
                        }
                        else
                        {
                            vertex[0] = new Point3D(x, joint.Y - length[0] / 2f, zJoint);
                            vertex[1] = new Point3D(x, joint.Y + length[0] / 2f, zJoint);
                        }

                        JointBarGLX iSj = new JointBarGLX(symbol, diameter, vertex, true);
                        lstVbo.AddRange(iSj.GetVertices(lstVboEnd, true));
                    }
                }
            }
            catch (Exception ex)
            {
                throw new ApplicationException(ex.Message);
            }
        }
        /// <summary>C継手バーの頂点座標を取得</summary>
        private void SetCJ(PointObject joint, string bar, string diameter,
            string symbol, float[] length, List<LineObject> lstBeam, List<float> lstVbo, List<float> lstVboEnd)
        {
            // Corner splice (L shape) where a horizontal and a vertical beam meet. It picks one
            // beam in each direction, pairs their bars by index and sets the splice height as
            // SetSJ does. It then builds three points (leg end, corner, leg end), with the symbol
            // choosing which quadrant the legs run into.
            try
            {
                List<Bar> lstBar1 = new List<Bar>();
                List<Bar> lstBar2 = new List<Bar>();

                string layer = LayerEnum.Beam.ToString();
                if (joint.Layer == LayerEnum.BaseJoint.ToString())
                    layer = LayerEnum.Base.ToString();

                // The joint type chooses the corner offset signs for main bars.
                string type = string.Empty;
                if (joint.Info.ContainsKey("JointType"))
                    type = joint.Info["JointType"].ToString();

                LineObject lo1 = null;
                LineObject lo2 = null;
                List<LineObject> lstHorz = lstBeam.FindAll(b => b.Layer == layer && b.IsHorizontal && b.Contains(joint.Point, true));
                List<LineObject> lstVert = lstBeam.FindAll(b => b.Layer == layer && b.IsVertical && b.Contains(joint.Point, true));
                // A single candidate is used as is. With several, the symbol chooses: C1, C2, C5
                // and C6 take the horizontal beam extending right of the joint, and C3, C4, C7 and
                // C8 the one extending left.
                if (lstHorz.Count == 1)
                {
                    lo1 = lstHorz[0];
                }
                else if (lstHorz.Count > 1)
                {
                    if (symbol == SymbolEnum.C1.ToString() || symbol == SymbolEnum.C2.ToString() || symbol == SymbolEnum.C5.ToString() || symbol == SymbolEnum.C6.ToString())
                        lo1 = lstHorz.Find(b => b.Right.X > joint.X);
                    else if (symbol == SymbolEnum.C3.ToString() || symbol == SymbolEnum.C4.ToString() || symbol == SymbolEnum.C7.ToString() || symbol == SymbolEnum.C8.ToString())
                        lo1 = lstHorz.Find(b => b.Left.X < joint.X);
                }
                if (lstVert.Count == 1)
                {
                    lo2 = lstVert[0];
                }
                else if (lstVert.Count > 1)
                {
                    // Vertical beam: C1, C3, C5 and C7 take the one extending above the joint, and
                    // the even symbols the one extending below.
                    if (symbol == SymbolEnum.C1.ToString() || symbol == SymbolEnum.C3.ToString() || symbol == SymbolEnum.C5.ToString() || symbol == SymbolEnum.C7.ToString())
                        lo2 = lstVert.Find(b => b.Top.Y > joint.Y);
                    else if (symbol == SymbolEnum.C2.ToString() || symbol == SymbolEnum.C4.ToString() || symbol == SymbolEnum.C6.ToString() || symbol == SymbolEnum.C8.ToString())
                        lo2 = lstVert.Find(b => b.Bottom.Y < joint.Y);
                }

                float topLevel1 = 0;
                float topLevel2 = 0;
                if (lo1 != null)
                {
                    string file = Rbf.GetFootingFile(m_Rbf.CurrentJobFolder, lo1.Name);
                    UnitObject uo = new UnitObject(m_Rbf, lo1, file);
                    lstBar1 = uo.GetBar(bar);
                    // For double beams, bar names containing _外 keep bars at negative X and names
                    // containing _内 keep bars at positive X.
                    if (uo.IsDouble)
                    {
                        if (bar.IndexOf("_外") != -1) lstBar1 = lstBar1.FindAll(b => b.X < 0f);
                        else if (bar.IndexOf("_内") != -1) lstBar1 = lstBar1.FindAll(b => b.X > 0f);
                    }
                    // Names containing (上) are sorted highest first, others lowest first.
                    if (bar.IndexOf("(上)") != -1) lstBar1 = lstBar1.OrderByDescending(b => b.Y).ToList();
                    else lstBar1 = lstBar1.OrderBy(b => b.Y).ToList();
                    topLevel1 = uo.FootingTopLevel;
                }
                if (lo2 != null)
                {
                    string file = Rbf.GetFootingFile(m_Rbf.CurrentJobFolder, lo2.Name);
                    UnitObject uo = new UnitObject(m_Rbf, lo2, file);
                    lstBar2 = uo.GetBar(bar);
                    if (uo.IsDouble)
                    {
                        if (bar.IndexOf("_外") != -1) lstBar2 = lstBar2.FindAll(b => b.X < 0f);
                        else if (bar.IndexOf("_内") != -1) lstBar2 = lstBar2.FindAll(b => b.X > 0f);
                    }
                    if (bar.IndexOf("(上)") != -1) lstBar2 = lstBar2.OrderByDescending(b => b.Y).ToList();
                    else lstBar2 = lstBar2.OrderBy(b => b.Y).ToList();
                    topLevel2 = uo.FootingTopLevel;
                }

                int num = lstBar1.Count;
                if (lstBar2.Count < num) num = lstBar2.Count;
                if (num > 0)
                {
                    // Corner offsets: dx1 is the last non-zero |X| from the horizontal beam's bars
                    // and dy1 the same from the vertical beam's bars. They carry over to later
                    // pairs whose X is 0.
                    float dx1 = 0f;
                    float dy1 = 0f;
                    float dia = Convert.ToSingle(diameter.Replace("D", ""));

                    for (int i = 0; i < num; i++)
                    {
                        Bar iBar1 = null;
                        Bar iBar2 = null;
                        float zJoint = 0;
                        float z1 = 0f;
                        float z2 = 0f;

                        if (i < lstBar1.Count)
                        {
                            iBar1 = lstBar1[i];
                            z1 = topLevel1 + iBar1.Y;
                            if (iBar1.X != 0) dx1 = Math.Abs(iBar1.X);
                        }
                        if (i < lstBar2.Count)
                        {
                            iBar2 = lstBar2[i];
                            z2 = topLevel2 + iBar2.Y;
                            if (iBar2.X != 0) dy1 = Math.Abs(iBar2.X);
                        }

                        if (iBar1 != null && iBar2 != null)
                        {
                            if (z1 <= z2)
                            {
                                if (bar.IndexOf("(上)") != -1)
                                {
                                    zJoint = z1 - dia;
                                }
                                else
                                {
                                    zJoint = z2 + dia;
                                }
                            }
                            else
                            {
                                if (bar.IndexOf("(上)") != -1)
                                {
                                    zJoint = z2 - dia;
                                }
                                else
                                {
                                    zJoint = z1 + dia;
                                }
                            }
                        }
                        else if (iBar1 != null)
                        {
                            if (bar.IndexOf("(上)") != -1)
                            {
                                zJoint = z1 - dia;
                            }
                            else
                            {
                                zJoint = z1 + dia;
                            }
                        }
                        else if (iBar2 != null)
                        {
                            if (bar.IndexOf("(上)") != -1)
                            {
                                zJoint = z2 - dia;
                            }
                            else
                            {
                                zJoint = z2 + dia;
                            }
                        }


                        // Three points: vertex[1] is the corner, and vertex[0] and vertex[2] end
                        // the two legs of lengths length[0] and length[1].
                        Point3D[] vertex = new Point3D[3];
                        if (symbol == SymbolEnum.C1.ToString())
                        {
                            // Bars without 主筋_ in the name are placed at the joint point itself.
                            // Example: C1 with lengths 500 and 600 at (0, 0) gives (0, 500), (0,
                            // 0) and (600, 0).
                            if (bar.IndexOf("主筋_") == -1)
                            {
                                vertex[0] = new Point3D(joint.X, joint.Y + length[0], zJoint);
                                vertex[1] = new Point3D(joint.X, joint.Y, zJoint);
                                vertex[2] = new Point3D(joint.X + length[1], joint.Y, zJoint);
                            }
                            else
                            {
                                // Main bars move the corner by the offsets, with signs chosen by
                                // the joint type.
                                if (type == JointShapeEnum.TBottom.ToString())
                                {
                                    vertex[0] = new Point3D(joint.X + dy1, joint.Y - dx1 + length[0], zJoint);
                                    vertex[1] = new Point3D(joint.X + dy1, joint.Y - dx1, zJoint);
                                    vertex[2] = new Point3D(joint.X + dy1 + length[1], joint.Y - dx1, zJoint);
                                }
                                else if (type == JointShapeEnum.TLeft.ToString())
                                {
                                    vertex[0] = new Point3D(joint.X - dy1, joint.Y + dx1 + length[0], zJoint);
                                    vertex[1] = new Point3D(joint.X - dy1, joint.Y + dx1, zJoint);
                                    vertex[2] = new Point3D(joint.X - dy1 + length[1], joint.Y + dx1, zJoint);
                                }
                            }
                        }
                        else if (symbol == SymbolEnum.C2.ToString())
                        {
                            if (bar.IndexOf("主筋_") == -1)
                            {
                                vertex[0] = new Point3D(joint.X, joint.Y - length[0], zJoint);
                                vertex[1] = new Point3D(joint.X, joint.Y, zJoint);
                                vertex[2] = new Point3D(joint.X + length[1], joint.Y, zJoint);
                            }
                            else
                            {
                                if (type == JointShapeEnum.TTop.ToString())
                                {
                                    vertex[0] = new Point3D(joint.X + dy1, joint.Y + dx1 - length[0], zJoint);
                                    vertex[1] = new Point3D(joint.X + dy1, joint.Y + dx1, zJoint);
                                    vertex[2] = new Point3D(joint.X + dy1 + length[1], joint.Y + dx1, zJoint);
                                }
                                else if (type == JointShapeEnum.TLeft.ToString())
                                {
                                    vertex[0] = new Point3D(joint.X - dy1, joint.Y - dx1 - length[0], zJoint);
                                    vertex[1] = new Point3D(joint.X - dy1, joint.Y - dx1, zJoint);
                                    vertex[2] = new Point3D(joint.X - dy1 + length[1], joint.Y - dx1, zJoint);
                                }
                            }
                        }
                        else if (symbol == SymbolEnum.C3.ToString())
                        {
                            if (bar.IndexOf("主筋_") == -1)
                            {
                                vertex[0] = new Point3D(joint.X - length[0], joint.Y, zJoint);
                                vertex[1] = new Point3D(joint.X, joint.Y, zJoint);
                                vertex[2] = new Point3D(joint.X, joint.Y + length[1], zJoint);
                            }
                            else
                            {
                                if (type == JointShapeEnum.TBottom.ToString())
                                {
                                    vertex[0] = new Point3D(joint.X - dy1 - length[0], joint.Y - dx1, zJoint);
                                    vertex[1] = new Point3D(joint.X - dy1, joint.Y - dx1, zJoint);
                                    vertex[2] = new Point3D(joint.X - dy1, joint.Y - dx1 + length[1], zJoint);
                                }
                                else if (type == JointShapeEnum.TRight.ToString())
                                {
                                    vertex[0] = new Point3D(joint.X + dy1 - length[0], joint.Y + dx1, zJoint);
                                    vertex[1] = new Point3D(joint.X + dy1, joint.Y + dx1, zJoint);
                                    vertex[2] = new Point3D(joint.X + dy1, joint.Y + dx1 + length[1], zJoint);
                                }
                            }
                        }
                        else if (symbol == SymbolEnum.C4.ToString())
                        {
                            if (bar.IndexOf("主筋_") == -1)
                            {
                                vertex[0] = new Point3D(joint.X - length[0], joint.Y, zJoint);
                                vertex[1] = new Point3D(joint.X, joint.Y, zJoint);
                                vertex[2] = new Point3D(joint.X, joint.Y - length[1], zJoint);
                            }
                            else
                            {
                                if (type == JointShapeEnum.TTop.ToString())
                                {
                                    vertex[0] = new Point3D(joint.X - dy1 - length[0], joint.Y + dx1, zJoint);
                                    vertex[1] = new Point3D(joint.X - dy1, joint.Y + dx1, zJoint);
                                    vertex[2] = new Point3D(joint.X - dy1, joint.Y + dx1 - length[1], zJoint);
                                }
                                else if (type == JointShapeEnum.TRight.ToString())
                                {
                                    vertex[0] = new Point3D(joint.X + dy1 - length[0], joint.Y - dx1, zJoint);
                                    vertex[1] = new Point3D(joint.X + dy1, joint.Y - dx1, zJoint);
                                    vertex[2] = new Point3D(joint.X + dy1, joint.Y - dx1 - length[1], zJoint);
                                }
                            }
                        }
                        else if (symbol == SymbolEnum.C5.ToString())
                        {
                            // C5–C8 take their signs from whether the name marks an outer bar
                            // (主筋_外).
                            if (bar.IndexOf("主筋_外") != -1)
                            {
                                vertex[0] = new Point3D(joint.X - dy1, joint.Y - dx1 + length[0], zJoint);
                                vertex[1] = new Point3D(joint.X - dy1, joint.Y - dx1, zJoint);
                                vertex[2] = new Point3D(joint.X - dy1 + length[1], joint.Y - dx1, zJoint);
                            }
                            else
                            {
                                vertex[0] = new Point3D(joint.X + dy1, joint.Y + dx1 + length[0], zJoint);
                                vertex[1] = new Point3D(joint.X + dy1, joint.Y + dx1, zJoint);
                                vertex[2] = new Point3D(joint.X + dy1 + length[1], joint.Y + dx1, zJoint);
                            }
                        }
                        else if (symbol == SymbolEnum.C6.ToString())
                        {
                            if (bar.IndexOf("主筋_外") != -1)
                            {
                                vertex[0] = new Point3D(joint.X - dy1, joint.Y + dx1 - length[0], zJoint);
                                vertex[1] = new Point3D(joint.X - dy1, joint.Y + dx1, zJoint);
                                vertex[2] = new Point3D(joint.X - dy1 + length[1], joint.Y + dx1, zJoint);
                            }
                            else
                            {
                                vertex[0] = new Point3D(joint.X + dy1, joint.Y - dx1 - length[0], zJoint);
                                vertex[1] = new Point3D(joint.X + dy1, joint.Y - dx1, zJoint);
                                vertex[2] = new Point3D(joint.X + dy1 + length[1], joint.Y - dx1, zJoint);
                            }
                        }
                        else if (symbol == SymbolEnum.C7.ToString())
                        {
                            if (bar.IndexOf("主筋_外") != -1)
                            {
                                vertex[0] = new Point3D(joint.X + dy1 - length[0], joint.Y - dx1, zJoint);
                                vertex[1] = new Point3D(joint.X + dy1, joint.Y - dx1, zJoint);
                                vertex[2] = new Point3D(joint.X + dy1, joint.Y - dx1 + length[1], zJoint);
                            }
                            else
                            {
                                vertex[0] = new Point3D(joint.X - dy1 - length[0], joint.Y + dx1, zJoint);
                                vertex[1] = new Point3D(joint.X - dy1, joint.Y + dx1, zJoint);
                                vertex[2] = new Point3D(joint.X - dy1, joint.Y + dx1 + length[1], zJoint);
                            }
                        }
                        else if (symbol == SymbolEnum.C8.ToString())
                        {
                            if (bar.IndexOf("主筋_外") != -1)
                            {
                                vertex[0] = new Point3D(joint.X + dy1 - length[0], joint.Y + dx1, zJoint);
                                vertex[1] = new Point3D(joint.X + dy1, joint.Y + dx1, zJoint);
                                vertex[2] = new Point3D(joint.X + dy1, joint.Y + dx1 - length[1], zJoint);
                            }
                            else
                            {
                                vertex[0] = new Point3D(joint.X - dy1 - length[0], joint.Y - dx1, zJoint);
                                vertex[1] = new Point3D(joint.X - dy1, joint.Y - dx1, zJoint);
                                vertex[2] = new Point3D(joint.X - dy1, joint.Y - dx1 - length[1], zJoint);
                            }
                        }

                        JointBarGLX iCj = new JointBarGLX(symbol, diameter, vertex, true);
                        lstVbo.AddRange(iCj.GetVertices(lstVboEnd, true));
                    }
                }
            }
            catch (Exception ex)
            {
                throw new ApplicationException(ex.Message);
            }
        }
        /// <summary>H継手バーの頂点座標を取得</summary>
        private void SetHJ(PointObject joint, string bar, string diameter,
            string symbol, float[] length, List<LineObject> lstBeam, List<float> lstVbo, List<float> lstVboEnd)
        {
            // Cranked splice between collinear beams whose bottom bars are at different heights.
            // Only "主筋(下)" bars are handled. Each pair yields four points: a flat leg at the lower
            // level, a slope across the height difference, and a flat leg at the upper level.
            try
            {
                List<Bar> lstBar1 = new List<Bar>();
                List<Bar> lstBar2 = new List<Bar>();

                // S2 builds along Y; other symbols build along X.
                bool isHor = symbol == SymbolEnum.S2.ToString();

                // Beams are matched by end point only, without a layer check.
                LineObject lo1 = lstBeam.Find(b => b.Right == joint.Point);
                LineObject lo2 = lstBeam.Find(b => b.Left == joint.Point);
                float topLevel1 = 0;
                float topLevel2 = 0;
                if (lo1 != null)
                {
                    string file = Rbf.GetFootingFile(m_Rbf.CurrentJobFolder, lo1.Name);
                    UnitObject uo = new UnitObject(m_Rbf, lo1, file);
                    lstBar1 = uo.GetBar(bar);
                    if (bar == "主筋(上)") lstBar1 = lstBar1.OrderByDescending(b => b.Y).ToList();
                    else lstBar1 = lstBar1.OrderBy(b => b.Y).ToList();
                    topLevel1 = uo.FootingTopLevel;
                }
                if (lo2 != null)
                {
                    string file = Rbf.GetFootingFile(m_Rbf.CurrentJobFolder, lo2.Name);
                    UnitObject uo = new UnitObject(m_Rbf, lo2, file);
                    lstBar2 = uo.GetBar(bar);
                    if (bar == "主筋(上)") lstBar2 = lstBar2.OrderByDescending(b => b.Y).ToList();
                    else lstBar2 = lstBar2.OrderBy(b => b.Y).ToList();
                    topLevel2 = uo.FootingTopLevel;
                }

                int num = lstBar1.Count;
                if (lstBar2.Count < num) num = lstBar2.Count;
                if (num > 0)
                {
                    Point3D[] vertex = new Point3D[4];
                    float dia = Convert.ToSingle(diameter.Replace("D", ""));

                    string mark = string.Empty;
                    if (bar == "主筋(下)")
                    {
                        for (int i = 0; i < num; i++)
                        {
                            Bar iBar1 = null;
                            Bar iBar2 = null;
                            float z1 = 0f;
                            float z2 = 0f;

                            if (i < lstBar1.Count)
                            {
                                iBar1 = lstBar1[i];
                                z1 = topLevel1 + iBar1.Y;
                            }
                            if (i < lstBar2.Count)
                            {
                                iBar2 = lstBar2[i];
                                z2 = topLevel2 + iBar2.Y;
                            }

                            if (iBar1 != null && iBar2 != null)
                            {
                                if (z2 > z1)
                                {
                                    // Rise minus one diameter: z1 = -500, z2 = -400 and D13 give
                                    // 87. The slope runs over 87 centred on the joint, from level
                                    // -487 to -413.
                                    float x = z2 - z1 - dia;
                                    if (!isHor)
                                    {
                                        mark = SymbolEnum.H1.ToString();
                                        vertex[0] = new Point3D(joint.X - x / 2f - length[0], joint.Y, z1 + dia);
                                        vertex[1] = new Point3D(joint.X - x / 2f, joint.Y, z1 + dia);
                                        vertex[2] = new Point3D(joint.X + x / 2f, joint.Y, z1 + x);
                                        vertex[3] = new Point3D(joint.X + x / 2f + length[2], joint.Y, z1 + x);
                                    }
                                    else
                                    {
                                        mark = SymbolEnum.H4.ToString();
                                        vertex[0] = new Point3D(joint.X, joint.Y - x / 2f - length[0], z1 + dia);
                                        vertex[1] = new Point3D(joint.X, joint.Y - x / 2f, z1 + dia);
                                        vertex[2] = new Point3D(joint.X, joint.Y + x / 2f, z1 + x);
                                        vertex[3] = new Point3D(joint.X, joint.Y + x / 2f + length[2], z1 + x);
                                    }
                                }
                                else
                                {
                                    // Mirror case when the first beam's bar is higher; the legs go
                                    // downward from z1.
                                    float x = z1 - z2 - dia;
                                    if (!isHor)
                                    {
                                        mark = SymbolEnum.H2.ToString();
                                        vertex[0] = new Point3D(joint.X - x / 2f - length[0], joint.Y, z1 - dia);
                                        vertex[1] = new Point3D(joint.X - x / 2f, joint.Y, z1 - dia);
                                        vertex[2] = new Point3D(joint.X + x / 2f, joint.Y, z1 - x);
                                        vertex[3] = new Point3D(joint.X + x / 2f + length[2], joint.Y, z1 - x);
                                    }
                                    else
                                    {
                                        mark = SymbolEnum.H3.ToString();
                                        vertex[0] = new Point3D(joint.X, joint.Y - x / 2f - length[0], z1 - dia);
                                        vertex[1] = new Point3D(joint.X, joint.Y - x / 2f, z1 - dia);
                                        vertex[2] = new Point3D(joint.X, joint.Y + x / 2f, z1 - x);
                                        vertex[3] = new Point3D(joint.X, joint.Y + x / 2f + length[2], z1 - x);
                                    }
                                }
                                // Four-point bar carrying the chosen H mark.
                                JointBarGLX iH = new JointBarGLX(mark, diameter, vertex, false);
                                lstVbo.AddRange(iH.GetVertices(lstVboEnd, true));
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new ApplicationException(ex.Message);
            }
        }
        /// <summary>O継手バーの頂点座標を取得</summary>
        private void SetOJ(PointObject joint, string bar, string diameter,
            string symbol, float[] length, List<LineObject> lstBeam, List<float> lstVbo, List<float> lstVboEnd)
        {
            // Corner splice between a horizontal and a vertical beam whose bottom bars are at
            // different heights. It has a leg along one beam, a vertical drop at the corner and a
            // leg along the other beam. Which bar is higher sets the order of the legs.
            try
            {
                List<Bar> lstBar1 = new List<Bar>();
                List<Bar> lstBar2 = new List<Bar>();

                // The first horizontal and the first vertical beam through the point are used.
                LineObject lo1 = lstBeam.Find(b => b.IsHorizontal && b.Contains(joint.Point, true));
                LineObject lo2 = lstBeam.Find(b => b.IsVertical && b.Contains(joint.Point, true));
                float topLevel1 = 0;
                float topLevel2 = 0;
                if (lo1 != null)
                {
                    string file = Rbf.GetFootingFile(m_Rbf.CurrentJobFolder, lo1.Name);
                    UnitObject uo = new UnitObject(m_Rbf, lo1, file);
                    lstBar1 = uo.GetBar(bar);
                    if (bar == "主筋(上)") lstBar1 = lstBar1.OrderByDescending(b => b.Y).ToList();
                    else lstBar1 = lstBar1.OrderBy(b => b.Y).ToList();
                    topLevel1 = uo.FootingTopLevel;
                }
                if (lo2 != null)
                {
                    string file = Rbf.GetFootingFile(m_Rbf.CurrentJobFolder, lo2.Name);
                    UnitObject uo = new UnitObject(m_Rbf, lo2, file);
                    lstBar2 = uo.GetBar(bar);
                    if (bar == "主筋(上)") lstBar2 = lstBar2.OrderByDescending(b => b.Y).ToList();
                    else lstBar2 = lstBar2.OrderBy(b => b.Y).ToList();
                    topLevel2 = uo.FootingTopLevel;
                }

                int num = lstBar1.Count;
                if (lstBar2.Count < num) num = lstBar2.Count;
                if (num > 0)
                {
                    Point3D[] vertex = new Point3D[4];
                    float dia = Convert.ToSingle(diameter.Replace("D", ""));

                    string mark = string.Empty;
                    if (bar == "主筋(下)")
                    {
                        for (int i = 0; i < num; i++)
                        {
                            Bar iBar1 = null;
                            Bar iBar2 = null;
                            float z1 = 0f;
                            float z2 = 0f;

                            if (i < lstBar1.Count)
                            {
                                iBar1 = lstBar1[i];
                                z1 = topLevel1 + iBar1.Y;
                            }
                            if (i < lstBar2.Count)
                            {
                                iBar2 = lstBar2[i];
                                z2 = topLevel2 + iBar2.Y;
                            }

                            if (iBar1 != null && iBar2 != null)
                            {
                                // The horizontal beam's bar is higher. Example C1 at (0, 0) with
                                // length[0] = 500 and length[2] = 600: (500, 0) and (0, 0) at z1 +
                                // dia, then (0, 0) and (0, 600) at z2 + dia.
                                if (z1 > z2)
                                {
                                    if (symbol == SymbolEnum.C1.ToString())
                                    {
                                        mark = SymbolEnum.O1.ToString();
                                        vertex[0] = new Point3D(joint.X + length[0], joint.Y, z1 + dia);
                                        vertex[1] = new Point3D(joint.X, joint.Y, z1 + dia);
                                        vertex[2] = new Point3D(joint.X, joint.Y, z2 + dia);
                                        vertex[3] = new Point3D(joint.X, joint.Y + length[2], z2 + dia);
                                    }
                                    else if (symbol == SymbolEnum.C2.ToString())
                                    {
                                        mark = SymbolEnum.O2.ToString();
                                        vertex[0] = new Point3D(joint.X + length[0], joint.Y, z1 + dia);
                                        vertex[1] = new Point3D(joint.X, joint.Y, z1 + dia);
                                        vertex[2] = new Point3D(joint.X, joint.Y, z2 + dia);
                                        vertex[3] = new Point3D(joint.X, joint.Y - length[2], z2 + dia);
                                    }
                                    else if (symbol == SymbolEnum.C3.ToString())
                                    {
                                        mark = SymbolEnum.O3.ToString();
                                        vertex[0] = new Point3D(joint.X - length[0], joint.Y, z1 + dia);
                                        vertex[1] = new Point3D(joint.X, joint.Y, z1 + dia);
                                        vertex[2] = new Point3D(joint.X, joint.Y, z2 + dia);
                                        vertex[3] = new Point3D(joint.X, joint.Y + length[2], z2 + dia);
                                    }
                                    else if (symbol == SymbolEnum.C4.ToString())
                                    {
                                        mark = SymbolEnum.O4.ToString();
                                        vertex[0] = new Point3D(joint.X - length[0], joint.Y, z1 + dia);
                                        vertex[1] = new Point3D(joint.X, joint.Y, z1 + dia);
                                        vertex[2] = new Point3D(joint.X, joint.Y, z2 + dia);
                                        vertex[3] = new Point3D(joint.X, joint.Y - length[2], z2 + dia);
                                    }
                                }
                                else
                                {
                                    // Otherwise the first leg runs along the vertical beam at the
                                    // higher z2 level.
                                    if (symbol == SymbolEnum.C1.ToString())
                                    {
                                        mark = SymbolEnum.O5.ToString();
                                        vertex[0] = new Point3D(joint.X, joint.Y + length[0], z2 + dia);
                                        vertex[1] = new Point3D(joint.X, joint.Y, z2 + dia);
                                        vertex[2] = new Point3D(joint.X, joint.Y, z1 + dia);
                                        vertex[3] = new Point3D(joint.X + length[2], joint.Y, z1 + dia);
                                    }
                                    else if (symbol == SymbolEnum.C2.ToString())
                                    {
                                        mark = SymbolEnum.O6.ToString();
                                        vertex[0] = new Point3D(joint.X, joint.Y - length[0], z2 + dia);
                                        vertex[1] = new Point3D(joint.X, joint.Y, z2 + dia);
                                        vertex[2] = new Point3D(joint.X, joint.Y, z1 + dia);
                                        vertex[3] = new Point3D(joint.X + length[2], joint.Y, z1 + dia);
                                    }
                                    else if (symbol == SymbolEnum.C3.ToString())
                                    {
                                        mark = SymbolEnum.O7.ToString();
                                        vertex[0] = new Point3D(joint.X, joint.Y + length[0], z2 + dia);
                                        vertex[1] = new Point3D(joint.X, joint.Y, z2 + dia);
                                        vertex[2] = new Point3D(joint.X, joint.Y, z1 + dia);
                                        vertex[3] = new Point3D(joint.X - length[2], joint.Y, z1 + dia);
                                    }
                                    else if (symbol == SymbolEnum.C4.ToString())
                                    {
                                        mark = SymbolEnum.O8.ToString();
                                        vertex[0] = new Point3D(joint.X, joint.Y - length[0], z2 + dia);
                                        vertex[1] = new Point3D(joint.X, joint.Y, z2 + dia);
                                        vertex[2] = new Point3D(joint.X, joint.Y, z1 + dia);
                                        vertex[3] = new Point3D(joint.X - length[2], joint.Y, z1 + dia);
                                    }
                                }
                                JointBarGLX iO = new JointBarGLX(mark, diameter, vertex, false);
                                lstVbo.AddRange(iO.GetVertices(lstVboEnd, true));
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new ApplicationException(ex.Message);
            }
        }
        /// <summary>U継手バーの頂点座標を取得</summary>
        private void SetUJ(PointObject joint, string bar, string diameter,
            string symbol, float[] length, List<LineObject> lstBeam, List<float> lstVbo, List<float> lstVboEnd)
        {
            // U-shaped splice across two parallel beams joined by a cross beam. It uses the joint
            // beam lo1, the beam lo2 through the joint in the other direction, and lo3, the
            // nearest line crossing lo2 beyond the joint. Its height is one diameter outside the
            // paired bars of all three beams.
            try
            {
                string[] layers = new string[] { "Beam", "Base", "Integrated" };
                List<Bar> lstBar1 = new List<Bar>();
                List<Bar> lstBar2 = new List<Bar>();
                List<Bar> lstBar3 = new List<Bar>();

                LineObject lo1 = null;
                LineObject lo2 = null;
                LineObject lo3 = null;

                float topLevel1 = 0;
                float topLevel2 = 0;
                float topLevel3 = 0;

                if (symbol == SymbolEnum.U1.ToString() || symbol == SymbolEnum.U2.ToString())
                {
                    // U1 and U2: vertical joint beam, horizontal connecting beam, and lo3 as the
                    // nearest crossing line to the right of the joint.
                    lo1 = lstBeam.Find(b => b.IsVertical && b.Contains(joint.Point, true));
                    lo2 = lstBeam.Find(b => b.IsHorizontal && b.Contains(joint.Point, true));
                    if (lo1 != null && lo2 != null)
                    {
                        List<LineObject> lstCross = m_Dp.Lines.SearchCrossLines(layers, lo2, true).ToList();
                        lo3 = lstCross.Where(b => b.Sx > joint.X).OrderBy(b => b.Sx - joint.X).FirstOrDefault();
                    }
                }
                else
                {
                    // U3 and U4: the roles are swapped, and lo3 is the nearest crossing line above
                    // the joint.
                    lo1 = lstBeam.Find(b => b.IsHorizontal && b.Contains(joint.Point, true));
                    lo2 = lstBeam.Find(b => b.IsVertical && b.Contains(joint.Point, true));
                    if (lo1 != null && lo2 != null)
                    {
                        List<LineObject> lstCross = m_Dp.Lines.SearchCrossLines(layers, lo2, true).ToList();
                        lo3 = lstCross.Where(b => b.Sy > joint.Y).OrderBy(b => b.Sy - joint.Y).FirstOrDefault();
                    }
                }

                if (lo1 != null && lo2 != null && lo3 != null)
                {
                    string file = Rbf.GetFootingFile(m_Rbf.CurrentJobFolder, lo1.Name);
                    UnitObject uo = new UnitObject(m_Rbf, lo1, file);
                    lstBar1 = uo.GetBar(bar);
                    if (bar == "主筋(上)") lstBar1 = lstBar1.OrderByDescending(b => b.Y).ToList();
                    else lstBar1 = lstBar1.OrderBy(b => b.Y).ToList();
                    topLevel1 = uo.FootingTopLevel;

                    file = Rbf.GetFootingFile(m_Rbf.CurrentJobFolder, lo2.Name);
                    uo = new UnitObject(m_Rbf, lo2, file);
                    lstBar2 = uo.GetBar(bar);
                    if (bar == "主筋(上)") lstBar2 = lstBar2.OrderByDescending(b => b.Y).ToList();
                    else lstBar2 = lstBar2.OrderBy(b => b.Y).ToList();
                    topLevel2 = uo.FootingTopLevel;

                    file = Rbf.GetFootingFile(m_Rbf.CurrentJobFolder, lo3.Name);
                    uo = new UnitObject(m_Rbf, lo3, file);
                    lstBar3 = uo.GetBar(bar);
                    if (bar == "主筋(上)") lstBar3 = lstBar3.OrderByDescending(b => b.Y).ToList();
                    else lstBar3 = lstBar3.OrderBy(b => b.Y).ToList();
                    topLevel3 = uo.FootingTopLevel;

                    // Only as many bars as the smallest of the three sets.
                    int iMin = new List<int>() { lstBar1.Count, lstBar2.Count, lstBar3.Count }.Min();
                    if (iMin > 0)
                    {
                        float dia = Convert.ToSingle(diameter.Replace("D", ""));

                        for (int i = 0; i < iMin; i++)
                        {
                            float zJoint = 0f;

                            List<float> lstZ = new List<float>();
                            Bar iBar1 = null;
                            Bar iBar2 = null;
                            Bar iBar3 = null;
                            if (i < lstBar1.Count)
                            {
                                iBar1 = lstBar1[i];
                                lstZ.Add(topLevel1 + iBar1.Y);
                            }
                            if (i < lstBar2.Count)
                            {
                                iBar2 = lstBar2[i];
                                lstZ.Add(topLevel2 + iBar2.Y);
                            }
                            if (i < lstBar3.Count)
                            {
                                iBar3 = lstBar3[i];
                                lstZ.Add(topLevel3 + iBar3.Y);
                            }

                            // Top bars go one diameter below the lowest level, other bars one
                            // diameter above the highest.
                            if (bar == "主筋(上)")
                            {
                                zJoint = lstZ.Min() - dia;
                            }
                            else
                            {
                                zJoint = lstZ.Max() + dia;
                            }

                            Point3D[] vertex = new Point3D[4];
                            // U1 at (0, 0) with lengths 500, 3000 and 500 gives (0, 500), (0, 0),
                            // (3000, 0) and (3000, 500); both legs point up.
                            if (symbol == SymbolEnum.U1.ToString())
                            {
                                vertex[0] = new Point3D(joint.X, joint.Y + length[0], zJoint);
                                vertex[1] = new Point3D(joint.X, joint.Y, zJoint);
                                vertex[2] = new Point3D(joint.X + length[1], joint.Y, zJoint);
                                vertex[3] = new Point3D(joint.X + length[1], joint.Y + length[2], zJoint);
                            }
                            else if (symbol == SymbolEnum.U2.ToString())
                            {
                                vertex[0] = new Point3D(joint.X, joint.Y - length[0], zJoint);
                                vertex[1] = new Point3D(joint.X, joint.Y, zJoint);
                                vertex[2] = new Point3D(joint.X + length[1], joint.Y, zJoint);
                                vertex[3] = new Point3D(joint.X + length[1], joint.Y - length[2], zJoint);
                            }
                            else if (symbol == SymbolEnum.U3.ToString())
                            {
                                vertex[0] = new Point3D(joint.X - length[0], joint.Y, zJoint);
                                vertex[1] = new Point3D(joint.X, joint.Y, zJoint);
                                vertex[2] = new Point3D(joint.X, joint.Y + length[1], zJoint);
                                vertex[3] = new Point3D(joint.X - length[2], joint.Y + length[1], zJoint);
                            }
                            else if (symbol == SymbolEnum.U4.ToString())
                            {
                                vertex[0] = new Point3D(joint.X + length[0], joint.Y, zJoint);
                                vertex[1] = new Point3D(joint.X, joint.Y, zJoint);
                                vertex[2] = new Point3D(joint.X, joint.Y + length[1], zJoint);
                                vertex[3] = new Point3D(joint.X + length[2], joint.Y + length[1], zJoint);
                            }

                            JointBarGLX iU = new JointBarGLX(symbol, diameter, vertex, true);
                            lstVbo.AddRange(iU.GetVertices(lstVboEnd, true));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new ApplicationException(ex.Message);
            }
        }
        /// <summary>Z継手バーの頂点座標を取得</summary>
        private void SetZJ(PointObject joint, string bar, string diameter,
            string symbol, float[] length, List<LineObject> lstBeam, List<float> lstVbo, List<float> lstVboEnd)
        {
            // Z-shaped splice with the same beam search and height rule as SetUJ, but the two end
            // legs point in opposite directions.
            try
            {
                string[] layers = new string[] { "Beam", "Base", "Integrated" };
                List<Bar> lstBar1 = new List<Bar>();
                List<Bar> lstBar2 = new List<Bar>();
                List<Bar> lstBar3 = new List<Bar>();
                LineObject lo1 = null;
                LineObject lo2 = null;
                LineObject lo3 = null;

                float topLevel1 = 0;
                float topLevel2 = 0;
                float topLevel3 = 0;

                if (symbol == SymbolEnum.Z1.ToString() || symbol == SymbolEnum.Z2.ToString())
                {
                    lo1 = lstBeam.Find(b => b.IsVertical && b.Contains(joint.Point, true));
                    lo2 = lstBeam.Find(b => b.IsHorizontal && b.Contains(joint.Point, true));
                    if (lo1 != null && lo2 != null)
                    {
                        List<LineObject> lstCross = m_Dp.Lines.SearchCrossLines(layers, lo2, true).ToList();
                        lo3 = lstCross.Where(b => b.Sx > joint.X).OrderBy(b => b.Sx - joint.X).FirstOrDefault();
                    }
                }
                else
                {
                    lo1 = lstBeam.Find(b => b.IsHorizontal && b.Contains(joint.Point, true));
                    lo2 = lstBeam.Find(b => b.IsVertical && b.Contains(joint.Point, true));
                    if (lo1 != null && lo2 != null)
                    {
                        List<LineObject> lstCross = m_Dp.Lines.SearchCrossLines(layers, lo2, true).ToList();
                        lo3 = lstCross.Where(b => b.Sy > joint.Y).OrderBy(b => b.Sy - joint.Y).FirstOrDefault();
                    }
                }

                if (lo1 != null && lo2 != null && lo3 != null)
                {
                    string file = Rbf.GetFootingFile(m_Rbf.CurrentJobFolder, lo1.Name);
                    UnitObject uo = new UnitObject(m_Rbf, lo1, file);
                    lstBar1 = uo.GetBar(bar);
                    if (bar == "主筋(上)") lstBar1 = lstBar1.OrderByDescending(b => b.Y).ToList();
                    else lstBar1 = lstBar1.OrderBy(b => b.Y).ToList();
                    topLevel1 = uo.FootingTopLevel;

                    file = Rbf.GetFootingFile(m_Rbf.CurrentJobFolder, lo2.Name);
                    uo = new UnitObject(m_Rbf, lo2, file);
                    lstBar2 = uo.GetBar(bar);
                    if (bar == "主筋(上)") lstBar2 = lstBar2.OrderByDescending(b => b.Y).ToList();
                    else lstBar2 = lstBar2.OrderBy(b => b.Y).ToList();
                    topLevel2 = uo.FootingTopLevel;

                    file = Rbf.GetFootingFile(m_Rbf.CurrentJobFolder, lo3.Name);
                    uo = new UnitObject(m_Rbf, lo3, file);
                    lstBar3 = uo.GetBar(bar);
                    if (bar == "主筋(上)") lstBar3 = lstBar3.OrderByDescending(b => b.Y).ToList();
                    else lstBar3 = lstBar3.OrderBy(b => b.Y).ToList();
                    topLevel3 = uo.FootingTopLevel;

                    int iMin = new List<int>() { lstBar1.Count, lstBar2.Count, lstBar3.Count }.Min();
                    if (iMin > 0)
                    {
                        float dia = Convert.ToSingle(diameter.Replace("D", ""));

                        for (int i = 0; i < iMin; i++)
                        {
                            float zJoint = 0f;

                            List<float> lstZ = new List<float>();
                            Bar iBar1 = null;
                            Bar iBar2 = null;
                            Bar iBar3 = null;
                            if (i < lstBar1.Count)
                            {
                                iBar1 = lstBar1[i];
                                lstZ.Add(topLevel1 + iBar1.Y);
                            }
                            if (i < lstBar2.Count)
                            {
                                iBar2 = lstBar2[i];
                                lstZ.Add(topLevel2 + iBar2.Y);
                            }
                            if (i < lstBar3.Count)
                            {
                                iBar3 = lstBar3[i];
                                lstZ.Add(topLevel3 + iBar3.Y);
                            }

                            if (bar == "主筋(上)")
                            {
                                zJoint = lstZ.Min() - dia;
                            }
                            else
                            {
                                zJoint = lstZ.Max() + dia;
                            }

                            Point3D[] vertex = new Point3D[4];
                            // Z1 at (0, 0) with lengths 500, 3000 and 500 gives (0, -500), (0, 0),
                            // (3000, 0) and (3000, 500).
                            if (symbol == SymbolEnum.Z1.ToString())
                            {
                                vertex[0] = new Point3D(joint.X, joint.Y - length[0], zJoint);
                                vertex[1] = new Point3D(joint.X, joint.Y, zJoint);
                                vertex[2] = new Point3D(joint.X + length[1], joint.Y, zJoint);
                                vertex[3] = new Point3D(joint.X + length[1], joint.Y + length[2], zJoint);
                            }
                            else if (symbol == SymbolEnum.Z2.ToString())
                            {
                                vertex[0] = new Point3D(joint.X, joint.Y + length[0], zJoint);
                                vertex[1] = new Point3D(joint.X, joint.Y, zJoint);
                                vertex[2] = new Point3D(joint.X + length[1], joint.Y, zJoint);
                                vertex[3] = new Point3D(joint.X + length[1], joint.Y - length[2], zJoint);
                            }
                            else if (symbol == SymbolEnum.Z3.ToString())
                            {
                                vertex[0] = new Point3D(joint.X - length[0], joint.Y, zJoint);
                                vertex[1] = new Point3D(joint.X, joint.Y, zJoint);
                                vertex[2] = new Point3D(joint.X, joint.Y + length[1], zJoint);
                                vertex[3] = new Point3D(joint.X + length[2], joint.Y + length[1], zJoint);
                            }
                            else
                            {
                                // Any other symbol is treated as Z4; SetJointBar passes only
                                // Z1–Z4.
                                vertex[0] = new Point3D(joint.X + length[0], joint.Y, zJoint);
                                vertex[1] = new Point3D(joint.X, joint.Y, zJoint);
                                vertex[2] = new Point3D(joint.X, joint.Y + length[1], zJoint);
                                vertex[3] = new Point3D(joint.X - length[2], joint.Y + length[1], zJoint);
                            }

                            JointBarGLX iZ = new JointBarGLX(symbol, diameter, vertex, true);
                            lstVbo.AddRange(iZ.GetVertices(lstVboEnd, true));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new ApplicationException(ex.Message);
            }
        }
        /// <summary>横鉄筋を取得</summary>
        private List<LineObject> GetStpHorizontal(SYRALIO.Lines lines)
        {
            // Horizontal lines of a bar drawing, used to find stirrup and base bar widths.
            List<LineObject> lstStp = lines.ToList();
            return lstStp.FindAll(l => l.IsHorizontal);
        }
        /// <summary>縦鉄筋を取得</summary>
        private List<LineObject> GetStpVertical(SYRALIO.Lines lines)
        {
            // Vertical lines of a bar drawing; the first one gives the stirrup height.
            List<LineObject> lstStp = lines.ToList();
            return lstStp.FindAll(l => l.IsVertical);
        }
        /// <summary>上向き斜鉄筋を取得</summary>
        private LineObject GetStpUpward(SYRALIO.Lines lines)
        {
            // First upward sloping line, or null.
            List<LineObject> lstStp = lines.ToList();
            return lstStp.Find(l => l.IsUpward);
        }
        /// <summary>下向き斜鉄筋を取得</summary>
        private LineObject GetStpDownward(SYRALIO.Lines lines)
        {
            // First downward sloping line, or null.
            List<LineObject> lstStp = lines.ToList();
            return lstStp.Find(l => l.IsDownward);
        }
        /// <summary>視点位置を更新</summary>
        private void UpdateEyeFromSpherical()
        {
            // Spherical to Cartesian around the target. Example: distance 1000, elevation 0 and
            // azimuth 0 put the eye at target + (1000, 0, 0); elevation π/6 gives (866, 0, 500).
            float x = m_Distance * (float)Math.Cos(m_Elevation) * (float)Math.Cos(m_Azimuth);
            float y = m_Distance * (float)Math.Cos(m_Elevation) * (float)Math.Sin(m_Azimuth);
            float z = m_Distance * (float)Math.Sin(m_Elevation);

            m_Eye = m_Target + new Vector3(x, y, z);
        }
        /// <summary>球座標を更新</summary>
        private void UpdateSphericalFromEye()
        {
            // Inverse of UpdateEyeFromSpherical: azimuth comes out in -π..π and elevation in
            // -π/2..π/2.
            Vector3 dir = m_Eye - m_Target;
            m_Distance = dir.Length;

            // When eye and target coincide, the angles are left as they were.
            if (m_Distance > 0.0001f)
            {
                m_Elevation = (float)Math.Asin(dir.Z / m_Distance);
                m_Azimuth = (float)Math.Atan2(dir.Y, dir.X);
            }
        }
        /// <summary>画面トランスフォーム設定</summary>
        private void SetupProjection()
        {
            // Sets a perspective projection for the control and leaves the matrix mode on
            // Projection.
            GL.MatrixMode(OpenTK.Graphics.OpenGL.MatrixMode.Projection);
            GL.LoadIdentity();

            // Example: 660 by 530 gives an aspect of about 1.245.
            float aspect = (float)glc.Width / glc.Height;
            float fovY = 45f; // degrees
            // Near 10 and far 50000 cover the birds-eye height of 20000 with room to spare.
            float near = 10f;
            float far = 50000f;

            Matrix4 proj = Matrix4.CreatePerspectiveFieldOfView(MathHelper.DegreesToRadians(fovY), aspect, near, far);
            GL.LoadMatrix(ref proj);

            // Stored for PickRebar.
            m_ProjectionMatrix = proj;
        }
        // 色選択用 FBO を作成
        private void InitPickingFbo(int width, int height)
        {
            // Creates the picking framebuffer at the given size with a colour texture and a depth
            // renderbuffer, checks that it is complete and rebinds the window framebuffer. The
            // stored width and height give the pick bounds and the Y flip.
            m_PickWidth = width;
            m_PickHeight = height;

            m_PickFbo = GL.GenFramebuffer();
            GL.BindFramebuffer(FramebufferTarget.Framebuffer, m_PickFbo);

            // カラーバッファ（テクスチャ）
            m_PickColorTex = GL.GenTexture();
            GL.BindTexture(TextureTarget.Texture2D, m_PickColorTex);
            // No data is uploaded; the texture serves only as a render target.
            GL.TexImage2D(
                TextureTarget.Texture2D,
                0,
                PixelInternalFormat.Rgba8,      // 色は RGBA
                width,
                height,
                0,
                PixelFormat.Rgba,
                PixelType.UnsignedByte,
                IntPtr.Zero);

            // Nearest filtering; the texture is only read back pixel by pixel.
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMinFilter, (int)TextureMinFilter.Nearest);
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMagFilter, (int)TextureMagFilter.Nearest);

            GL.FramebufferTexture2D(
                FramebufferTarget.Framebuffer,
                FramebufferAttachment.ColorAttachment0,
                TextureTarget.Texture2D,
                m_PickColorTex,
                0);

            // 深度バッファ
            m_PickDepthRbo = GL.GenRenderbuffer();
            // Depth lets the nearest bar win each pixel in the pick pass.
            GL.BindRenderbuffer(RenderbufferTarget.Renderbuffer, m_PickDepthRbo);
            GL.RenderbufferStorage(
                RenderbufferTarget.Renderbuffer,
                OpenTK.Graphics.OpenGL.RenderbufferStorage.DepthComponent24,
                width,
                height);
            GL.FramebufferRenderbuffer(
                FramebufferTarget.Framebuffer,
                FramebufferAttachment.DepthAttachment,
                RenderbufferTarget.Renderbuffer,
                m_PickDepthRbo);

            // チェック
            FramebufferErrorCode status = GL.CheckFramebufferStatus(FramebufferTarget.Framebuffer);
            // An incomplete framebuffer throws; glc_Load or glc_Resize shows the message.
            if (status != FramebufferErrorCode.FramebufferComplete)
                throw new Exception("Picking FBO incomplete: " + status);

            // Rebinds the window framebuffer so the next paint goes to the screen.
            GL.BindFramebuffer(FramebufferTarget.Framebuffer, 0);
        }
        private void DeletePickingFbo()
        {
            // Each handle is zeroed after deletion, so a second call does nothing.
            if (m_PickColorTex != 0) { GL.DeleteTexture(m_PickColorTex); m_PickColorTex = 0; }
            if (m_PickDepthRbo != 0) { GL.DeleteRenderbuffer(m_PickDepthRbo); m_PickDepthRbo = 0; }
            if (m_PickFbo != 0) { GL.DeleteFramebuffer(m_PickFbo); m_PickFbo = 0; }
        }
        // SetSlabBar / SetBeamBar / SetJointBar で item.PickId を付与した後に呼ぶ
        private void BuildPickIdMap()
        {
            // Maps each non-zero PickId to a buffer. A body and its end buffer share an id, so the
            // later one (the end buffer) is stored; this is enough because the click handler
            // gathers every buffer with that id again.
            m_PickIdMap.Clear();

            // スラブ
            foreach (var b in m_SlabBar)
            {
                if (b.PickId == 0) continue;
                m_PickIdMap[b.PickId] = b;
            }

            // 梁鉄筋
            foreach (var b in m_BeamBar)
            {
                if (b.PickId == 0) continue;
                m_PickIdMap[b.PickId] = b;
            }

            // 継手鉄筋
            foreach (var b in m_JointBar)
            {
                if (b.PickId == 0) continue;
                m_PickIdMap[b.PickId] = b;
            }
        }

        // 同じ PickId を持つ BufferGLX をまとめて取得する
        private List<BufferGLX> GetBuffersByPickId(int pickId)
        {
            // Linear scan over the three bar lists; it returns the body and end buffer of one bar
            // or joint entry.
            var result = new List<BufferGLX>();

            result.AddRange(m_SlabBar.Where(b => b.PickId == pickId));
            result.AddRange(m_BeamBar.Where(b => b.PickId == pickId));
            result.AddRange(m_JointBar.Where(b => b.PickId == pickId));

            return result;
        }
        /// <summary>
        /// Picks the bar under a control pixel by colour coding. It draws every buffer with a
        /// PickId in its pick colour into the offscreen framebuffer using the given matrices, reads
        /// one pixel, decodes RGB into an integer and looks that up in m_PickIdMap. The finally
        /// block restores the GL state changed for the pass whether or not the read succeeds.
        /// </summary>
        public BufferGLX PickRebar(int mouseX, int mouseY, Matrix4 view, Matrix4 projection)
        {
            // Nothing can be rendered before glc_Load.
            if (!m_PickFboInitialized)
                return null;

            // 画面外なら null
            if (mouseX < 0 || mouseY < 0 || mouseX >= m_PickWidth || mouseY >= m_PickHeight)
                return null;

            // 0 means no hit.
            int hit = 0;

            try
            {
                glc.MakeCurrent();

                // 1) FBO に切り替え
                GL.BindFramebuffer(FramebufferTarget.Framebuffer, m_PickFbo);
                // The viewport matches the framebuffer size, which was taken from the control.
                GL.Viewport(0, 0, m_PickWidth, m_PickHeight);
                // Clears to 0, which decodes to id 0 and so to no hit.
                GL.ClearColor(0f, 0f, 0f, 0f);
                GL.Clear(ClearBufferMask.ColorBufferBit | ClearBufferMask.DepthBufferBit);

                // 2) カメラ行列はメイン描画と同じものを設定する
                GL.MatrixMode(OpenTK.Graphics.OpenGL.MatrixMode.Projection);
                GL.LoadMatrix(ref projection);

                GL.MatrixMode(OpenTK.Graphics.OpenGL.MatrixMode.Modelview);
                // Same view as the last paint.
                GL.LoadMatrix(ref view);

                // 3) 色ID付きで描画
                DrawPicked();           // 次の関数

                // Rendering completes before the pixel is read.
                GL.Flush();
                GL.Finish();

                // 4) クリックした画素の色を読む（1ピクセルだけ）
                byte[] pixel = new byte[4];
                int pickX = mouseX;
                // OpenGL rows start at the bottom: with height 530, mouse Y 0 reads row 529 and
                // mouse Y 529 reads row 0.
                int pickY = m_PickHeight - 1 - mouseY; // OpenGL は左下原点なので Y を反転

                GL.ReadPixels(pickX, pickY, 1, 1,
                              PixelFormat.Rgba,
                              PixelType.UnsignedByte,
                              pixel);

                // 5) RGB → ID（RGBA8 なので 24bit 分だけ使用）
                hit = pixel[0] | (pixel[1] << 8) | (pixel[2] << 16);
            }
            finally
            {
                // 6) 元の画面に戻す
                GL.BindFramebuffer(FramebufferTarget.Framebuffer, 0);
                // Restores the window framebuffer, viewport, clear colour and projection; the next
                // paint reloads the modelview.
                GL.Viewport(0, 0, glc.Width, glc.Height);

                // 背景色を元に戻す（通常の描画のため）
                GL.ClearColor(glc.BackColor);

                // 射影行列を元に戻す
                SetupProjection();
            }

            // Decoding takes red as the low byte: bytes (44, 1, 0) give 44 + 1 × 256 = 300. An id
            // of 0, or one missing from the map, yields null.
            if (hit == 0) return null;

            // ID → BufferGLX に変換
            BufferGLX target;
            m_PickIdMap.TryGetValue(hit, out target);
            return target;
        }

        /// <summary>
        /// Sets plain-colour state for the pick pass and draws the three bar lists. Base lines are
        /// not drawn here and so cannot be picked.
        /// </summary>
        private void DrawPicked()
        {
            // 現在の色・照明・ポリゴン・有効化の状態を保存
            GL.PushAttrib(AttribMask.PolygonBit | AttribMask.EnableBit | AttribMask.LightingBit | AttribMask.CurrentBit);

            // ライティングもテクスチャも切って、純粋色を描く
            GL.Disable(EnableCap.Lighting);
            // Lighting, texturing, blending and colour material are off, so each pixel holds
            // exactly the buffer's pick colour.
            GL.Disable(EnableCap.Texture2D);
            GL.Disable(EnableCap.Blend);
            GL.Disable(EnableCap.ColorMaterial);

            // 深度テストを有効にして手前の鉄筋を優先する
            GL.Enable(EnableCap.DepthTest);

            // Flat shading avoids any interpolation of the colour across a face.
            GL.ShadeModel(ShadingModel.Flat);

            DrawPickedObject(m_SlabBar);
            DrawPickedObject(m_BeamBar);
            DrawPickedObject(m_JointBar);

            // VBO を解除しておく
            GL.BindBuffer(BufferTarget.ArrayBuffer, 0);

            // 状態を戻す
            GL.PopAttrib();
        }

        private void DrawPickedObject(List<BufferGLX> list)
        {
            for (int i = 0; i < list.Count; ++i)
            {
                BufferGLX item = list[i];
                // Buffers without a PickId are skipped.
                if (item.PickId == 0)
                {
                    continue;
                }

                // 単色で描く
                GL.Color4(item.PickColor);	// ← これだけで単色化
                // Only positions are needed; the normal array stays off.
                GL.EnableClientState(ArrayCap.VertexArray);

                GL.BindBuffer(BufferTarget.ArrayBuffer, item.Number);

                // stride = 24 bytes (6 floats)
                // position (3 floats) : offset 0
                GL.VertexPointer(3, VertexPointerType.Float, 24, 0);

                // Same 24-byte stride and vertex count as the normal paint.
                GL.DrawArrays(item.PrimitiveType, 0, item.NofVertices / 6);

                GL.DisableClientState(ArrayCap.VertexArray);
            }
        }

        #endregion

        #region "Dispose"
        /// <summary>
        /// Releases the designer components, then lets the base form dispose its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region "Windows フォーム デザイナーで生成されたコード"
        /// <summary>
        /// Designer layout. It creates a multisampled OpenGL 3.3 compatibility-profile GLControl,
        /// which the drawing needs because it uses fixed-function matrices, lighting, client arrays
        /// and quads. It also places the legend panel, seven checked category boxes, two links, a
        /// button, and a status line listing the key bindings. glc's load, paint, mouse and resize
        /// events are wired here; the check box, link and button events are wired later in
        /// AddHandler.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frm3D));
            this.glc = new OpenTK.GLControl.GLControl(new OpenTK.GLControl.GLControlSettings()
            {
                API = ContextAPI.OpenGL,
                APIVersion = new Version(3, 3, 0, 0),
                Flags = ContextFlags.Default,
                Profile = ContextProfile.Compatability,
                NumberOfSamples = 8
            });
            this.dpLegend = new DrawingPanel();
            this.chkMainBar = new CheckBox();
            this.chkMidBar = new CheckBox();
            this.chkStirrup = new CheckBox();
            this.chkBaseBar = new CheckBox();
            this.chkTransmitBar = new CheckBox();
            this.chkSlabBar = new CheckBox();
            this.chkJointBar = new CheckBox();
            this.sts = new StatusStrip();
            this.sl = new ToolStripStatusLabel();
            this.lnkCheckOff = new LinkLabel();
            this.lnkCheckOn = new LinkLabel();
            this.btnBirdsEye = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.dpLegend)).BeginInit();
            this.sts.SuspendLayout();
            this.SuspendLayout();
            // 
            // glc
            // 
            this.glc.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.glc.BackColor = Color.MintCream;
            this.glc.IsEventDriven = true;
            this.glc.Location = new Point(120, 5);
            this.glc.Name = "glc";
            this.glc.SharedContext = null;
            this.glc.Size = new Size(660, 530);
            this.glc.TabIndex = 0;
            this.glc.Load += new EventHandler(this.glc_Load);
            this.glc.Paint += new PaintEventHandler(this.glc_Paint);
            this.glc.MouseDown += new MouseEventHandler(this.glc_MouseDown);
            this.glc.MouseMove += new MouseEventHandler(this.glc_MouseMove);
            this.glc.MouseUp += new MouseEventHandler(this.glc_MouseUp);
            this.glc.MouseWheel += new MouseEventHandler(this.glc_MouseWheel);
            this.glc.Resize += new EventHandler(this.glc_Resize);
            // 
            // dpLegend
            // 
            this.dpLegend.AddGridLine = true;
            this.dpLegend.AllowMove = false;
            this.dpLegend.AllowObjectMove = false;
            this.dpLegend.AllowResize = false;
            this.dpLegend.AreaZoom = false;
            this.dpLegend.BottomMargin = 0;
            this.dpLegend.CheckApplicationName = false;
            this.dpLegend.DashDotDotPattern = null;
            this.dpLegend.DashDotPattern = null;
            this.dpLegend.DashPattern = null;
            this.dpLegend.DeformLine = 0F;
            this.dpLegend.DeformLineLayers = null;
            this.dpLegend.DeformPoint = 0F;
            this.dpLegend.DeformPointLayers = null;
            this.dpLegend.DotPattern = null;
            this.dpLegend.DrawingMode = DrawingModeEnum.Normal;
            this.dpLegend.DrawingRatio = 0F;
            this.dpLegend.DrawingScale = 0F;
            this.dpLegend.GridLineColor = Color.White;
            this.dpLegend.GridLineStyle = DashStyle.Solid;
            this.dpLegend.GridLineVisible = false;
            this.dpLegend.GridLineWidth = 1F;
            this.dpLegend.GridShadowColor = Color.DarkGray;
            this.dpLegend.HighSpeedSnap = true;
            this.dpLegend.ImageData = null;
            this.dpLegend.ImageDensity = 1F;
            this.dpLegend.ImageOrigin = ((PointF)(resources.GetObject("dpLegend.ImageOrigin")));
            this.dpLegend.ImageSize = new Size(0, 0);
            this.dpLegend.ImageVisible = true;
            this.dpLegend.IsImageLast = false;
            this.dpLegend.IsMoving = false;
            this.dpLegend.IsResizing = false;
            this.dpLegend.IsSnapFree = false;
            this.dpLegend.LastDrawArcLayers = null;
            this.dpLegend.LastDrawBaseLineLayers = null;
            this.dpLegend.LastDrawCircleLayers = null;
            this.dpLegend.LastDrawDimensionLayers = null;
            this.dpLegend.LastDrawLineLayers = null;
            this.dpLegend.LastDrawPointLayers = null;
            this.dpLegend.LastDrawPolygonLayers = null;
            this.dpLegend.LastDrawPolylineLayers = null;
            this.dpLegend.LastDrawRectangleLayers = null;
            this.dpLegend.LastDrawStringLayers = null;
            this.dpLegend.LastDrawTableLayers = null;
            this.dpLegend.LeftMargin = 0;
            this.dpLegend.LicenseKey = "";
            this.dpLegend.Location = new Point(5, 5);
            this.dpLegend.MarkerColor = Color.Black;
            this.dpLegend.MarkerFill = true;
            this.dpLegend.MarkerRect = new System.Drawing.Rectangle[] {
                new System.Drawing.Rectangle(0, 0, 0, 0),
                new System.Drawing.Rectangle(0, 0, 0, 0),
                new System.Drawing.Rectangle(0, 0, 0, 0),
                new System.Drawing.Rectangle(0, 0, 0, 0),
                new System.Drawing.Rectangle(0, 0, 0, 0),
                new System.Drawing.Rectangle(0, 0, 0, 0),
                new System.Drawing.Rectangle(0, 0, 0, 0),
                new System.Drawing.Rectangle(0, 0, 0, 0),
                new System.Drawing.Rectangle(0, 0, 0, 0)};
            this.dpLegend.MarkerShape = PointShapeEnum.Circle;
            this.dpLegend.MarkerSize = new Size(10, 10);
            this.dpLegend.MarkerStyle = DashStyle.Solid;
            this.dpLegend.MarkerWidth = 1F;
            this.dpLegend.MaxUndo = 100;
            this.dpLegend.MaxVertex = 100;
            this.dpLegend.MinusXGrid = 0;
            this.dpLegend.MinusYGrid = 0;
            this.dpLegend.Mode = ModeEnum.None;
            this.dpLegend.Name = "dpLegend";
            this.dpLegend.Object = "";
            this.dpLegend.OfflineCode = "";
            this.dpLegend.OffsetX = 0F;
            this.dpLegend.OffsetY = 0F;
            this.dpLegend.Origin = new Point(0, 130);
            this.dpLegend.Ratio = 0.18333334F;
            this.dpLegend.RedoFileName = "";
            this.dpLegend.Redraw = true;
            this.dpLegend.RightAngleOnly = false;
            this.dpLegend.RightMargin = 0;
            this.dpLegend.SelectMode = SelectModeEnum.None;
            this.dpLegend.SerialCode = "";
            this.dpLegend.ShowCenterMarker = false;
            this.dpLegend.ShowConerMarker = false;
            this.dpLegend.ShowMidMarker = false;
            this.dpLegend.Size = new Size(110, 130);
            this.dpLegend.SnapCrossPoint = false;
            this.dpLegend.SnapDimensionEnd = false;
            this.dpLegend.SnapGuideRectangleVertex = false;
            this.dpLegend.SnapLineEnd = false;
            this.dpLegend.SnapMode = SnapModeEnum.None;
            this.dpLegend.SnapPointObject = false;
            this.dpLegend.SnapPolygonSideCrossPoint = false;
            this.dpLegend.SnapPolygonVertex = false;
            this.dpLegend.SnapRectangleVertex = false;
            this.dpLegend.StretchPointSize = new SizeF(50F, 50F);
            this.dpLegend.StretchRect = null;
            this.dpLegend.TabIndex = 1;
            this.dpLegend.TableTemp = null;
            this.dpLegend.TabStop = false;
            this.dpLegend.TextRatio = 0.75F;
            this.dpLegend.TopMargin = 0;
            this.dpLegend.TrimR = 500F;
            this.dpLegend.UndoFileName = "";
            this.dpLegend.UseRightClick = false;
            this.dpLegend.X = 0F;
            this.dpLegend.XGrid = 6;
            this.dpLegend.XMax = 600F;
            this.dpLegend.XPitch = 100F;
            this.dpLegend.Y = 0F;
            this.dpLegend.YGrid = 1;
            this.dpLegend.YMax = 100F;
            this.dpLegend.YPitch = 100F;
            this.dpLegend.ZoomingRatio = 1F;
            // 
            // chkMainBar
            // 
            this.chkMainBar.Checked = true;
            this.chkMainBar.CheckState = CheckState.Checked;
            this.chkMainBar.FlatStyle = FlatStyle.Flat;
            this.chkMainBar.Location = new Point(10, 150);
            this.chkMainBar.Name = "chkMainBar";
            this.chkMainBar.Size = new Size(90, 20);
            this.chkMainBar.TabIndex = 2;
            this.chkMainBar.Text = "主筋";
            this.chkMainBar.UseVisualStyleBackColor = true;
            // 
            // chkMidBar
            // 
            this.chkMidBar.Checked = true;
            this.chkMidBar.CheckState = CheckState.Checked;
            this.chkMidBar.FlatStyle = FlatStyle.Flat;
            this.chkMidBar.Location = new Point(10, 175);
            this.chkMidBar.Name = "chkMidBar";
            this.chkMidBar.Size = new Size(90, 20);
            this.chkMidBar.TabIndex = 3;
            this.chkMidBar.Text = "腹筋";
            this.chkMidBar.UseVisualStyleBackColor = true;
            // 
            // chkStirrup
            // 
            this.chkStirrup.Checked = true;
            this.chkStirrup.CheckState = CheckState.Checked;
            this.chkStirrup.FlatStyle = FlatStyle.Flat;
            this.chkStirrup.Location = new Point(10, 200);
            this.chkStirrup.Name = "chkStirrup";
            this.chkStirrup.Size = new Size(90, 20);
            this.chkStirrup.TabIndex = 4;
            this.chkStirrup.Text = "ｽﾀｰﾗｯﾌﾟ";
            this.chkStirrup.UseVisualStyleBackColor = true;
            // 
            // chkBaseBar
            // 
            this.chkBaseBar.Checked = true;
            this.chkBaseBar.CheckState = CheckState.Checked;
            this.chkBaseBar.FlatStyle = FlatStyle.Flat;
            this.chkBaseBar.Location = new Point(10, 225);
            this.chkBaseBar.Name = "chkBaseBar";
            this.chkBaseBar.Size = new Size(90, 20);
            this.chkBaseBar.TabIndex = 5;
            this.chkBaseBar.Text = "ﾍﾞｰｽ筋";
            this.chkBaseBar.UseVisualStyleBackColor = true;
            // 
            // chkTransmitBar
            // 
            this.chkTransmitBar.Checked = true;
            this.chkTransmitBar.CheckState = CheckState.Checked;
            this.chkTransmitBar.FlatStyle = FlatStyle.Flat;
            this.chkTransmitBar.Location = new Point(10, 250);
            this.chkTransmitBar.Name = "chkTransmitBar";
            this.chkTransmitBar.Size = new Size(90, 20);
            this.chkTransmitBar.TabIndex = 6;
            this.chkTransmitBar.Text = "ﾍﾞｰｽ補助筋";
            this.chkTransmitBar.UseVisualStyleBackColor = true;
            // 
            // chkSlabBar
            // 
            this.chkSlabBar.Checked = true;
            this.chkSlabBar.CheckState = CheckState.Checked;
            this.chkSlabBar.FlatStyle = FlatStyle.Flat;
            this.chkSlabBar.Location = new Point(10, 275);
            this.chkSlabBar.Name = "chkSlabBar";
            this.chkSlabBar.Size = new Size(90, 20);
            this.chkSlabBar.TabIndex = 7;
            this.chkSlabBar.Text = "ｽﾗﾌﾞ筋";
            this.chkSlabBar.UseVisualStyleBackColor = true;
            // 
            // chkJointBar
            // 
            this.chkJointBar.Checked = true;
            this.chkJointBar.CheckState = CheckState.Checked;
            this.chkJointBar.FlatStyle = FlatStyle.Flat;
            this.chkJointBar.Location = new Point(10, 300);
            this.chkJointBar.Name = "chkJointBar";
            this.chkJointBar.Size = new Size(90, 20);
            this.chkJointBar.TabIndex = 8;
            this.chkJointBar.Text = "継手筋";
            this.chkJointBar.UseVisualStyleBackColor = true;
            // 
            // sts
            // 
            this.sts.Items.AddRange(new ToolStripItem[] {
            this.sl});
            this.sts.Location = new Point(0, 539);
            this.sts.Name = "sts";
            this.sts.Size = new Size(784, 22);
            this.sts.SizingGrip = false;
            this.sts.TabIndex = 26;
            this.sts.Text = "statusStrip1";
            // 
            // sl
            // 
            this.sl.Name = "sl";
            this.sl.Size = new Size(441, 17);
            this.sl.Text = "Homeｷｰ：ﾃﾞﾌｫﾙﾄ位置／ﾏｳｽﾎｲｰﾙ：ｽﾞｰﾑ／矢印ｷｰ：前後左右／PageUpDown：上下";
            // 
            // lnkCheckOff
            // 
            this.lnkCheckOff.AutoSize = true;
            this.lnkCheckOff.Location = new Point(5, 350);
            this.lnkCheckOff.Name = "lnkCheckOff";
            this.lnkCheckOff.Size = new Size(101, 12);
            this.lnkCheckOff.TabIndex = 74;
            this.lnkCheckOff.TabStop = true;
            this.lnkCheckOff.Text = "全てチェックオフ";
            // 
            // lnkCheckOn
            // 
            this.lnkCheckOn.AutoSize = true;
            this.lnkCheckOn.Location = new Point(5, 330);
            this.lnkCheckOn.Name = "lnkCheckOn";
            this.lnkCheckOn.Size = new Size(77, 12);
            this.lnkCheckOn.TabIndex = 73;
            this.lnkCheckOn.TabStop = true;
            this.lnkCheckOn.Text = "全てチェック";
            // 
            // btnBirdsEye
            // 
            this.btnBirdsEye.Location = new Point(10, 385);
            this.btnBirdsEye.Name = "btnBirdsEye";
            this.btnBirdsEye.Size = new Size(60, 23);
            this.btnBirdsEye.TabIndex = 75;
            this.btnBirdsEye.Text = "鳥観図";
            this.btnBirdsEye.UseVisualStyleBackColor = true;
            // 
            // frm3D
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new Size(784, 561);
            this.Controls.Add(this.btnBirdsEye);
            this.Controls.Add(this.lnkCheckOff);
            this.Controls.Add(this.lnkCheckOn);
            this.Controls.Add(this.sts);
            this.Controls.Add(this.chkJointBar);
            this.Controls.Add(this.chkSlabBar);
            this.Controls.Add(this.chkTransmitBar);
            this.Controls.Add(this.chkBaseBar);
            this.Controls.Add(this.chkStirrup);
            this.Controls.Add(this.chkMidBar);
            this.Controls.Add(this.chkMainBar);
            this.Controls.Add(this.dpLegend);
            this.Controls.Add(this.glc);
            this.Font = new Font("ＭＳ ゴシック", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.Margin = new Padding(3, 2, 3, 2);
            this.Name = "frm3D";
            this.StartPosition = FormStartPosition.Manual;
            this.Load += new EventHandler(this.frm3D_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dpLegend)).EndInit();
            this.sts.ResumeLayout(false);
            this.sts.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
