/*
 * Handles the print form's drawing work: editing text and dimensions on drawing panels, recording
 * panel moves and resizes, choosing a plan scale, loading a frame, and building tab pages with
 * their layouts. Each DrawingPanel event handler reads the object at the event index and acts on
 * it according to the panel's Mode. The handler then clears the panel's selection. ReadFrame fills
 * m_FrameLine and m_FrameText from an XML frame file and records where the drawing title and
 * number go. AddConstruction and AddProducts add tab pages and matching Layout entries to
 * m_Layouts. AddUnit then finds a tab page and the Layout whose Name equals that page's Name, and
 * puts a new DrawingPanel on both, so those tabs must already exist.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using SYRALIO;
using Microsoft.VisualBasic;

namespace RebarFactory
{ 
    public partial class frmPrint : Form
    {

        // ----------------
        private void dp_StringSelected(object sender, ObjectSelectedEventArgs e)
        {
            // Declared outside the try so the finally block can dispose the dialog. It stays null
            // in every mode except text editing.
            frmText frm = null;

            try
            {
                DrawingPanel dp = sender as DrawingPanel;
                if (dp is object)
                {
                    // The cast assumes the event index points into dp.Strings. A bad index or a
                    // wrong element type throws, and the catch below reports it as a warning.
                    StringObject st = (StringObject)dp.Strings[e.Index];
                    switch (dp.Mode)
                    {
                        // The dialog is opened at the cursor, prefilled with the string's text,
                        // font and angle. Only the text and the angle are written back; a font
                        // chosen in the dialog is not applied to the string.
                        case ModeEnum.EDIT_TEXT:
                            frm = new frmText(0f);
                            frm.Text = Application.ProductName + "－ﾃｷｽﾄ";
                            frm.DrawingText = st.Text;
                            frm.DrawingFont = st.Font;
                            frm.DrawingAngle = st.Angle;
                            frm.Location = Cursor.Position;
                            frm.ShowDialog();

                            // A cancelled dialog, or text that is empty or only whitespace after
                            // Trim, leaves the string unchanged and sets e.Cancel so the panel
                            // knows the edit did not happen.
                            if (!frm.Cancel && frm.DrawingText.Trim() != string.Empty)
                            {
                                st.Text = frm.DrawingText;
                                st.Angle = frm.DrawingAngle;
                            }
                            else
                            {
                                e.Cancel = true;
                            }
                            break;
                        case ModeEnum.MOVE_TEXT:
                            break;
                        // The same StringObject reference is put into StringBuffer, not a clone.
                        // Later changes to the original also show in the buffered entry.
                        case ModeEnum.COPY_TEXT:
                            dp.StringBuffer.Add(st);
                            break;
                        // Removes the string from the panel. Modes not listed here, and MOVE_TEXT,
                        // change nothing in this handler.
                        case ModeEnum.DELETE_TEXT:
                            dp.Strings.Remove(st);
                            break;
                    }
      
                    // Runs after every mode, including ones the switch does not handle, so the
                    // panel never keeps the clicked string selected once the handler returns.
                    dp.ClearSelectedObject();
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as a bad cast or dialog error, is shown as a warning box and
                // not rethrown, so the panel's event caller keeps running.
                MessageBox.Show(ex.Message, Application.ProductName,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                frm?.Dispose();
            }
        }
        // ----------------
        private void dp_DimensionDrawn(object sender, ObjectDrawnEventArgs e)
        {
            frmValue frm = null;

            try
            {
                DrawingPanel dp = sender as DrawingPanel;
                if (dp is object)
                {
                    // Handles a dimension the user has just finished drawing, found at e.Index in
                    // dp.Dimensions.
                    DimensionObject dim = (DimensionObject)dp.Dimensions[e.Index];
                    // A clone of the dimension is added to SelectedDimensions while the value
                    // dialog is open; ClearSelectedObject below removes it again.
                    dp.SelectedDimensions.Add(dim.Clone());

                    frm = new frmValue();
                    // The dialog starts from the measured Value. Confirming stores the entered
                    // string in Text and leaves Value as it was. Cancelling keeps whatever Text
                    // the dimension already had.
                    frm.Value = dim.Value.ToString();
                    frm.Location = Cursor.Position;
                    frm.ShowDialog();
                    if (!frm.Cancel)
                        dim.Text = frm.Value;

                    dp.ClearSelectedObject();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                frm?.Dispose();
            }
        }

        /// <summary>
        /// Runs when an existing dimension is clicked. In EDIT_DIMENSION mode its displayed text is
        /// replaced through the value dialog; in DELETE_DIMENSION mode it is removed. Any other
        /// mode only clears the selection.
        /// </summary>
        private void dp_DimensionSelected(object sender, ObjectSelectedEventArgs e)
        {
            frmValue frm = null;

            try
            {
                DrawingPanel dp = sender as DrawingPanel;
                if (dp is object)
                {
                    DimensionObject dim = (DimensionObject)dp.Dimensions[e.Index];
                    switch (dp.Mode)
                    {
                        case ModeEnum.EDIT_DIMENSION:
                            frm = new frmValue();
                            frm.Value = dim.Value.ToString();
                            frm.Location = Cursor.Position;
                            frm.ShowDialog();
                            if (!frm.Cancel)
                            {
                                dim.Text = frm.Value;
                            }
                            break;
                        // Removing the clicked object by reference takes out this one dimension
                        // even if another has equal values.
                        case ModeEnum.DELETE_DIMENSION:
                            dp.Dimensions.Remove(dim);
                            break;
                    }
                    dp.ClearSelectedObject();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                frm?.Dispose();
            }
        }

        /// <summary>
        /// Stores the panel's new position in its JobInfo under "Location" as "x,y". The pixel
        /// location is converted through ConvertLocation first, and each coordinate is written with
        /// float.ToString in the current culture.
        /// </summary>
        private void dp_LocationFixed(object sender, PanelFixedEventArgs e)
        {
            DrawingPanel dp = sender as DrawingPanel;
            if (dp is not null)
            {
                Point p = dp.Location;
                PointF ptf = ConvertLocation(p);
                dp.JobInfo.Set("Location", ptf.X.ToString() + "," + ptf.Y.ToString());
            }

            // This runs even when the sender is not a DrawingPanel, so the small panels on the
            // current tab are brought forward after any fixed move.
            TabPage tabSelected = tab.SelectedTab;
            BringSmallToFront(tabSelected);

        }

        private void dp_SizeFixed(object sender, PanelFixedEventArgs e)
        {
            DrawingPanel dp = sender as DrawingPanel;
            if (dp is not null)
            {
                DrawingPanel cln = dp.Clone(true);
                cln.Size = dp.PrevSize;
                // The title is refreshed before the new size is recorded, so it reflects the
                // panel's current Size. The size is then converted through ConvertSize and stored
                // in JobInfo under "Size" as "width,height".
                SetTitle(dp);
                Size s = dp.Size;
                SizeF sf = ConvertSize(s);
                dp.JobInfo.Set("Size", sf.Width.ToString() + "," + sf.Height.ToString());
            }

            TabPage tabSelected = tab.SelectedTab;
            BringSmallToFront(tabSelected);

        }

        /// <summary>
        /// Connects menu, tab, context-menu, combo and print events to this form's handlers. Each
        /// call adds one more subscription per event, so calling it twice would make every handler
        /// run twice per event.
        /// </summary>
        private void AddHandler()
        {
            // Every top menu item shares Control_MouseEnter and Control_MouseLeave, so whatever
            // those handlers do is the same for all seven items.
            mnuOpen.MouseEnter += new EventHandler(Control_MouseEnter);
            mnuSave.MouseEnter += new EventHandler(Control_MouseEnter);
            mnuOverWrite.MouseEnter += new EventHandler(Control_MouseEnter);
            mnuPrint.MouseEnter += new EventHandler(Control_MouseEnter);
            mnuClose.MouseEnter += new EventHandler(Control_MouseEnter);
            mnuManual.MouseEnter += new EventHandler(Control_MouseEnter);
            mnuVersion.MouseEnter += new EventHandler(Control_MouseEnter);

            mnuOpen.MouseLeave += new EventHandler(Control_MouseLeave);
            mnuSave.MouseLeave += new EventHandler(Control_MouseLeave);
            mnuOverWrite.MouseLeave += new EventHandler(Control_MouseLeave);
            mnuPrint.MouseLeave += new EventHandler(Control_MouseLeave);
            mnuClose.MouseLeave += new EventHandler(Control_MouseLeave);
            mnuManual.MouseLeave += new EventHandler(Control_MouseLeave);
            mnuVersion.MouseLeave += new EventHandler(Control_MouseLeave);

            // The tab control uses tab_DrawItem to paint its tabs.
            tab.DrawItem += new DrawItemEventHandler(tab_DrawItem);
            tab.SelectedIndexChanged += new EventHandler(tab_SelectedIndexChanged);

            ctmPanel.Opening += new System.ComponentModel.CancelEventHandler(ctmPanel_Opening);

            mnuOpen.Click += new EventHandler(mnuOpen_Click);
            mnuSave.Click += new EventHandler(mnuSave_Click);
            mnuOverWrite.Click += new EventHandler(mnuOverWrite_Click);
            mnuPrint.Click += new EventHandler(mnuPrint_Click);
            mnuClose.Click += new EventHandler(mnuClose_Click);
            mnuManual.Click += new EventHandler(mnuManual_Click);
            mnuVersion.Click += new EventHandler(mnuVersion_Click);

            ctmAddPanel.Click += new EventHandler(ctmAddPanel_Click);
            ctmSelectAll.Click += new EventHandler(ctmSelectAll_Click);
            ctmAlignTop.Click += new EventHandler(ctmAlignTop_Click);
            ctmAlignLeft.Click += new EventHandler(ctmAlignLeft_Click);
            ctmAddText.Click += new EventHandler(ctmAddText_Click);
            ctmEditText.Click += new EventHandler(ctmEditText_Click);
            ctmMoveText.Click += new EventHandler(ctmMoveText_Click);
            ctmDeleteText.Click += new EventHandler(ctmDeleteText_Click);
            ctmAddDimension.Click += new EventHandler(ctmAddDimension_Click);
            ctmEditDimension.Click += new EventHandler(ctmEditDimension_Click);
            ctmDeleteDimension.Click += new EventHandler(ctmDeleteDimension_Click);
            // The four divide items all use mnuDivideTable_Click, so anything that tells them
            // apart has to come from the sender.
            ctmDivide1.Click += new EventHandler(mnuDivideTable_Click);
            ctmDivide2.Click += new EventHandler(mnuDivideTable_Click);
            ctmDivide3.Click += new EventHandler(mnuDivideTable_Click);
            ctmDivide4.Click += new EventHandler(mnuDivideTable_Click);
            ctmScale.Click += new EventHandler(ctmScale_Click);

            tcbScale.SelectedIndexChanged += new EventHandler(tcbScale_SelectedIndexChanged);
            // pd is the print document. Its PrintPage event is what draws each printed page.
            pd.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(pd_PrintPage);
        }

        /// <summary>
        /// Picks a drawing scale denominator for m_Rbf.DrawingArea. For any paper other than "A3"
        /// it returns 50 unchanged. For A3 the result is the smallest value from 40, 50, 60, 80,
        /// 100, 120, 150, 200, 250, 300, 400 such that width ≤ 250 × scale and height ≤ 200 ×
        /// scale, or 500 when none fits. Both bounds are inclusive.
        /// </summary>
        private float GetPlanScale()
        {
            // The default of 50 is returned unchanged for every paper size other than "A3".
            float scale = 50;
            float RbfWidth = m_Rbf.DrawingArea.Width;
            float RbfHeight = m_Rbf.DrawingArea.Height;
            if (m_Paper == "A3")
            {
                // Each width band gives the smallest scale the width allows; the height tests
                // inside it can only raise the scale. Example: width 12000 and height 15000 enter
                // the 12500 band, where the height first passes at 16000, giving 80.
                if (RbfWidth <= 10000f)
                {
                    if (RbfHeight <= 8000f)
                    {
                        scale = 40;
                    }
                    else if (RbfHeight <= 10000f)
                    {
                        scale = 50;
                    }
                    else if (RbfHeight <= 12000f)
                    {
                        scale = 60;
                    }
                    else if (RbfHeight <= 16000f)
                    {
                        scale = 80;
                    }
                    else if (RbfHeight <= 20000f)
                    {
                        scale = 100;
                    }
                    else if (RbfHeight <= 24000f)
                    {
                        scale = 120;
                    }
                    else if (RbfHeight <= 30000f)
                    {
                        scale = 150;
                    }
                    else if (RbfHeight <= 40000f)
                    {
                        scale = 200;
                    }
                    else if (RbfHeight <= 50000f)
                    {
                        scale = 250;
                    }
                    else if (RbfHeight <= 60000f)
                    {
                        scale = 300;
                    }
                    else if (RbfHeight <= 80000f)
                    {
                        scale = 400;
                    }
                    else
                    {
                        scale = 500;
                    }
                }
                else if (RbfWidth <= 12500f)
                {
                    // There is no 40 here, because a width over 10000 already needs at least 50
                    // (12500 = 250 × 50).
                    if (RbfHeight <= 10000f)
                    {
                        scale = 50;
                    }
                    else if (RbfHeight <= 12000f)
                    {
                        scale = 60;
                    }
                    else if (RbfHeight <= 16000f)
                    {
                        scale = 80;
                    }
                    else if (RbfHeight <= 20000f)
                    {
                        scale = 100;
                    }
                    else if (RbfHeight <= 24000f)
                    {
                        scale = 120;
                    }
                    else if (RbfHeight <= 30000f)
                    {
                        scale = 150;
                    }
                    else if (RbfHeight <= 40000f)
                    {
                        scale = 200;
                    }
                    else if (RbfHeight <= 50000f)
                    {
                        scale = 250;
                    }
                    else if (RbfHeight <= 60000f)
                    {
                        scale = 300;
                    }
                    else if (RbfHeight <= 80000f)
                    {
                        scale = 400;
                    }
                    else
                    {
                        scale = 500;
                    }
                }
                else if (RbfWidth <= 15000f)
                {
                    if (RbfHeight <= 12000f)
                    {
                        scale = 60;
                    }
                    else if (RbfHeight <= 16000f)
                    {
                        scale = 80;
                    }
                    else if (RbfHeight <= 20000f)
                    {
                        scale = 100;
                    }
                    else if (RbfHeight <= 24000f)
                    {
                        scale = 120;
                    }
                    else if (RbfHeight <= 30000f)
                    {
                        scale = 150;
                    }
                    else if (RbfHeight <= 40000f)
                    {
                        scale = 200;
                    }
                    else if (RbfHeight <= 50000f)
                    {
                        scale = 250;
                    }
                    else if (RbfHeight <= 60000f)
                    {
                        scale = 300;
                    }
                    else if (RbfHeight <= 80000f)
                    {
                        scale = 400;
                    }
                    else
                    {
                        scale = 500;
                    }
                }
                else if (RbfWidth <= 20000f)
                {
                    if (RbfHeight <= 16000f)
                    {
                        scale = 80;
                    }
                    else if (RbfHeight <= 20000f)
                    {
                        scale = 100;
                    }
                    else if (RbfHeight <= 24000f)
                    {
                        scale = 120;
                    }
                    else if (RbfHeight <= 30000f)
                    {
                        scale = 150;
                    }
                    else if (RbfHeight <= 40000f)
                    {
                        scale = 200;
                    }
                    else if (RbfHeight <= 50000f)
                    {
                        scale = 250;
                    }
                    else if (RbfHeight <= 60000f)
                    {
                        scale = 300;
                    }
                    else if (RbfHeight <= 80000f)
                    {
                        scale = 400;
                    }
                    else
                    {
                        scale = 500;
                    }
                }
                else if (RbfWidth <= 25000f)
                {
                    if (RbfHeight <= 20000f)
                    {
                        scale = 100;
                    }
                    else if (RbfHeight <= 24000f)
                    {
                        scale = 120;
                    }
                    else if (RbfHeight <= 30000f)
                    {
                        scale = 150;
                    }
                    else if (RbfHeight <= 40000f)
                    {
                        scale = 200;
                    }
                    else if (RbfHeight <= 50000f)
                    {
                        scale = 250;
                    }
                    else if (RbfHeight <= 60000f)
                    {
                        scale = 300;
                    }
                    else if (RbfHeight <= 80000f)
                    {
                        scale = 400;
                    }
                    else
                    {
                        scale = 500;
                    }
                }
                else if (RbfWidth <= 30000f)
                {
                    if (RbfHeight <= 24000f)
                    {
                        scale = 120;
                    }
                    else if (RbfHeight <= 30000f)
                    {
                        scale = 150;
                    }
                    else if (RbfHeight <= 40000f)
                    {
                        scale = 200;
                    }
                    else if (RbfHeight <= 50000f)
                    {
                        scale = 250;
                    }
                    else if (RbfHeight <= 60000f)
                    {
                        scale = 300;
                    }
                    else if (RbfHeight <= 80000f)
                    {
                        scale = 400;
                    }
                    else
                    {
                        scale = 500;
                    }
                }
                else if (RbfWidth <= 37500f)
                {
                    if (RbfHeight <= 30000f)
                    {
                        scale = 150;
                    }
                    else if (RbfHeight <= 40000f)
                    {
                        scale = 200;
                    }
                    else if (RbfHeight <= 50000f)
                    {
                        scale = 250;
                    }
                    else if (RbfHeight <= 60000f)
                    {
                        scale = 300;
                    }
                    else if (RbfHeight <= 80000f)
                    {
                        scale = 400;
                    }
                    else
                    {
                        scale = 500;
                    }
                }
                else if (RbfWidth <= 50000f)
                {
                    if (RbfHeight <= 40000f)
                    {
                        scale = 200;
                    }
                    else if (RbfHeight <= 50000f)
                    {
                        scale = 250;
                    }
                    else if (RbfHeight <= 60000f)
                    {
                        scale = 300;
                    }
                    else if (RbfHeight <= 80000f)
                    {
                        scale = 400;
                    }
                    else
                    {
                        scale = 500;
                    }
                }
                else if (RbfWidth <= 62500f)
                {
                    if (RbfHeight <= 50000f)
                    {
                        scale = 250;
                    }
                    else if (RbfHeight <= 60000f)
                    {
                        scale = 300;
                    }
                    else if (RbfHeight <= 80000f)
                    {
                        scale = 400;
                    }
                    else
                    {
                        scale = 500;
                    }
                }
                else if (RbfWidth <= 75000f)
                {
                    if (RbfHeight <= 60000f)
                    {
                        scale = 300;
                    }
                    else if (RbfHeight <= 80000f)
                    {
                        scale = 400;
                    }
                    else
                    {
                        scale = 500;
                    }
                }
                else if (RbfWidth <= 100000f)
                {
                    if (RbfHeight <= 80000f)
                    {
                        scale = 400;
                    }
                    else
                    {
                        scale = 500;
                    }
                }
                else
                {
                    // Widths beyond 100000 get the 500 cap whatever the height is.
                    scale = 500;
                }
            }
            return scale;
        }

        /// <summary>
        /// Loads the frame for one paper size and frame name from the XML frame file. Its lines go
        /// into m_FrameLine and its text into m_FrameText. The positions and fonts of the drawing
        /// title and drawing number are kept in separate fields. Any failure is rethrown as an
        /// ApplicationException carrying only the original message.
        /// </summary>
        public void ReadFrame(string paper, string frameName)
        {
            DataSet ds = null;

            DataTable dtLine = null;
            DataTable dtText = null;
            FileStream fs = null;
            XmlTextReader xr = null;

            try
            {
                // Both lists are emptied first. A failure part way through leaves them holding
                // only what was added before the exception.
                m_FrameLine.Clear();
                m_FrameText.Clear();

                ds = new DataSet("Rbf");

                // 編集ファイルが存在しない場合，初期ファイルをコピーする
                string folder = Path.GetDirectoryName(m_FrameFileName);
                // The starting frame file is Frame.xml in the application's startup folder. It is
                // copied only when the edited file or its folder is missing, so an existing edited
                // file is never replaced.
                string initialFile = Application.StartupPath + @"\Frame.xml";
                if (Directory.Exists(folder))
                {
                    if (!File.Exists(m_FrameFileName))
                    {
                        File.Copy(initialFile, m_FrameFileName, true);
                    }
                }
                else
                {
                    Directory.CreateDirectory(folder);
                    File.Copy(initialFile, m_FrameFileName, true);
                }

                // データセットのうちLineのデータのみ読み込む
                fs = new FileStream(m_FrameFileName, FileMode.Open);
                xr = new XmlTextReader(fs);
                // With XmlResolver set to null, the reader does not resolve external resources
                // referenced by the XML.
                xr.XmlResolver = null;

                ds.ReadXml(xr);
                // The reader and the stream are closed as soon as the data is in the DataSet. The
                // finally block only closes the reader if it is not already closed.
                xr.Close();
                fs.Close();

                dtLine = ds.Tables["Line"];
                // Single quotes are doubled so a name containing an apostrophe stays inside the
                // Select string literal. A null paper or frame name becomes an empty literal,
                // because concatenating null gives an empty string.
                string filter = "F_Paper = '" + paper?.Replace("'", "''") + "' AND F_Name = '" + frameName?.Replace("'", "''") + "'";
                // If the XML has no "Line" table, dtLine is null and this throws, which ends as an
                // ApplicationException.
                DataRow[] dr = dtLine.Select(filter, "", DataViewRowState.CurrentRows);
                for (int i = 0; i < dr.Length; i++)
                {
                    float startX = Convert.ToSingle(dr[i]["F_Sx"]);
                    float startY = Convert.ToSingle(dr[i]["F_Sy"]);
                    float endX = Convert.ToSingle(dr[i]["F_Ex"]);
                    float endY = Convert.ToSingle(dr[i]["F_Ey"]);
                    // Each matching row becomes one LineObject from (F_Sx, F_Sy) to (F_Ex, F_Ey).
                    // Convert.ToSingle throws on a value it cannot convert.
                    LineObject line = new LineObject(new PointF(startX, startY), new PointF(endX, endY));
                    m_FrameLine.Add(line);
                }

                dtText = ds.Tables["Text"];
                filter = "F_Paper = '" + paper?.Replace("'", "''") + "' AND F_Name = '" + frameName?.Replace("'", "''") + "'";
                dr = dtText.Select(filter, "", DataViewRowState.CurrentRows);
                for (int i = 0; i < dr.Length; i++)
                {
                    string item = dr[i]["F_Item"].ToString();
                    string fontName = dr[i]["F_Font"].ToString();
                    float fontSize = Convert.ToSingle(dr[i]["F_Size"]);
                    // The font size in F_Size is interpreted in millimetres, not points.
                    Font font = new Font(fontName, fontSize, GraphicsUnit.Millimeter);

                    float x = Convert.ToSingle(dr[i]["F_X"]);
                    float y = Convert.ToSingle(dr[i]["F_Y"]);
                    PointF point = new PointF(x, y);

                    string text = string.Empty;
                    // An item containing "(Title)" is fixed text: the marker is removed and the
                    // rest is printed, so "Note(Title)" prints "Note".
                    if (item.IndexOf("(Title)") != -1)
                    {
                        text = (item.Replace("(Title)", ""));
                    }
                    else if (item == "会社名")
                    {
                        text = m_Rbf.CompanyName;
                    }
                    else if (item == "会社住所")
                    {
                        text = m_Rbf.CompanyAddress;
                    }
                    else if (item == "会社電話番号")
                    {
                        text = m_Rbf.CompanyPhone;
                    }
                    else if (item == "会社URL")
                    {
                        text = m_Rbf.CompanyUrl;
                    }
                    else if (item == "作成年月日")
                    {
                        // The creation-date item always shows today's date in yyyy/MM/dd form, not
                        // a date stored in the job.
                        text =  DateTime.Today.ToString("yyyy/MM/dd");
                    }
                    else if (item == "担当者")
                    {
                        text = m_Rbf.Staff;
                    }
                    else if (item == "縮尺")
                    {
                        // The scale item prints "1/" followed by m_Scale, for example "1/50" when
                        // m_Scale is 50.
                        text = "1/" + m_Scale.ToString();
                    }
                    else if (item == "工事名称")
                    {
                        text = m_Rbf.JobTitle;
                    }
                    else if (item == "図面名称")
                    {
                        // The title and number items produce no text here. Only their position and
                        // font are recorded, for text placed later at those spots.
                        text = string.Empty;
                        m_DrawingTitlePoint = point;
                        m_DrawingTitleFont = font;
                    }
                    else if (item == "図番")
                    {
                        text = string.Empty;
                        m_DrawingNumberPoint = point;
                        m_DrawingNumberFont = font;
                    }

                    // Items with no matching branch, and items whose mapped value is an empty
                    // string, add nothing. Every text is placed at angle 0 in black.
                    if (text != string.Empty)
                    {
                        StringObject obj = new StringObject(text, point, 0f, font, Color.Black);
                        m_FrameText.Add(obj);
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the message survives; the original exception type and stack trace are not
                // passed on.
                throw new ApplicationException(ex.Message);
            }
            finally
            {
                ds?.Dispose();
                // Also reached when an exception happens before the explicit Close calls, so the
                // reader and the stream are still released.
                if (xr is not null && xr.ReadState != ReadState.Closed) xr.Close();
                fs?.Close();
            }
        }

        /// <summary>
        /// Adds one tab page and Layout for each construction category that has data, in a fixed
        /// order. Each Layout uses m_Paper and m_Scale. Only the first match in each list is looked
        /// up, because existence is all that matters here.
        /// </summary>
        private void AddConstruction()
        {
            try
            {
                UnitObject unitShita = m_UnitList.Find(u => u.PartsType == "立上り");
                UnitObject unitBase = m_UnitList.Find(u => u.PartsType == "ベース");
                // A unit whose PartsType is "一体型" counts for both the "立上り" and the "ベース" unit
                // tabs below.
                UnitObject unitIcchi = m_UnitList.Find(u => u.PartsType == "一体型");
                PointObject pointBeamJoint = m_JointList.Find(j => j.Layer == LayerEnum.BeamJoint.ToString());
                PointObject pointBaseJoint = m_JointList.Find(j => j.Layer == LayerEnum.BaseJoint.ToString());
                PointObject pointBeamOhter = m_OtherList.Find(j => j.Layer == LayerEnum.BeamOther.ToString());
                PointObject pointBaseOther = m_OtherList.Find(j => j.Layer == LayerEnum.BaseOther.ToString());
                // Slabs are classified by whether their Info dictionary has a "HorizontalBars" or
                // a "VerticalBars" key. One slab that has both keys makes both tabs appear.
                RectangleObject recSlabYoko = m_SlabList.Find(s => s.Info.ContainsKey("HorizontalBars"));
                RectangleObject recSlabTate = m_SlabList.Find(s => s.Info.ContainsKey("VerticalBars"));

                // ユニット（立上り）
                if (unitShita is not null || unitIcchi is not null)
                {
                    // GetDefaultTabPage builds the page from this caption. The Layout is created
                    // from that page's Text, and AddUnit later matches Layouts against the tab
                    // page's Name.
                    TabPage orgTabPage = GetDefaultTabPage("ユニット(立上り)");
                    tab.TabPages.Add(orgTabPage);
                    Layout layout = new Layout(orgTabPage, orgTabPage.Text, m_Paper, m_Scale);
                    m_Layouts.Add(layout);
                }

                // ユニット（ベース）
                if (unitBase is not null || unitIcchi is not null)
                {
                    TabPage orgTabPage = GetDefaultTabPage("ユニット(ベース)");
                    tab.TabPages.Add(orgTabPage);
                    Layout layout = new Layout(orgTabPage, orgTabPage.Text, m_Paper, m_Scale);
                    m_Layouts.Add(layout);
                }

                // 継手筋（立上り）
                if (pointBeamJoint is not null)
                {
                    TabPage orgTabPage = GetDefaultTabPage("継手筋(立上り)");
                    tab.TabPages.Add(orgTabPage);
                    Layout layout = new Layout(orgTabPage, orgTabPage.Text, m_Paper, m_Scale);
                    m_Layouts.Add(layout);
                }

                // 継手筋（ベース）
                if (pointBaseJoint is not null)
                {
                    TabPage orgTabPage = GetDefaultTabPage("継手筋(ベース)");
                    tab.TabPages.Add(orgTabPage);
                    Layout layout = new Layout(orgTabPage, orgTabPage.Text, m_Paper, m_Scale);
                    m_Layouts.Add(layout);
                }

                // その他(立上り)
                if (pointBeamOhter is not null)
                {
                    TabPage orgTabPage = GetDefaultTabPage("その他(立上り)");
                    tab.TabPages.Add(orgTabPage);
                    Layout layout = new Layout(orgTabPage, orgTabPage.Text, m_Paper, m_Scale);
                    m_Layouts.Add(layout);
                }

                // その他(ベース)
                if (pointBaseOther is not null)
                {
                    TabPage orgTabPage = GetDefaultTabPage("その他(ベース)");
                    tab.TabPages.Add(orgTabPage);
                    Layout layout = new Layout(orgTabPage, orgTabPage.Text, m_Paper, m_Scale);
                    m_Layouts.Add(layout);
                }

                // スラブ(横筋)
                if (recSlabYoko is not null)
                {
                    TabPage orgTabPage = GetDefaultTabPage("スラブ(横筋)");
                    tab.TabPages.Add(orgTabPage);
                    Layout layout = new Layout(orgTabPage, orgTabPage.Text, m_Paper, m_Scale);
                    m_Layouts.Add(layout);
                }

                // スラブ(縦筋)
                if (recSlabTate is not null)
                {
                    TabPage orgTabPage = GetDefaultTabPage("スラブ(縦筋)");
                    tab.TabPages.Add(orgTabPage);
                    Layout layout = new Layout(orgTabPage, orgTabPage.Text, m_Paper, m_Scale);
                    m_Layouts.Add(layout);
                }
            }
            catch (Exception ex)
            {
                throw new ApplicationException(ex.Message + "(" + Name + ".AddConstruction)");
            }
        }

        /// <summary>
        /// Adds one tab page and Layout for each distinct product type found on the Beam, Base and
        /// Integrated layers of m_Dp. Each Layout is drawn at a fixed scale of 10, not m_Scale.
        /// </summary>
        private void AddProducts()
        {
            try
            {
                // "m_Dp"と"m_Rbf"をもとに，"tab","m_Layouts"に，製品の型に応じたタブ・レイアウトを追加する
                // スケールは10固定

                List<UnitObject> unitList = new List<UnitObject>();
                // Each layer keeps its own list of distinct types. A type that occurs on two
                // layers is listed in both, and so gets two tabs.
                List<string> productListShita = new List<string>();
                List<string> productListBase = new List<string>();
                List<string> productListIcchi = new List<string>();
                for (int i = 0; i < m_Dp.Lines.Count; i++)
                {
                    LineObject obj = m_Dp.Lines[i];
                    if ((obj.Layer == LayerEnum.Beam.ToString()) || obj.Layer == LayerEnum.Base.ToString() || (obj.Layer == LayerEnum.Integrated.ToString()))
                    {
                        // A UnitObject is built for every line on these layers, using the footing
                        // file found for the line's Name in the current job folder, so its Type
                        // can be read.
                        string footingFile = Rbf.GetFootingFile(m_Rbf.CurrentJobFolder, obj.Name);
                        UnitObject unit = new UnitObject(m_Rbf, obj, footingFile);
                        if (obj.Layer == LayerEnum.Beam.ToString())
                        {
                            unitList.Add(unit);
                            if (!productListShita.Contains(unit.Type)) productListShita.Add(unit.Type);
                        }
                        else if (obj.Layer == LayerEnum.Base.ToString())
                        {
                            unitList.Add(unit);
                            if (!productListBase.Contains(unit.Type)) productListBase.Add(unit.Type);
                        }
                        else
                        {
                            unitList.Add(unit);
                            if (!productListIcchi.Contains(unit.Type)) productListIcchi.Add(unit.Type);
                        }
                    }
                }

                // タブページ上の割付図の縮尺
                float scale = 10f;

                // Each group is sorted on its own before they are joined, so the tabs run Beam
                // types, then Base types, then Integrated types, alphabetical within each group.
                productListShita.Sort();
                productListBase.Sort();
                productListIcchi.Sort();
                List<string> typeList = new List<string>();
                typeList.AddRange(productListShita);
                typeList.AddRange(productListBase);
                typeList.AddRange(productListIcchi);
                for (int i = 0; i < typeList.Count; i++)
                {
                    string type = typeList[i];
                    TabPage orgTabPage = GetDefaultTabPage(type);
                    tab.TabPages.Add(orgTabPage);
                    // Every product tab uses the fixed scale of 10 set above, whatever m_Scale is.
                    Layout layout = new Layout(orgTabPage, orgTabPage.Text, m_Paper, scale);
                    m_Layouts.Add(layout);
                }
            }
            catch (Exception ex)
            {
                throw new ApplicationException(ex.Message + "(" + Name + ".AddProducts)");
            }
        }

        /// <summary>
        /// Builds the layout drawing for one unit tab: base lines, spacing dimensions, unit
        /// outlines with optional member codes, and an optional background image. It puts the panel
        /// on the tab page and in that page's Layout. It returns null when no tab page exists for
        /// the type. Other failures are rethrown with the method name appended.
        /// </summary>
        private TabPage AddUnit(string type, bool drawCode)
        {
            Graphics g = null;

            try
            {
                TabPage orgTabPage;
                // A missing tab is not an error: the caller receives null and nothing is created.
                // If no Layout matches the tab's Name, layout is null and layout.Panels.Add below
                // throws.
                if ((orgTabPage = GetTabPage(type)) is null) return null;

                // 親レイアウトの取得
                Layout layout = m_Layouts.Find(lt => lt.Name == orgTabPage.Name);

                // 描画区画の生成
                PointF loc = new PointF(12, 12);
                // The panel's location and size are given in the units GetDefaultPanel takes,
                // together with m_Scale.
                SizeF size = new SizeF(300, 255);
                DrawingPanel orgPanel = GetDefaultPanel(loc, size, m_Scale);

                // JobInfo holds the kind, the scale text, for example "1/50", and the title, for
                // example the type followed by the drawing label and " S=1/50". SetTitle reads the
                // panel later.
                orgPanel.JobInfo.Set("ObjectKind", "割付図");
                orgPanel.JobInfo.Set("ObjectScale", "1/" + m_Scale.ToString());
                string title = type + "割付図  S=1/" + m_Scale.ToString();
                orgPanel.JobInfo.Set("Title", title);
                List<float> arrX = new List<float>();
                List<float> arrY = new List<float>();
                // Base lines are cloned so edits on this panel do not change m_Dp. Horizontal
                // lines give their Y position and vertical lines their X position; a sloped line
                // gives neither.
                for (int i = 0; i < m_Dp.BaseLines.Count; i++)
                {
                    LineObject obj = m_Dp.BaseLines[i].Clone();
                    orgPanel.BaseLines.Add(obj);
                    if (obj.IsHorizontal) arrY.Add(obj.Sy);
                    else if (obj.IsVertical) arrX.Add(obj.Sx);
                }

                // 時価主筋の間隔寸法線
                arrX.Sort();
                // One dimension is drawn for each gap between neighbouring sorted X positions,
                // along y = 0. For X = 0, 3000 and 4500 it draws "3000" and "1500". Fewer than two
                // positions give no dimension, and repeated positions give a "0" dimension.
                DimLayoutEnum lay = DimLayoutEnum.Horizontal;
                DimTextLocationEnum txtlay = DimTextLocationEnum.Upper;
                for (int i = 0; i < (arrX.Count - 1); i++)
                {
                    float wx1 = arrX[i];
                    float wx2 = arrX[i + 1];
                    PointF pt1 = new PointF(wx1, 0);
                    PointF pt2 = new PointF(wx2, 0);
                    string text = (wx2 - wx1).ToString();
                    DimensionObject dim = new DimensionObject(pt1, pt2, text, lay, txtlay, 6 * m_Scale, 6 * m_Scale);
                    orgPanel.Dimensions.Add(dim);
                }

                // 横筋の間隔寸法線
                arrY.Sort();
                // Only the layout changes for the Y dimensions, which run along x = 0. The text
                // position stays Upper, and both offsets stay at 6 × m_Scale, for example 300 when
                // m_Scale is 50.
                lay = DimLayoutEnum.Vertical;
                for (int i = 0; i < (arrY.Count - 1); i++)
                {
                    float wy1 = arrY[i];
                    float wy2 = arrY[i + 1];
                    PointF pt1 = new PointF(0, wy1);
                    PointF pt2 = new PointF(0, wy2);
                    string text = (wy2 - wy1).ToString();
                    DimensionObject dim = new DimensionObject(pt1, pt2, text, lay, txtlay, 6 * m_Scale, 6 * m_Scale);
                    orgPanel.Dimensions.Add(dim);
                }

                // Unit lines come from Beam and Integrated by default. Only the exact type
                // "ユニット(ベース)" switches to Base and Integrated, so integrated units appear on both
                // drawings.
                string[] layers = new string[]{ LayerEnum.Beam.ToString(), LayerEnum.Integrated.ToString() };
                if (type == "ユニット(ベース)") layers = new string[] { LayerEnum.Base.ToString(), LayerEnum.Integrated.ToString() };
                // The Graphics is taken from the panel so that text can be measured in its pixels.
                // The finally block disposes it.
                g = orgPanel.CreateGraphics();
                for (int i = 0; i < m_Dp.Lines.Count; i++)
                {
                    if (layers.Contains( m_Dp.Lines[i].Layer ))
                    {
                        LineObject lineProd = m_Dp.Lines[i].Clone();
                        // Each unit line is cloned and turned into a polygon, and its layer is
                        // copied onto the polygon.
                        PolygonObject polyProd = lineProd.ToPolygonObject(0);
                        polyProd.Layer = lineProd.Layer;
                        if (drawCode)
                        {
                            // With drawCode set, the polygon is filled in the line's own colour.
                            // Without it, only a gray outline is drawn and no member code is
                            // added.
                            polyProd.IsFill = true;
                            polyProd.FillColor= lineProd.Color;
                        }
                        else
                        {
                            polyProd.Color = Color.Gray;
                        }
                        orgPanel.Polygons.Add(polyProd);

                        // 部材コードの文字列は，図面の線の中にセットする
                        if (drawCode)
                        {
                            // The member code is measured in pixels with m_DrawingFont and then
                            // converted to drawing units, so that its width can centre it on the
                            // line.
                            SizeF sz = g.MeasureString(lineProd.Name, m_DrawingFont);
                            Size szPx = new Size((int)sz.Width, (int)sz.Height);
                            sz = orgPanel.ConvertToWcs(szPx);
                            // A horizontal line gets its code centred on the midpoint and raised
                            // by the line's Thickness. For a midpoint of (5000, 2000), a text
                            // width of 600 and a Thickness of 150, it starts at (4700, 1850).
                            PointF sp = new PointF(lineProd.MidPoint.X - sz.Width / 2, lineProd.MidPoint.Y - lineProd.Thickness);
                            float ang = 0;
                            if (lineProd.IsVertical)
                            {
                                // A vertical line gets its code rotated by -90 degrees and placed
                                // one Thickness to the side of the midpoint, centred along the
                                // line's length.
                                sp = new PointF(lineProd.MidPoint.X + lineProd.Thickness, lineProd.MidPoint.Y - sz.Width / 2);
                                ang = -90;
                            }
                            StringObject stringObj = new StringObject(lineProd.Name, sp, ang, m_DrawingFont, Color.Black);
                            orgPanel.Strings.Add(stringObj);
                        }
                    }
                }

                // 画像ファイルの挿入
                string imgFile = m_Rbf.ImageFile;
                // The image is added only when images are switched on and the file exists.
                // Otherwise the panel has no image data.
                if (m_ShowImage && File.Exists(imgFile))
                {
                    orgPanel.UpdateRatio();
                    // UpdateRatio must run first so that orgPanel.Ratio is current. With m_DpRate
                    // = 1, a panel Ratio of 0.5 and an m_Dp.Ratio of 0.25, the ratio is 2, and a
                    // 400 × 300 image becomes 800 × 600; the fractional part is dropped by the int
                    // cast.
                    float ratio = m_DpRate * (orgPanel.Ratio/ m_Dp.Ratio);
                    float width = ratio * m_Rbf.ImageSize.Width;
                    float height = ratio * m_Rbf.ImageSize.Height;
                    Size imgSize = new Size((int)width, (int)height);
                    Image img = Rbf.GetImageFromFile(imgFile);
                    orgPanel.ImageData = img;
                    orgPanel.ImageOrigin = m_Rbf.ImageOrigin;
                    orgPanel.ImageSize = imgSize;
                    orgPanel.ImageDensity = m_Rbf.ImageDensity;
                    // These m_Initial fields are shared form state that each call overwrites.
                    // After several AddUnit calls they describe the last panel that received an
                    // image.
                    m_InitialDpRatio = orgPanel.Ratio;
                    m_InitialDpSize = orgPanel.Size;
                    m_InitialOrigin = orgPanel.ImageOrigin;
                    m_InitialOriginPx = orgPanel.ConvertToUcs(orgPanel.ImageOrigin);
                    m_InitialSizePx = orgPanel.ImageSize;
                }

                // 表示位置の設定，タイトルの取得
                orgPanel.X = 30 * m_Scale;
                // The panel sits at 30 × m_Scale on both axes, for example 1500 when m_Scale is
                // 50. SetTitle runs after positioning.
                orgPanel.Y = 30 * m_Scale;
                SetTitle(orgPanel);

                // パネルをタブページに表示
                orgTabPage.Controls.Add(orgPanel);

                // 親レイアウトに，描画区画を登録
                layout.Panels.Add(orgPanel);

                // By this point the panel is both a control on the tab page and an entry in the
                // Layout's Panels.
                return orgTabPage;
            }
            catch (Exception ex)
            {
                // The method name is appended to the message so the caller can tell where the
                // failure happened; the inner exception is not kept.
                throw new ApplicationException(ex.Message + "(" + Name + ".AddUnit)");
            }
            finally
            {
                // The Graphics is released even if building the panel failed part way through.
                if (g is not null) g.Dispose();
            }
        }
    }  // End of class
}  // End of namespace
