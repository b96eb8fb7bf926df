/*
 * Validates the footing input form before use: first each parameter row of m_Table is checked by
 * its F_Item name, marking bad F_Value cells with a column error; then bars drawn on the dp panel
 * are compared pairwise to find overlapping placements. Point bars (main, mid, transmit) count as
 * duplicates when they lie within a fixed distance of each other. Line bars (stirrup, base) are
 * compared through LineObject.IsDuplicate. Every failure clears the shared result flag but
 * checking continues, so all problems are marked in one pass rather than stopping at the first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using SYRALIO;

namespace RebarFactory
{
    public partial class frmFooting : Form
    {
        /// <summary>
        /// Returns true only when no row error and no duplicate bar was found; otherwise it returns
        /// false, with the problems shown through row column errors, highlighted drawing objects
        /// and error icons on the matching radio buttons.
        /// </summary>
        private bool Check()
        {
            try
            {
                bool ret = true;

                // Both clearing calls run before this pass sets any error or highlight, so only
                // marks from this pass are added after them.
                Rbf.ClearErrIcon(err, this);
                dp.ClearHighLight();

                // Rows are matched by name one at a time; a name that matches none of the tests
                // below falls through to the end of the loop body and is accepted without a check.
                for (int i = 0; i < m_Table.Rows.Count; i++)
                {
                    DataRow dr = m_Table.Rows[i];
                    string name = dr["F_Item"].ToString();
                    string val = dr["F_Value"].ToString();

                    // PartsType, FootingType and Location only need a non-empty value; an empty
                    // string fails them.
                    if (name == "PartsType")
                    {
                        if (val == string.Empty)
                        {
                            ret = false;
                            dr.SetColumnError("F_Value", "選択して下さい。");
                        }
                        continue;
                    }
                    if (name == "FootingType")
                    {
                        if (val == string.Empty)
                        {
                            ret = false;
                            dr.SetColumnError("F_Value", "選択して下さい。");
                        }
                        continue;
                    }
                    // Contractor and Code are accepted as they are, including when empty.
                    if (name == "Contractor")
                    {
                        continue;
                    }
                    if (name == "Code")
                    {
                        continue;
                    }
                    if (name == "Location")
                    {
                        if (val == string.Empty)
                        {
                            ret = false;
                            dr.SetColumnError("F_Value", "選択して下さい。");
                        }
                        continue;
                    }
                    // BeamHeight is checked only when the PartsType value looked up through
                    // GetValue is one of two specific part kinds; for any other kind the value is
                    // ignored, even if it is not a number.
                    if (name == "BeamHeight")
                    {
                        string parts = GetValue("PartsType");
                        if ((parts == "立上り") ||
                            (parts == "一体型"))
                        {
                            // A value that is not numeric gets the same message as a negative one,
                            // so a single error text covers both cases.
                            if (Microsoft.VisualBasic.Information.IsNumeric(val))
                            {
                                float num = Convert.ToSingle(val);
                                if (num < 0)
                                {
                                    ret = false;
                                    dr.SetColumnError("F_Value", "0以上の数値を入力して下さい。");
                                }
                            }
                            else
                            {
                                ret = false;
                                dr.SetColumnError("F_Value", "0以上の数値を入力して下さい。");
                            }
                        }
                        continue;
                    }
                    // BaseWidth follows the same pattern as BeamHeight, but its set of part kinds
                    // is different: one kind is shared with BeamHeight and the other is not.
                    if (name == "BaseWidth")
                    {
                        string parts = GetValue("PartsType");
                        if ((parts == "ベース") ||
                            (parts == "一体型"))
                        {
                            if (Microsoft.VisualBasic.Information.IsNumeric(val))
                            {
                                float num = Convert.ToSingle(val);
                                if (num < 0)
                                {
                                    ret = false;
                                    dr.SetColumnError("F_Value", "0以上の数値を入力して下さい。");
                                }
                            }
                            else
                            {
                                ret = false;
                                dr.SetColumnError("F_Value", "0以上の数値を入力して下さい。");
                            }
                        }
                        continue;
                    }
                    // IsDouble and IsDual are accepted unchecked.
                    if (name == "IsDouble")
                    {
                        continue;
                    }
                    if (name == "IsDual")
                    {
                        continue;
                    }
                    // Clearance, StartPosition and MaxRemain accept zero, because the test is num
                    // < 0; for example "0" passes, while "-1" and "abc" fail.
                    if (name == "Clearance")
                    {
                        if (Microsoft.VisualBasic.Information.IsNumeric(val))
                        {
                            float num = Convert.ToSingle(val);
                            if (num < 0)
                            {
                                ret = false;
                                dr.SetColumnError("F_Value", "0以上の数値を入力して下さい。");
                            }
                        }
                        else
                        {
                            ret = false;
                            dr.SetColumnError("F_Value", "0以上の数値を入力して下さい。");
                        }
                        continue;
                    }
                    // Pitch is stricter than the other numeric rows: it must be greater than zero,
                    // so "0" fails here even though it would pass for Clearance.
                    if (name == "Pitch")
                    {
                        if (Microsoft.VisualBasic.Information.IsNumeric(val))
                        {
                            float num = Convert.ToSingle(val);
                            if (num <= 0)
                            {
                                ret = false;
                                dr.SetColumnError("F_Value", "0より大きい数値を入力して下さい。");
                            }
                        }
                        else
                        {
                            ret = false;
                            dr.SetColumnError("F_Value", "0より大きい数値を入力して下さい。");
                        }
                        continue;
                    }
                    if (name == "StartPosition")
                    {
                        if (Microsoft.VisualBasic.Information.IsNumeric(val))
                        {
                            float num = Convert.ToSingle(val);
                            if (num < 0)
                            {
                                ret = false;
                                dr.SetColumnError("F_Value", "0以上の数値を入力して下さい。");
                            }
                        }
                        else
                        {
                            ret = false;
                            dr.SetColumnError("F_Value", "0以上の数値を入力して下さい。");
                        }
                        continue;
                    }
                    if (name == "MaxRemain")
                    {
                        if (Microsoft.VisualBasic.Information.IsNumeric(val))
                        {
                            float num = Convert.ToSingle(val);
                            if (num < 0)
                            {
                                ret = false;
                                dr.SetColumnError("F_Value", "0以上の数値を入力して下さい。");
                            }
                        }
                        else
                        {
                            ret = false;
                            dr.SetColumnError("F_Value", "0以上の数値を入力して下さい。");
                        }
                        continue;
                    }
                    // IsSymmetry is accepted unchecked.
                    if (name == "IsSymmetry")
                    {
                        continue;
                    }
                }

                // lp collects only the point bars on the four relevant layers, so bars on other
                // layers are never compared with each other.
                List<PointObject> lp = new List<PointObject>();
                List<LineObject> ll = new List<LineObject>();

                // 主筋、腹筋、ﾍﾞｰｽ補助筋の重複チェック
                for (int i = 0; i < dp.Points.Count; i++)
                {
                    if ((dp.Points[i].Layer == LayerEnum.UpperMainBar.ToString()) ||
                        (dp.Points[i].Layer == LayerEnum.LowerMainBar.ToString()) ||
                        (dp.Points[i].Layer == LayerEnum.MidBar.ToString()) ||
                        (dp.Points[i].Layer == LayerEnum.TransmitBar.ToString()))
                    {
                        lp.Add(dp.Points[i]);
                    }
                }

                // Each unordered pair is compared once, because i2 starts at i + 1; n bars give
                // n(n-1)/2 comparisons, for example 4 bars give 6.
                for (int i = 0; i < lp.Count; i++)
                {
                    PointObject page = lp[i];

                    for (int i2 = i + 1; i2 < lp.Count; i2++)
                    {
                        PointObject pageWith = lp[i2];

                        // The test is dist <= 10, so two bars exactly 10 apart count as a
                        // duplicate.
                        float dist = DrawingPanel.GetDistanceFromPtoP(page.Point, pageWith.Point);

                        if (dist <= 10)
                        {
                            ret = false;
                            // Only the later bar of a pair is highlighted, so in a run of
                            // overlapping bars the first one stays unmarked.
                            pageWith.HighLight = true;

                            // Both main-bar layers report on the same radio button. If several
                            // duplicates hit one control, each SetError call replaces the previous
                            // text, and only the last message stays.
                            if (pageWith.Layer == LayerEnum.UpperMainBar.ToString())
                                err.SetError(rdoMainBar, "主筋(上端筋)が重複しています。");
                            else if (pageWith.Layer == LayerEnum.LowerMainBar.ToString())
                                err.SetError(rdoMainBar, "主筋(下端筋)が重複しています。");
                            else if (pageWith.Layer == LayerEnum.MidBar.ToString())
                                err.SetError(rdoMidBar, "腹筋が重複しています。");
                            else if (pageWith.Layer == LayerEnum.TransmitBar.ToString())
                                err.SetError(rdoTransmitBar, "ﾍﾞｰｽ補助筋が重複しています。");
                        }
                    }
                }

                // ｽﾀｰﾗｯﾌﾟ、ﾍﾞｰｽ筋の重複チェック
                for (int i = 0; i < dp.Lines.Count; i++)
                {
                    if ((dp.Lines[i].Layer == LayerEnum.Stirrup.ToString()) ||
                        (dp.Lines[i].Layer == LayerEnum.BaseBar.ToString()))
                    {
                        ll.Add(dp.Lines[i]);
                    }
                }

                // The line bars use the same once-per-pair scheme as the points. Whether two lines
                // overlap is decided entirely by IsDuplicate.
                for (int i = 0; i < ll.Count; i++)
                {
                    LineObject lePage = ll[i];

                    for (int i2 = i + 1; i2 < ll.Count; i2++)
                    {
                        LineObject leWith = ll[i2];

                        if (leWith.IsDuplicate(lePage))
                        {
                            // 重複している。
                            ret = false;
                            // As with the points, only the later line of a pair is highlighted,
                            // and for each control the last message set is the one that stays.
                            leWith.HighLight = true;

                            if (leWith.Layer == LayerEnum.Stirrup.ToString())
                                err.SetError(rdoStirrup, "ｽﾀｰﾗｯﾌﾟが重複しています。");
                            else if (leWith.Layer == LayerEnum.BaseBar.ToString())
                                err.SetError(rdoBaseBar, "ﾍﾞｰｽ筋が重複しています。");
                        }
                    }
                }

                return ret;
            }
            catch (Exception ex)
            {
                // Any exception raised during the check is rethrown as an ApplicationException
                // that carries only the original message.
                throw new ApplicationException(ex.Message);
            }
        }
        /// <summary>
        /// Standard form disposal: designer components are released only on an explicit dispose
        /// with a non-null container, and the base Form cleanup always runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
