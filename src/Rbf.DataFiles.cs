/*
 * Moves the Rbf object's saved state between its member fields and XML files on disk, and sets up
 * the folders and registry entries the program relies on. Most readers follow one pattern. When
 * the per-user file or its folder is missing, a copy is seeded from the file of the same name
 * beside the executable. The file is then loaded through a DataSet, and each known row or column
 * is copied into the m_ fields; that seeding never overwrites an existing user file. Writers build
 * a DataSet with a fixed column layout from the current fields and replace the whole file,
 * indented, in Shift-JIS, so WriteImageInfo and WriteParameter produce exactly the tables and
 * columns that ReadImageInfo and ReadParameter look up. Most methods rewrap a failure as an
 * ApplicationException that carries only the message, while WriteParameter and ReadConfig discard
 * failures and keep whatever fields were already assigned.
 */
using System;
using System.IO;
using System.Xml;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using Microsoft.Win32;

namespace RebarFactory
{
	public partial class Rbf : IDisposable
	{
		/// <summary>
		/// Loads the image placement saved by WriteImageInfo from fileName into the m_Image and
		/// m_Initial fields. Each row overwrites the same fields, so with several rows the last one
		/// wins. When the file has no ImageInfo table, the fields keep their earlier values.
		/// </summary>
		public void ReadImageInfo(string fileName)
		{
			DataSet ds = null;
			DataTable dt = null;
			FileStream fs = null;
			XmlTextReader xr = null;

			try
			{
				ds = new DataSet("Rbf");

				fs = new FileStream(fileName, FileMode.Open);
				xr = new XmlTextReader(fs);
				// With no resolver, the reader does not fetch external DTDs or entities that the
				// file refers to.
				xr.XmlResolver = null;

				ds.ReadXml(xr);

				// The reader and stream are closed here, before the rows are processed; the
				// finally block checks ReadState so the reader is closed there only when an
				// exception skipped this step.
				xr.Close();
				fs.Close();

				// The image is stored by bare name and resolved against the info file's own
				// folder: an info file in folder X with F_FileName plan.png gives X\plan.png.
				string folder = Path.GetDirectoryName(fileName);

				if (ds.Tables.Contains("ImageInfo"))
				{
					dt = ds.Tables["ImageInfo"];

					string filter = string.Empty;
					string sort = string.Empty;

					DataRow[] rows = dt.Select(filter, sort, DataViewRowState.CurrentRows);

					for (int n = 0; n < rows.Length; n++)
					{
						string file = folder + "\\" + rows[n]["F_FileName"].ToString();
						// Every column is required. A missing column or a missing or non-numeric
						// value makes the indexer or Convert.ToSingle throw, and the catch below
						// rewraps the error.
						float originX = Convert.ToSingle(rows[n]["F_Ox"]);
						float originY = Convert.ToSingle(rows[n]["F_Oy"]);
						float width = Convert.ToSingle(rows[n]["F_Width"]);
						float height = Convert.ToSingle(rows[n]["F_Height"]);
						float density = Convert.ToSingle(rows[n]["F_Density"]);
						float initRatio = Convert.ToSingle(rows[n]["F_InitDpRatio"]);
						float initWidth = Convert.ToSingle(rows[n]["F_InitDpWidth"]);
						float initHeight = Convert.ToSingle(rows[n]["F_InitDpHeight"]);
						float initOx = Convert.ToSingle(rows[n]["F_InitOx"]);
						float initOy = Convert.ToSingle(rows[n]["F_InitOy"]);
						float initOxPx = Convert.ToSingle(rows[n]["F_InitOxPx"]);
						float initOyPx = Convert.ToSingle(rows[n]["F_InitOyPx"]);
						float initWidthPx = Convert.ToSingle(rows[n]["F_InitWidthPx"]);
						float initHeightPx = Convert.ToSingle(rows[n]["F_InitHeightPx"]);

						m_ImageFile = file;
						m_ImageOrigin = new PointF(originX, originY);
						// The int cast truncates toward zero, so a stored width of 640.9 becomes
						// 640; the pixel origin and pixel size below are cut the same way.
						m_ImageSize = new Size((int)width, (int)height);
						m_ImageDensity = density;
						m_InitialDpRatio = initRatio;
						m_InitialDpSize = new SizeF(initWidth, initHeight);
						m_InitialOrigin = new PointF(initOx, initOy);
						m_InitialOriginPx = new Point((int)initOxPx, (int)initOyPx);
						m_InitialSizePx = new Size((int)initWidthPx, (int)initHeightPx);
					}
				}
			}
			catch (Exception ex)
			{
				// Only the message survives, without the original exception type or stack trace,
				// so callers see an ApplicationException.
				throw new ApplicationException(ex.Message);
			}
			finally
			{
				if (ds != null) ds.Dispose();
				if (dt != null) dt.Dispose();
				if (xr != null && xr.ReadState != ReadState.Closed) xr.Close();
				if (fs != null) fs.Close();
			}
		}

		/// <summary>
		/// Saves the current image placement to m_ImageInfoFileName in the layout that
		/// ReadImageInfo expects. Each column name here must match the one read back, or loading
		/// throws.
		/// </summary>
		public void WriteImageInfo()
		{
			DataSet ds = null;
			DataTable dt = null;
			DataColumn dc = null;
			DataRow dr = null;
			FileStream fs = null;
			XmlTextWriter xw = null;

			try
			{
				ds = new DataSet("Rbf");
				dt = new DataTable("ImageInfo");

				dc = new DataColumn("F_FileName", typeof(string));
				dt.Columns.Add(dc);
				dc = new DataColumn("F_Ox", typeof(float));
				dt.Columns.Add(dc);
				dc = new DataColumn("F_Oy", typeof(float));
				dt.Columns.Add(dc);
				dc = new DataColumn("F_Width", typeof(float));
				dt.Columns.Add(dc);
				dc = new DataColumn("F_Height", typeof(float));
				dt.Columns.Add(dc);
				dc = new DataColumn("F_Density", typeof(float));
				dt.Columns.Add(dc);
				dc = new DataColumn("F_InitDpRatio", typeof(float));
				dt.Columns.Add(dc);
				dc = new DataColumn("F_InitDpWidth", typeof(float));
				dt.Columns.Add(dc);
				dc = new DataColumn("F_InitDpHeight", typeof(float));
				dt.Columns.Add(dc);
				dc = new DataColumn("F_InitOx", typeof(float));
				dt.Columns.Add(dc);
				dc = new DataColumn("F_InitOy", typeof(float));
				dt.Columns.Add(dc);
				dc = new DataColumn("F_InitOxPx", typeof(float));
				dt.Columns.Add(dc);
				dc = new DataColumn("F_InitOyPx", typeof(float));
				dt.Columns.Add(dc);
				dc = new DataColumn("F_InitWidthPx", typeof(float));
				dt.Columns.Add(dc);
				dc = new DataColumn("F_InitHeightPx", typeof(float));
				dt.Columns.Add(dc);

				// A row is written only while the image file still exists. Otherwise no row is
				// saved, and a later ReadImageInfo finds nothing to load and leaves its fields
				// unchanged.
				if (File.Exists(m_ImageFile))
				{
					dr = dt.NewRow();

					// Only the file name is stored, so the image must stay beside the info file
					// for ReadImageInfo to find it.
					dr["F_FileName"] = Path.GetFileName(m_ImageFile);
					dr["F_Ox"] = m_ImageOrigin.X;
					dr["F_Oy"] = m_ImageOrigin.Y;
					// Integer sizes go into float columns and come back through Convert.ToSingle
					// and an int cast, so ordinary pixel sizes return unchanged.
					dr["F_Width"] = m_ImageSize.Width;
					dr["F_Height"] = m_ImageSize.Height;
					dr["F_Density"] = m_ImageDensity;
					dr["F_InitDpRatio"] = m_InitialDpRatio;
					dr["F_InitDpWidth"] = m_InitialDpSize.Width;
					dr["F_InitDpHeight"] = m_InitialDpSize.Height;
					dr["F_InitOx"] = m_InitialOrigin.X;
					dr["F_InitOy"] = m_InitialOrigin.Y;
					dr["F_InitOxPx"] = m_InitialOriginPx.X;
					dr["F_InitOyPx"] = m_InitialOriginPx.Y;
					dr["F_InitWidthPx"] = m_InitialSizePx.Width;
					dr["F_InitHeightPx"] = m_InitialSizePx.Height;

					dt.Rows.Add(dr);
				}

				ds.Tables.Add(dt);

				// FileMode.Create replaces any existing file with the new content.
				fs = new FileStream(m_ImageInfoFileName, FileMode.Create);
				// WriteStartDocument records the encoding in the XML declaration, which lets
				// ReadXml decode the file when it is read back.
				xw = new XmlTextWriter(fs, System.Text.Encoding.GetEncoding("Shift-JIS"));
				xw.Formatting = Formatting.Indented;
				xw.WriteStartDocument();
				ds.WriteXml(xw);
				xw.Close();
				fs.Close();
			}
			catch (Exception ex)
			{
				throw new ApplicationException(ex.Message);
			}
			finally
			{
				if (ds != null) ds.Dispose();
				if (dt != null) dt.Dispose();
				if (dc != null) dc.Dispose();
				if (xw != null && xw.WriteState != WriteState.Closed) xw.Close();
				if (fs != null) fs.Close();
			}
		}

		/// <summary>
		/// Reports whether the current user's class registry already holds a .rbf key. It checks
		/// only that the key exists, not what it points to, so it can return true when the entries
		/// written by LinkExtToApp are absent.
		/// </summary>
		public bool HasRegistryKey()
		{
			try
			{
				string keyExt = ".rbf";
				string strKeyApp = "Software\\Classes\\" + keyExt;
				RegistryKey regEntry = Registry.CurrentUser; //DOWNLevel
				// The key is opened read-only (false), so no write access is requested.
				RegistryKey regKey = regEntry.OpenSubKey(strKeyApp, false);

				return (regKey != null);
			}
			catch (Exception ex)
			{
				throw new ApplicationException(ex.Message);
			}
		}

		/// <summary>
		/// Links .rbf files to this executable through a chain of keys under the current user's
		/// Software\Classes. The extension key names a ProgID, and the ProgID carries the
		/// description, the open verb's menu text, its command line and the icon.
		/// </summary>
		public void LinkExtToApp()
		{
			try
			{
				string keyExt = ".rbf";
				// The executable path and %1 are each quoted so that paths with spaces arrive as
				// single arguments; the shell replaces %1 with the file being opened.
				string exeCommand = "\"" + Application.ExecutablePath + "\" \"%1\"";
				// The ProgID is the product name with ".0" appended, so a product named App gives
				// App.0; every later key sits under it.
				string productName = Application.ProductName + ".0";
				string keyApp = "RebarFactory File";
				string verbName = "open";
				string verbCommand = "RebarFactoryで開く(&O)";
				string iconFile = Application.ExecutablePath;
				int iconNumber = 0;

				RegistryKey regEntry = Registry.CurrentUser; //DOWNLevel(一般ユーザ権限下でOK)

				// CreateSubKey opens a key that already exists, so running this again overwrites
				// the same default values.
				RegistryKey ext = regEntry.CreateSubKey("Software\\Classes\\" + keyExt);
				ext.SetValue("", productName);
				ext.Close();

				RegistryKey app = regEntry.CreateSubKey("Software\\Classes\\" + productName);
				app.SetValue("", keyApp);
				app.Close();

				RegistryKey verb = regEntry.CreateSubKey("Software\\Classes\\" + productName + "\\shell\\" + verbName);
				verb.SetValue("", verbCommand);
				verb.Close();

				RegistryKey command = regEntry.CreateSubKey("Software\\Classes\\" + productName + "\\shell\\" + verbName + "\\command");
				command.SetValue("", exeCommand);
				command.Close();

				RegistryKey icon = regEntry.CreateSubKey("Software\\Classes\\" + productName + "\\DefaultIcon");
				// The icon value has the form path,index; index 0 selects the first icon resource
				// in the executable.
				icon.SetValue("", iconFile + "," + iconNumber.ToString());
				icon.Close();
			}
			catch (Exception ex)
			{
				throw new ApplicationException(ex.Message);
			}
		}

		/// <summary>
		/// Prepares empty undo and redo folders: a missing folder is created and an existing one
		/// has its files deleted. Directory.GetFiles does not recurse, so subfolders and their
		/// contents stay. The undo folder comes first, and a failure there throws before the redo
		/// folder is touched.
		/// </summary>
		public void CreateUndoRedoFolder()
		{
			try
			{
				if (!Directory.Exists(m_UndoFolder))
				{
					Directory.CreateDirectory(m_UndoFolder);
				}
				else
				{
					string[] undoFiles = Directory.GetFiles(m_UndoFolder);

					foreach (string file in undoFiles)
					{
						File.Delete(file);
					}
				}

				if (!Directory.Exists(m_RedoFolder))
				{
					Directory.CreateDirectory(m_RedoFolder);
				}
				else
				{
					string[] redoFiles = Directory.GetFiles(m_RedoFolder);

					foreach (string file in redoFiles)
					{
						File.Delete(file);
					}
				}
			}
			catch (Exception ex)
			{
				throw new ApplicationException(ex.Message);
			}
		}

		/// <summary>
		/// Empties the undo and redo folders only when they exist and never creates them, so
		/// calling it when the folders are absent does nothing.
		/// </summary>
		public void DeleteUndoRedoFiles()
		{
			try
			{
				if (Directory.Exists(m_UndoFolder))
				{
					string[] undoFiles = Directory.GetFiles(m_UndoFolder);

					foreach (string file in undoFiles)
					{
						File.Delete(file);
					}
				}

				if (Directory.Exists(m_RedoFolder))
				{
					string[] redoFiles = Directory.GetFiles(m_RedoFolder);

					foreach (string file in redoFiles)
					{
						File.Delete(file);
					}
				}
			}
			catch (Exception ex)
			{
				throw new ApplicationException(ex.Message);
			}
		}

		/// <summary>
		/// Seeds the per-user BaseInfo file from the copy beside the executable when the file or
		/// its folder is missing, and keeps an existing user file as it is. If the startup copy is
		/// absent, File.Copy throws and the catch rewraps the error.
		/// </summary>
		public void CopyBaseInfo()
		{
			try
			{
				string folder = Path.GetDirectoryName(m_BaseInfoFileName);
				string file = Application.StartupPath + "\\BaseInfo.xml";

				if (Directory.Exists(folder))
				{
					if (!File.Exists(m_BaseInfoFileName))
					{
						File.Copy(file, m_BaseInfoFileName, true);
					}
				}
				else
				{
					Directory.CreateDirectory(folder);
					// The folder has just been created, so the target cannot exist yet and the
					// overwrite flag has no effect here.
					File.Copy(file, m_BaseInfoFileName, true);
				}
			}
			catch (Exception ex)
			{
				throw new ApplicationException(ex.Message);
			}
		}

		/// <summary>
		/// Applies the same seeding rule as CopyBaseInfo to the default settings file.
		/// </summary>
		public void CopyDefaultSetting()
		{
			try
			{
				string folder = Path.GetDirectoryName(m_DefaultSettingFileName);
				string file = Application.StartupPath + "\\Default.Setting.xml";

				if (Directory.Exists(folder))
				{
					if (!File.Exists(m_DefaultSettingFileName))
					{
						File.Copy(file, m_DefaultSettingFileName, true);
					}
				}
				else
				{
					Directory.CreateDirectory(folder);
					File.Copy(file, m_DefaultSettingFileName, true);
				}
			}
			catch (Exception ex)
			{
				throw new ApplicationException(ex.Message);
			}
		}

		/// <summary>
		/// Copies the nine footing templates from the Template folder beside the executable into
		/// m_TemplateFolder, skipping any file already there so that edited copies are kept.
		/// </summary>
		public void CopyFootingTemplate()
		{
			try
			{
				// Throws when no template folder is configured or the folder does not exist; the
				// catch below rewraps this exception with the same message.
				if (m_TemplateFolder == string.Empty ||
					!Directory.Exists(m_TemplateFolder))
				{
					throw new ApplicationException("ﾃﾝﾌﾟﾚｰﾄﾌｫﾙﾀﾞが設定されていません。");
				}

				string[] files = { "I", "L", "STA", "STB", "STC", "STE", "T", "YA", "YH" };

				for (int n = 0; n < files.Length; n++)
				{
					// Each name becomes a file such as Template\STA.Footing.xml under the startup
					// path.
					string fileSrc = (Application.StartupPath + "\\Template\\")
										 + files[n] + ".Footing.xml";
					string fileDest = m_TemplateFolder + "\\" + files[n] + ".Footing.xml";

					// File.Copy is called without overwrite and would throw on an existing target;
					// this existence check skips those files.
					if (!File.Exists(fileDest)) File.Copy(fileSrc, fileDest);
				}
			}
			catch (Exception ex)
			{
				throw new ApplicationException(ex.Message);
			}
		}

		/// <summary>
		/// 属性フィールド（パレット）をXMLファイルから読み込む
		/// </summary>
		public void ReadPalette()
		{
			// Palettes are appended to m_Palettes, which this method never clears, so a second
			// call adds another entry for every row.
			DataSet ds = null;
			FileStream fs = null;
			XmlTextReader xr = null;

			try
			{
				ds = new DataSet("Rbf");

				//ファイル確認
				string folder = Path.GetDirectoryName(m_PaletteFileName);
				string file = Application.StartupPath + "\\Palette.xml";

				if (Directory.Exists(folder))
				{
					if (!File.Exists(m_PaletteFileName))
					{
						File.Copy(file, m_PaletteFileName, true);
					}
				}
				else
				{
					Directory.CreateDirectory(folder);
					File.Copy(file, m_PaletteFileName, true);
				}

				fs = new FileStream(m_PaletteFileName, FileMode.Open);
				xr = new XmlTextReader(fs);
				xr.XmlResolver = null;

				ds.ReadXml(xr);

				xr.Close();
				fs.Close();

				// A file without a Palette table gives null here; the loop's Rows access then
				// throws, and the catch rewraps the error.
				DataTable dt = ds.Tables["Palette"];

				for (int n = 0; n < dt.Rows.Count; n++)
				{
					DataRow dr = dt.Rows[n];

					string objName = dr["F_Object"].ToString();
					string colName = dr["F_Color"].ToString();
					// Colour channels must lie between 0 and 255; Convert.ToByte throws
					// OverflowException for a value such as 256.
					byte red = Convert.ToByte(dr["F_R"]);
					byte green = Convert.ToByte(dr["F_G"]);
					byte blue = Convert.ToByte(dr["F_B"]);
					// The style is matched by enum member name and is case-sensitive: "Dash" gives
					// DashStyle.Dash, while "dash" or an unknown name throws ArgumentException.
					DashStyle style = (DashStyle)(Enum.Parse(typeof(DashStyle), dr["F_Style"].ToString()));
					float width = Convert.ToSingle(dr["F_Width"]);
					float displayW = Convert.ToSingle(dr["F_DisplayWidth"]);

					//属性パレットを追加
					SYRALIO.Palette palette = new SYRALIO.Palette(objName, red, green, blue, style, width, displayW);
					m_Palettes.Add(palette);
				}
			}
			catch (Exception ex)
			{
				throw new ApplicationException(ex.Message);
			}
			finally
			{
				if (ds != null) ds.Dispose();
				if (xr != null && xr.ReadState != ReadState.Closed) xr.Close();
				if (fs != null) fs.Close();
			}
		}

		/// <summary>
		/// RebarFactoryのバーサイズ変更機能で編集したBarShapeの設定を読込む
		/// </summary>
		public void ReadParameter()
		{
			// Shapes whose items are absent from the file keep their current values, and the file
			// is seeded from the startup copy in the same way as CopyBaseInfo.
			DataSet ds = null;
			DataTable dt = null;
			FileStream fs = null;
			XmlTextReader xr = null;

			try
			{
				ds = new DataSet("Rbf");

				string folder = Path.GetDirectoryName(m_ParameterFileName);
				string file = Application.StartupPath + "\\Parameter.xml";

				if (Directory.Exists(folder))
				{
					if (!File.Exists(m_ParameterFileName))
					{
						File.Copy(file, m_ParameterFileName, true);
					}
				}
				else
				{
					Directory.CreateDirectory(folder);
					File.Copy(file, m_ParameterFileName, true);
				}

				fs = new FileStream(m_ParameterFileName, FileMode.Open);
				xr = new XmlTextReader(fs);
				xr.XmlResolver = null;

				ds.ReadXml(xr);

				xr.Close();
				fs.Close();

				// Only F_Item and F_Value are read; the F_Name, F_Show and F_Order columns written
				// by WriteParameter are ignored here.
				dt = ds.Tables["Parameter"];

				for (int n = 0; n < dt.Rows.Count; n++)
				{
					DataRow dr = dt.Rows[n];

					string name = dr["F_Item"].ToString();
					string value = dr["F_Value"].ToString();

					// Matching is exact and case-sensitive, so BarShapeD13 updates m_ShapeD13,
					// while barShapeD13 or any other item is skipped.
					if (name == "BarShapeD10")
						m_ShapeD10 = GetBarShape(value, SYRALIO.PointShapeEnum.Rectangle);
					else if (name == "BarShapeD13")
						m_ShapeD13 = GetBarShape(value, SYRALIO.PointShapeEnum.Rectangle);
					else if (name == "BarShapeD16")
						m_ShapeD16 = GetBarShape(value, SYRALIO.PointShapeEnum.Rectangle);
					else if (name == "BarShapeD19")
						m_ShapeD19 = GetBarShape(value, SYRALIO.PointShapeEnum.Rectangle);
					else if (name == "BarShapeD22")
						m_ShapeD22 = GetBarShape(value, SYRALIO.PointShapeEnum.Rectangle);
					else if (name == "BarShapeD25")
						m_ShapeD25 = GetBarShape(value, SYRALIO.PointShapeEnum.Rectangle);
				}
			}
			catch (Exception ex)
			{
				throw new ApplicationException(ex.Message);
			}
			finally
			{
				if (ds != null) ds.Dispose();
				if (xr != null && xr.ReadState != ReadState.Closed) xr.Close();
				if (fs != null) fs.Close();
			}
		}

		/// <summary>
		/// RebarFactoryのバーサイズ変更機能で編集したBarShapeの設定を書き込む
		/// </summary>
		public void WriteParameter()
		{
			// ds and dt are created before the try block, and the empty catch below discards every
			// failure, so the caller gets no sign that a save failed.
			DataSet ds = new DataSet("Rbf");
			DataTable dt = new DataTable("Parameter");
			DataColumn dc = null;
			DataRow dr = null;
			FileStream fs = null;
			XmlTextWriter xw = null;

			try
			{
				dc = new DataColumn("F_Item", typeof(string));
				dt.Columns.Add(dc);
				dc = new DataColumn("F_Name", typeof(string));
				dt.Columns.Add(dc);
				dc = new DataColumn("F_Value", typeof(string));
				dt.Columns.Add(dc);
				dc = new DataColumn("F_Show", typeof(bool));
				dt.Columns.Add(dc);
				dc = new DataColumn("F_Order", typeof(string));
				dt.Columns.Add(dc);

				// F_Order is formatted with three digits, so the six rows get 001 through 006.
				int order = 1;

				dr = dt.NewRow();

				dr["F_Item"] = "BarShapeD10";
				dr["F_Name"] = "D10表記";
				dr["F_Value"] = GetBarShapeString(m_ShapeD10);
				dr["F_Show"] = true;
				dr["F_Order"] = order.ToString("000");

				dt.Rows.Add(dr);

				order += 1;

				dr = dt.NewRow();

				dr["F_Item"] = "BarShapeD13";
				dr["F_Name"] = "D13表記";
				dr["F_Value"] = GetBarShapeString(m_ShapeD13);
				dr["F_Show"] = true;
				dr["F_Order"] = order.ToString("000");

				dt.Rows.Add(dr);

				order += 1;

				dr = dt.NewRow();

				dr["F_Item"] = "BarShapeD16";
				dr["F_Name"] = "D16表記";
				dr["F_Value"] = GetBarShapeString(m_ShapeD16);
				dr["F_Show"] = true;
				dr["F_Order"] = order.ToString("000");

				dt.Rows.Add(dr);

				order += 1;

				dr = dt.NewRow();

				dr["F_Item"] = "BarShapeD19";
				dr["F_Name"] = "D19表記";
				dr["F_Value"] = GetBarShapeString(m_ShapeD19);
				dr["F_Show"] = true;
				dr["F_Order"] = order.ToString("000");

				dt.Rows.Add(dr);

				order += 1;

				dr = dt.NewRow();

				dr["F_Item"] = "BarShapeD22";
				dr["F_Name"] = "D22表記";
				dr["F_Value"] = GetBarShapeString(m_ShapeD22);
				dr["F_Show"] = true;
				dr["F_Order"] = order.ToString("000");

				dt.Rows.Add(dr);

				order += 1;

				dr = dt.NewRow();

				dr["F_Item"] = "BarShapeD25";
				dr["F_Name"] = "D25表記";
				dr["F_Value"] = GetBarShapeString(m_ShapeD25);
				dr["F_Show"] = true;
				dr["F_Order"] = order.ToString("000");

				dt.Rows.Add(dr);

				ds.Tables.Add(dt);

				// The whole parameter file is replaced, so any rows in it other than these six are
				// lost.
				fs = new FileStream(m_ParameterFileName, FileMode.Create);
				xw = new XmlTextWriter(fs, System.Text.Encoding.GetEncoding("Shift-JIS"));
				xw.Formatting = Formatting.Indented;
				xw.WriteStartDocument();
				ds.WriteXml(xw);
				xw.Close();
				fs.Close();
			}
			catch
			{ }
			finally
			{
				if (ds != null) ds.Dispose();
				if (dt != null) dt.Dispose();
				if (dc != null) dc.Dispose();
				if (xw != null && xw.WriteState != WriteState.Closed) xw.Close();
				if (fs != null) fs.Close();
			}
		}

		public void ReadConfig()
		{
			// Loads settings from row 0 of the Config table, and layout options from an optional
			// Parameter table in the same file. Any failure is swallowed, including a file with no
			// Config table, and the fields assigned before the failure are kept.
			DataSet ds = null;
			FileStream fs = null;
			XmlTextReader xr = null;

			try
			{
				ds = new DataSet("Rbf");

				//不正防止対策
				string folder = Path.GetDirectoryName(m_ConfigFileName);
				string file = Application.StartupPath + "\\Config.xml";

				if (Directory.Exists(folder))
				{
					if (!File.Exists(m_ConfigFileName))
					{
						File.Copy(file, m_ConfigFileName, true);
					}
					else
					{
						DateTime timeLast = File.GetLastWriteTime(m_ConfigFileName);

						// Sets m_IsFraud when the last write time is at least one whole day later
						// than the current clock. TimeSpan.Days truncates toward zero, so a stamp
						// 30 hours ahead gives -1 and sets the flag, while one 20 hours ahead
						// gives 0 and does not. This method only ever sets the flag to true.
						if ((DateTime.Now - timeLast).Days <= -1) m_IsFraud = true;
					}
				}
				else
				{
					Directory.CreateDirectory(folder);
					File.Copy(file, m_ConfigFileName, true);
				}

				//ファイル確認
				fs = new FileStream(m_ConfigFileName, FileMode.Open);
				xr = new XmlTextReader(fs);
				xr.XmlResolver = null;

				ds.ReadXml(xr);

				xr.Close();
				fs.Close();

				// Only row 0 is read, and any other rows are ignored.
				if (ds.Tables["Config"].Rows.Count > 0)
				{
					//会社名
					if (ds.Tables["Config"].Columns.Contains("F_CompanyName"))
					{
						// The Contains check covers files written without this column, and the
						// DBNull check covers a column with no value in row 0; in both cases the
						// field stays unchanged.
						if (!(ds.Tables["Config"].Rows[0]["F_CompanyName"] == DBNull.Value))
							m_CompanyName = ds.Tables["Config"].Rows[0]["F_CompanyName"].ToString();
					}

					//会社住所
					if (ds.Tables["Config"].Columns.Contains("F_CompanyAddress"))
					{
						if (!(ds.Tables["Config"].Rows[0]["F_CompanyAddress"] == DBNull.Value))
							m_CompanyAddress = ds.Tables["Config"].Rows[0]["F_CompanyAddress"].ToString();
					}

					//会社代表番号
					if (ds.Tables["Config"].Columns.Contains("F_CompanyPhone"))
					{
						if (!(ds.Tables["Config"].Rows[0]["F_CompanyPhone"] == DBNull.Value))
							m_CompanyPhone = ds.Tables["Config"].Rows[0]["F_CompanyPhone"].ToString();
					}

					//会社ＵＲＬ
					if (ds.Tables["Config"].Columns.Contains("F_CompanyUrl"))
					{
						if (!(ds.Tables["Config"].Rows[0]["F_CompanyUrl"] == DBNull.Value))
							m_CompanyUrl = ds.Tables["Config"].Rows[0]["F_CompanyUrl"].ToString();
					}

					//ユーザ名
					if (ds.Tables["Config"].Columns.Contains("F_UserName"))
					{
						if (!(ds.Tables["Config"].Rows[0]["F_UserName"] == DBNull.Value))
							m_UserName = ds.Tables["Config"].Rows[0]["F_UserName"].ToString();
					}

					//作業フォルダ
					if (ds.Tables["Config"].Columns.Contains("F_JobFolder"))
					{
						if (!(ds.Tables["Config"].Rows[0]["F_JobFolder"] == DBNull.Value))
							m_JobFolder = ds.Tables["Config"].Rows[0]["F_JobFolder"].ToString();
					}

					//テンプレートフォルダ
					if (ds.Tables["Config"].Columns.Contains("F_TemplateFolder"))
					{
						if (!(ds.Tables["Config"].Rows[0]["F_TemplateFolder"] == DBNull.Value))
							m_TemplateFolder = ds.Tables["Config"].Rows[0]["F_TemplateFolder"].ToString();
					}

					//リストフォルダ
					if (ds.Tables["Config"].Columns.Contains("F_TableFolder"))
					{
						if (!(ds.Tables["Config"].Rows[0]["F_TableFolder"] == DBNull.Value))
							m_TableFolder = ds.Tables["Config"].Rows[0]["F_TableFolder"].ToString();
					}

					//データベース
					if (ds.Tables["Config"].Columns.Contains("F_Db"))
					{
						if (!(ds.Tables["Config"].Rows[0]["F_Db"] == DBNull.Value))
							m_Db = ds.Tables["Config"].Rows[0]["F_Db"].ToString();
					}

					//最近使用ファイル
					if (ds.Tables["Config"].Columns.Contains("F_RecentFile2"))
					{
						// Recent files are added in the order 2, 1, 0, each only if it still
						// exists on disk and is not already listed. m_RecentFiles is not cleared
						// here, so any entries already in it stay ahead of these.
						if (!(ds.Tables["Config"].Rows[0]["F_RecentFile2"] == DBNull.Value))
						{
							string file2 = ds.Tables["Config"].Rows[0]["F_RecentFile2"].ToString();
							if (File.Exists(file2) && !m_RecentFiles.Contains(file2)) m_RecentFiles.Add(file2);
						}
					}

					//最近使用ファイル
					if (ds.Tables["Config"].Columns.Contains("F_RecentFile1"))
					{
						if (!(ds.Tables["Config"].Rows[0]["F_RecentFile1"] == DBNull.Value))
						{
							string file1 = ds.Tables["Config"].Rows[0]["F_RecentFile1"].ToString();
							if (File.Exists(file1) && !m_RecentFiles.Contains(file1)) m_RecentFiles.Add(file1);
						}
					}

					//最近使用ファイル
					if (ds.Tables["Config"].Columns.Contains("F_RecentFile0"))
					{
						if (!(ds.Tables["Config"].Rows[0]["F_RecentFile0"] == DBNull.Value))
						{
							string file0 = ds.Tables["Config"].Rows[0]["F_RecentFile0"].ToString();
							if (File.Exists(file0) && !m_RecentFiles.Contains(file0)) m_RecentFiles.Add(file0);
						}
					}

					//最近使用出力フォルダ
					if (ds.Tables["Config"].Columns.Contains("F_RecentOutputFolder"))
					{
						if (!(ds.Tables["Config"].Rows[0]["F_RecentOutputFolder"] == DBNull.Value))
						{
							string recentFolder = ds.Tables["Config"].Rows[0]["F_RecentOutputFolder"].ToString();
							// The output folder is taken only if it still exists; otherwise the
							// earlier value remains.
							if (Directory.Exists(recentFolder)) m_RecentOutputFolder = recentFolder;
						}
					}
				}

				// In each m_Unit array, indexes 0 to 5 stand for BeamH, BeamV, BaseH, BaseV,
				// IntegratedH and IntegratedV, in that order.
				if (ds.Tables.Contains("Parameter") && ds.Tables["Parameter"].Rows.Count > 0)
				{
					DataTable dt = ds.Tables["Parameter"];

					for (int n = 0; n < dt.Rows.Count; n++)
					{
						string name = dt.Rows[n]["F_Item"].ToString();
						string value = dt.Rows[n]["F_Value"].ToString();

						// An item BaseVLengthMin with value 1200 sets m_UnitLengthMin[3] to 1200.
						// Convert.ToBoolean accepts only True or False, in any case, and
						// Convert.ToSingle follows the current culture. A value that either one
						// rejects throws, and the empty catch then stops the remaining rows from
						// being read.
						if (name == "BeamHLayout")
							m_UnitLayout[0] = Convert.ToBoolean(value);
						else if (name == "BeamVLayout")
							m_UnitLayout[1] = Convert.ToBoolean(value);
						else if (name == "BaseHLayout")
							m_UnitLayout[2] = Convert.ToBoolean(value);
						else if (name == "BaseVLayout")
							m_UnitLayout[3] = Convert.ToBoolean(value);
						else if (name == "IntegratedHLayout")
							m_UnitLayout[4] = Convert.ToBoolean(value);
						else if (name == "IntegratedVLayout")
							m_UnitLayout[5] = Convert.ToBoolean(value);
						else if (name == "BeamHStart")
							m_UnitStart[0] = value;
						else if (name == "BeamVStart")
							m_UnitStart[1] = value;
						else if (name == "BaseHStart")
							m_UnitStart[2] = value;
						else if (name == "BaseVStart")
							m_UnitStart[3] = value;
						else if (name == "IntegratedHStart")
							m_UnitStart[4] = value;
						else if (name == "IntegratedVStart")
							m_UnitStart[5] = value;
						else if (name == "BeamHMethod")
							m_UnitMethod[0] = value;
						else if (name == "BeamVMethod")
							m_UnitMethod[1] = value;
						else if (name == "BaseHMethod")
							m_UnitMethod[2] = value;
						else if (name == "BaseVMethod")
							m_UnitMethod[3] = value;
						else if (name == "IntegratedHMethod")
							m_UnitMethod[4] = value;
						else if (name == "IntegratedVMethod")
							m_UnitMethod[5] = value;
						else if (name == "BeamHLengthMin")
							m_UnitLengthMin[0] = Convert.ToSingle(value);
						else if (name == "BeamVLengthMin")
							m_UnitLengthMin[1] = Convert.ToSingle(value);
						else if (name == "BaseHLengthMin")
							m_UnitLengthMin[2] = Convert.ToSingle(value);
						else if (name == "BaseVLengthMin")
							m_UnitLengthMin[3] = Convert.ToSingle(value);
						else if (name == "IntegratedHLengthMin")
							m_UnitLengthMin[4] = Convert.ToSingle(value);
						else if (name == "IntegratedVLengthMin")
							m_UnitLengthMin[5] = Convert.ToSingle(value);
						else if (name == "BeamHLengthMax")
							m_UnitLengthMax[0] = Convert.ToSingle(value);
						else if (name == "BeamVLengthMax")
							m_UnitLengthMax[1] = Convert.ToSingle(value);
						else if (name == "BaseHLengthMax")
							m_UnitLengthMax[2] = Convert.ToSingle(value);
						else if (name == "BaseVLengthMax")
							m_UnitLengthMax[3] = Convert.ToSingle(value);
						else if (name == "IntegratedHLengthMax")
							m_UnitLengthMax[4] = Convert.ToSingle(value);
						else if (name == "IntegratedVLengthMax")
							m_UnitLengthMax[5] = Convert.ToSingle(value);
						else if (name == "BeamHCrossClearance")
							m_UnitCrossClearance[0] = Convert.ToSingle(value);
						else if (name == "BeamVCrossClearance")
							m_UnitCrossClearance[1] = Convert.ToSingle(value);
						else if (name == "BaseHCrossClearance")
							m_UnitCrossClearance[2] = Convert.ToSingle(value);
						else if (name == "BaseVCrossClearance")
							m_UnitCrossClearance[3] = Convert.ToSingle(value);
						else if (name == "IntegratedHCrossClearance")
							m_UnitCrossClearance[4] = Convert.ToSingle(value);
						else if (name == "IntegratedVCrossClearance")
							m_UnitCrossClearance[5] = Convert.ToSingle(value);
					}
				}
			}
			catch
			{ }
			finally
			{
				if (ds != null) ds.Dispose();
				if (xr != null && xr.ReadState != ReadState.Closed) xr.Close();
				if (fs != null) fs.Close();
			}
		}
	}
}
