/*
 * Settings are saved to and loaded from three XML files, and drawing positions are turned into
 * text labels, with a set of small string, array, rounding and path helpers. The config, setup and
 * profile files are each written by building a DataSet named Rbf with one table, filling one row
 * from the m_ fields, and writing it as indented Shift-JIS XML. The setup and profile files are
 * also read back: their Read methods load the XML and copy columns from the first row into the
 * same fields, using the same table and column names the Write methods produce. Location labels
 * come from GetNearBaseLine, which finds the nearest named base line on each axis of a
 * DrawingPanel; the point, line and polygon methods build on it. Read and write methods swallow
 * every exception, while the delete and image methods rethrow failures as ApplicationException
 * carrying only the message.
 */
namespace RebarFactory
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Text;
    using System.Windows.Forms;
    using System.Xml;

    public partial class Rbf : System.IDisposable
    {
        /// <summary>
        /// Builds a Config table with one row of company, user, folder and recent-file values and a
        /// Parameter table of name/value rows, then writes both to m_ConfigFileName. Nothing is
        /// written until both tables are complete, so an exception while building them, for example
        /// a unit array with fewer than six elements, leaves any existing file untouched. The empty
        /// catch means the caller gets no indication that the write failed.
        /// </summary>
        public void WriteConfig()
        {
            DataSet ds = null;
            DataTable dtConfig = null;
            DataTable dtParameter = null;
            DataColumn dc = null;
            DataRow dr = null;
            FileStream fs = null;
            XmlTextWriter xw = null;
            try
            {
                ds = new DataSet("Rbf");

                //config
                dtConfig = new DataTable("Config");
                dc = new DataColumn("F_CompanyName", typeof(string));
                dtConfig.Columns.Add(dc);
                dc = new DataColumn("F_CompanyAddress", typeof(string));
                dtConfig.Columns.Add(dc);
                dc = new DataColumn("F_CompanyPhone", typeof(string));
                dtConfig.Columns.Add(dc);
                dc = new DataColumn("F_CompanyUrl", typeof(string));
                dtConfig.Columns.Add(dc);
                dc = new DataColumn("F_UserName", typeof(string));
                dtConfig.Columns.Add(dc);
                dc = new DataColumn("F_JobFolder", typeof(string));
                dtConfig.Columns.Add(dc);
                dc = new DataColumn("F_TemplateFolder", typeof(string));
                dtConfig.Columns.Add(dc);
                dc = new DataColumn("F_TableFolder", typeof(string));
                dtConfig.Columns.Add(dc);
                dc = new DataColumn("F_Db", typeof(string));
                dtConfig.Columns.Add(dc);
                dc = new DataColumn("F_RecentFile0", typeof(string));
                dtConfig.Columns.Add(dc);
                dc = new DataColumn("F_RecentFile1", typeof(string));
                dtConfig.Columns.Add(dc);
                dc = new DataColumn("F_RecentFile2", typeof(string));
                dtConfig.Columns.Add(dc);
                dc = new DataColumn("F_RecentOutputFolder", typeof(string));
                dtConfig.Columns.Add(dc);

                // Parameter holds one row per setting, with the setting name in F_Item and its
                // value in F_Value, instead of one column per setting.
                dtParameter = new DataTable("Parameter");
                dc = new DataColumn("F_Item", typeof(string));
                dtParameter.Columns.Add(dc);
                dc = new DataColumn("F_Value", typeof(string));
                dtParameter.Columns.Add(dc);

                // Config always has exactly one row.
                dr = dtConfig.NewRow();
                dr["F_CompanyName"] = m_CompanyName;
                dr["F_CompanyAddress"] = m_CompanyAddress;
                dr["F_CompanyPhone"] = m_CompanyPhone;
                dr["F_CompanyUrl"] = m_CompanyUrl;
                dr["F_UserName"] = m_UserName;
                dr["F_JobFolder"] = m_JobFolder;
                dr["F_TemplateFolder"] = m_TemplateFolder;
                dr["F_TableFolder"] = m_TableFolder;
                dr["F_Db"] = m_Db;
                // The newest recent file is taken as the last list entry and is stored first. With
                // [a, b, c, d], F_RecentFile0 = d, F_RecentFile1 = c and F_RecentFile2 = b, and a
                // is not saved. Slots with no entry stay DBNull, and DataSet.WriteXml leaves null
                // columns out of the row element.
                if (m_RecentFiles.Count > 0)
                    dr["F_RecentFile0"] = m_RecentFiles[m_RecentFiles.Count - 1];
                if (m_RecentFiles.Count > 1)
                    dr["F_RecentFile1"] = m_RecentFiles[m_RecentFiles.Count - 2];
                if (m_RecentFiles.Count > 2)
                    dr["F_RecentFile2"] = m_RecentFiles[m_RecentFiles.Count - 3];
                // A recent output folder that no longer exists on disk is saved as an empty
                // string, so the next load does not point at a missing folder.
                if (Directory.Exists(m_RecentOutputFolder))
                    dr["F_RecentOutputFolder"] = m_RecentOutputFolder;
                else
                    dr["F_RecentOutputFolder"] = string.Empty;
                dtConfig.Rows.Add(dr);

                // Each of the five unit arrays contributes six rows in a fixed index order: 0
                // BeamH, 1 BeamV, 2 BaseH, 3 BaseV, 4 IntegratedH, 5 IntegratedV. The item names
                // are the keys a reader must match, so renaming one changes the file format.
                dr = dtParameter.NewRow();
                dr["F_Item"] = "BeamHLayout";
                dr["F_Value"] = m_UnitLayout[0];
                dtParameter.Rows.Add(dr);
                dr = dtParameter.NewRow();
                dr["F_Item"] = "BeamVLayout";
                dr["F_Value"] = m_UnitLayout[1];
                dtParameter.Rows.Add(dr);
                dr = dtParameter.NewRow();
                dr["F_Item"] = "BaseHLayout";
                dr["F_Value"] = m_UnitLayout[2];
                dtParameter.Rows.Add(dr);
                dr = dtParameter.NewRow();
                dr["F_Item"] = "BaseVLayout";
                dr["F_Value"] = m_UnitLayout[3];
                dtParameter.Rows.Add(dr);
                dr = dtParameter.NewRow();
                dr["F_Item"] = "IntegratedHLayout";
                dr["F_Value"] = m_UnitLayout[4];
                dtParameter.Rows.Add(dr);
                dr = dtParameter.NewRow();
                dr["F_Item"] = "IntegratedVLayout";
                dr["F_Value"] = m_UnitLayout[5];
                dtParameter.Rows.Add(dr);
                dr = dtParameter.NewRow();
                dr["F_Item"] = "BeamHStart";
                dr["F_Value"] = m_UnitStart[0];
                dtParameter.Rows.Add(dr);
                dr = dtParameter.NewRow();
                dr["F_Item"] = "BeamVStart";
                dr["F_Value"] = m_UnitStart[1];
                dtParameter.Rows.Add(dr);
                dr = dtParameter.NewRow();
                dr["F_Item"] = "BaseHStart";
                dr["F_Value"] = m_UnitStart[2];
                dtParameter.Rows.Add(dr);
                dr = dtParameter.NewRow();
                dr["F_Item"] = "BaseVStart";
                dr["F_Value"] = m_UnitStart[3];
                dtParameter.Rows.Add(dr);
                dr = dtParameter.NewRow();
                dr["F_Item"] = "IntegratedHStart";
                dr["F_Value"] = m_UnitStart[4];
                dtParameter.Rows.Add(dr);
                dr = dtParameter.NewRow();
                dr["F_Item"] = "IntegratedVStart";
                dr["F_Value"] = m_UnitStart[5];
                dtParameter.Rows.Add(dr);
                dr = dtParameter.NewRow();
                dr["F_Item"] = "BeamHMethod";
                dr["F_Value"] = m_UnitMethod[0];
                dtParameter.Rows.Add(dr);
                dr = dtParameter.NewRow();
                dr["F_Item"] = "BeamVMethod";
                dr["F_Value"] = m_UnitMethod[1];
                dtParameter.Rows.Add(dr);
                dr = dtParameter.NewRow();
                dr["F_Item"] = "BaseHMethod";
                dr["F_Value"] = m_UnitMethod[2];
                dtParameter.Rows.Add(dr);
                dr = dtParameter.NewRow();
                dr["F_Item"] = "BaseVMethod";
                dr["F_Value"] = m_UnitMethod[3];
                dtParameter.Rows.Add(dr);
                dr = dtParameter.NewRow();
                dr["F_Item"] = "IntegratedHMethod";
                dr["F_Value"] = m_UnitMethod[4];
                dtParameter.Rows.Add(dr);
                dr = dtParameter.NewRow();
                dr["F_Item"] = "IntegratedVMethod";
                dr["F_Value"] = m_UnitMethod[5];
                dtParameter.Rows.Add(dr);
                // The length minimum, length maximum and cross clearance rows follow the same
                // six-index layout as the layout, start and method rows above.
                dr = dtParameter.NewRow();
                dr["F_Item"] = "BeamHLengthMin";
                dr["F_Value"] = m_UnitLengthMin[0];
                dtParameter.Rows.Add(dr);
                dr = dtParameter.NewRow();
                dr["F_Item"] = "BeamVLengthMin";
                dr["F_Value"] = m_UnitLengthMin[1];
                dtParameter.Rows.Add(dr);
                dr = dtParameter.NewRow();
                dr["F_Item"] = "BaseHLengthMin";
                dr["F_Value"] = m_UnitLengthMin[2];
                dtParameter.Rows.Add(dr);
                dr = dtParameter.NewRow();
                dr["F_Item"] = "BaseVLengthMin";
                dr["F_Value"] = m_UnitLengthMin[3];
                dtParameter.Rows.Add(dr);
                dr = dtParameter.NewRow();
                dr["F_Item"] = "IntegratedHLengthMin";
                dr["F_Value"] = m_UnitLengthMin[4];
                dtParameter.Rows.Add(dr);
                dr = dtParameter.NewRow();
                dr["F_Item"] = "IntegratedVLengthMin";
                dr["F_Value"] = m_UnitLengthMin[5];
                dtParameter.Rows.Add(dr);
                dr = dtParameter.NewRow();
                dr["F_Item"] = "BeamHLengthMax";
                dr["F_Value"] = m_UnitLengthMax[0];
                dtParameter.Rows.Add(dr);
                dr = dtParameter.NewRow();
                dr["F_Item"] = "BeamVLengthMax";
                dr["F_Value"] = m_UnitLengthMax[1];
                dtParameter.Rows.Add(dr);
                dr = dtParameter.NewRow();
                dr["F_Item"] = "BaseHLengthMax";
                dr["F_Value"] = m_UnitLengthMax[2];
                dtParameter.Rows.Add(dr);
                dr = dtParameter.NewRow();
                dr["F_Item"] = "BaseVLengthMax";
                dr["F_Value"] = m_UnitLengthMax[3];
                dtParameter.Rows.Add(dr);
                dr = dtParameter.NewRow();
                dr["F_Item"] = "IntegratedHLengthMax";
                dr["F_Value"] = m_UnitLengthMax[4];
                dtParameter.Rows.Add(dr);
                dr = dtParameter.NewRow();
                dr["F_Item"] = "IntegratedVLengthMax";
                dr["F_Value"] = m_UnitLengthMax[5];
                dtParameter.Rows.Add(dr);
                dr = dtParameter.NewRow();
                dr["F_Item"] = "BeamHCrossClearance";
                dr["F_Value"] = m_UnitCrossClearance[0];
                dtParameter.Rows.Add(dr);
                dr = dtParameter.NewRow();
                dr["F_Item"] = "BeamVCrossClearance";
                dr["F_Value"] = m_UnitCrossClearance[1];
                dtParameter.Rows.Add(dr);
                dr = dtParameter.NewRow();
                dr["F_Item"] = "BaseHCrossClearance";
                dr["F_Value"] = m_UnitCrossClearance[2];
                dtParameter.Rows.Add(dr);
                dr = dtParameter.NewRow();
                dr["F_Item"] = "BaseVCrossClearance";
                dr["F_Value"] = m_UnitCrossClearance[3];
                dtParameter.Rows.Add(dr);
                dr = dtParameter.NewRow();
                dr["F_Item"] = "IntegratedHCrossClearance";
                dr["F_Value"] = m_UnitCrossClearance[4];
                dtParameter.Rows.Add(dr);
                dr = dtParameter.NewRow();
                dr["F_Item"] = "IntegratedVCrossClearance";
                dr["F_Value"] = m_UnitCrossClearance[5];
                dtParameter.Rows.Add(dr);

                // The tables are attached only after they are fully built, just before the file is
                // opened.
                ds.Tables.Add(dtConfig);
                ds.Tables.Add(dtParameter);
                // FileMode.Create truncates an existing file. A failure between here and the close
                // can therefore leave a partial or empty config file.
                fs = new FileStream(m_ConfigFileName, FileMode.Create);
                // The encoding passed here sets both the byte encoding and the encoding named in
                // the XML declaration that WriteStartDocument emits.
                xw = new XmlTextWriter(fs, Encoding.GetEncoding("Shift-JIS"));
                xw.Formatting = Formatting.Indented;
                xw.WriteStartDocument();
                // WriteXml writes the DataSet name as the root element, with one child element per
                // row named after its table and one element per non-null column.
                ds.WriteXml(xw);
                xw.Close();
                fs.Close();
            }
            catch
            {
            }
            finally
            {
                // Cleanup runs on both success and failure. The writer is closed only if it is
                // still open, and closing the stream again after a successful close has no further
                // effect.
                if (ds != null)
                    ds.Dispose();
                if (dtConfig != null)
                    dtConfig.Dispose();
                if (dc != null)
                    dc.Dispose();
                if (xw != null)
                    if (xw.WriteState != WriteState.Closed)
                        xw.Close();
                if (fs != null)
                    fs.Close();
            }
        }

        /// <summary>
        /// Loads the setup fields from m_SetupFileName, or seeds the file from Setup.xml in the
        /// application startup folder on first run. When the file is seeded, no values are read
        /// from it, so the fields keep their current values until the next call. All exceptions,
        /// including a missing source file or a missing Setup table, are swallowed.
        /// </summary>
        public static void ReadSetup()
        {
            DataSet ds = null;
            DataTable dt = null;
            FileStream fs = null;
            XmlTextReader xr = null;
            try
            {
                ds = new DataSet("Rbf");

                //Location       
                string folderName = Path.GetDirectoryName(m_SetupFileName);
                // The seed file is always looked up next to the running executable, whatever
                // folder holds m_SetupFileName.
                string srcFileName = Application.StartupPath + "\\Setup.xml";
                // Three cases are handled: folder and file both exist, so the file is read; the
                // folder exists without the file, so it is copied in; or the folder is missing, so
                // it is created and then the file is copied in.
                if (Directory.Exists(folderName))
                {
                    if (File.Exists(m_SetupFileName))
                    {
                        fs = new FileStream(m_SetupFileName, FileMode.Open);
                        xr = new XmlTextReader(fs);
                        // With a null resolver, DTDs and other external resources named in the
                        // file are not fetched.
                        xr.XmlResolver = null;
                        ds.ReadXml(xr);
                        xr.Close();
                        fs.Close();

                        //setup
                        dt = ds.Tables["Setup"];
                        // Only the first row is used. A column that is missing or null leaves its
                        // field at its previous value instead of clearing it.
                        if (dt.Rows.Count > 0)
                        {
                            if (dt.Columns.Contains("F_SetupDate"))
                                if (dt.Rows[0]["F_SetupDate"] != DBNull.Value)
                                    m_SetupDate = dt.Rows[0]["F_SetupDate"].ToString();
                            if (dt.Columns.Contains("F_SetupPath"))
                                if (dt.Rows[0]["F_SetupPath"] != DBNull.Value)
                                    m_SetupPath = dt.Rows[0]["F_SetupPath"].ToString();
                            if (dt.Columns.Contains("F_SerialCode"))
                                if (dt.Rows[0]["F_SerialCode"] != DBNull.Value)
                                    m_SerialCode = dt.Rows[0]["F_SerialCode"].ToString();
                            if (dt.Columns.Contains("F_LicenseKey"))
                                if (dt.Rows[0]["F_LicenseKey"] != DBNull.Value)
                                    m_LicenseKey = dt.Rows[0]["F_LicenseKey"].ToString();
                        }
                    }
                    else
                    {
                        // The copy overwrites, but this branch runs only when the file is absent.
                        File.Copy(srcFileName, m_SetupFileName, true);
                    }
                }
                else
                {
                    // CreateDirectory creates any missing parent folders as well.
                    Directory.CreateDirectory(folderName);
                    File.Copy(srcFileName, m_SetupFileName, true);
                }
            }
            catch 
            {
            }
            finally
            {
                if (ds != null)
                    ds.Dispose();
                if (dt != null)
                    dt.Dispose();
                if (xr != null)
                    if (xr.ReadState != ReadState.Closed)
                        xr.Close();
                if (fs != null)
                    fs.Close();
            }
        }

        /// <summary>
        /// Writes the four setup fields as a single Setup row, the shape ReadSetup expects. Unlike
        /// WriteProfile, it does not create the target folder. If the folder is missing, opening
        /// the stream throws, the empty catch absorbs it, and nothing is written.
        /// </summary>
        public static void WriteSetup()
        {
            DataSet ds = new DataSet("Rbf");
            DataTable dt = new DataTable("Setup");
            DataColumn dc = null;
            DataRow dr = null;
            FileStream fs = null;
            XmlTextWriter xw = null;
            try
            {
                //Setup
                dc = new DataColumn("F_SetupDate", typeof(string));
                dt.Columns.Add(dc);
                dc = new DataColumn("F_SetupPath", typeof(string));
                dt.Columns.Add(dc);
                dc = new DataColumn("F_SerialCode", typeof(string));
                dt.Columns.Add(dc);
                dc = new DataColumn("F_LicenseKey", typeof(string));
                dt.Columns.Add(dc);

                dr = dt.NewRow();
                dr["F_SetupDate"] = m_SetupDate;
                dr["F_SetupPath"] = m_SetupPath;
                dr["F_SerialCode"] = m_SerialCode;
                dr["F_LicenseKey"] = m_LicenseKey;
                dt.Rows.Add(dr);

                ds.Tables.Add(dt);
                // Opening with FileMode.Create replaces any existing setup file completely.
                fs = new FileStream(m_SetupFileName, FileMode.Create);
                xw = new XmlTextWriter(fs, Encoding.GetEncoding("Shift-JIS"));
                xw.Formatting = Formatting.Indented;
                xw.WriteStartDocument();
                ds.WriteXml(xw);
                xw.Close();
                fs.Close();
            }
            catch 
            {
            }
            finally
            {
                if (ds != null)
                    ds.Dispose();
                if (dt != null)
                    dt.Dispose();
                if (dc != null)
                    dc.Dispose();
                if (xw != null)
                    if (xw.WriteState != WriteState.Closed)
                        xw.Close();
                if (fs != null)
                    fs.Close();
            }
        }

        /// <summary>
        /// Deleting a file that does not exist does nothing. Any other failure, such as the file
        /// being locked, is rethrown.
        /// </summary>
        public static void DeleteSetup()
        {
            try
            {
                if (File.Exists(m_SetupFileName))
                    File.Delete(m_SetupFileName);
            }
            catch (System.Exception e)
            {
                // Only the message is carried over. The original exception type and stack trace
                // are not kept.
                throw new System.ApplicationException(e.Message);
            }
        }

        /// <summary>
        /// Reads F_OfflineCode from the first row of the Profile table in m_ProfileFileName, if the
        /// file exists. When the file, table, row or column is missing, or the value is null,
        /// m_OfflineCode keeps its previous value. Exceptions, including the null table case, are
        /// swallowed.
        /// </summary>
        public static void ReadProfile()
        {
            DataSet ds = null;
            FileStream fs = null;
            XmlTextReader xr = null;
            try
            {
                ds = new DataSet("Rbf");

                //load
                if (File.Exists(m_ProfileFileName))
                {
                    // The reader is given no resolver, so external entities or DTDs in the profile
                    // file are not fetched.
                    fs = new FileStream(m_ProfileFileName, FileMode.Open);
                    xr = new XmlTextReader(fs);
                    xr.XmlResolver = null;
                    ds.ReadXml(xr);
                    xr.Close();
                    fs.Close();

                    //license
                    if (ds.Tables["Profile"].Rows.Count > 0)
                    {
                        // The Contains check keeps a profile without the column from throwing, and
                        // the DBNull check keeps a null value from becoming the text of DBNull.
                        if (ds.Tables["Profile"].Columns.Contains("F_OfflineCode"))
                            if (ds.Tables["Profile"].Rows[0]["F_OfflineCode"] != DBNull.Value)
                                m_OfflineCode = ds.Tables["Profile"].Rows[0]["F_OfflineCode"].ToString();
                    }
                }
            }
            catch 
            {
            }
            finally
            {
                if (ds != null)
                    ds.Dispose();
                if (xr != null)
                    if (xr.ReadState != ReadState.Closed)
                        xr.Close();
                if (fs != null)
                    fs.Close();
            }
        }

        /// <summary>
        /// Saves m_OfflineCode as a one-row Profile table, the shape ReadProfile reads back. The
        /// profile folder is created first if needed. Failures are swallowed, so the caller cannot
        /// tell whether the write succeeded.
        /// </summary>
        public static void WriteProfile()
        {
            DataSet ds = new DataSet("Rbf");
            DataTable dt = new DataTable("Profile");
            DataColumn dc = null;
            DataRow dr = null;
            FileStream fs = null;
            XmlTextWriter xw = null;
            try
            {
                //License
                dc = new DataColumn("F_OfflineCode", typeof(string));
                dt.Columns.Add(dc);

                dr = dt.NewRow();
                dr["F_OfflineCode"] = m_OfflineCode;
                dt.Rows.Add(dr);

                ds.Tables.Add(dt);

                //Check Directory
                string directoryName = Path.GetDirectoryName(m_ProfileFileName);
                // GetDirectoryName gives the folder part of the path, and CreateDirectory also
                // creates any missing parents.
                if (!Directory.Exists(directoryName))
                    Directory.CreateDirectory(directoryName);

                //Save
                fs = new FileStream(m_ProfileFileName, FileMode.Create);
                // Shift-JIS and indentation match the other settings files written here.
                xw = new XmlTextWriter(fs, Encoding.GetEncoding("Shift-JIS"));
                xw.Formatting = Formatting.Indented;
                xw.WriteStartDocument();
                ds.WriteXml(xw);
                xw.Close();
                fs.Close();
            }
            catch 
            {
            }
            finally
            {
                if (ds != null)
                    ds.Dispose();
                if (dt != null)
                    dt.Dispose();
                if (dc != null)
                    dc.Dispose();
                if (xw != null)
                    if (xw.WriteState != WriteState.Closed)
                        xw.Close();
                if (fs != null)
                    fs.Close();
            }
        }

        /// <summary>
        /// Deleting a profile that does not exist does nothing. Other failures are rethrown with
        /// only the original message.
        /// </summary>
        public static void DeleteProfile()
        {
            try
            {
                if (File.Exists(m_ProfileFileName))
                    File.Delete(m_ProfileFileName);
            }
            catch (System.Exception e)
            {
                throw new System.ApplicationException(e.Message);
            }
        }

        /// <summary>
        /// Returns null when the file does not exist, instead of throwing. Any other failure, such
        /// as data that is not a valid image, is rethrown as ApplicationException with the original
        /// message.
        /// </summary>
        public static Image GetImageFromFile(string fileName)
        {
            try
            {
                // Checking first keeps a missing file a normal outcome that the caller must handle
                // as null.
                if (!File.Exists(fileName))
                    return null;

                // Image.FromStream expects its stream to stay open for the life of the Image, so
                // the file is copied into a memory stream that stays with the Image.
                FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                MemoryStream ms = new MemoryStream();
                fs.CopyTo(ms);
                fs.Close();
                ms.Position = 0;
                Image image = Image.FromStream(ms);
                return image;
            }
            catch (System.Exception e)
            {
                // Exceptions are wrapped with the message only, so the original type is not
                // visible to callers.
                throw new System.ApplicationException(e.Message);
            }
        }

        /// <summary>
        /// Delegates to the PointF overload using the object's Point.
        /// </summary>
        public static string GetPointLocation(SYRALIO.DrawingPanel dp, SYRALIO.PointObject pointObj, bool isReverse = false)
        {
            return GetPointLocation(dp, pointObj.Point, isReverse);
        }

        /// <summary>
        /// Joins the X and Y labels from GetNearBaseLine with a comma. For example, a point 300
        /// right of base line X2 and exactly on Y1 gives "X2+300,Y1".
        /// </summary>
        public static string GetPointLocation(SYRALIO.DrawingPanel dp, PointF point, bool isReverse = false)
        {
            string[] nearestLines = GetNearBaseLine(dp, point, isReverse);
            return nearestLines[0] + "," + nearestLines[1];
        }

        /// <summary>
        /// Joins the line's position label and its range label with a hyphen. For example, a
        /// horizontal line on Y1 running from X1 to X3 gives "Y1-X1～X3".
        /// </summary>
        public static string GetLineLocation(SYRALIO.DrawingPanel dp, SYRALIO.LineObject line, bool isReverse = false)
        {
            string position = GetLinePosition(dp, line, isReverse);
            string range = GetLineRange(dp, line, isReverse);
            return position + "-" + range;
        }

        /// <summary>
        /// A horizontal line is located by the Y label of its start point, and any other line by
        /// the X label. Only Start is measured, so a line that is not axis-aligned is placed by
        /// that end alone.
        /// </summary>
        public static string GetLinePosition(SYRALIO.DrawingPanel dp, SYRALIO.LineObject line, bool isReverse)
        {
            string[] nearestLines = GetNearBaseLine(dp, line.Start, isReverse);
            if (line.IsHorizontal)
                return nearestLines[1];
            else
                return nearestLines[0];
        }

        /// <summary>
        /// Labels the span of the line with the base lines nearest its Left and Right points. The X
        /// labels are used for a horizontal line and the Y labels otherwise.
        /// </summary>
        public static string GetLineRange(SYRALIO.DrawingPanel dp, SYRALIO.LineObject line, bool isReverse)
        {
            string[] nearestLinesLeft = GetNearBaseLine(dp, line.Left, isReverse);
            string[] nearestLinesRight = GetNearBaseLine(dp, line.Right, isReverse);
            // In reverse mode the two ends are swapped, so the range reads from the Right point to
            // the Left point, matching the descending base-line order used in that mode.
            if (!isReverse)
            {
                if (line.IsHorizontal)
                    return nearestLinesLeft[0] + "～" + nearestLinesRight[0];
                else
                    return nearestLinesLeft[1] + "～" + nearestLinesRight[1];
            }
            else
            {
                if (line.IsHorizontal)
                    return nearestLinesRight[0] + "～" + nearestLinesLeft[0];
                else
                    return nearestLinesRight[1] + "～" + nearestLinesLeft[1];
            }
        }

        /// <summary>
        /// Returns a two-element array [X label, Y label]. Each label names the nearest named base
        /// line on that axis plus a signed offset rounded to a whole number. An axis with no named
        /// lines gives an empty string.
        /// </summary>
        public static string[] GetNearBaseLine(SYRALIO.DrawingPanel dp, PointF point, bool isReverse = false)
        {
            List<SYRALIO.LineObject> baseLinesX = new List<SYRALIO.LineObject>();
            List<SYRALIO.LineObject> baseLinesY = new List<SYRALIO.LineObject>();
            for (int i = 0; i < dp.BaseLines.Count; i++)
            {
                // Unnamed base lines are skipped. Horizontal lines fix a Y position and are
                // compared on Sy; vertical lines fix an X position and are compared on Sx.
                if (dp.BaseLines[i].Name != string.Empty)
                {
                    SYRALIO.LineObject baseLine = dp.BaseLines[i];
                    if (baseLine.IsHorizontal)
                        baseLinesY.Add(baseLine);
                    else
                        baseLinesX.Add(baseLine);
                }
            }
            // Sorting matters only for ties. The distance test below is strict, so when two lines
            // are equally close, the one that comes first in the sorted order keeps the label.
            SYRALIO.LineSortComparer comparer = new SYRALIO.LineSortComparer();
            if (isReverse)
                comparer.SortOrder = SortOrder.Descending;
            baseLinesX.Sort(comparer);
            baseLinesY.Sort(comparer);

            string nearestNameX = string.Empty;
            string nearestNameY = string.Empty;
            // Starting at float.MaxValue guarantees that the first named line on each axis is
            // accepted.
            float nearestDistanceX = float.MaxValue;
            float nearestDistanceY = float.MaxValue;

            // This loop is a linear scan for the minimum distance, updating the label each time a
            // strictly closer line appears.
            for (int i = 0; i < baseLinesY.Count; i++)
            {
                if (System.Math.Abs(point.Y - baseLinesY[i].Sy) < nearestDistanceY)
                {
                    nearestDistanceY = System.Math.Abs(point.Y - baseLinesY[i].Sy);
                    // An exact match gets the bare name. Otherwise the offset is formatted with
                    // "0", so a point 0.4 past the line still gets a label with "+0" rather than
                    // the bare name.
                    if (point.Y == baseLinesY[i].Sy)
                        nearestNameY = baseLinesY[i].Name;
                    else if (point.Y > baseLinesY[i].Sy)
                    {
                        // Normal mode marks a larger coordinate with "+", and reverse mode flips
                        // the sign. For example, with Y=1300 and a base line at Sy=1000, the label
                        // is "+300" normally and "-300" in reverse.
                        if (!isReverse)
                            nearestNameY = baseLinesY[i].Name + "+" + (point.Y - baseLinesY[i].Sy).ToString("0");
                        else
                            nearestNameY = baseLinesY[i].Name + "-" + (point.Y - baseLinesY[i].Sy).ToString("0");
                    }
                    else
                    {
                        if (!isReverse)
                            nearestNameY = baseLinesY[i].Name + "-" + (baseLinesY[i].Sy - point.Y).ToString("0");
                        else
                            nearestNameY = baseLinesY[i].Name + "+" + (baseLinesY[i].Sy - point.Y).ToString("0");
                    }
                }
            }
            // The X axis follows the same rules as Y, using Sx and point.X. For example, with
            // point.X=2300 and lines at 0 and 2000, the nearest is the one at 2000, labelled with
            // "+300".
            for (int i = 0; i < baseLinesX.Count; i++)
            {
                if (System.Math.Abs(point.X - baseLinesX[i].Sx) < nearestDistanceX)
                {
                    nearestDistanceX = System.Math.Abs(point.X - baseLinesX[i].Sx);
                    if (point.X == baseLinesX[i].Sx)
                        nearestNameX = baseLinesX[i].Name;
                    else if (point.X > baseLinesX[i].Sx)
                    {
                        if (!isReverse)
                            nearestNameX = baseLinesX[i].Name + "+" + (point.X - baseLinesX[i].Sx).ToString("0");
                        else
                            nearestNameX = baseLinesX[i].Name + "-" + (point.X - baseLinesX[i].Sx).ToString("0");
                    }
                    else
                    {
                        if (!isReverse)
                            nearestNameX = baseLinesX[i].Name + "-" + (baseLinesX[i].Sx - point.X).ToString("0");
                        else
                            nearestNameX = baseLinesX[i].Name + "+" + (baseLinesX[i].Sx - point.X).ToString("0");
                    }
                }
            }

            // The X label is always at index 0 and the Y label at index 1; callers depend on this
            // order.
            return new string[] { nearestNameX, nearestNameY };
        }

        /// <summary>
        /// Describes the polygon's bounding extent as two ranges, one along the bottom edge and one
        /// along the left edge, each followed by the suffix 間. An empty string is returned unless
        /// all four sides are set.
        /// </summary>
        public static string GetPolygonLocation(SYRALIO.DrawingPanel dp, SYRALIO.PolygonObject polygon)
        {
            string result = string.Empty;
            // All four sides must be non-null, because the corner coordinates are taken from their
            // Sx and Sy values.
            if (polygon.LeftSide != null && polygon.RightSide != null && polygon.BottomSide != null && polygon.TopSide != null)
            {
                SYRALIO.LineObject lineX = new SYRALIO.LineObject(new PointF(polygon.LeftSide.Sx, polygon.BottomSide.Sy), new PointF(polygon.RightSide.Sx, polygon.BottomSide.Sy));
                SYRALIO.LineObject lineY = new SYRALIO.LineObject(new PointF(polygon.LeftSide.Sx, polygon.BottomSide.Sy), new PointF(polygon.LeftSide.Sx, polygon.TopSide.Sy));
                string rangeX = GetLineRange(dp, lineX, false);
                string rangeY = GetLineRange(dp, lineY, false);
                // Both ranges are built with isReverse false, so this label is always in normal
                // order.
                result = rangeX + "間, " + rangeY + "間";
            }
            return result;
        }

        /// <summary>
        /// Joins the list with "|" and no trailing separator. When isDropDownList is false, a
        /// leading "|" adds an empty first item: ["A","B"] gives "|A|B", or "A|B" for a drop-down
        /// list.
        /// </summary>
        public static string GetFgComboList(List<string> lst, bool isDropDownList)
        {
            StringBuilder sb = new StringBuilder();
            // The leading separator allows the user to leave the choice blank.
            if (!isDropDownList)
                sb.Append("|");
            for (int i = 0; i < lst.Count; i++)
            {
                sb.Append(lst[i]);
                if (i < lst.Count - 1)
                    sb.Append("|");
            }
            return sb.ToString();
        }

        /// <summary>
        /// Builds a "|"-separated list of the distinct values of one column from rows that match
        /// filter, in sort order. A null table returns an empty string. Separators are stored as
        /// list items and concatenated at the end, so the result is the concatenation of lst.
        /// </summary>
        public static string GetFgComboList(DataTable dt, string field, string filter, string sort, bool isDropDownList)
        {
            StringBuilder sb = new StringBuilder();
            if (dt != null)
            {
                List<string> lst = new List<string>();
                // The leading "|" gives an empty first choice when the list is not drop-down only.
                if (!isDropDownList)
                    lst.Add("|");
                // CurrentRows excludes rows marked deleted. A filter or sort that cannot be parsed
                // makes Select throw.
                DataRow[] drs = dt.Select(filter, sort, DataViewRowState.CurrentRows);
                for (int i = 0; i < drs.Length; i++)
                {
                    string fieldValue = drs[i][field].ToString();
                    // A value already in the list is not added again, and neither is the separator
                    // that would follow it. For example, rows A, A, B give "A|B".
                    if (!lst.Contains(fieldValue))
                    {
                        lst.Add(fieldValue);
                        if (i < drs.Length - 1)
                            lst.Add("|");
                    }
                }
                for (int i = 0; i < lst.Count; i++)
                {
                    sb.Append(lst[i]);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Rounds half away from zero. A non-negative decimals value rounds to that many fractional
        /// digits, for example 2.345 with 2 gives 2.35. A negative value rounds to tens, hundreds
        /// and so on.
        /// </summary>
        public static decimal RoundValue(decimal value, int decimals)
        {
            if (decimals >= 0)
            {
                //小数点以下で四捨五入
                return decimal.Round(value, decimals, MidpointRounding.AwayFromZero);
            }
            else
            {
                // For decimals = -2, digits = 2: 1250 / 100 = 12.5, which rounds to 13, and 13 ×
                // 100 = 1300.
                int digits = -decimals;
                decimal na = value / (decimal)System.Math.Pow(10d, digits);
                return decimal.Round(na, 0, MidpointRounding.AwayFromZero) * (decimal)System.Math.Pow(10d, digits);
            }
        }

        /// <summary>
        /// This is the float form of the decimal RoundValue. For non-negative decimals it rounds
        /// through double, so the result can differ from the decimal version when the float value
        /// is not exact.
        /// </summary>
        public static float RoundValue(float value, int decimals)
        {
            if (decimals >= 0)
            {
                //小数点以下で四捨五入
                return (float)System.Math.Round(value, decimals, MidpointRounding.AwayFromZero);
            }
            else
            {
                int digits = -decimals;
                // The negative case divides and rounds in decimal to avoid binary fractions. For
                // example, 1234 with decimals -2 gives 12.34, which rounds to 12, times 100 gives
                // 1200.
                decimal na = (decimal)value / (decimal)System.Math.Pow(10d, digits);
                return (float)(System.Math.Round(na, 0, MidpointRounding.AwayFromZero) * (decimal)System.Math.Pow(10d, digits));
            }
        }

        /// <summary>
        /// Rounds up toward positive infinity at the given number of decimal places. For example,
        /// 1.231 with 2: 1.231 × 100 = 123.1, the ceiling is 124, and 124 / 100 = 1.24. Negative
        /// values move toward zero, so -1.239 gives -1.23.
        /// </summary>
        public static decimal CeilingValue(decimal value, int decimals)
        {
            // A negative decimals value gives a fractional scale. For example, -2 gives 0.01, so
            // 1234 becomes 12.34, rises to 13, and returns 1300.
            decimal digit = (decimal)System.Math.Pow(10, decimals);
            decimal calA = value * digit;
            return System.Math.Ceiling(calA) / digit;
        }

        /// <summary>
        /// The float value is converted to decimal before scaling, so the ceiling is taken on the
        /// decimal value and the result is converted back to float.
        /// </summary>
        public static float CeilingValue(float value, int decimals)
        {
            decimal digit = (decimal)System.Math.Pow(10, decimals);
            decimal calA = (decimal)value * digit;
            return (float)(System.Math.Ceiling(calA) / digit);
        }

        /// <summary>
        /// Returns everything before the last path separator, without a trailing separator. For
        /// example, "C:\jobs\a.xml" gives "C:\jobs".
        /// </summary>
        public static string GetFolderName(string fileName)
        {
            string result = string.Empty;
            // Backslash and slash are both separators. A name with neither returns empty.
            int i = fileName.LastIndexOfAny(new char[] { '\\', '/' });
            if (i != -1)
                result = fileName.Substring(0, i);
            return result;
        }

        /// <summary>
        /// Strips the folder and then cuts at the first dot, not the last. For example,
        /// "C:\x\plan.v2.xml" gives "plan".
        /// </summary>
        public static string GetFileNameWithoutExt(string fileName)
        {
            fileName = Path.GetFileName(fileName);
            // A name that starts with a dot returns an empty string.
            int i = fileName.IndexOf(".");
            if (i != -1)
                return fileName.Substring(0, i);
            else
                return fileName;
        }

        /// <summary>
        /// Returns the text after the last dot, without the dot. For example, "plan.v2.xml" gives
        /// "xml", and a name without a dot gives an empty string.
        /// </summary>
        public static string GetFileExtension(string fileName)
        {
            int i = fileName.LastIndexOf(".");
            if (i != -1)
                return fileName.Substring(i + 1);
            else
                return string.Empty;
        }

        /// <summary>
        /// Returns an existing parent folder, or an empty string. If the last segment has no dot,
        /// it is taken as a folder, and its parent is returned: "C:\jobs\A" gives "C:\jobs". If it
        /// has a dot, it is taken as a file, and the folder two levels up is returned:
        /// "C:\jobs\A\plan.xml" gives "C:\jobs".
        /// </summary>
        public static string GetUpperDirectory(string path)
        {
            int i = path.LastIndexOf("\\");
            if (i != -1)
            {
                string beforeFolder = path.Substring(0, i);
                string afterFolder = path.Substring(i + 1);
                // Only the presence of a dot decides whether the last segment is treated as a
                // file; the disk is not checked. Only backslashes are treated as separators here.
                if (afterFolder.IndexOf(".") == -1)
                {
                    if (Directory.Exists(beforeFolder))
                        return beforeFolder;
                }
                else
                {
                    i = beforeFolder.LastIndexOf("\\");
                    if (i != -1)
                    {
                        string otherFolder = beforeFolder.Substring(0, i);
                        if (Directory.Exists(otherFolder))
                            return otherFolder;
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Joins the strings with "|" and no trailing separator. A null array gives an empty
        /// string, and a null element adds nothing between its separators.
        /// </summary>
        public static string ArrayToString(string[] array)
        {
            StringBuilder sb = new StringBuilder();
            if (array != null)
            {
                for (int i = 0; i < array.Length; i++)
                {
                    sb.Append(array[i]);
                    if (i < array.Length - 1)
                        sb.Append("|");
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Floats are written with the default ToString of the current culture, so reading them
        /// back with float.Parse should use the same culture.
        /// </summary>
        public static string ArrayToString(float[] array)
        {
            StringBuilder sb = new StringBuilder();
            if (array != null)
            {
                for (int i = 0; i < array.Length; i++)
                {
                    sb.Append(array[i].ToString());
                    if (i < array.Length - 1)
                        sb.Append("|");
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Each point is written as "X,Y", and points are joined with "|". For example,
        /// {(1,2),(3,4)} gives "1,2|3,4", which StringToPointfArray reads back.
        /// </summary>
        public static string ArrayToString(PointF[] array)
        {
            StringBuilder sb = new StringBuilder();
            if (array != null)
            {
                for (int i = 0; i < array.Length; i++)
                {
                    sb.Append(array[i].X.ToString() + "," + array[i].Y.ToString());
                    if (i < array.Length - 1)
                        sb.Append("|");
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Uses the same "W,H|W,H" layout as the PointF form. StringToSizeArray reads it back.
        /// </summary>
        public static string ArrayToString(Size[] array)
        {
            StringBuilder sb = new StringBuilder();
            if (array != null)
            {
                for (int i = 0; i < array.Length; i++)
                {
                    sb.Append(array[i].Width.ToString() + "," + array[i].Height.ToString());
                    if (i < array.Length - 1)
                        sb.Append("|");
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Width and height are separated by "|". StringToSizeF accepts either "|" or ",".
        /// </summary>
        public static string SizeToString(SizeF size)
        {
            return size.Width.ToString() + "|" + size.Height.ToString();
        }

        /// <summary>
        /// Splits on "|" when the text contains one, and on "," otherwise. For example, "1,2|3,4"
        /// gives ["1,2","3,4"], and "1,2" gives ["1","2"]. An empty string gives one empty element,
        /// and a null string throws.
        /// </summary>
        public static string[] StringToArray(string s)
        {
            string[] array = null;
            // The "|" check comes first, so a comma inside "|"-separated items is kept.
            if (s.IndexOf('|') != -1)
                array = s.Split('|');
            else
                array = s.Split(',');
            return array;
        }

        /// <summary>
        /// Uses the same separator rule as StringToArray, then parses each item as an int. An empty
        /// item, as from "" or "1||2", makes int.Parse throw FormatException.
        /// </summary>
        public static int[] StringToIntArray(string s)
        {
            string[] array = null;
            if (s.IndexOf('|') != -1)
                array = s.Split('|');
            else
                array = s.Split(',');
            int[] result = new int[array.Length];
            for (int i = 0; i < result.Length; i++)
            {
                // int.Parse uses the current culture and accepts surrounding whitespace.
                result[i] = int.Parse(array[i]);
            }
            return result;
        }

        /// <summary>
        /// Uses the same separator rule, parsing each item as a float in the current culture. It is
        /// meant for the "|"-joined output of ArrayToString(float[]).
        /// </summary>
        public static float[] StringToSingleArray(string s)
        {
            string[] array = null;
            if (s.IndexOf('|') != -1)
                array = s.Split('|');
            else
                array = s.Split(',');
            float[] result = new float[array.Length];
            for (int i = 0; i < result.Length; i++)
            {
                result[i] = float.Parse(array[i]);
            }
            return result;
        }

        /// <summary>
        /// Always splits points on "|" and coordinates on ",". Each item needs at least two parts;
        /// an item like "5" throws IndexOutOfRangeException.
        /// </summary>
        public static PointF[] StringToPointfArray(string s)
        {
            string[] array1 = s.Split('|');
            PointF[] result = new PointF[array1.Length];
            for (int i = 0; i < result.Length; i++)
            {
                // Parts after the second are ignored, so "1,2,3" gives the point (1,2).
                string[] array2 = array1[i].Split(',');
                float x = float.Parse(array2[0]);
                float y = float.Parse(array2[1]);
                result[i] = new PointF(x, y);
            }
            return result;
        }

        /// <summary>
        /// Reads the "W,H|W,H" text from ArrayToString(Size[]). Each item must have two parts that
        /// parse as ints.
        /// </summary>
        public static Size[] StringToSizeArray(string s)
        {
            string[] array1 = s.Split('|');
            Size[] result = new Size[array1.Length];
            for (int i = 0; i < result.Length; i++)
            {
                string[] array2 = array1[i].Split(',');
                int width = int.Parse(array2[0]);
                int height = int.Parse(array2[1]);
                result[i] = new Size(width, height);
            }
            return result;
        }

        /// <summary>
        /// Same layout as StringToSizeArray, parsed as floats into SizeF values.
        /// </summary>
        public static SizeF[] StringToSizefArray(string s)
        {
            string[] array1 = s.Split('|');
            SizeF[] result = new SizeF[array1.Length];
            for (int i = 0; i < result.Length; i++)
            {
                string[] array2 = array1[i].Split(',');
                float width = float.Parse(array2[0]);
                float height = float.Parse(array2[1]);
                result[i] = new SizeF(width, height);
            }
            return result;
        }

        /// <summary>
        /// Accepts "W|H" from SizeToString or "W,H". Only the first two parts are read, and fewer
        /// than two throws IndexOutOfRangeException.
        /// </summary>
        public static SizeF StringToSizeF(string s)
        {
            string[] array = null;
            if (s.IndexOf('|') != -1)
                array = s.Split('|');
            else
                array = s.Split(',');
            float width = float.Parse(array[0]);
            float height = float.Parse(array[1]);
            return new SizeF(width, height);
        }
    }
}
