/*
 * Builds the tab pages and drawing panels of a print-layout form, paints the paper sheet with its
 * frame, title and sheet number on each page, and converts positions between layout units and
 * screen pixels. DrawArea sets the shared scale state: m_Ratio (layout units per unzoomed screen
 * pixel) and m_LeftTop (pixel position of the sheet's top-left corner). ConvertLocation and
 * ConvertSize read m_Ratio, m_ZoomRatio and, for locations, m_LeftTop, so their results follow the
 * values left by the last DrawArea call. Each panel keeps its layout-unit position and size as
 * "x,y" strings in JobInfo. UpdatePanel reads those strings back and re-maps every panel through
 * the current zoom and origin, and SetTableStyle resizes panels that hold a table.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Collections.Generic;
using System.Windows.Forms;
using SYRALIO;

namespace RebarFactory
{
    /// <summary>
    /// 印刷レイアウトフォームクラスの宣言
    /// </summary>
    public partial class frmPrint : Form
    {
        #region メンバ変数の宣言

        // コンテキストメニュー
        private ContextMenuStrip ctmPanel;

        // タブコントロール
        private TabControl tab;

        // プリンタドキュメント
        private PrintDocument pd;

        /// <summary>
        /// Palette source: DrawArea looks up its "図枠" entry to override the frame's colour, dash
        /// style and pen width.
        /// </summary>
        private Rbf m_Rbf;
        /// <summary>
        /// Selects the title suffix in DrawArea and, in SetTitle, whether a "断面図" panel gets the
        /// fixed top-left title position.
        /// </summary>
        private bool m_IsProducts;

        // 表示レイアウト
        private List<Layout> m_Layouts;

        // 図面の表示スケール
        private float m_Scale;

        // 図面の左上点
        private Point m_LeftTop;

        // 背景色
        private Color m_BackColor;

        // 用紙の色
        private Color m_PaperColor;

        // 印刷比率
        private double m_Ratio;

        // 図枠の枠線
        private List<LineObject> m_FrameLine;
        /// <summary>
        /// Text items of the frame in layout units; DrawArea scales their positions and font sizes
        /// by the same factors it uses for the frame lines.
        /// </summary>
        private List<StringObject> m_FrameText;

        // 図面タイトル位置
        private PointF m_DrawingTitlePoint;

        // 図面番号位置
        private PointF m_DrawingNumberPoint;

        // 図面フォント
        private Font m_DrawingFont;

        // 図面タイトルフォント
        private Font m_DrawingTitleFont;

        // 図面番号フォント
        private Font m_DrawingNumberFont;

        // 表示倍率
        private double m_ZoomRatio;

        // 表示倍率単位
        private double m_ZoomUnit;

        // マウスホイール状態
        private bool m_IsWheeling;

        // 拡大
        private bool m_IsExpand;

        // DPI比率
        private double m_DpiRatio;

        /// <summary>
        /// When true, the next DrawArea call recomputes TextRatio on every panel of the page it
        /// draws and then clears the flag, so only that one page is updated.
        /// </summary>
        private bool m_PaperChanged;
        #endregion

        #region メソッドの宣言

        ///<summary>
        ///デフォルトタブページを返します
        ///</summary>
        private TabPage GetDefaultTabPage(string text)
        {
            // Wraps any failure in an ApplicationException that keeps only the original message.
            try
            {
                // The name is "tp" plus the page count plus one, so with two pages the new page is
                // "tp3". DrawArea links a page to its Layout by this name. The page is only
                // returned here, not added to the tab control.
                int n = tab.TabPages.Count + 1;
                string name = "tp" + n.ToString();

                TabPage p = new TabPage();
                p.Name = name;
                p.Text = text;
                p.BackColor = m_BackColor;

                // These handlers give the page its sheet painting and its wheel and mouse
                // behaviour; a page built another way would lack them.
                p.Paint += new PaintEventHandler(tp_Paint);
                p.Click += new EventHandler(tp_Click);
                p.MouseWheel += new MouseEventHandler(tp_MouseWheel);
                p.MouseDown += new MouseEventHandler(tp_MouseDown);
                p.MouseMove += new MouseEventHandler(tp_MouseMove);
                p.MouseUp += new MouseEventHandler(tp_MouseUp);

                return p;
            }
            catch (Exception ex)
            {
                throw new ApplicationException(ex.Message);
            }
        }

        ///<summary>
        ///デフォルト図面パネルを返します
        ///</summary>
        private DrawingPanel GetDefaultPanel(PointF location, SizeF size, float scale)
        {
            try
            {
                // Takes location and size in layout units, converts them to screen pixels with the
                // current zoom and origin, and stores the layout values in JobInfo so UpdatePanel
                // can re-map the panel after later zoom or pan changes.
                DrawingPanel dp = new DrawingPanel();
                // The new panel is not yet on any page, so GetPaneName does not count it when it
                // picks the next number.
                dp.Name = GetPaneName();
                dp.BackColor = m_PaperColor;
                dp.BorderStyle = BorderStyle.FixedSingle;

                dp.GridLineVisible = false;
                dp.Size = ConvertSize(size);
                dp.Location = ConvertLocation(location);

                dp.LeftMargin = 0;
                dp.RightMargin = 0;
                dp.TopMargin = 0;
                dp.BottomMargin = 0;

                dp.Mode = ModeEnum.Editing;
                dp.AllowMove = true;
                dp.AllowResize = true;

                dp.BaseLines.Font = m_DrawingFont;
                dp.Strings.Font = m_DrawingFont;
                dp.Dimensions.Font = m_DrawingFont;

                // Dimension end marks are sized by the drawing scale, so they keep the same look
                // at any scale.
                dp.Dimensions.StartSize = new SizeF(scale, scale);
                dp.Dimensions.EndSize = new SizeF(scale, scale);

                dp.DrawingScale = scale;
                dp.DrawingRatio = (float)m_Ratio;
                dp.ZoomingRatio = (float)m_ZoomRatio;

                dp.DotPattern = Rbf.DotPattern;
                dp.DashPattern = Rbf.DashPattern;
                dp.DashDotPattern = Rbf.DashDotPattern;

                // Same formula DrawArea uses for frame text. With m_Ratio 0.5 and m_DpiRatio 1
                // this gives 0.25 / 0.5 = 0.5.
                dp.TextRatio = 0.25f / (float)(m_Ratio * m_DpiRatio);
                // Values are written with the current culture's number format, and
                // GetPanelLocation, GetPanelSize and ConvertPointF parse them back with that same
                // culture.
                dp.JobInfo.Set("Location", location.X.ToString() + "," + location.Y.ToString());
                dp.JobInfo.Set("Size", size.Width.ToString() + "," + size.Height.ToString());

                // A panel created with a scale of exactly 1.0 gets no context menu.
                if (scale != 1.0f) dp.ContextMenuStrip = ctmPanel;

                dp.Click += new EventHandler(dp_Click);
                dp.Resize += new EventHandler(dp_Resize);
                dp.MouseDown += new MouseEventHandler(dp_MouseDown);
                dp.MouseMove += new MouseEventHandler(dp_MouseMove);
                dp.MouseUp += new MouseEventHandler(dp_MouseUp);

                dp.StringSelected += new DrawingPanel.ObjectSelectedEventHandler(dp_StringSelected);
                dp.DimensionDrawn += new DrawingPanel.ObjectDrawnEventHandler(dp_DimensionDrawn);
                dp.DimensionSelected += new DrawingPanel.ObjectSelectedEventHandler(dp_DimensionSelected);

                dp.LocationFixed += new DrawingPanel.PanelFixedEventHandler(dp_LocationFixed);
                dp.SizeFixed += new DrawingPanel.PanelFixedEventHandler(dp_SizeFixed);

                // Snapping to point objects, line crossings and line ends is turned on for
                // editing.
                dp.SnapPointObject = true;
                dp.SnapCrossPoint = true;
                dp.SnapLineEnd = true;

                return dp;
            }
            catch (Exception ex)
            {
                throw new ApplicationException(ex.Message);
            }
        }

        ///<summary>
        ///デフォルト図面パネルを返します
        ///</summary>
        private DrawingPanel GetDefaultPanel(Point location, Size size, float scale)
        {
            try
            {
                // Pixel variant: the panel is placed directly at the given pixels, and the
                // layout-unit values for JobInfo are derived from those pixels.
                DrawingPanel dp = new DrawingPanel();
                dp.Name = GetPaneName();
                dp.BackColor = m_PaperColor;
                dp.BorderStyle = BorderStyle.FixedSingle;

                dp.GridLineVisible = false;
                dp.Size = size;
                dp.Location = location;

                dp.LeftMargin = 0;
                dp.RightMargin = 0;
                dp.TopMargin = 0;
                dp.BottomMargin = 0;

                dp.Mode = ModeEnum.Editing;
                dp.AllowMove = true;
                dp.AllowResize = true;

                dp.BaseLines.Font = m_DrawingFont;
                dp.Strings.Font = m_DrawingFont;
                dp.Dimensions.Font = m_DrawingFont;

                dp.Dimensions.StartSize = new SizeF(scale, scale);
                dp.Dimensions.EndSize = new SizeF(scale, scale);

                dp.DrawingScale = scale;
                dp.DrawingRatio = (float)m_Ratio;
                dp.ZoomingRatio = (float)m_ZoomRatio;

                dp.DotPattern = Rbf.DotPattern;
                dp.DashPattern = Rbf.DashPattern;
                dp.DashDotPattern = Rbf.DashDotPattern;

                dp.TextRatio = 0.25f / (float)(m_Ratio * m_DpiRatio);

                // Example: m_Ratio 2, zoom 1 and origin (10,20) turn pixel (110,70) into layout
                // point (200,100).
                PointF p = ConvertLocation(location);
                SizeF s = ConvertSize(size);

                dp.JobInfo.Set("Location", p.X.ToString() + "," + p.Y.ToString());
                dp.JobInfo.Set("Size", s.Width.ToString() + "," + s.Height.ToString());

                if (scale != 1.0f) dp.ContextMenuStrip = ctmPanel;

                dp.Click += new EventHandler(dp_Click);
                dp.Resize += new EventHandler(dp_Resize);
                dp.MouseDown += new MouseEventHandler(dp_MouseDown);
                dp.MouseMove += new MouseEventHandler(dp_MouseMove);
                dp.MouseUp += new MouseEventHandler(dp_MouseUp);

                dp.StringSelected += new DrawingPanel.ObjectSelectedEventHandler(dp_StringSelected);
                dp.DimensionDrawn += new DrawingPanel.ObjectDrawnEventHandler(dp_DimensionDrawn);
                dp.DimensionSelected += new DrawingPanel.ObjectSelectedEventHandler(dp_DimensionSelected);
                dp.LocationFixed += new DrawingPanel.PanelFixedEventHandler(dp_LocationFixed);
                dp.SizeFixed += new DrawingPanel.PanelFixedEventHandler(dp_SizeFixed);

                dp.SnapPointObject = true;
                dp.SnapCrossPoint = true;
                dp.SnapLineEnd = true;

                return dp;
            }
            catch (Exception ex)
            {
                throw new ApplicationException(ex.Message);
            }
        }

        ///<summary>
        ///指定テキストのタブページを返します
        ///</summary>
        private TabPage GetTabPage(string text)
        {
            // Matches on the displayed text and not the Name. The first match is returned, or null
            // if no page has that text.
            for (int i = 0; i < tab.TabPages.Count; i++)
            {
                TabPage tp = tab.TabPages[i];
                if (tp.Text == text) return tp;
            }

            return null;
        }

        ///<summary>
        ///パネル名を返します
        ///</summary>
        private string GetPaneName()
        {
            try
            {
                // Reads the number after "dp" in every panel's name on every page and returns the
                // largest plus one, formatted with at least two digits. With dp01 and dp03 present
                // the result is "dp04", so gaps are not reused. With no panels the result is
                // "dp01". A panel name that is not "dp" followed by digits makes Convert.ToInt32
                // throw, and that error is rethrown wrapped.
                string n = "dp01";
                List<int> i = new List<int>();
                foreach (TabPage tp in tab.TabPages)
                {
                    foreach (Control c in tp.Controls)
                    {
                        DrawingPanel dp = c as DrawingPanel;
                        if (dp != null)
                        {
                            int d = Convert.ToInt32(dp.Name.Replace("dp", ""));
                            i.Add(d);
                        }
                    }
                }

                if (i.Count > 0)
                {
                    // After the ascending sort, the last element is the maximum.
                    i.Sort();
                    int m = i[i.Count - 1];
                    n = "dp" + (m + 1).ToString("00");
                }

                return n;
            }
            catch (Exception ex)
            {
                throw new ApplicationException(ex.Message);
            }
        }

        /// <summary>
        /// 外枠を描く
        /// </summary>
        private void DrawArea(TabPage tp, Graphics g)
        {
            try
            {
                // The cursor position in page coordinates is the anchor that stays fixed during
                // wheel zoom.
                Point pt = tp.PointToClient(new Point(MousePosition.X, MousePosition.Y));
                // If no Layout has this page's name, nothing is drawn. The Graphics is still
                // disposed in the finally block.
                Layout lt = m_Layouts.Find(delegate(Layout l) { return l.Name == tp.Name; });
                if (lt == null) return;

                string s = lt.Paper;
                SizeF ss = Rbf.GetPaperSize(s);

                Pen pen = new Pen(Color.DarkGray, 2);
                pen.DashStyle = DashStyle.Solid;

                SolidBrush bb = new SolidBrush(m_PaperColor);
                SolidBrush bs = new SolidBrush(Color.Black);

                Size sz = GetDrawSize(tp);
                // The scale comes from the unzoomed fitted size. Example: a paper width of 420 on
                // an 840-pixel sheet gives m_Ratio 0.5. Zoom is kept separately in m_ZoomRatio.
                m_Ratio = ss.Width / sz.Width;

                int xs = sz.Width;
                int ys = sz.Height;
                int xl = m_LeftTop.X;
                int yt = m_LeftTop.Y;

                // Point.Empty is (0,0), so an origin of exactly (0,0) counts as unset and the
                // sheet is re-centred at its unzoomed size.
                if (m_LeftTop == Point.Empty)
                {
                    xl = (tp.Width - sz.Width) / 2;
                    yt = (tp.Height - sz.Height) / 2;
                }
                else
                {
                    if (m_IsWheeling)
                    {
                        // Moves the origin so the content under the cursor stays under it.
                        // Example: expanding with unit 1.2 and the cursor 100 px right of the
                        // origin gives x = (1 − 1.2) × 100 = −20. The point moves out to 120 px
                        // while the origin moves 20 px left, so it stays under the cursor.
                        // Shrinking uses 1 / unit.
                        double zr = m_ZoomUnit;
                        if (!m_IsExpand) zr = 1 / m_ZoomUnit;
                        double x = (1 - zr) * (pt.X - xl);
                        double y = (1 - zr) * (pt.Y - yt);

                        xl += (int)x;
                        yt += (int)y;
                    }

                    // Zoom is applied only in this branch. The first centred draw uses the
                    // unzoomed size.
                    xs = (int)(m_ZoomRatio * xs);
                    ys = (int)(m_ZoomRatio * ys);
                }

                g.FillRectangle(bb, xl, yt, xs, ys);

                // The origin is stored in the form and the Layout. Later ConvertLocation calls use
                // it, and the Layout also gets the sheet centre and the ratio.
                m_LeftTop = new Point(xl, yt);
                lt.LeftTop = m_LeftTop;
                lt.Center = new Point(xl + xs / 2, yt + ys / 2);
                lt.Ratio = m_Ratio;

                // Pixels per layout unit including zoom, which is the inverse of m_Ratio times
                // zoom. Example: 840 / 420 = 2, or 4 at zoom 2.
                float r = sz.Width / ss.Width;
                if (m_ZoomRatio != 1) r *= (float)m_ZoomRatio;

                Palette pl;
                pl = m_Rbf.Palettes.Find(delegate(Palette p) { return p.Object == "図枠"; });
                if (pl != null)
                {
                    bs.Color = pl.Color;
                    pen.Color = pl.Color;
                    pen.DashStyle = pl.Style;
                    pen.Width = pl.Width;
                }

                for (int i = 0; i < m_FrameLine.Count; i++)
                {
                    LineObject lo = m_FrameLine[i];
                    PointF sp = new PointF(m_LeftTop.X + r * lo.Sx, m_LeftTop.Y + r * lo.Sy);
                    PointF ep = new PointF(m_LeftTop.X + r * lo.Ex, m_LeftTop.Y + r * lo.Ey);
                    g.DrawLine(pen, sp, ep);
                }

                // Font sizes scale by tr × r. Example: m_Ratio 0.5, DPI ratio 1 and r 2 give 0.5 ×
                // 2, so a 10-point frame font is drawn at 10.
                float tr = 0.25f / (float)(m_Ratio * m_DpiRatio);

                for (int i = 0; i < m_FrameText.Count; i++)
                {
                    StringObject so = m_FrameText[i];
                    Font ft = new Font(so.Font.Name, tr * r * so.Font.Size);
                    PointF pf = new PointF(m_LeftTop.X + r * so.X, m_LeftTop.Y + r * so.Y);

                    g.DrawString(so.Text, ft, bs, pf);
                }

                // The title is the page text plus a suffix chosen by m_IsProducts. The sheet
                // number is the page's 1-based tab index, so it changes when pages are reordered.
                string t = tp.Text + "割付図";
                if (m_IsProducts) t = tp.Text + "製品図";
                Font fb = new Font(m_DrawingTitleFont.Name, tr * r * m_DrawingTitleFont.Size);
                PointF pb = new PointF(m_LeftTop.X + r * m_DrawingTitlePoint.X, m_LeftTop.Y + r * m_DrawingTitlePoint.Y);
                g.DrawString(t, fb, bs, pb);

                int m = tab.TabPages.IndexOf(tp) + 1;
                string n = m.ToString();
                fb = new Font(m_DrawingNumberFont.Name, tr * r * m_DrawingNumberFont.Size);
                pb = new PointF(m_LeftTop.X + r * m_DrawingNumberPoint.X, m_LeftTop.Y + r * m_DrawingNumberPoint.Y);
                g.DrawString(n, fb, bs, pb);

                if (m_PaperChanged)
                {
                    foreach (Control c in tp.Controls)
                    {
                        DrawingPanel dp = c as DrawingPanel;
                        if (dp != null) dp.TextRatio = 0.25f / (float)(m_Ratio * m_DpiRatio);
                    }

                    m_PaperChanged = false;
                }
            }
            catch (Exception ex)
            {
                throw new ApplicationException(ex.Message);
            }
            finally
            {
                // This method disposes the Graphics it was given, so the caller must not use it
                // afterwards.
                g.Dispose();
            }
        }

        /// <summary>
        /// 描画サイズを返す
        /// </summary>
        private Size GetDrawSize(TabPage tp)
        {
            // Leaves a 10-pixel margin on each side and fits the largest area whose height is
            // 0.707 of its width. Example: page 1000×600 becomes 980×580; 580/980 is below 0.707,
            // so width = 580 / 0.707, giving 820×580. Page 600×1000 becomes 580×980, and height =
            // 580 × 0.707, giving 580×410.
            float xs = tp.Width - 20;
            float ys = tp.Height - 20;

            if (ys / xs > 0.707f)
            {
                ys = xs * 0.707f;
            }
            else
            {
                xs = ys / 0.707f;
            }

            return new Size((int)xs, (int)ys);
        }

        ///<summary>
        ///パネルを更新します
        ///</summary>
        private void UpdatePanel(TabPage tp)
        {
            // Re-maps each panel from its JobInfo layout values using the current zoom, ratio and
            // origin. Table panels are then resized by SetTableStyle, which replaces the size set
            // here and rewrites JobInfo "Size".
            if (tp == null) return;

            foreach (Control ctl in tp.Controls)
            {
                DrawingPanel dp = ctl as DrawingPanel;
                if (dp != null)
                {
                    Point p = GetPanelLocation(dp);
                    Size s = GetPanelSize(dp);

                    dp.ZoomingRatio = (float)m_ZoomRatio;
                    dp.DrawingRatio = (float)m_Ratio;

                    dp.Location = p;
                    dp.Size = s;

                    SetTableStyle(dp);
                }
            }
        }

        ///<summary>
        ///パネル位置を返します
        ///</summary>
        private Point GetPanelLocation(DrawingPanel dp)
        {
            // The value must be "x,y". A value with fewer than two parts or a non-numeric part
            // throws here, and this method does not catch it.
            string[] vs = dp.JobInfo["Location"].ToString().Split(',');
            PointF fs = new PointF(Convert.ToSingle(vs[0]), Convert.ToSingle(vs[1]));
            return ConvertLocation(fs);
        }

        ///<summary>
        ///パネルサイズを返します
        ///</summary>
        private Size GetPanelSize(DrawingPanel dp)
        {
            string[] vs = dp.JobInfo["Size"].ToString().Split(',');
            SizeF fs = new SizeF(Convert.ToSingle(vs[0]), Convert.ToSingle(vs[1]));
            return ConvertSize(fs);
        }
        
        ///<summary>
        ///パネルにタイトルを設定する
        ///</summary>
        private void SetTitle(DrawingPanel dp)
        {
            // Adds or updates the string tagged "Title". Without a "Title" entry in JobInfo it
            // returns early, and the Graphics is still disposed in the finally block.
            Graphics gr = dp.CreateGraphics();

            try
            {
                bool bl = dp.Tables.Count > 0;
                if (!dp.JobInfo.ContainsKey("Title")) return;

                string t = dp.JobInfo["Title"].ToString();
                string he = string.Empty;
                if (dp.JobInfo.ContainsKey("ObjectScale")) he = dp.JobInfo["ObjectScale"].ToString();

                SizeF szf = gr.MeasureString(t, m_DrawingFont);
                // The measured text size is scaled by zoom so it matches on-screen pixels when the
                // title is centred.
                Size sz = new Size((int)(m_ZoomRatio * szf.Width), (int)(m_ZoomRatio * szf.Height));
                
                float mr = 1f;
                PointF pt = PointF.Empty;

                if (!bl)
                {
                    string k = string.Empty;
                    if (dp.JobInfo.ContainsKey("ObjectKind")) k = dp.JobInfo["ObjectKind"].ToString();

                    if (!m_IsProducts && k == "断面図")
                    {
                        // Non-product "断面図" panels get their title at pixel (5,3), converted to
                        // panel coordinates.
                        pt = dp.ConvertToWcs(new Point(5, 3));
                    }
                    else
                    {
                        // The title is centred horizontally and lifted u pixels above the bottom
                        // edge; u is kept at least 1.
                        int u = dp.ConvertToUcs((float)(m_ZoomRatio) * mr); if (u == 0) u = 1;
                        pt = dp.ConvertToWcs(new Point(dp.Width / 2 - sz.Width / 2, dp.Height - sz.Height - u));
                    }
                }
                else
                {
                    // Table panels place the title from font metrics. Example: font size 10 and
                    // measured height 15 give fr ≈ 0.667 and pt ≈ (0.667, 10.67).
                    float fr = m_DrawingFont.Size / szf.Height;
                    pt = new PointF(fr * mr, fr * (mr + szf.Height));
                }

                Strings ss = dp.Strings.SearchByTag("Title");
                if (ss.Count == 0)
                {
                    StringObject s_new = new StringObject(t, pt, 0, m_DrawingFont, Color.Black);
                    s_new.Tag = "Title";
                    dp.Strings.Add(s_new);
                }
                else
                {
                    // On update, everything from "1/" onward is replaced by the ObjectScale value,
                    // so "A 1/50" with ObjectScale "1/30" becomes "A 1/30". New titles are added
                    // without this replacement.
                    int n = t.IndexOf("1/");
                    if (n != -1) t = t.Substring(0, n) + he;
                    ss[0].Text = t;
                    ss[0].LeftTop = pt;
                }
            }
            catch (Exception ex)
            {
                throw new ApplicationException(ex.Message);
            }
            finally
            {
                gr.Dispose();
            }
        }

        ///<summary>
        ///パネルのテーブルスタイルを設定する
        ///</summary>
        private void SetTableStyle(DrawingPanel dp)
        {
            try
            {
                // Only panels with a table are restyled; others keep their size.
                if (dp.Tables.Count == 0) return;

                string tt = "左上";
                if (dp.JobInfo.ContainsKey("TitleLocation")) tt = dp.JobInfo["TitleLocation"].ToString();

                dp.BorderStyle = BorderStyle.None;
                dp.DrawingRatio = (float)m_Ratio;
                dp.DrawingScale = 1.0f;
                dp.ZoomingRatio = (float)m_ZoomRatio;

                TableObject to = dp.Tables[0];
                to.HeaderFont = m_DrawingFont;
                to.Font = m_DrawingFont;
                to.SpaceW = 1;
                // The table's size is recalculated with the fonts just set, before Width and
                // Height are read.
                to.SetSize(false);

                float fw = m_DrawingFont.Size;
                float lw = 1;
                float tw = 1;
                float bw = 1;
                // Height reserved for the title line: the font size plus one unit above and one
                // below.
                float fs = 1 + fw + 1;
                float wd = to.Width;
                float hg = to.Height;

                // A table divided into several parts is sized by its total extent.
                if (to.NofDivide > 1)
                {
                    wd = to.TotalWidth;
                    hg = to.TotalHeight;
                }

                // Layout units become pixels through zoom / m_Ratio. Example: width 100, font 3.5,
                // ratio 0.5, zoom 1 give sw = 102 / 0.5 = 204. Height 50 gives sh = 56.5 / 0.5 =
                // 113.
                double sw = m_ZoomRatio * (lw + wd + tw) / m_Ratio;
                double sh = m_ZoomRatio * (bw + hg + fs) / m_Ratio;
                sw = m_ZoomRatio * (lw + wd + tw) / m_Ratio;
                sh = m_ZoomRatio * (bw + hg + fs) / m_Ratio;

                dp.Size = new Size((int)sw, (int)sh);
                dp.LeftMargin = dp.ConvertToUcs(lw);
                // With this margin, ConvertPointF's table branch puts the table origin about fs
                // units below the panel top.
                dp.BottomMargin = dp.Height - dp.ConvertToUcs(fs);

                // The fitted size is written back in layout units so UpdatePanel reproduces it
                // after zooming.
                SizeF zs = ConvertSize(dp.Size);
                dp.JobInfo.Set("Size", zs.Width.ToString() + "," + zs.Height.ToString());
            }
            catch (Exception ex)
            {
                throw new ApplicationException(ex.Message);
            }
        }

        ///<summary>
        ///座標点を実画面の位置に変換します。
        ///</summary>
        private Point ConvertLocation(PointF point)
        {
            // Layout → screen: pixel = origin + (zoom / m_Ratio) × value. Example: ratio 0.5, zoom
            // 2 and value 10 give origin + 40.
            float xf = (float)(m_ZoomRatio / m_Ratio) * point.X;
            float yf = (float)(m_ZoomRatio / m_Ratio) * point.Y;

            xf = Rbf.RoundValue(xf, 1);
            yf = Rbf.RoundValue(yf, 1);

            int x = m_LeftTop.X + (int)xf;
            int y = m_LeftTop.Y + (int)yf;

            return new Point(x, y);
        }

        ///<summary>
        ///実際の大きさを座標点に変換します。
        ///</summary>
        private PointF ConvertLocation(Point point)
        {
            // Inverse of the layout-to-screen mapping: subtract the origin, then multiply by
            // m_Ratio / zoom.
            float vx = (float)(m_Ratio / m_ZoomRatio) * (point.X - m_LeftTop.X);
            float vy = (float)(m_Ratio / m_ZoomRatio) * (point.Y - m_LeftTop.Y);

            vx = Rbf.RoundValue(vx, 1);
            vy = Rbf.RoundValue(vy, 1);
            return new PointF((float)vx, (float)vy);
        }

        ///<summary>
        ///座標寸法を実際の寸法に変換します
        ///</summary>
        private Size ConvertSize(SizeF size)
        {
            // Same scaling as the location conversion, without the origin offset.
            float w = (float)(m_ZoomRatio / m_Ratio) * size.Width;
            float h = (float)(m_ZoomRatio / m_Ratio) * size.Height;

            w = Rbf.RoundValue(w, 1);
            h = Rbf.RoundValue(h, 1);
            return new Size((int)w, (int)h);
        }

        ///<summary>
        ///実際の大きさを座標寸法に変換します。
        ///</summary>
        private SizeF ConvertSize(Size size)
        {
            // Inverse of the size conversion, also without the origin offset.
            float w = (float)(m_Ratio / m_ZoomRatio) * size.Width;
            float h = (float)(m_Ratio / m_ZoomRatio) * size.Height;

            w = Rbf.RoundValue(w, 1);
            h = Rbf.RoundValue(h, 1);
            return new SizeF((float)w, (float)h);
        }

        ///<summary>
        ///座標点を画面座標点に変換します
        ///</summary>
        private PointF ConvertPointF(DrawingPanel dp, PointF point)
        {
            // Maps a point from panel drawing coordinates to layout coordinates, with y flipped to
            // grow upward from the bottom of the stored size. Offsets are divided by the object
            // scale, so "1/50" gives 50. Example: Location (100,200), Size height 80, scale 50,
            // panel at (0,0) and point (500,1000) give (110, 260).
            bool b = dp.Tables.Count > 0;
            PointF m_Location = PointF.Empty;
            SizeF m_Size = SizeF.Empty;

            if (dp.JobInfo.ContainsKey("Location"))
            {
                string[] vs = dp.JobInfo["Location"].ToString().Split(',');
                float vx = float.Parse(vs[0]);
                float vy = float.Parse(vs[1]);
                m_Location = new PointF(vx, vy);
            }

            if (dp.JobInfo.ContainsKey("Size"))
            {
                string[] vs = dp.JobInfo["Size"].ToString().Split(',');
                float w = float.Parse(vs[0]);
                float h = float.Parse(vs[1]);
                m_Size = new SizeF(w, h);
            }

            float s = m_Scale;
            // When there is no ObjectScale, m_Scale is the divisor. ObjectScale must be "1/"
            // followed by a number, or the conversion throws.
            if (dp.JobInfo.ContainsKey("ObjectScale")) s = Convert.ToSingle(dp.JobInfo["ObjectScale"].ToString().Replace("1/", ""));

            float x = m_Location.X + (dp.X + point.X) / s;
            float y = m_Location.Y + m_Size.Height - (dp.Y + point.Y) / s;

            if (b)
            {
                // Table panels ignore the scale and measure from the left margin and the
                // bottom-margin line instead.
                x = m_Location.X + dp.ConvertToWcs(dp.LeftMargin) + point.X;
                y = m_Location.Y + dp.ConvertToWcs(dp.Height - dp.BottomMargin) - point.Y;
            }

            return new PointF(x, y);
        }

        ///<summary>
        ///矩形を座標に変換します
        ///</summary>
        private RectangleF ConvertRectangleF(DrawingPanel dp, RectangleF rectF)
        {
            // The location is converted with the y flip; the size is only divided by the object
            // scale.
            PointF fp = ConvertPointF(dp, rectF.Location);
            SizeF fs = ConvertSizeF(dp, rectF.Size);

            return new RectangleF(fp, fs);
        }

        ///<summary>
        ///寸法を座標寸法に変換します
        ///</summary>
        private SizeF ConvertSizeF(DrawingPanel dp, SizeF size)
        {
            // Without ObjectScale the divisor here is 1, not m_Scale as in ConvertPointF.
            float m_Effector = 1f;
            if (dp.JobInfo.ContainsKey("ObjectScale"))m_Effector = Convert.ToSingle(dp.JobInfo["ObjectScale"].ToString().Replace("1/", ""));

            float w = size.Width / m_Effector;
            float h = size.Height / m_Effector;

            return new SizeF(w, h);
        }

        /// <summary>
        /// コーナーマーカーを消す
        /// </summary>
        private void EraseMarker(TabPage tp)
        {
            // Hides the corner markers of every panel on the page.
            foreach (Control ctl in tp.Controls)
            {
                DrawingPanel dp = ctl as DrawingPanel;
                if (dp != null) dp.ShowConerMarker = false;
            }
        }

        ///<summary>
        ///用紙を返す
        ///</summary>
        private PaperSize GetPaper(string paper)
        {
            // Exact match on the paper name. Returns null if the current printer does not list
            // that paper.
            List<PaperSize> cs = GetAvailablePrinters();
            return cs.Find(delegate(PaperSize p) { return p.PaperName == paper; });
        }

        ///<summary>
        ///プリンターの用紙サイズ一覧を返す
        ///</summary>
        private List<PaperSize> GetAvailablePrinters()
        {
            List<PaperSize> cs = new List<PaperSize>();

            // Copies the paper sizes of the printer currently set on pd into a list so they can be
            // searched.
            foreach (PaperSize ps in pd.PrinterSettings.PaperSizes)
            {
                cs.Add(ps);
            }

            return cs;
        }

        /// <summary>
        /// 面積が大きいものから順に前面に移動し、小さいパネルを最前面にする
        /// </summary>
        private void BringSmallToFront(TabPage tp)
        {
            // The comparer is set to compare area in descending order. Panels are raised one by
            // one in that order, so the smallest ends up on top and the largest at the back.
            List<DrawingPanel> dps = new List<DrawingPanel>();

            foreach (Control ctl in tp.Controls)
            {
                DrawingPanel dp = ctl as DrawingPanel;
                if (dp != null) dps.Add(dp);
            }

            DrawingPanelSortComparer c = new DrawingPanelSortComparer();
            c.CompareArea = true;
            c.SortOrder = SortOrder.Descending;
            dps.Sort(c);

            for (int i = 0; i < dps.Count; i++)
            {
                DrawingPanel dp = dps[i];
                dp.BringToFront();
            }
        }

        #endregion
    }
}
