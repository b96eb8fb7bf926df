/*
 * Builds and persists the print form's page layouts. Two methods add a generated table panel to
 * every tab page: one for the quantity table and one for the cut list. A load/save pair
 * round-trips all tab pages, their drawing panels and an optional imported image through a zip
 * archive. The archive holds one Layout.xml describing pages, panels and image placement, plus one
 * XML file per panel and the image file itself. Both directions stage files in a "zip" folder
 * under the application data folder and delete them afterwards. Each Layout in m_Layouts is found
 * by its tab page Name, so m_Layouts and tab.TabPages must stay in step.
 */
using SYRALIO;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
namespace RebarFactory
{	
	public partial class frmPrint : Form
	{
		/// <summary>
		/// For each tab page, adds one panel holding the quantity table of the UnitObject whose
		/// Type equals the tab's Text, and registers it with the page's Layout. List.Find returns
		/// null when nothing matches; the following member access then throws, and the catch
		/// rewraps that error.
		/// </summary>
		private void AddUnitList()
		{
			DataTable dt = null;
			try
			{
				for (int i = 0; i < tab.TabPages.Count; i++)
				{
					TabPage tp = tab.TabPages[i];
					// レイアウト
					Layout lt = m_Layouts.Find((Layout l) => l.Name == tp.Name);
					// 新規パネル
					PointF loc = new PointF(220, 12);
					SizeF size = new SizeF(50, 130);
					DrawingPanel dp = GetDefaultPanel(loc, size, 1);
					dp.JobInfo.Set(@"ObjectKind", @"数量表");
					dp.JobInfo.Set(@"ObjectScale", @"1/1");
					// タイトル
					string title = @"数量表";
					dp.JobInfo.Set(@"Title", title);
					// データテーブル
					UnitObject uo = m_UnitList.Find((UnitObject u) => u.Type == tp.Text);
					string[] planFiles = { m_PlanFileName };
					// The table is computed from m_Rbf, a fresh Drawing and a one-element array
					// holding only the current plan file.
					UnifiedUnit uu = new UnifiedUnit(m_Rbf, new Drawing(), planFiles, uo.Type);
					dt = uu.QuantityTable;
					// テーブルオブジェクト
					TableObject to = new TableObject(dt, new PointF(0, 0), 1);
					to.HeaderFont = m_DrawingFont;
					to.Font = m_DrawingFont;
					to.SetSize(true);
					// Every column is first right-aligned, then columns 0 and 1 are overridden to
					// centred and left-aligned.
					for (int j = 0; j < to.NofCol; j++) to.TextAlign[j]=ContentAlignment.MiddleRight;
					to.TextAlign[0]=ContentAlignment.MiddleCenter;
					to.TextAlign[1]=ContentAlignment.MiddleLeft;
					// 合計列の結合
					MergeCell mc = new MergeCell(new int[] { to.NofRow - 1, to.NofRow - 1, 0, 8 });
					mc.Text=@"合計";
					mc.TextAlign=ContentAlignment.MiddleRight;
					to.MergeCells.Add(mc);
					dp.Tables.Add(to);
					// The panel is attached to the page and to the Layout before SetTableStyle and
					// SetTitle run on it.
					tp.Controls.Add(dp);
					lt.Panels.Add(dp);
					// テーブルスタイル
					SetTableStyle(dp);
					// タイトル
					SetTitle(dp);
				}
			}
			catch (Exception e)
			{
				// The message is rethrown with the form's Name and the method appended, as in
				// "...(<form name>.AddUnitList)".
				throw new ApplicationException(e.Message + "(" + this.Name + @".AddUnitList)");
			}
			finally
			{
				// Disposes whatever table dt holds when the loop ends or fails.
				if (dt != null) dt.Dispose();
			}
			return;
		}
		/// <summary>
		/// Same pattern as AddUnitList, but the panel sits at (220,100) and holds the cut table.
		/// The table is shown unfiltered and sorted by F_Parts, then by F_Length descending.
		/// </summary>
		private void AddCutList()
		{
			DataTable dt = null;
			try
			{
				for (int i = 0; i < tab.TabPages.Count; i++)
				{
					TabPage tp = tab.TabPages[i];
					// レイアウト
					Layout lt = m_Layouts.Find((Layout l) => l.Name == tp.Name);
					// 新規パネル
					PointF loc = new PointF(220, 100);
					SizeF size = new SizeF(50, 130);
					DrawingPanel dp = GetDefaultPanel(loc, size, 1);
					dp.JobInfo.Set(@"ObjectKind", @"切断リスト");
					dp.JobInfo.Set(@"ObjectScale", @"1/1");
					// タイトル
					string title = @"切断リスト";
					dp.JobInfo.Set(@"Title", title);
					// データテーブル
					UnitObject uo = m_UnitList.Find((UnitObject u) => u.Type == tp.Text);
					string[] planFiles = { m_PlanFileName };
					UnifiedUnit uu = new UnifiedUnit(m_Rbf, new Drawing(), planFiles, uo.Type);
					dt = uu.CutTable;
					// ビュー用ＷＨＥＲＥステートメント
					string vs = @"";
					// ビュー用ＯＲＤＥＲステートメント
					string os = @"F_Parts, F_Length DESC";
					// 右揃え列
					bool[] ra = new bool[dt.Columns.Count];
					// 0つめ列
					string[] zn = new string[dt.Columns.Count];
					// Marks columns 1 to 3 as right-aligned and gives only column 2 the value "0"
					// in zn. For 5 columns, ra is {false,true,true,true,false} and zn is
					// {"","","0","",""}.
					for (int j = 0; j < dt.Columns.Count; j++)
					{
						if (0 < j && j < 4) ra[j]=true;else ra[j]=false;
						if (j == 2) zn[j] = @"0";else zn[j] = string.Empty;
					}
					// テーブルオブジェクト
					TableObject to = new TableObject(dt,new PointF(0, 0), 1, vs, os, ra, zn);
					to.HeaderFont = m_DrawingFont;
					to.Font = m_DrawingFont;
					to.SetSize(true);
					to.TextAlign[0]=ContentAlignment.MiddleCenter;
					to.TextAlign[1]=ContentAlignment.MiddleRight;
					to.TextAlign[2]=ContentAlignment.MiddleRight;
					dp.Tables.Add(to);
					tp.Controls.Add(dp);
					lt.Panels.Add(dp);
					// テーブルスタイル
					SetTableStyle(dp);
					// タイトル
					SetTitle(dp);
				}
			}
			catch (Exception e)
			{
				throw new ApplicationException(e.Message + "(" + this.Name + @".AddCutList)");
			}
			finally
			{
				if (dt != null) dt.Dispose();
			}
			return;
		}
		/// <summary>
		/// Rebuilds the form from a zip written by SaveData. It first creates one TabPage and
		/// Layout per Page row, then one DrawingPanel per DrawingPanel row, matched to pages by tab
		/// name. Last, it restores the imported image onto panels whose ObjectKind is "割付図". The
		/// Page rows must be handled first because panel rows look up the pages they created.
		/// </summary>
		private void LoadData(string fileName)
		{
			DataSet ds = null;
			DataTable pt = null;
			DataTable pdt = null;
			DataTable iit = null;
			FileStream fs = null;
			XmlTextReader xr = null;
			try
			{
				List< TabPage > tpList = new List< TabPage >();
				// zipフォルダ
				string zipFolder = m_Rbf.AppDataFolder + @"\zip";
				// The staging folder is emptied first because ZipFile.ExtractToDirectory throws
				// when a target file already exists, and leftovers would also be mistaken for
				// archive entries.
				if (!Directory.Exists(zipFolder)) Directory.CreateDirectory(zipFolder);
				// zipフォルダ内のファイルを削除
				string[] delFiles = Directory.GetFiles(zipFolder);
				for (int i = 0; i < delFiles.Length; i++) File.Delete(delFiles[i]);
				// 指定されたZIPファイルを解凍する
				ZipFile.ExtractToDirectory(fileName, zipFolder, Encoding.GetEncoding(@"shift_jis"));
				// zipフォルダ内のファイルリストを取得する
				string[] files = Directory.GetFiles(zipFolder);
				// レイアウトファイル名称を取り出す
				string lfn = files.FirstOrDefault((string f) => f.IndexOf(@"Layout.xml") != -1);
				// lfn is the first extracted path containing "Layout.xml" anywhere in it; without
				// one the load stops here.
				if (lfn == null)
				{
					throw new ApplicationException("Layout.xmlがみつかりません。");
				}
				// データセット
				ds = new DataSet(@"Rbf");
				fs =new FileStream(lfn, FileMode.Open);
				xr = new XmlTextReader(fs);
				// With no resolver, the reader does not fetch external resources referenced by the
				// XML.
				xr.XmlResolver = null;
				ds.ReadXml(xr);
				xr.Close();
				fs.Close();
				// ページデータ
				if (ds.Tables.Contains(@"Page"))
				{
					pt = ds.Tables[@"Page"];
					// Pages are created in F_Order order. SaveData writes F_Order as zero-padded
					// three-digit text, so string sorting matches tab order up to 999 pages.
					DataRow[] pr = pt.Select(@"", @"F_Order", DataViewRowState.CurrentRows);
					for (int i = 0; i < pr.Length; i++)
					{
						// TabPage
						string tpn = pr[i][@"F_TabPage"].ToString();
						string tt = pr[i][@"F_Title"].ToString();
						string pp = pr[i][@"F_Paper"].ToString();
						string mg = pr[i][@"F_Margin"].ToString();
						float[] ma = Rbf.StringToSingleArray(mg);
						string sc = pr[i][@"F_Scale"].ToString();
						// A scale stored as "1/50" becomes "50" and then 50f. A value without the
						// "1/" prefix is converted as it stands.
						float s = System.Convert.ToSingle(sc.Replace(@"1/", ""));
						TabPage tp=new TabPage();
						tp.Name = tpn;
						tp.Text = tt;
						tp.BackColor=m_BackColor;
						tp.Paint += new PaintEventHandler(tp_Paint);
						tp.Click += new EventHandler(tp_Click);
						tp.MouseWheel += new MouseEventHandler(tp_MouseWheel);
						tp.MouseDown += new MouseEventHandler(tp_MouseDown);
						tp.MouseMove += new MouseEventHandler(tp_MouseMove);
						tp.MouseUp += new MouseEventHandler(tp_MouseUp);
						tab.TabPages.Add(tp);
						tpList.Add(tp);
						// Scale
						SizeF paperSize = Rbf.GetPaperSize(pp);
						// A paper name containing "_T" selects the vertical branch of GetDrawSize.
						bool v=!(pp.IndexOf(@"_T") == -1);
						Size drawSize=GetDrawSize(tp,v);
						// The ratio is paper width over the drawable width measured on this page.
						// A paper width of 297 over a draw width of 594 gives 0.5, which is later
						// copied into every panel's DrawingRatio.
						m_Ratio = paperSize.Width / drawSize.Width;
						tt=tp.Text;
						Layout l = new Layout(tp, tt, pp, ma, s);
						l.Center = new Point(tp.Width / 2, tp.Height / 2 );
						l.Ratio = m_Ratio;
						m_Layouts.Add(l);
						// Only the last page's paper, margin and scale are kept in the form-level
						// fields.
						if (i == pr.Length - 1 ) // 最終ページの設定内容を保持
						{
							m_Paper = pp;
							m_Margin = ma;
							m_Scale = s;
						}
					}
				}
				Refresh();
				// Reset here and set to true once any loaded panel is a "切断リスト"; SaveData skips
				// the image whenever it is true.
				m_IsProducts = false;
				// 描画パネル
				if (ds.Tables.Contains(@"DrawingPanel"))
				{
					pdt = ds.Tables[@"DrawingPanel"];
					for (int j = 0; j < tpList.Count; j++)
					{
						TabPage tp = tpList[j];
						// レイアウト
						Layout l = m_Layouts.Find((Layout lt) => lt.Name == tp.Name);
						// Single quotes in the tab name are doubled for the Select filter, so a
						// name A'B becomes 'A''B'.
						string sf = @"F_TabPage = '"+tp.Name.Replace("'", "''")+"'";
						DataRow[] dr = pdt.Select(sf, @"", DataViewRowState.CurrentRows);
						for (int i = 0; i < dr.Length; i++)
						{
							// パネルオブジェクト
							string name = dr[i]["F_Name"].ToString();
							string ok = dr[i]["F_ObjectKind"].ToString();
							string lc = dr[i]["F_Location"].ToString();
							float[] lo = Rbf.StringToSingleArray(lc);
							string sz = dr[i]["F_Size"].ToString();
							float[] si = Rbf.StringToSingleArray(sz);
							string bs = dr[i]["F_BorderStyle"].ToString();
							// Enum.Parse throws if the stored text is not a BorderStyle member
							// name.
							BorderStyle bd = (BorderStyle)Enum.Parse(typeof(BorderStyle), bs);
							string dsv = dr[i]["F_DrawingScale"].ToString();
							float dr1 = Convert.ToSingle(dsv);
							string mg = dr[i]["F_Margin"].ToString();
							int[] ma = Rbf.StringToIntArray(mg);
							string gp = dr[i]["F_GridPitch"].ToString();
							float[] gp1 = Rbf.StringToSingleArray(gp);
							string ng = dr[i]["F_NofGrid"].ToString();
							int[] ng1 = Rbf.StringToIntArray(ng);
							string os = dr[i]["F_Offset"].ToString();
							float[] os1 = Rbf.StringToSingleArray(os);
							string mx = dr[i]["F_Max"].ToString();
							float[] mx1 = Rbf.StringToSingleArray(mx);
							if (ok =="切断リスト") m_IsProducts = true;
							// 新規パネル
							DrawingPanel dp = new DrawingPanel();
							// ロードファイル抽出
							string pfn = files.First((string f) => Path.GetFileNameWithoutExtension(f) == name);
							if (pfn != null)
							{
								dp.Load(pfn, false, false);
							}
							// The panel gets a fresh name from GetPaneName rather than the stored
							// F_Name, so the next save writes its XML under the new name.
							dp.Name = GetPaneName();
							// An empty stored kind leaves ObjectKind unset, mirroring SaveData,
							// which writes an empty string when the key is missing.
							if (ok != string.Empty) dp.JobInfo.Set(@"ObjectKind", ok);
							dp.Location=ConvertLocation(new PointF(lo[0], lo[1]));
							dp.Size = ConvertSize(new SizeF(si[0], si[1]));
							dp.BorderStyle=bd;
							dp.BackColor =m_PaperColor;
							dp.GridLineVisible = false;
							dp.LeftMargin=ma[0];
							dp.TopMargin=ma[1];
							dp.RightMargin=ma[2];
							dp.BottomMargin=ma[3];
							dp.XPitch = gp1[0];
							dp.YPitch = gp1[1];
							dp.XGrid=ng1[0];
							dp.YGrid=ng1[1];
							dp.X=os1[0];
							dp.Y=os1[1];
							dp.XMax=mx1[0];
							dp.YMax=mx1[1];
							// DrawingRatio and DrawingScale are both assigned before UpdateRatio,
							// which recomputes from them.
							dp.DrawingRatio=(float)m_Ratio;
							dp.DrawingScale=dr1;
							dp.UpdateRatio();
							dp.Mode=ModeEnum.Default;
							dp.AllowMove=true;
							dp.AllowResize=true;
							dp.BaseLines.Font=m_DrawingFont;
							dp.Strings.Font=m_DrawingFont;
							dp.Dimensions.Font=m_DrawingFont;
							dp.Tables.HeaderFont=m_DrawingFont;
							dp.Tables.Font=m_DrawingFont;
							// Dimension end marks are sized by the drawing scale; a scale of 2
							// gives 2x2 marks.
							dp.Dimensions.StartSize=new SizeF(dr1,dr1);
							dp.Dimensions.EndSize=new SizeF(dr1,dr1);
							dp.DotPattern = Rbf.DotPattern;
							dp.DashPattern = Rbf.DashPattern;
							dp.DashDotPattern=Rbf.DashDotPattern;
							dp.ContextMenuStrip = ctmPanel;
							// イベントハンドラ
							dp.Click += new EventHandler(dp_Click);
							dp.Resize += new EventHandler(dp_Resize);
							dp.MouseDown += new MouseEventHandler(dp_MouseDown);
							dp.MouseMove += new MouseEventHandler(dp_MouseMove);
							dp.MouseUp += new MouseEventHandler(dp_MouseUp);
							dp.LocationFixed += new DrawingPanel.PanelFixedEventHandler(dp_LocationFixed);
							dp.SizeFixed += new DrawingPanel.PanelFixedEventHandler(dp_SizeFixed);
							dp.StringSelected += new DrawingPanel.ObjectSelectedEventHandler(dp_StringSelected);
							dp.DimensionDrawn += new DrawingPanel.ObjectDrawnEventHandler(dp_DimensionDrawn);
							dp.DimensionSelected += new DrawingPanel.ObjectSelectedEventHandler(dp_DimensionSelected);
							// スナップ点
							dp.SnapPointObject = true;
							dp.SnapCrossPoint = true;
							dp.SnapLineEnd = true;
							// The panel is attached to the page and its Layout before styling, as
							// in the Add methods.
							tp.Controls.Add(dp);
							l.Panels.Add(dp);
							SetTableStyle(dp);
							// タイトル
							SetTitle(dp);
						}
					}
				}
				// インポート図面の情報
				if (ds.Tables.Contains(@"ImageInfo"))
				{
					iit = ds.Tables[@"ImageInfo"];
					// Only the first ImageInfo row is used.
					if (iit.Rows.Count > 0)
					{
						DataRow ir = iit.Rows[0];
						string ifn = Path.GetFileName(ir[@"F_FileName"].ToString());
						float iox = System.Convert.ToSingle(ir[@"F_Ox"]);
						float ioy = System.Convert.ToSingle(ir[@"F_Oy"]);
						int iw = System.Convert.ToInt32(ir[@"F_Width"]);
						int ih = System.Convert.ToInt32(ir[@"F_Height"]);
						float id = System.Convert.ToSingle(ir[@"F_Density"]);
						float idr = System.Convert.ToSingle(ir[@"F_InitDpRatio"]);
						float idw = System.Convert.ToSingle(ir[@"F_InitDpWidth"]);
						float idh = System.Convert.ToSingle(ir[@"F_InitDpHeight"]);
						float iox1=System.Convert.ToSingle(ir[@"F_InitOx"]);
						float ioy1=System.Convert.ToSingle(ir[@"F_InitOy"]);
						int iox2=System.Convert.ToInt32(ir[@"F_InitOxPx"]);
						int ioy2=System.Convert.ToInt32(ir[@"F_InitOyPx"]);
						int iw2=System.Convert.ToInt32(ir[@"F_InitWidthPx"]);
						int ih2=System.Convert.ToInt32(ir[@"F_InitHeightPx"]);
						// The image is copied out of the staging folder next to the opened zip,
						// overwriting any existing copy. m_Rbf.ImageFile must point at that copy
						// because the staging folder is cleared at the end of the load.
						if (ifn!= string.Empty)
						{
							// zipフォルダ内の画像ファイルを開いたファイルと同じフォルダにコピー
							string prefolder = Path.GetDirectoryName(fileName);
							string soi=zipFolder + @"\" + ifn;
							string imf = prefolder + @"\" + ifn;
							File.Copy(soi,imf,true);
							m_Rbf.ImageFile=imf;
							m_Rbf.ImageOrigin=new PointF(iox,ioy);
							m_Rbf.ImageSize=new Size(iw,ih);
							m_Rbf.ImageDensity=id;	
							m_Rbf.InitialDpRatio = idr;
							m_Rbf.InitialDpSize= new SizeF(idw,idh);
							m_Rbf.InitialOrigin=new PointF(iox1,ioy1);
							m_Rbf.InitialOriginPx=new Point(iox2,ioy2);
							m_Rbf.InitialSizePx = new Size(iw2, ih2);
							// Every panel whose ObjectKind is "割付図", on any page, receives a
							// freshly loaded copy of the image.
							List< DrawingPanel > lsd = GetDpList(@"割付図");
							for (int i = 0; i < lsd.Count; i++)
							{
								DrawingPanel dp = lsd[i];
								dp.ImageData = Rbf.GetImageFromFile(m_Rbf.ImageFile);
								dp.ImageOrigin = m_InitialOrigin;
								dp.ImageSize = m_InitialSizePx;
								dp.ImageDensity = m_Rbf.ImageDensity;
							}
						}
					}
				}
				TabPage stp = tab.SelectedTab;
				// Only the currently selected tab is refreshed and reordered after loading.
				UpdatePanel(stp);
				BringSmallToFront(stp);
				// zipフォルダ内のファイルを削除
				files = Directory.GetFiles(zipFolder);
				for (int i = 0; i < files.Length; i++) File.Delete(files[i]);
			}
			catch (Exception e)
			{
				throw new ApplicationException(e.Message + "(" + this.Name + @".LoadData)");
			}
			finally
			{
				if (ds != null) ds.Dispose();
				if (pt != null) pt.Dispose();
				if (pdt != null) pdt.Dispose();
				if (iit != null) iit.Dispose();
				// The reader is closed here only if the normal path did not already close it.
				if (xr != null && xr.ReadState != System.Xml.ReadState.Closed) xr.Close();
				if (fs != null) fs.Close();
			}
			return;
		}
		/// <summary>
		/// Writes the whole layout to a zip at fileName. It builds Page, DrawingPanel and ImageInfo
		/// tables, saves each panel to "&lt;name&gt;.xml" in the staging folder, and may copy in
		/// the image. It then writes Layout.xml, packs every staged file into tmp.zip and moves
		/// that archive onto fileName.
		/// </summary>
		private void SaveData(string fileName)
		{
			DataSet ds = null;
			DataTable pt = null;
			DataTable pdt = null;
			DataTable iit = null;
			DataColumn dc = null;
			FileStream fs = null;
			XmlTextWriter xw = null;

			try
			{
				List< string > files = new List< string >();
				// zipフォルダ
				string zipFolder = m_Rbf.AppDataFolder + @"\zip";
				if (!Directory.Exists(zipFolder)) Directory.CreateDirectory(zipFolder);
				// DataSet
				ds = new DataSet(@"Rbf");
				// ページデータ
				pt = new DataTable(@"Page");
				// All Page columns are strings; LoadData converts margin and scale back to numbers
				// itself.
				dc = new DataColumn(@"F_TabPage", Type.GetType(@"System.String"));
				pt.Columns.Add(dc);
				dc = new DataColumn(@"F_Title", Type.GetType(@"System.String"));
				pt.Columns.Add(dc);
				dc = new DataColumn(@"F_Paper", Type.GetType(@"System.String"));
				pt.Columns.Add(dc);
				dc = new DataColumn(@"F_Margin", Type.GetType(@"System.String"));
				pt.Columns.Add(dc);
				dc = new DataColumn(@"F_Scale", Type.GetType(@"System.String"));
				pt.Columns.Add(dc);
				dc = new DataColumn(@"F_Order", Type.GetType(@"System.String"));
				pt.Columns.Add(dc);
				// 描画パネル情報
				pdt = new DataTable(@"DrawingPanel");
				dc = new DataColumn(@"F_TabPage", Type.GetType(@"System.String"));
				pdt.Columns.Add(dc);
				dc = new DataColumn(@"F_Name", Type.GetType(@"System.String"));
				pdt.Columns.Add(dc);
				dc = new DataColumn(@"F_ObjectKind", Type.GetType(@"System.String"));
				pdt.Columns.Add(dc);
				dc = new DataColumn(@"F_Location", Type.GetType(@"System.String"));
				pdt.Columns.Add(dc);
				dc = new DataColumn(@"F_Size", Type.GetType(@"System.String"));
				pdt.Columns.Add(dc);
				dc = new DataColumn(@"F_BorderStyle", Type.GetType(@"System.String"));
				pdt.Columns.Add(dc);
				dc = new DataColumn(@"F_DrawingScale", Type.GetType(@"System.String"));
				pdt.Columns.Add(dc);
				dc = new DataColumn(@"F_Margin", Type.GetType(@"System.String"));
				pdt.Columns.Add(dc);
				dc = new DataColumn(@"F_GridPitch", Type.GetType(@"System.String"));
				pdt.Columns.Add(dc);
				dc = new DataColumn(@"F_NofGrid", Type.GetType(@"System.String"));
				pdt.Columns.Add(dc);
				dc = new DataColumn(@"F_Offset", Type.GetType(@"System.String"));
				pdt.Columns.Add(dc);
				dc = new DataColumn(@"F_Max", Type.GetType(@"System.String"));
				pdt.Columns.Add(dc);
				// インポート図面の情報
				iit = new DataTable(@"ImageInfo");
				dc = new DataColumn(@"F_FileName", Type.GetType(@"System.String"));
				iit.Columns.Add(dc);
				// ImageInfo numeric columns are typed Single, including the pixel fields that
				// LoadData reads back with Convert.ToInt32.
				dc = new DataColumn(@"F_Ox", Type.GetType(@"System.Single"));
				iit.Columns.Add(dc);
				dc = new DataColumn(@"F_Oy", Type.GetType(@"System.Single"));
				iit.Columns.Add(dc);
				dc = new DataColumn(@"F_Width", Type.GetType(@"System.Single"));
				iit.Columns.Add(dc);
				dc = new DataColumn(@"F_Height", Type.GetType(@"System.Single"));
				iit.Columns.Add(dc);
				dc = new DataColumn(@"F_Density", Type.GetType(@"System.Single"));
				iit.Columns.Add(dc);
				dc = new DataColumn(@"F_InitDpRatio", Type.GetType(@"System.Single"));
				iit.Columns.Add(dc);
				dc = new DataColumn(@"F_InitDpWidth", Type.GetType(@"System.Single"));
				iit.Columns.Add(dc);
				dc = new DataColumn(@"F_InitDpHeight", Type.GetType(@"System.Single"));
				iit.Columns.Add(dc);
				dc = new DataColumn(@"F_InitOx", Type.GetType(@"System.Single"));
				iit.Columns.Add(dc);
				dc = new DataColumn(@"F_InitOy", Type.GetType(@"System.Single"));
				iit.Columns.Add(dc);
				dc = new DataColumn(@"F_InitOxPx", Type.GetType(@"System.Single"));
				iit.Columns.Add(dc);
				dc = new DataColumn(@"F_InitOyPx", Type.GetType(@"System.Single"));
				iit.Columns.Add(dc);
				dc = new DataColumn(@"F_InitWidthPx", Type.GetType(@"System.Single"));
				iit.Columns.Add(dc);
				dc = new DataColumn(@"F_InitHeightPx", Type.GetType(@"System.Single"));
				iit.Columns.Add(dc);
				// ページごとのループ
				for (int i = 0; i < tab.TabPages.Count; i++)
				{
					TabPage tp = tab.TabPages[i];
					// レイアウト
					Layout l = m_Layouts.Find((Layout lt) => lt.Name == tp.Name);
					// Pages without a Layout get no row. F_Order still uses the tab index, so
					// order values can skip, e.g. "001", "003".
					if (l != null)
					{
						// Pageテーブル
						DataRow dr = pt.NewRow();
						dr[@"F_TabPage"] = l.Name;
						dr[@"F_Title"] = l.Title;
						dr[@"F_Paper"] = l.Paper;
						dr[@"F_Margin"] = l.MarginString;
						dr[@"F_Scale"] = l.ScaleString;
						dr[@"F_Order"]=(i+1).ToString("000");
						pt.Rows.Add(dr);
					}
				}
				// パネルごとのループ
				for (int i = 0; i < tab.TabPages.Count; i++)
				{
					TabPage tp = tab.TabPages[i];
					// タブページの子要素を取り出す
					foreach (Control c in tp.Controls)
					{
						DrawingPanel dp = c as DrawingPanel;
						if (dp != null)
						{
							// DrawingPanelテーブル
							DataRow dr = pdt.NewRow();
							dr[@"F_TabPage"] = tp.Name;
							dr[@"F_Name"] = dp.Name;
							if (dp.JobInfo.ContainsKey(@"ObjectKind")) dr[@"F_ObjectKind"] = dp.JobInfo[@"ObjectKind"].ToString();
							else dr[@"F_ObjectKind"] = string.Empty;
							// Location and Size come from the panel's JobInfo entries, not from
							// the control's own Location and Size properties.
							dr[@"F_Location"] = dp.JobInfo[@"Location"].ToString();
							dr[@"F_Size"] = dp.JobInfo[@"Size"].ToString();
							dr[@"F_BorderStyle"] = dp.BorderStyle.ToString();
							dr[@"F_DrawingScale"] = dp.DrawingScale.ToString();
							dr[@"F_Margin"] = dp.MarginString;
							// Each pair is written as "x,y", for example "10,20", and LoadData
							// reads it back with Rbf.StringToSingleArray.
							dr[@"F_GridPitch"] = dp.XPitch.ToString()+@","+dp.YPitch.ToString();
							dr[@"F_NofGrid"] = dp.XGrid.ToString()+@","+dp.YGrid.ToString();
							dr[@"F_Offset"] = dp.X.ToString()+@","+dp.Y.ToString();
							dr[@"F_Max"] = dp.XMax.ToString()+@","+dp.YMax.ToString();
							pdt.Rows.Add(dr);
							// パネルファイルを保存してzip対象に追加
							string fn = zipFolder + @"\" + dp.Name + @".xml";
							dp.Save(fn);
							files.Add(fn);
						}
					}
				}
				// インポートの図面(数量表と切断リスト以外)
				if (!m_IsProducts)
				{
					if (File.Exists(m_Rbf.ImageFile))
					{
						DataRow dr = iit.NewRow();
						dr[@"F_FileName"] = Path.GetFileName(m_Rbf.ImageFile);
						dr[@"F_Ox"] = m_Rbf.ImageOrigin.X;
						dr[@"F_Oy"] = m_Rbf.ImageOrigin.Y;
						dr[@"F_Width"] = m_Rbf.ImageSize.Width;
						dr[@"F_Height"] = m_Rbf.ImageSize.Height;
						dr[@"F_Density"] = m_Rbf.ImageDensity;
						dr[@"F_InitDpRatio"] = m_Rbf.InitialDpRatio;
						dr[@"F_InitDpWidth"] = m_Rbf.InitialDpSize.Width;
						dr[@"F_InitDpHeight"] = m_Rbf.InitialDpSize.Height;
						dr[@"F_InitOx"] = m_Rbf.InitialOrigin.X;
						dr[@"F_InitOy"] = m_Rbf.InitialOrigin.Y;
						dr[@"F_InitOxPx"] = m_Rbf.InitialOriginPx.X;
						dr[@"F_InitOyPx"] = m_Rbf.InitialOriginPx.Y;
						dr[@"F_InitWidthPx"]=m_Rbf.InitialSizePx.Width;
						dr[@"F_InitHeightPx"]=m_Rbf.InitialSizePx.Height;
						iit.Rows.Add(dr);
						// zipファイルに追加
						string fn = zipFolder + @"\" + Path.GetFileName(m_Rbf.ImageFile);
						File.Copy(m_Rbf.ImageFile, fn);
						files.Add(fn);
					}
				}
				// DataSetにテーブル追加
				if (pt.Rows.Count > 0) ds.Tables.Add(pt);
				if (pdt.Rows.Count > 0) ds.Tables.Add(pdt);
				if (iit.Rows.Count > 0) ds.Tables.Add(iit);
				// レイアウトファイルの作成
				string lfn=zipFolder+@"\Layout.xml";
				fs = new FileStream(lfn, FileMode.Create);
				// Layout.xml is written in Shift-JIS, the same encoding used for the zip entry
				// names.
				xw = new XmlTextWriter(fs, Encoding.GetEncoding(@"Shift-JIS"));
				xw.Formatting=Formatting.Indented;
				xw.WriteStartDocument();
				ds.WriteXml(xw);
				xw.Close();
				fs.Close();
				// zipファイルに追加して削除
				files.Add(lfn);
				string fno = zipFolder + @"\tmp.zip";
				// tmp.zip is reopened in Update mode for each file: the first pass creates it and
				// later passes append. Each entry uses only the file name, so extraction puts
				// everything in one folder. Every staged file is deleted right after it is added.
				for (int i = 0; i < files.Count; i++)
				{
					string f = Path.GetFileName(files[i]);
					using (var archive = ZipFile.Open(fno,ZipArchiveMode.Update, Encoding.GetEncoding(@"shift_jis"))/*日本語ファイル名を書き込むことができる*/)
						archive.CreateEntryFromFile(files[i], f);
					// ファイルの削除
					if (File.Exists(files[i])) File.Delete(files[i]);
				}
				// 最終的にzipファイルを指定ファイル名に移動
				if (File.Exists(fno))
				{
					// An existing target file is deleted first so the move can take its name.
					if (File.Exists(fileName)) File.Delete(fileName);
					File.Move(fno, fileName);
				}	
			}
			catch (Exception e)
			{
				throw new ApplicationException(e.Message + "(" + this.Name + @".SaveData)");
			}
			finally
			{
				if (ds != null) ds.Dispose();
				if (pt != null) pt.Dispose();
				if (pdt != null) pdt.Dispose();
				if (iit != null) iit.Dispose();
				// Only the last column object is still referenced here; the others belong to their
				// tables.
				if (dc != null) dc.Dispose();
				if (xw != null && xw.WriteState != System.Xml.WriteState.Closed) xw.Close();
				if (fs != null) fs.Close();
			}
			return;
		}
		/// <summary>
		/// Collects panels whose JobInfo ObjectKind text equals objectKind, across all tabs, in tab
		/// order and then child order. Panels without the key are skipped, and the result is an
		/// empty list when nothing matches.
		/// </summary>
		private List< DrawingPanel > GetDpList(string objectKind)
		{
			List< DrawingPanel > dpl = new List< DrawingPanel >();
			for (int i = 0; i < tab.TabPages.Count; i++)
			{
				TabPage tp = tab.TabPages[i];
				// タブページの子要素を取り出す
				foreach (Control c in tp.Controls)
				{
					DrawingPanel dp = c as DrawingPanel;
					if (dp != null)
					{
						if (dp.JobInfo.ContainsKey(@"ObjectKind"))
						{
							if (dp.JobInfo[@"ObjectKind"].ToString() == objectKind)
								dpl.Add(dp);
						}
					}
				}
			}
			return dpl;
		}
		/// <summary>
		/// Fits a drawing area into the tab page minus 20 pixels each way, keeping height at 0.707
		/// of width, or width at 0.707 of height when vertical. A 620x460 page gives wd 600 and hg
		/// 440; 440/600 is 0.733, above 0.707, so hg becomes 424.2 and the result is (600,424). A
		/// 1000x300 page gives 980x280; 280/980 is 0.286, so wd becomes 396.04 and the result is
		/// (396,280). Vertical mode on 620x460 gives (311,440). The int casts truncate fractions.
		/// </summary>
		private Size GetDrawSize(TabPage tp,bool isVertical)
		{
			float wd=(tp.Width-20);
			float hg=(tp.Height-20);
			if (!isVertical)
			{
				if (hg / wd > 0.707f)
				{
					hg = wd * 0.707f;
				}
				else
				{
					wd = hg / 0.707f;
				}
			}
			else
			{
				wd = hg * 0.707f;
			}
			return new Size((int)wd, (int)hg);
		}
	}
}
