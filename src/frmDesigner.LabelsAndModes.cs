namespace RebarFactory
{
    using SYRALIO;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.IO;
    using System.IO.Compression;
    using System.Text;
    using System.Windows.Forms;

    public partial class frmDesigner
    {
        #region ﾁｪｯｸ
        /// <summary>
        /// Errors that stop saving, assigning and estimating: the job information, the setting file
        /// and the base information file they read. Empty when all is well.
        /// </summary>
        private string Check()
        {
            StringBuilder sb = new StringBuilder();
            if (!File.Exists(m_Rbf.BaseInfoFileName))
                sb.Append("・基本情報ﾌｧｲﾙ「BaseInfo.xml」が見つかりません。\r\n");
            if (!dp.JobInfo.ContainsKey("SettingFile") || dp.JobInfo["SettingFile"].ToString() == string.Empty)
                sb.Append("・物件情報が設定されていません。\r\n");
            else
            {
                string file = m_Rbf.CurrentJobFolder + @"\" + dp.JobInfo["SettingFile"].ToString() + ".Setting.xml";
                if (!File.Exists(file) && !File.Exists(m_Rbf.TableFolder + @"\" + dp.JobInfo["SettingFile"].ToString() + ".Setting.xml"))
                    sb.Append("・設定ﾌｧｲﾙ「" + dp.JobInfo["SettingFile"].ToString() + ".Setting.xml」が見つかりません。\r\n");
            }
            return sb.ToString();
        }

        /// <summary>
        /// Items the user may accept: unit lines (drawn or assigned) without a section name, and
        /// section files (Rbf.GetFootingFile) missing from the job folder. Empty when all is well.
        /// </summary>
        private string Warning()
        {
            StringBuilder sb = new StringBuilder();
            string[] layers = { LayerEnum.Beam.ToString(), LayerEnum.Base.ToString(), LayerEnum.Integrated.ToString(),
                LayerEnum.BeamType.ToString(), LayerEnum.BaseType.ToString(), LayerEnum.IntegratedType.ToString() };
            List<string> files = new List<string>();
            int noName = 0;
            for (int i = 0; i < dp.Lines.Count; i++)
            {
                LineObject lo = dp.Lines[i];
                if (Array.IndexOf(layers, lo.Layer) == -1) continue;
                if (string.IsNullOrEmpty(lo.Name)) noName++;
                else
                {
                    // "F1" and its assigned pieces "F1-3000" share one section file.
                    string file = Rbf.GetFootingFile(m_Rbf.CurrentJobFolder, lo.Name);
                    if (!files.Contains(file)) files.Add(file);
                }
            }
            if (noName > 0)
                sb.Append("・型式が設定されていないﾕﾆｯﾄが" + noName + "本あります。\r\n");
            for (int i = 0; i < files.Count; i++)
            {
                if (!File.Exists(files[i]))
                    sb.Append("・基礎断面ﾌｧｲﾙが見つかりません：" + Path.GetFileName(files[i]) + "\r\n");
            }
            return sb.ToString();
        }
        #endregion

        #region 初期化・読込
        /// <summary>
        /// Clears the drawing, the background image and the job values for a new job.
        /// </summary>
        private void Initialize()
        {
            dp.New();
            dp.ImageData = null;
            if (m_Image != null) m_Image.Dispose();
            m_Image = null;
            m_ImageFile = string.Empty;
            m_Rbf.ImageFile = string.Empty;
            SetJobValues();
            dp.Mode = ModeEnum.Normal;
            SetLayerStatus();
        }

        /// <summary>
        /// Reads a .rbf written by SaveData: dp.xml, and the background image with its
        /// imageInfo.xml when they are in the archive.
        /// </summary>
        private void LoadData(string fileName)
        {
            try
            {
                Initialize();
                string zipFolder = m_Rbf.AppDataFolder + @"\zip";
                if (!Directory.Exists(zipFolder)) Directory.CreateDirectory(zipFolder);
                foreach (string f in Directory.GetFiles(zipFolder)) File.Delete(f);
                ZipFile.ExtractToDirectory(fileName, zipFolder, Encoding.GetEncoding("shift_jis"));

                dp.Load(zipFolder + @"\dp.xml", false, false);

                string info = zipFolder + @"\imageInfo.xml";
                if (File.Exists(info))
                {
                    m_Rbf.ReadImageInfo(info);
                    if (File.Exists(m_Rbf.ImageFile))
                    {
                        using (Image img = Rbf.GetImageFromFile(m_Rbf.ImageFile)) m_Image = new Bitmap(img);
                        m_ImageFile = m_Rbf.ImageFile;
                        dp.ImageData = m_Image;
                        dp.ImageOrigin = m_Rbf.ImageOrigin;
                        dp.ImageSize = m_Rbf.ImageSize;
                        dp.ImageDensity = m_Rbf.ImageDensity;
                    }
                }

                SetJobValues();
                string setting = m_Rbf.CurrentJobFolder + @"\" + m_Rbf.SettingFile + ".Setting.xml";
                if (m_Rbf.SettingFile != string.Empty && File.Exists(setting))
                    m_Rbf.BlockPartsList = m_Rbf.GetBlockPartsList(setting);

                m_Urm.ClearUndoStack();
                m_Urm.ClearRedoStack();
                if (chkCode.Checked) DrawUnitCode();
                SetLayerStatus();
            }
            catch (Exception ex)
            {
                throw new ApplicationException(ex.Message);
            }
        }

        /// <summary>
        /// Puts the job information of the drawing into the Rbf job values, as 物件情報 does on
        /// OK; a key the drawing lacks gives the value of a new job.
        /// </summary>
        private void SetJobValues()
        {
            HashtableEx ji = dp.JobInfo;
            Func<string, string> text = key => ji.ContainsKey(key) ? ji[key].ToString() : string.Empty;
            m_Rbf.OrderDate = ji.ContainsKey("OrderDate") ? Convert.ToDateTime(ji["OrderDate"]) : DateTime.Today;
            m_Rbf.OrderNumber = text("OrderNumber");
            m_Rbf.Company = text("Company");
            m_Rbf.Staff = text("Staff");
            m_Rbf.JobTitle = text("JobTitle");
            m_Rbf.CustomerCompany = text("CustomerCompany");
            m_Rbf.CustomerBranch = text("CustomerBranch");
            m_Rbf.ContractorCompany = text("ContractorCompany");
            m_Rbf.BuilderCompany = text("BuilderCompany");
            m_Rbf.DeliveryPoint = text("DeliveryPoint");
            m_Rbf.DeliveryDate = ji.ContainsKey("DeliveryDate") ? Convert.ToDateTime(ji["DeliveryDate"]) : DateTime.Today.AddDays(10);
            m_Rbf.Memo = text("Memo");
            m_Rbf.DrawingArea = ji.ContainsKey("DrawingAreaX") && ji.ContainsKey("DrawingAreaY")
                ? new SizeF(Convert.ToSingle(ji["DrawingAreaX"]), Convert.ToSingle(ji["DrawingAreaY"])) : SizeF.Empty;
            if (ji.ContainsKey("GridPitch")) m_Rbf.GridPitch = Convert.ToSingle(ji["GridPitch"]);
            m_Rbf.FootingType = text("FootingType");
            m_Rbf.FootingTopLevel = ji.ContainsKey("FootingTopLevel") ? Convert.ToSingle(ji["FootingTopLevel"]) : 0f;
            m_Rbf.SettingFile = text("SettingFile");
        }
        #endregion

        #region 通り芯
        /// <summary>
        /// The first grid lines of a new drawing: X1 and Y1 through the origin.
        /// </summary>
        private void DrawBaseLine()
        {
            DrawBaseLine(0, new string[] { "X1" }, 0, new string[] { "Y1" });
        }

        /// <summary>
        /// Replaces the grid lines with one X line per name at xPitch intervals and one Y line per
        /// name at yPitch intervals, from the origin.
        /// </summary>
        private void DrawBaseLine(float xPitch, string[] xNames, float yPitch, string[] yNames)
        {
            string layer = LayerEnum.BaseLine.ToString();
            dp.BaseLines.Clear(layer);
            SizeF area = GetBaseLineArea();
            for (int i = 0; i < xNames.Length; i++)
            {
                float x = i * xPitch;
                dp.BaseLines.Add(new LineObject(new PointF(x, -0.4f * dp.ConvertToWcs(dp.BottomMargin)), new PointF(x, area.Height),
                    xNames[i], Rbf.ColorBaseLine, 0.5f, DashStyle.DashDot, layer));
            }
            for (int i = 0; i < yNames.Length; i++)
            {
                float y = i * yPitch;
                dp.BaseLines.Add(new LineObject(new PointF(-0.4f * dp.ConvertToWcs(dp.LeftMargin), y), new PointF(area.Width, y),
                    yNames[i], Rbf.ColorBaseLine, 0.5f, DashStyle.DashDot, layer));
            }
            dp.Refresh();
        }

        /// <summary>
        /// Stretches every grid line to the new drawing area.
        /// </summary>
        private void RedrawBaseLine(SizeF drawingArea)
        {
            m_Rbf.DrawingArea = drawingArea;
            SizeF area = GetBaseLineArea();
            for (int i = 0; i < dp.BaseLines.Count; i++)
            {
                LineObject lo = dp.BaseLines[i];
                if (lo.Layer != LayerEnum.BaseLine.ToString()) continue;
                if (lo.IsVertical)
                {
                    lo.Start = new PointF(lo.Sx, -0.4f * dp.ConvertToWcs(dp.BottomMargin));
                    lo.End = new PointF(lo.Sx, area.Height);
                }
                else
                {
                    lo.Start = new PointF(-0.4f * dp.ConvertToWcs(dp.LeftMargin), lo.Sy);
                    lo.End = new PointF(area.Width, lo.Sy);
                }
            }
            dp.Refresh();
        }

        /// <summary>
        /// The drawing area from the job, or the panel's extent when the job has none.
        /// </summary>
        private SizeF GetBaseLineArea()
        {
            if (m_Rbf.DrawingArea.Width > 0 && m_Rbf.DrawingArea.Height > 0) return m_Rbf.DrawingArea;
            return new SizeF(dp.ConvertToWcs(dp.Width), dp.ConvertToWcs(dp.Height));
        }

        /// <summary>
        /// Width is the number of X (vertical) grid lines, Height the number of Y lines.
        /// </summary>
        private Size NofBaseLines()
        {
            Size size = Size.Empty;
            for (int i = 0; i < dp.BaseLines.Count; i++)
            {
                LineObject lo = dp.BaseLines[i];
                if (lo.Layer != LayerEnum.BaseLine.ToString()) continue;
                if (lo.IsVertical) size.Width++;
                else size.Height++;
            }
            return size;
        }
        #endregion

        #region 符番
        /// <summary>
        /// The tag that ties a point's number label to it. It is made from the point's layer and
        /// position, so a label is erased before its point moves.
        /// </summary>
        private string GetPointId(PointObject point)
        {
            return "Point:" + point.Layer + ":" + point.X + "," + point.Y;
        }

        private string GetUnitId(LineObject unit)
        {
            return "Unit:" + unit.Sx + "," + unit.Sy + "," + unit.Ex + "," + unit.Ey;
        }

        private string GetUnitId(PointObject point)
        {
            return "Unit:" + point.X + "," + point.Y;
        }

        private string GetSlabAreaId(RectangleObject slab)
        {
            return "Slab:" + slab.Left + "," + slab.Top + "," + slab.Size.Width + "," + slab.Size.Height;
        }

        /// <summary>
        /// Writes the point's number beside it, on the text layer of its tab.
        /// </summary>
        private void DrawPointNumber(PointObject point)
        {
            ErasePointNumber(point);
            if (string.IsNullOrEmpty(point.Name)) return;
            string layer = point.Layer.StartsWith("Base") ? LayerEnum.TextBase.ToString() : LayerEnum.TextBeam.ToString();
            AddLabel(point.Name, new PointF(point.X + point.Size.Width / 2, point.Y + point.Size.Height / 2), Color.Black, layer, GetPointId(point));
        }

        private void ErasePointNumber(PointObject point)
        {
            RemoveLabels(GetPointId(point), false);
        }

        /// <summary>
        /// Writes the name of every unit and stand-alone unit at its middle, on the unit's own
        /// layer: it shows and hides with the unit, and SaveData drops it (DeleteTempData) as the
        /// label is drawn again from the names after loading.
        /// </summary>
        private void DrawUnitCode()
        {
            EraseUnitCode();
            string[] layers = { LayerEnum.Beam.ToString(), LayerEnum.Base.ToString(), LayerEnum.Integrated.ToString() };
            for (int i = 0; i < dp.Lines.Count; i++)
            {
                LineObject lo = dp.Lines[i];
                if (Array.IndexOf(layers, lo.Layer) != -1 && !string.IsNullOrEmpty(lo.Name))
                    AddLabel(lo.Name, lo.MidPoint, Color.Blue, lo.Layer, GetUnitId(lo));
            }
            for (int i = 0; i < dp.Points.Count; i++)
            {
                PointObject po = dp.Points[i];
                if (po.Layer == LayerEnum.StandAlone.ToString() && !string.IsNullOrEmpty(po.Name))
                    AddLabel(po.Name, new PointF(po.X, po.Y), Color.Blue, po.Layer, GetUnitId(po));
            }
            dp.Refresh();
        }

        private void EraseUnitCode()
        {
            RemoveLabels("Unit:", true);
            dp.Refresh();
        }

        private void EraseUnitCode(LineObject unit)
        {
            RemoveLabels(GetUnitId(unit), false);
        }

        private void EraseUnitCode(PointObject point)
        {
            RemoveLabels(GetUnitId(point), false);
        }

        private void AddLabel(string text, PointF location, Color color, string layer, string tag)
        {
            StringObject so = new StringObject(text, location, 0f, m_Font, color, layer);
            so.Tag = tag;
            dp.Strings.Add(so);
        }

        private void RemoveLabels(string tag, bool isPrefix)
        {
            for (int i = dp.Strings.Count - 1; i >= 0; i--)
            {
                string t = dp.Strings[i].Tag;
                if (t != null && (isPrefix ? t.StartsWith(tag) : t == tag)) dp.Strings.Remove(dp.Strings[i]);
            }
        }
        #endregion

        #region 検索
        /// <summary>
        /// The other points that carry the same parts as the given one (IsSameParts).
        /// </summary>
        private Points GetSamePoints(PointObject point)
        {
            Points points = new Points();
            for (int i = 0; i < dp.Points.Count; i++)
            {
                PointObject item = dp.Points[i];
                if (!item.Equals(point) && IsSameParts(point, item)) points.Add(item);
            }
            return points;
        }

        /// <summary>
        /// Riser and integrated units with an end on another unit: the joint checks after the
        /// joint assignment look at these.
        /// </summary>
        private List<LineObject> GetPeninsularUnit()
        {
            string[] layers = { LayerEnum.Beam.ToString(), LayerEnum.Integrated.ToString() };
            List<LineObject> list = new List<LineObject>();
            for (int i = 0; i < dp.Lines.Count; i++)
            {
                LineObject lo = dp.Lines[i];
                if (Array.IndexOf(layers, lo.Layer) == -1) continue;
                if (dp.Lines.SearchCrossLines(layers, lo, lo.Left, true).Count > 0 ||
                    dp.Lines.SearchCrossLines(layers, lo, lo.Right, true).Count > 0)
                    list.Add(lo);
            }
            return list;
        }

        /// <summary>
        /// The units that get crank joints: those of GetPeninsularUnit no longer than the shortest
        /// crank length.
        /// </summary>
        private List<LineObject> GetCrankUnit(float minCrank)
        {
            return GetPeninsularUnit().FindAll(lo => lo.GetLength() <= minCrank);
        }
        #endregion

        #region 表示
        private void SetDefaultCommandButtonFont()
        {
            Font font = new Font("ＭＳ ゴシック", 9, FontStyle.Regular);
            btnAdd.Font = font;
            btnEdit.Font = font;
            btnMove.Font = font;
            btnCopy.Font = font;
            btnDelete.Font = font;
        }

        private void SetDefaultLayerButtonFont()
        {
            Font font = new Font("ＭＳ ゴシック", 9, FontStyle.Regular);
            foreach (RadioButton rdo in new RadioButton[] { rdoBaseLine, rdoSubLine, rdoOutline, rdoUnit, rdoJoint, rdoHokyo, rdoBlockParts, rdoSlab, rdoText })
                rdo.Font = font;
        }

        /// <summary>
        /// Shows or hides every object by the layer check boxes, and the background image.
        /// </summary>
        private void SetLayerStatus()
        {
            Dictionary<string, bool> show = new Dictionary<string, bool>();
            Action<bool, LayerEnum[]> set = (v, ls) => { foreach (LayerEnum l in ls) show[l.ToString()] = v; };
            set(chkBaseLine.Checked, new[] { LayerEnum.BaseLine });
            set(chkSubLine.Checked, new[] { LayerEnum.SubLine });
            set(chkOutline.Checked, new[] { LayerEnum.Outline });
            set(chkUnit.Checked, new[] { LayerEnum.Beam, LayerEnum.Base, LayerEnum.Integrated, LayerEnum.BeamType, LayerEnum.BaseType, LayerEnum.IntegratedType, LayerEnum.StandAlone });
            set(chkJoint.Checked, new[] { LayerEnum.BeamJoint, LayerEnum.BaseJoint });
            set(chkHokyo.Checked, new[] { LayerEnum.BeamHokyo, LayerEnum.BaseHokyo });
            set(chkBlockParts.Checked, new[] { LayerEnum.BlockOther, LayerEnum.BeamOther, LayerEnum.BaseOther, LayerEnum.VentHole });
            set(chkSlab.Checked, new[] { LayerEnum.SlabArea, LayerEnum.HSlabArea, LayerEnum.VSlabArea, LayerEnum.SlabBarH, LayerEnum.SlabBarV });
            set(chkText.Checked, new[] { LayerEnum.TextType, LayerEnum.TextBeam, LayerEnum.TextBase, LayerEnum.TextSlab });
            Action<ObjectBase> apply = o => { if (o.Layer != null && show.ContainsKey(o.Layer)) o.Visible = show[o.Layer]; };
            dp.BaseLines.ForEach(apply);
            dp.Lines.ForEach(apply);
            dp.Points.ForEach(apply);
            dp.Polygons.ForEach(apply);
            dp.Rectangles.ForEach(apply);
            dp.Strings.ForEach(apply);
            dp.ImageVisible = chkImage.Checked;
            dp.Refresh();
        }
        #endregion

        #region ｲﾍﾞﾝﾄ
        private void Mode_Changed(object sender, EventArgs e)
        {
            try
            {
                RadioButton rdo = (RadioButton)sender;
                if (!rdo.Checked) return;
                if (rdo == rdoBaseLine) m_Mode = SelectedModeEnum.BaseLine;
                else if (rdo == rdoSubLine) m_Mode = SelectedModeEnum.SubLine;
                else if (rdo == rdoJoint) m_Mode = SelectedModeEnum.Joint;
                else if (rdo == rdoHokyo) m_Mode = SelectedModeEnum.Hokyo;
                else if (rdo == rdoBlockParts) m_Mode = SelectedModeEnum.BlockParts;
                else if (rdo == rdoText) m_Mode = SelectedModeEnum.Text;
                SelectMode(rdo);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Marks the layer button bold and starts the current command again on the new layer.
        /// </summary>
        private void SelectMode(RadioButton rdo)
        {
            SetDefaultLayerButtonFont();
            rdo.Font = new Font("ＭＳ ゴシック", 9, FontStyle.Bold);
            switch (m_Command)
            {
                case SelectedCommandEnum.Add: btnAdd_Click(btnAdd, EventArgs.Empty); break;
                case SelectedCommandEnum.Edit: btnEdit_Click(btnEdit, EventArgs.Empty); break;
                case SelectedCommandEnum.Delete: btnDelete_Click(btnDelete, EventArgs.Empty); break;
                case SelectedCommandEnum.Move:
                case SelectedCommandEnum.PMove: btnMove_Click(btnMove, EventArgs.Empty); break;
                case SelectedCommandEnum.Copy:
                case SelectedCommandEnum.PCopy: btnCopy_Click(btnCopy, EventArgs.Empty); break;
                default: SetLayer(); break;
            }
        }

        private void rdoOutline_Click(object sender, EventArgs e)
        {
            if (rdoOutline.Checked) ctmOutline.Show(rdoOutline, new Point(rdoOutline.Width, 0));
        }

        private void rdoUnit_Click(object sender, EventArgs e)
        {
            if (rdoUnit.Checked) ctmUnit.Show(rdoUnit, new Point(rdoUnit.Width, 0));
        }

        private void rdoSlab_Click(object sender, EventArgs e)
        {
            if (rdoSlab.Checked) ctmSlab.Show(rdoSlab, new Point(rdoSlab.Width, 0));
        }

        private void SelectMenuMode(RadioButton rdo, SelectedModeEnum mode)
        {
            try
            {
                m_Mode = mode;
                SelectMode(rdo);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        // The caption tells the commands whether outlines are polygons (外形(P)) or lines (外形(L)).
        private void ctmPolygon_Click(object sender, EventArgs e) { rdoOutline.Text = "外形(P)"; SelectMenuMode(rdoOutline, SelectedModeEnum.OutlinePolygon); }
        private void ctmLine_Click(object sender, EventArgs e) { rdoOutline.Text = "外形(L)"; SelectMenuMode(rdoOutline, SelectedModeEnum.Outline); }
        private void ctmIntegrated_Click(object sender, EventArgs e) { SelectMenuMode(rdoUnit, SelectedModeEnum.Integrated); }
        private void ctmBeam_Click(object sender, EventArgs e) { SelectMenuMode(rdoUnit, SelectedModeEnum.Beam); }
        private void ctmBase_Click(object sender, EventArgs e) { SelectMenuMode(rdoUnit, SelectedModeEnum.Base); }
        private void ctmSlabArea_Click(object sender, EventArgs e) { SelectMenuMode(rdoSlab, SelectedModeEnum.SlabArea); }
        private void ctmHSlabArea_Click(object sender, EventArgs e) { SelectMenuMode(rdoSlab, SelectedModeEnum.HSlabArea); }
        private void ctmVSlabArea_Click(object sender, EventArgs e) { SelectMenuMode(rdoSlab, SelectedModeEnum.VSlabArea); }

        /// <summary>
        /// A new tab puts the current command on that tab's layers, and the recent files are
        /// shown again in the file menu.
        /// </summary>
        private void tab_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                UpdateRecentFileMenu();
                if (sender != mnuOpen) SelectMode(GetCheckedLayerButton());
                SetLayerStatus();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private RadioButton GetCheckedLayerButton()
        {
            foreach (RadioButton rdo in new RadioButton[] { rdoBaseLine, rdoSubLine, rdoOutline, rdoUnit, rdoJoint, rdoHokyo, rdoBlockParts, rdoSlab, rdoText })
                if (rdo.Checked) return rdo;
            return rdoBaseLine;
        }

        private void tab_DrawItem(object sender, DrawItemEventArgs e)
        {
            TabPage page = tab.TabPages[e.Index];
            bool selected = e.Index == tab.SelectedIndex;
            using (Brush back = new SolidBrush(selected ? SystemColors.Highlight : SystemColors.Control))
                e.Graphics.FillRectangle(back, e.Bounds);
            using (Font font = new Font("ＭＳ ゴシック", 9, selected ? FontStyle.Bold : FontStyle.Regular))
                TextRenderer.DrawText(e.Graphics, page.Text, font, e.Bounds, selected ? SystemColors.HighlightText : SystemColors.ControlText,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }

        /// <summary>
        /// デフォルト snaps to ends only; 2分点, 3分点 and 4分点 also to the points that divide a
        /// line into 2, 3 or 4.
        /// </summary>
        private void tcbSnap_SelectedIndexChanged(object sender, EventArgs e)
        {
            dp.SnapDivision = tcbSnap.SelectedIndex <= 0 ? 1 : tcbSnap.SelectedIndex + 1;
        }

        /// <summary>
        /// The wheel zooms at the cursor as PageUp and PageDown do.
        /// </summary>
        private void frmDesigner_MouseWheel(object sender, MouseEventArgs e)
        {
            Keys key = e.Delta > 0 ? Keys.PageUp : Keys.PageDown;
            Message msg = new Message();
            ProcessCmdKey(ref msg, key);
        }

        /// <summary>
        /// The hover hint of a control or tool item in the status bar.
        /// </summary>
        private void Control_MouseEnter(object sender, EventArgs e)
        {
            string text = string.Empty;
            if (sender is ToolStripItem item) text = item.ToolTipText ?? item.Text;
            else if (sender is Control c) text = tip.GetToolTip(c) != string.Empty ? tip.GetToolTip(c) : c.Text;
            slExplain.Text = text;
        }

        /// <summary>
        /// 終了: closes the window through the closing handlers.
        /// </summary>
        private void mnuQuit_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void Control_MouseLeave(object sender, EventArgs e)
        {
            slExplain.Text = string.Empty;
        }
        #endregion
    }
}
