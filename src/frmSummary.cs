/*
 * Builds a read-only estimate table once, in the constructor. Each section chosen by the
 * EstimateEnum adds item rows through AddRow; in the overall estimate, each section that added
 * rows is followed by a 小計 row. A final 合計 row is always added, and the table is then bound to the
 * grid. Unit rows come from a UnitObject for each distinct line name. Bar rows come from
 * CountBars, which sums the quantities of "bar,qty" lists by bar name, and from AddBarRows, which
 * derives diameter, length and weight from each name. F_IsTotal separates total rows from item
 * rows, and AddTotal depends on it to decide which rows to sum.
 */
namespace RebarFactory
{
    using Microsoft.VisualBasic;
    using SYRALIO;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Windows.Forms;

    /// <summary>
    /// Estimate (積算) of the drawing, built once when the window opens. Units are measured
    /// through UnitObject from the job's footing section (or UnitParts) files; joint,
    /// reinforcing, composite and slab bars are counted from the "bar,qty|…" lists the points and
    /// slab areas carry. A bar code such as "13C-600x400" gives the diameter D13 and the length
    /// 600 + 400; the weight is Rbf.GetBarWeight per metre. A bar whose diameter and length are a
    /// stock length of the CutLength table is marked 定尺.
    /// </summary>
    public class frmSummary : System.Windows.Forms.Form
    {
        private System.Windows.Forms.DataGridView dgv;
        private System.Windows.Forms.Button btnClose;
        private Rbf m_Rbf = null;
        private DrawingPanel m_Dp = null;
        /// <summary>
        /// Item rows and total rows in display order. The grid shows this table as it is.
        /// </summary>
        private DataTable m_Table = null;
        /// <summary>
        /// Read once in the constructor and consulted by IsRawBar for every item row. It may be
        /// null, and IsRawBar checks for that.
        /// </summary>
        private DataTable m_CutLength = null;
        private System.ComponentModel.IContainer components = null;

        public frmSummary(Rbf rbf, DrawingPanel dp, EstimateEnum estimate, string fileName)
        {
            InitializeComponent();
            m_Rbf = rbf;
            m_Dp = dp;
            Text = Application.ProductName + "：積算（" + GetTitle(estimate) + "）";
            if (!string.IsNullOrEmpty(fileName)) Text += " - " + System.IO.Path.GetFileName(fileName);

            // This must be read before any section is added, because every AddRow calls IsRawBar.
            m_CutLength = m_Rbf.GetCutLengthTable();
            m_Table = CreateTable();
            // The unit parts make up the units' weight, so the overall estimate lists the units
            // and leaves their parts out of the total.
            bool all = estimate == EstimateEnum.All;
            if (all || estimate == EstimateEnum.Unit) AddUnits(false, all);
            if (estimate == EstimateEnum.UnitParts) AddUnits(true, false);
            if (all || estimate == EstimateEnum.Joint)
                AddBars(EstimateEnum.Joint, new string[] { LayerEnum.BeamJoint.ToString(), LayerEnum.BaseJoint.ToString() }, "JointParts", all);
            if (all || estimate == EstimateEnum.Hokyo)
                AddBars(EstimateEnum.Hokyo, new string[] { LayerEnum.BeamHokyo.ToString(), LayerEnum.BaseHokyo.ToString() }, "HokyoParts", all);
            if (all || estimate == EstimateEnum.BlockParts)
                AddBars(EstimateEnum.BlockParts, new string[] { LayerEnum.BeamOther.ToString(), LayerEnum.BaseOther.ToString() }, "OtherParts", all);
            if (all || estimate == EstimateEnum.Slab) AddSlabBars(all);
            // Added after every section, with a start of 0, so it covers all of them.
            AddTotal("合計", 0);
            // Bound only after all rows exist, so the grid shows the finished table.
            dgv.DataSource = m_Table;
        }

        /// <summary>
        /// Also gives the F_Kind text of bar rows. EstimateEnum.All, and any value not listed,
        /// falls to 全て.
        /// </summary>
        private static string GetTitle(EstimateEnum estimate)
        {
            switch (estimate)
            {
                case EstimateEnum.Unit: return "ユニット";
                case EstimateEnum.UnitParts: return "ユニット部材";
                case EstimateEnum.Joint: return "継手筋";
                case EstimateEnum.Hokyo: return "補強筋";
                case EstimateEnum.BlockParts: return "複合部材";
                case EstimateEnum.Slab: return "スラブ筋";
                default: return "全て";
            }
        }

        private static DataTable CreateTable()
        {
            DataTable dt = new DataTable("Summary");
            dt.Columns.Add("F_Kind", typeof(string));
            dt.Columns.Add("F_Name", typeof(string));
            dt.Columns.Add("F_Diameter", typeof(string));
            dt.Columns.Add("F_Length", typeof(float));
            dt.Columns.Add("F_Weight", typeof(float));
            dt.Columns.Add("F_Quantity", typeof(int));
            dt.Columns.Add("F_SubTotal", typeof(float));
            dt.Columns.Add("F_Raw", typeof(string));
            // In the overall estimate each kind that has rows ends with a 小計 row, and 合計 sums
            // the 小計 rows; otherwise 合計 sums every row.
            dt.Columns.Add("F_IsTotal", typeof(bool));
            return dt;
        }

        private void AddRow(string kind, string name, string diameter, float length, float weight, int quantity)
        {
            DataRow row = m_Table.NewRow();
            row["F_Kind"] = kind;
            row["F_Name"] = name;
            row["F_Diameter"] = diameter;
            row["F_Length"] = length;
            row["F_Weight"] = weight;
            row["F_Quantity"] = quantity;
            // For example, a weight of 2.5 and a quantity of 4 give a sub-total of 10.
            row["F_SubTotal"] = weight * quantity;
            // Only the item's own diameter and length decide 定尺; the quantity plays no part.
            row["F_Raw"] = IsRawBar(diameter, length) ? "定尺" : string.Empty;
            row["F_IsTotal"] = false;
            m_Table.Rows.Add(row);
        }

        /// <summary>
        /// Adds a row with the sums of the rows after the last total row (start) or, for the
        /// final 合計 of an estimate with 小計 rows, of those rows.
        /// </summary>
        private void AddTotal(string name, int start)
        {
            bool hasSubTotal = false;
            // Scans the whole table, not just from start, to find out whether any 小計 row exists
            // yet.
            foreach (DataRow r in m_Table.Rows) if ((bool)r["F_IsTotal"]) hasSubTotal = true;
            int quantity = 0;
            float weight = 0f;
            for (int i = start; i < m_Table.Rows.Count; i++)
            {
                DataRow r = m_Table.Rows[i];
                // A 小計 sums the item rows from start. A 合計 sums the 小計 rows when there are any,
                // and otherwise every item row. Example: units 10 + 20 kg give 小計 30, joints 5 kg
                // give 小計 5, and 合計 sums the two 小計 rows to 35, not all five rows.
                if ((bool)r["F_IsTotal"] != (hasSubTotal && name == "合計")) continue;
                quantity += Convert.ToInt32(r["F_Quantity"]);
                weight += Convert.ToSingle(r["F_SubTotal"]);
            }
            // Total rows fill only F_Kind, F_Quantity, F_SubTotal and F_IsTotal; the other columns
            // stay DBNull and show blank.
            DataRow row = m_Table.NewRow();
            row["F_Kind"] = name;
            row["F_Quantity"] = quantity;
            row["F_SubTotal"] = weight;
            row["F_IsTotal"] = true;
            m_Table.Rows.Add(row);
        }

        /// <summary>
        /// Units on the Beam, Base and Integrated layers, one row per code (line name) with the
        /// number placed; or, with parts, their bars summed over all units.
        /// </summary>
        private void AddUnits(bool parts, bool subTotal)
        {
            int start = m_Table.Rows.Count;
            string kind = parts ? "ユニット部材" : "ユニット";
            List<LineObject> lines = m_Rbf.GetUnits(m_Dp, new string[] { LayerEnum.Beam.ToString(), LayerEnum.Base.ToString(), LayerEnum.Integrated.ToString() });
            List<string> codes = new List<string>();
            Dictionary<string, LineObject> first = new Dictionary<string, LineObject>();
            Dictionary<string, int> counts = new Dictionary<string, int>();
            // Groups the placed lines by Name, counting them and keeping the first line of each
            // name; that line is the one measured below.
            foreach (LineObject line in lines)
            {
                if (!counts.ContainsKey(line.Name))
                {
                    codes.Add(line.Name);
                    first[line.Name] = line;
                    counts[line.Name] = 0;
                }
                counts[line.Name]++;
            }
            // Sorted, so units are listed, and their parts first met, in name order.
            codes.Sort();

            List<string> keys = new List<string>();
            Dictionary<string, object[]> partRows = new Dictionary<string, object[]>();
            Dictionary<string, int> partCounts = new Dictionary<string, int>();
            foreach (string code in codes)
            {
                string footingFile = Rbf.GetFootingFile(m_Rbf.CurrentJobFolder, code);
                // Units carrying "Dxf" are read from their UnitParts file instead.
                UnitObject unit = new UnitObject(m_Rbf, first[code], footingFile, false);
                try
                {
                    if (!parts)
                    {
                        AddRow(kind, code, string.Empty, unit.Length, unit.Weight, counts[code]);
                        // The continue still runs the finally, so every UnitObject is disposed.
                        continue;
                    }
                    foreach (DataRow r in unit.PartsTable.Rows)
                    {
                        // Parts with the same name, parts value and length merge into one row,
                        // even across different unit codes.
                        string key = r["F_Name"] + "|" + r["F_Parts"] + "|" + r["F_Length"];
                        if (!partRows.ContainsKey(key))
                        {
                            keys.Add(key);
                            partRows[key] = new object[] { r["F_Name"].ToString(), r["F_Parts"].ToString(), Convert.ToSingle(r["F_Length"]), Convert.ToSingle(r["F_Weight"]) };
                            partCounts[key] = 0;
                        }
                        // A part with quantity 4 in a unit placed 3 times adds 12.
                        partCounts[key] += Convert.ToInt32(r["F_Quantity"]) * counts[code];
                    }
                }
                finally
                {
                    unit.Dispose();
                }
            }
            foreach (string key in keys)
            {
                object[] p = partRows[key];
                // The part's F_Parts value goes into the 鉄筋径 column and is what IsRawBar checks.
                AddRow(kind, (string)p[0], (string)p[1], (float)p[2], (float)p[3], partCounts[key]);
            }
            // No 小計 is added for a section without rows.
            if (subTotal && m_Table.Rows.Count > start) AddTotal("小計", start);
        }

        /// <summary>
        /// Bars listed under infoKey ("bar,qty|…") by the points of the given layers.
        /// </summary>
        private void AddBars(EstimateEnum estimate, string[] layers, string infoKey, bool subTotal)
        {
            int start = m_Table.Rows.Count;
            List<string> names = new List<string>();
            Dictionary<string, int> counts = new Dictionary<string, int>();
            for (int i = 0; i < m_Dp.Points.Count; i++)
            {
                PointObject point = m_Dp.Points[i];
                // A point counts only if it lies on one of the given layers and carries infoKey.
                if (Array.IndexOf(layers, point.Layer) == -1 || !point.Info.ContainsKey(infoKey)) continue;
                CountBars(point.Info[infoKey].ToString(), names, counts);
            }
            AddBarRows(GetTitle(estimate), names, counts);
            if (subTotal && m_Table.Rows.Count > start) AddTotal("小計", start);
        }

        /// <summary>
        /// Slab bars of every slab area, both directions. Their lists may also hold "%" and "$"
        /// between the upper and lower layers.
        /// </summary>
        private void AddSlabBars(bool subTotal)
        {
            int start = m_Table.Rows.Count;
            string[] layers = { LayerEnum.SlabArea.ToString(), LayerEnum.HSlabArea.ToString(), LayerEnum.VSlabArea.ToString() };
            List<string> names = new List<string>();
            Dictionary<string, int> counts = new Dictionary<string, int>();
            for (int i = 0; i < m_Dp.Rectangles.Count; i++)
            {
                RectangleObject slab = m_Dp.Rectangles[i];
                // Only rectangles on the three slab-area layers count; both direction lists are
                // added to the same totals.
                if (Array.IndexOf(layers, slab.Layer) == -1) continue;
                if (slab.Info.ContainsKey("HorizontalBars")) CountBars(slab.Info["HorizontalBars"].ToString(), names, counts);
                if (slab.Info.ContainsKey("VerticalBars")) CountBars(slab.Info["VerticalBars"].ToString(), names, counts);
            }
            AddBarRows(GetTitle(EstimateEnum.Slab), names, counts);
            if (subTotal && m_Table.Rows.Count > start) AddTotal("小計", start);
        }

        private static void CountBars(string list, List<string> names, Dictionary<string, int> counts)
        {
            // '|', '%' and '$' are all treated as plain separators here, so the upper/lower
            // grouping does not change the totals.
            foreach (string entry in list.Split('|', '%', '$'))
            {
                string[] items = entry.Split(',');
                int quantity;
                // Entries that are not "bar,qty" (e.g. the empty one after a trailing "|") are skipped.
                if (items.Length != 2 || items[0] == string.Empty || !int.TryParse(items[1], out quantity)) continue;
                if (!counts.ContainsKey(items[0]))
                {
                    names.Add(items[0]);
                    counts[items[0]] = 0;
                }
                // "13,4|10,2$13,1" gives 13 → 5 and 10 → 2, with the names kept in first-seen
                // order.
                counts[items[0]] += quantity;
            }
        }

        private void AddBarRows(string kind, List<string> names, Dictionary<string, int> counts)
        {
            // Bar rows are listed in name order, not in the order the bars were met.
            names.Sort();
            foreach (string name in names)
            {
                string diameter = string.Empty;
                float length = 0f;
                // The first two characters give the diameter when numeric, e.g. "13C-600x400"
                // gives D13. A name such as "9-300" gets no diameter.
                if (name.Length >= 2 && Information.IsNumeric(name.Substring(0, 2))) diameter = "D" + name.Substring(0, 2);
                int index = name.IndexOf("-");
                if (index != -1)
                {
                    // The parts after the first '-' are summed as millimetres: "600x400" gives
                    // 1000. A part that does not parse adds nothing, e.g. "10-600xA" gives 600,
                    // and a name without '-' gets length 0 and weight 0.
                    foreach (string s in name.Substring(index + 1).Split('x'))
                    {
                        float value;
                        if (float.TryParse(s, out value)) length += value;
                    }
                }
                // The weight per metre times the length in metres: for D13 at 1000 mm, this is
                // GetBarWeight("D13") × 1.
                AddRow(kind, name, diameter, length, Rbf.GetBarWeight(diameter) * length / 1000f, counts[name]);
            }
        }

        /// <summary>
        /// Same rule as Rbf.IsRawBar, on the table read once when the window opens.
        /// </summary>
        private bool IsRawBar(string diameter, float length)
        {
            if (m_CutLength == null || diameter == string.Empty) return false;
            // Single quotes are doubled because the diameter is placed inside a DataTable filter
            // string literal.
            DataRow[] rows = m_CutLength.Select("F_Bar = '" + diameter.Replace("'", "''") + "'");
            if (rows.Length == 0) return false;
            // Only the first matching row is used. F_Length is a comma list compared with the
            // length rounded to whole millimetres; e.g. "4000,6000" marks a 6000 mm bar as 定尺.
            return Array.IndexOf(rows[0]["F_Length"].ToString().Split(','), length.ToString("0")) != -1;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null) components.Dispose();
                // The table is created in the constructor and belongs to this form.
                if (m_Table != null) m_Table.Dispose();
            }
            base.Dispose(disposing);
        }

        private static DataGridViewTextBoxColumn NewColumn(string field, string header, int width, string format)
        {
            DataGridViewTextBoxColumn column = new DataGridViewTextBoxColumn();
            column.DataPropertyName = field;
            column.HeaderText = header;
            column.Name = field;
            column.Width = width;
            // A format is given only for numeric columns, which are also right-aligned.
            if (format != null)
            {
                column.DefaultCellStyle.Format = format;
                column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            }
            return column;
        }

        /// <summary>
        /// AutoGenerateColumns is off, so only the eight columns listed appear, and F_IsTotal stays
        /// hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.dgv = new System.Windows.Forms.DataGridView();
            this.btnClose = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgv)).BeginInit();
            this.SuspendLayout();

            this.dgv.AllowUserToAddRows = false;
            this.dgv.AllowUserToDeleteRows = false;
            this.dgv.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom |
                        System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.dgv.AutoGenerateColumns = false;
            this.dgv.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
                NewColumn("F_Kind", "区分", 80, null),
                NewColumn("F_Name", "名称", 140, null),
                NewColumn("F_Diameter", "鉄筋径", 50, null),
                NewColumn("F_Length", "長さ(mm)", 70, "0"),
                NewColumn("F_Weight", "単位重量(kg)", 80, "0.000"),
                NewColumn("F_Quantity", "数量", 50, "0"),
                NewColumn("F_SubTotal", "重量(kg)", 80, "0.00"),
                NewColumn("F_Raw", "定尺", 40, null) });
            this.dgv.Location = new System.Drawing.Point(10, 10);
            this.dgv.Name = "dgv";
            this.dgv.ReadOnly = true;
            this.dgv.RowHeadersVisible = false;
            this.dgv.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgv.Size = new System.Drawing.Size(620, 400);
            this.dgv.TabIndex = 0;
            this.btnClose.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnClose.Location = new System.Drawing.Point(570, 420);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(60, 25);
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = "閉じる";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);

            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(640, 452);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.dgv);
            this.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.MinimizeBox = false;
            this.Name = "frmSummary";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            ((System.ComponentModel.ISupportInitialize)(this.dgv)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
