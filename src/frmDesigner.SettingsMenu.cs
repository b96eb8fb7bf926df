/*
 * These menu handlers of the designer form open settings, job-information, table and image
 * dialogs, then apply what the user confirmed to the shared m_Rbf settings object and the dp
 * drawing surface. Most handlers follow one pattern: build a dialog, show it modally, read its
 * properties only when its Cancel flag is false, and dispose it in finally. Exceptions are caught
 * and shown in a warning message box instead of being propagated. The job-information handler is
 * the longest path: it loads dp.JobInfo into frmInfo, writes confirmed values back to both
 * dp.JobInfo and m_Rbf, asks for a save location when there is no job file, then syncs footing and
 * setting files into the current job folder. Handlers that change the drawing push an undo
 * snapshot first.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Text;
using System.IO.Compression;

using System.Windows.Forms;
using Microsoft.Win32;
using System.IO;
using System.Xml.Serialization;
using OpenTK.Graphics.OpenGL;
using OpenTK;
using OpenTK.Windowing.Common;
using System.ComponentModel.Design;
using SYRALIO;

namespace RebarFactory
{
    public partial class frmDesigner : Form
    {
        /// <summary>
        /// Edits job information and, on OK, stores it in dp.JobInfo and m_Rbf, optionally saves
        /// the job, and brings footing and setting files into the current job folder. Each step
        /// depends on the one before: m_FileName and CurrentJobFolder may be set by the save
        /// prompt, and the file sync that follows uses them.
        /// </summary>
        private void mnuInfo_Click(object sender, EventArgs e)
        {
            // Declared outside the try so that finally can dispose it. It stays null on the early
            // returns and when construction throws, which is why finally checks it for null.
            frmInfo f = null;
            try
            {
                // Precondition: the table folder must exist. Otherwise the handler warns and
                // returns before anything is read or written.
                if (Directory.Exists(m_Rbf.TableFolder) == false)
                {
                    MessageBox.Show("初期設定でﾃｰﾌﾞﾙﾌｫﾙﾀﾞが正しく設定されていません。", Application.ProductName,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // sb collects setting problems. Since the handler returns whenever sb holds text,
                // sb is empty when it is reused below to build the footing name list.
                StringBuilder sb = new StringBuilder();
                if (File.Exists(m_Rbf.BaseInfoFileName) == false)
                {
                    sb.Append("・基本情報ﾌｧｲﾙ「BaseInfo.xml」が見つかりません。\r\n");
                }
                string s = sb.ToString();
                if (s != string.Empty)
                {
                    // The problem report is shown modeless with this form as owner, so it stays
                    // open after the handler returns.
                    frmMessage frm = new frmMessage();
                    frm.Prompt = "設定に不備があります。";
                    frm.Message = s;
                    frm.Owner = this;
                    frm.Show();
                    return;
                }
                // A key present in dp.JobInfo overrides the dialog value. Missing keys fall back
                // as follows: OrderDate to today, Company to m_Rbf.CompanyName, Staff to
                // m_Rbf.UserName, DeliveryDate to today plus ten days. Other missing keys keep
                // frmInfo's own values. A stored value that Convert cannot parse throws, and the
                // catch at the end reports it.
                f = new frmInfo(m_Rbf, dp);
                if (dp.JobInfo.ContainsKey("OrderDate"))
                    f.OrderDate = Convert.ToDateTime(dp.JobInfo["OrderDate"]);
                else
                    f.OrderDate = DateTime.Today;
                if (dp.JobInfo.ContainsKey("OrderNumber"))
                    f.OrderNumber = dp.JobInfo["OrderNumber"].ToString();
                if (dp.JobInfo.ContainsKey("Company"))
                    f.Company = dp.JobInfo["Company"].ToString();
                else
                    f.Company = m_Rbf.CompanyName;
                if (dp.JobInfo.ContainsKey("Staff"))
                    f.Staff = dp.JobInfo["Staff"].ToString();
                else
                    f.Staff = m_Rbf.UserName;
                if (dp.JobInfo.ContainsKey("JobTitle"))
                    f.JobTitle = dp.JobInfo["JobTitle"].ToString();
                if (dp.JobInfo.ContainsKey("CustomerCompany"))
                    f.CustomerCompany = dp.JobInfo["CustomerCompany"].ToString();
                if (dp.JobInfo.ContainsKey("CustomerBranch"))
                    f.CustomerBranch = dp.JobInfo["CustomerBranch"].ToString();
                if (dp.JobInfo.ContainsKey("ContractorCompany"))
                    f.ContractorCompany = dp.JobInfo["ContractorCompany"].ToString();
                if (dp.JobInfo.ContainsKey("BuilderCompany"))
                    f.BuilderCompany = dp.JobInfo["BuilderCompany"].ToString();
                if (dp.JobInfo.ContainsKey("DeliveryPoint"))
                    f.DeliveryPoint = dp.JobInfo["DeliveryPoint"].ToString();
                if (dp.JobInfo.ContainsKey("DeliveryDate"))
                    f.DeliveryDate = Convert.ToDateTime(dp.JobInfo["DeliveryDate"]);
                else
                    f.DeliveryDate = DateTime.Today.AddDays(10);
                if (dp.JobInfo.ContainsKey("Memo"))
                    f.Memo = dp.JobInfo["Memo"].ToString();
                // Both keys must exist. If only one is present, DrawingArea keeps the dialog's
                // value.
                if (dp.JobInfo.ContainsKey("DrawingAreaX") && dp.JobInfo.ContainsKey("DrawingAreaY"))
                {
                    Single x = Convert.ToSingle(dp.JobInfo["DrawingAreaX"]);
                    Single y = Convert.ToSingle(dp.JobInfo["DrawingAreaY"]);
                    f.DrawingArea = new SizeF(x, y);
                }
                if (dp.JobInfo.ContainsKey("GridPitch"))
                    f.GridPitch = Convert.ToSingle(dp.JobInfo["GridPitch"]);
                if (dp.JobInfo.ContainsKey("FootingType"))
                    f.FootingType = dp.JobInfo["FootingType"].ToString();
                if (dp.JobInfo.ContainsKey("FootingTopLevel"))
                    f.FootingTopLevel = Convert.ToSingle(dp.JobInfo["FootingTopLevel"]);
                if (dp.JobInfo.ContainsKey("SettingFile"))
                    f.SettingFile = dp.JobInfo["SettingFile"].ToString();
                // The footing list is taken from the open job file's folder when that file exists,
                // otherwise from CurrentJobFolder. When neither exists, FootingFiles and
                // FootingList are left unset.
                if (File.Exists(m_FileName) || Directory.Exists(m_Rbf.CurrentJobFolder))
                {
                    string folder = string.Empty;
                    if (File.Exists(m_FileName))
                        folder = Path.GetDirectoryName(m_FileName);
                    else
                        folder = m_Rbf.CurrentJobFolder;
                    // GetFiles returns full paths. FootingFiles keeps those paths, and FootingList
                    // joins the names from Rbf.GetFileNameWithoutExt with commas. A comma is added
                    // only before a following entry, so three files give two commas and no
                    // trailing comma.
                    string[] footings = Directory.GetFiles(folder, "*.Footing.xml");
                    for (int i = 0; i < footings.Length; i++)
                    {
                        sb.Append(Rbf.GetFileNameWithoutExt(footings[i]));
                        if (i < footings.Length - 1) sb.Append(",");
                    }
                    f.FootingFiles = footings;
                    f.FootingList = sb.ToString();
                }
                // Shown modally. Nothing below changes state unless the user confirms.
                f.ShowDialog();
                if (f.Cancel == false)
                {
                    // OrderDate is stored as a DateTime, while DeliveryDate is stored as a
                    // "yyyy/MM/dd HH:mm" string. Both are read back above through
                    // Convert.ToDateTime.
                    dp.JobInfo.Set("OrderDate", f.OrderDate);
                    dp.JobInfo.Set("OrderNumber", f.OrderNumber);
                    dp.JobInfo.Set("Company", f.Company);
                    dp.JobInfo.Set("Staff", f.Staff);
                    dp.JobInfo.Set("JobTitle", f.JobTitle);
                    dp.JobInfo.Set("CustomerCompany", f.CustomerCompany);
                    dp.JobInfo.Set("CustomerBranch", f.CustomerBranch);
                    dp.JobInfo.Set("ContractorCompany", f.ContractorCompany);
                    dp.JobInfo.Set("BuilderCompany", f.BuilderCompany);
                    dp.JobInfo.Set("DeliveryPoint", f.DeliveryPoint);
                    dp.JobInfo.Set("DeliveryDate", f.DeliveryDate.ToString("yyyy/MM/dd HH:mm"));
                    dp.JobInfo.Set("Memo", f.Memo);
                    dp.JobInfo.Set("DrawingAreaX", f.DrawingArea.Width);
                    dp.JobInfo.Set("DrawingAreaY", f.DrawingArea.Height);
                    dp.JobInfo.Set("GridPitch", f.GridPitch);
                    dp.JobInfo.Set("FootingType", f.FootingType);
                    dp.JobInfo.Set("FootingTopLevel", f.FootingTopLevel);
                    dp.JobInfo.Set("SettingFile", f.SettingFile);
                    // The base lines are redrawn only when the dialog reports a changed drawing
                    // area.
                    if (f.DrawingAreaChanged)
                        RedrawBaseLine(f.DrawingArea);
                    // The same values are mirrored onto m_Rbf. FootingFolder is refreshed last,
                    // after all the new job values are assigned.
                    m_Rbf.OrderDate = f.OrderDate;
                    m_Rbf.OrderNumber = f.OrderNumber;
                    m_Rbf.Company = f.Company;
                    m_Rbf.Staff = f.Staff;
                    m_Rbf.JobTitle = f.JobTitle;
                    m_Rbf.CustomerCompany = f.CustomerCompany;
                    m_Rbf.CustomerBranch = f.CustomerBranch;
                    m_Rbf.ContractorCompany = f.ContractorCompany;
                    m_Rbf.BuilderCompany = f.BuilderCompany;
                    m_Rbf.DeliveryPoint = f.DeliveryPoint;
                    m_Rbf.DeliveryDate = f.DeliveryDate;
                    m_Rbf.Memo = f.Memo;
                    m_Rbf.DrawingArea = f.DrawingArea;
                    m_Rbf.GridPitch = f.GridPitch;
                    m_Rbf.FootingType = f.FootingType;
                    m_Rbf.FootingTopLevel = f.FootingTopLevel;
                    m_Rbf.SettingFile = f.SettingFile;
                    m_Rbf.FootingFolder = m_Rbf.GetFootingFolder();
                    // With no job file, or with its folder gone, the user is asked to save. If the
                    // user cancels, m_FileName stays unchanged and the folder steps below use
                    // whatever CurrentJobFolder already holds.
                    if (m_FileName == string.Empty ||
                        Directory.Exists(Path.GetDirectoryName(m_FileName)) == false)
                    {
                        sfd.Title = "物件ﾃﾞｰﾀのﾌｫﾙﾀﾞを作成し、ﾃﾞｰﾀを保存して下さい。";
                        if (Directory.Exists(m_Rbf.CurrentJobFolder))
                            sfd.InitialDirectory = m_Rbf.CurrentJobFolder;
                        else
                            sfd.InitialDirectory = m_Rbf.JobFolder;
                        sfd.Filter = "ﾃﾞｻﾞｲﾅﾌｧｲﾙ (*.rbf)|*.rbf";
                        sfd.FileName = m_Rbf.JobTitle;
                        // After a successful save, m_FileName, CurrentJobFolder and the window
                        // title all follow the chosen file.
                        if (sfd.ShowDialog() == DialogResult.OK)
                        {
                            dp.SaveZip(sfd.FileName);
                            m_FileName = sfd.FileName;
                            m_Rbf.CurrentJobFolder = System.IO.Path.GetDirectoryName(m_FileName);
                            this.Text = Application.ProductName + "：" + Rbf.GetFileNameWithoutExt(m_FileName);
                        }
                    }
                    // All file syncing below requires the current job folder to exist.
                    if (Directory.Exists(m_Rbf.CurrentJobFolder))
                    {
                        if (f.CollectedFooting != null)
                        {
                            // Each key of CollectedFooting is used as a source path and its value
                            // as a target name. A value without a backslash is placed in
                            // CurrentJobFolder; otherwise it is used as given. An existing target
                            // is overwritten only when the source was written later. For example,
                            // a source saved after the target is copied, and a source with the
                            // same or an earlier time is skipped.
                            foreach (string fn in f.CollectedFooting.Keys)
                            {
                                string name = f.CollectedFooting[fn].ToString();
                                if (name.IndexOf(@"\") == -1)
                                    name = m_Rbf.CurrentJobFolder + @"\" + f.CollectedFooting[fn].ToString();
                                if (File.Exists(name))
                                {
                                    DateTime dt1 = File.GetLastWriteTime(fn);
                                    DateTime dt2 = File.GetLastWriteTime(name);
                                    if (dt1 > dt2) File.Copy(fn, name, true);
                                }
                                else
                                {
                                    File.Copy(fn, name, true);
                                }
                            }
                            // Any *.Footing.xml in the job file's folder whose full path does not
                            // exactly match an entry of f.FootingFiles is listed. The user is then
                            // asked whether to delete the listed files.
                            if (File.Exists(m_FileName))
                            {
                                List<string> footingFiles = new List<string>();
                                StringBuilder msg = new StringBuilder();
                                string jf = System.IO.Path.GetDirectoryName(m_FileName);
                                string[] footings = System.IO.Directory.GetFiles(jf, "*.Footing.xml");
                                for (int i = 0; i < footings.Length; i++)
                                {
                                    if (Array.Exists(f.FootingFiles, file => file == footings[i]) == false)
                                    {
                                        footingFiles.Add(footings[i]);
                                        msg.Append("・" + Rbf.GetFileNameWithoutExt(footings[i]) + "\n");
                                    }
                                }
                                if (footingFiles.Count > 0)
                                {
                                    string text = "下記の基礎断面ﾌｧｲﾙは使用する基礎断面から除外されました。ｶﾚﾝﾄﾌｫﾙﾀﾞから削除しますか？\n" + msg.ToString();
                                    DialogResult result = MessageBox.Show(text, Application.ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                                    // OK deletes every listed file. Cancel keeps them all.
                                    if (result == DialogResult.OK)
                                    {
                                        for (int i = 0; i < footingFiles.Count; i++)
                                        {
                                            File.Delete(footingFiles[i]);
                                        }
                                    }
                                }
                            }
                        }
                        string src, dst;
                        src = string.Empty;
                        dst = string.Empty;
                        // The setting file is copied from the table folder only when a name is set
                        // and the job folder has no copy. An existing copy in the job folder is
                        // never overwritten.
                        if (m_Rbf.SettingFile != string.Empty)
                        {
                            src = m_Rbf.TableFolder + @"\" + m_Rbf.SettingFile + ".Setting.xml";
                            dst = m_Rbf.CurrentJobFolder + @"\" + m_Rbf.SettingFile + ".Setting.xml";
                            if (File.Exists(dst) == false) File.Copy(src, dst, true);
                        }
                    }
                    // The block parts list is reloaded from the job-folder copy of the setting
                    // file. This runs even when the folder branch above was skipped.
                    m_Rbf.BlockPartsList = m_Rbf.GetBlockPartsList(m_Rbf.CurrentJobFolder + @"\" + m_Rbf.SettingFile + ".Setting.xml");
                }
            }
            catch (Exception ex)
            {
                // Any failure ends the handler with its message. Changes already applied to
                // dp.JobInfo, m_Rbf or the file system are not rolled back.
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                // Disposes the modal info dialog once its values have been read, including after
                // an exception.
                if (f != null) f.Dispose();
            }
        }

        /// <summary>
        /// Generates base lines from the pitches and name arrays chosen in the dialog. An undo
        /// snapshot is pushed before drawing, so undo returns to the earlier lines. SetLayerStatus
        /// runs in finally, so it also runs on cancel and on error.
        /// </summary>
        private void mnuGenerateBaseLines_Click(object sender, EventArgs e)
        {
            frmGenerateBaseLines f = null;
            try
            {
                f = new frmGenerateBaseLines(m_Rbf);
                f.ShowDialog();
                if (f.Cancel == false)
                {
                    // The snapshot is taken before DrawBaseLine changes dp, so it holds the
                    // earlier state.
                    UndoRedo urd = new UndoRedo(dp.Name, "FileName");
                    m_Urm.PushUndo(urd, dp);
                    Single xp = f.XPitch;
                    Single yp = f.YPitch;
                    string[] xa = f.XNameArray;
                    string[] ya = f.YNameArray;
                    DrawBaseLine(xp, xa, yp, ya);
                    // After an undo, the new edit clears the redo stack. After a redo, it clears
                    // the undo stack. Otherwise both stacks are kept.
                    if (m_Urm.AfterUndo)
                        m_Urm.ClearRedoStack();
                    else if (m_Urm.AfterRedo)
                        m_Urm.ClearUndoStack();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                if (f != null) f.Dispose();
                SetLayerStatus();
            }
        }

        /// <summary>
        /// Inserts a background image. The open dialog starts in the current job folder, then the
        /// job folder, then the desktop, using the first that exists. Any existing image is cleared
        /// before frmImage opens, so cancelling there leaves no image at all.
        /// </summary>
        private void mnuImageInsert_Click(object sender, EventArgs e)
        {
            frmImage f = null;
            try
            {
                ofd.FileName = string.Empty;
                ofd.Filter = "ｲﾒｰｼﾞﾌｧｲﾙ (*.bmp;*.jpg;*.jpeg)|*.bmp;*.jpg;*.jpeg";
                if (Directory.Exists(m_Rbf.CurrentJobFolder))
                    ofd.InitialDirectory = m_Rbf.CurrentJobFolder;
                else
                {
                    if (Directory.Exists(m_Rbf.JobFolder))
                        ofd.InitialDirectory = m_Rbf.JobFolder;
                    else
                        ofd.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                }
                if (ofd.ShowDialog() == DialogResult.OK)
                {
                    // The drawing is switched to select mode as soon as a file is chosen, before
                    // the old image is cleared.
                    dp.Mode = ModeEnum.Select;
                    if (dp.ImageData != null)
                    {
                        // These resets match those in mnuImageDelete_Click: no image, an empty
                        // file name, empty base and pick points, ratio 1 and density 1.
                        m_Image = null;
                        m_ImageFile = string.Empty;
                        m_ImageBase1 = Point.Empty;
                        m_ImageBase2 = Point.Empty;
                        m_ImagePoint1 = Point.Empty;
                        m_ImagePoint2 = Point.Empty;
                        m_ImageRatio = 1.0f;
                        dp.ImageData = null;
                        dp.ImageOrigin = PointF.Empty;
                        dp.ImageSize = Size.Empty;
                        dp.ImageDensity = 1.0f;
                    }
                    f = new frmImage(ofd.FileName);
                    f.ShowDialog();
                    if (f.Cancel == false)
                    {
                        // The file, image, ratio and two points from frmImage are kept in form
                        // fields. dp.ImageData is not set here.
                        m_Rbf.ImageFile = ofd.FileName;
                        m_Image = f.Image;
                        m_ImageFile = ofd.FileName;
                        m_ImageRatio = f.Ratio;
                        m_ImagePoint1 = f.P1;
                        m_ImagePoint2 = f.P2;
                        DialogResult result = MessageBox.Show("左下基点, 右上基点をｸﾘｯｸして下さい。",
                            Application.ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Information);
                        // Cancelling the base-point prompt drops the image, ratio and points.
                        // m_ImageFile and m_Rbf.ImageFile still hold the chosen file.
                        if (result == DialogResult.Cancel)
                        {
                            m_Image = null;
                            m_ImageRatio = 1.0f;
                            m_ImagePoint1 = Point.Empty;
                            m_ImagePoint2 = Point.Empty;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                if (f != null) f.Dispose();
            }
        }

        /// <summary>
        /// Needs dp.ImageData. It zooms dp first, then opens frmImageAdjust modeless with this form
        /// as owner. Because the window stays open after the handler returns, it is not disposed
        /// here.
        /// </summary>
        private void mnuImageAdjust_Click(object sender, EventArgs e)
        {
            try
            {
                if (dp.ImageData == null)
                {
                    MessageBox.Show("ｲﾒｰｼﾞﾃﾞｰﾀが挿入されていません。", Application.ProductName,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                dp.Zoom(Point.Empty, 0.0f, 1.2f, 0.833f);
                frmImageAdjust f = new frmImageAdjust(m_Rbf, dp, m_ImageFile);
                f.Owner = this;
                f.Show();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// After confirmation, an undo snapshot is pushed and then all image state on the form and
        /// on dp is reset, so undo can restore the deleted image. dp.Refresh redraws without it.
        /// </summary>
        private void mnuImageDelete_Click(object sender, EventArgs e)
        {
            try
            {
                DialogResult result = MessageBox.Show("ｲﾒｰｼﾞﾃﾞｰﾀを削除します。よろしいですか？",
                    Application.ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                if (result == DialogResult.OK)
                {
                    UndoRedo urd = new UndoRedo(dp.Name, "FileName");
                    m_Urm.PushUndo(urd, dp);
                    m_Image = null;
                    m_ImageFile = string.Empty;
                    m_ImageBase1 = Point.Empty;
                    m_ImageBase2 = Point.Empty;
                    m_ImagePoint1 = Point.Empty;
                    m_ImagePoint2 = Point.Empty;
                    m_ImageRatio = 1.0f;
                    dp.ImageData = null;
                    dp.ImageOrigin = PointF.Empty;
                    dp.ImageSize = Size.Empty;
                    dp.ImageDensity = 1.0f;
                    dp.Refresh();
                    // The stacks are cleared with the same rule as after generating base lines.
                    if (m_Urm.AfterUndo)
                        m_Urm.ClearRedoStack();
                    else if (m_Urm.AfterRedo)
                        m_Urm.ClearUndoStack();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Shows the license key dialog with the current serial code. On OK, it stores the new
        /// expiration date and updates the status-bar warning.
        /// </summary>
        private void mnuLicenseKey_Click(object sender, EventArgs e)
        {
            frmLicenseKey f = null;
            try
            {
                f = new frmLicenseKey();
                f.Launched = true;
                f.SerialCode = Rbf.SerialCode;
                f.ShowDialog();
                if (f.Cancel == false)
                {
                    // The label is hidden first and shown again only in the warning window below.
                    tslRemain.Visible = false;
                    Rbf.ExpirationDate = f.ExpirationDate;
                    // Remaining days are TotalDays truncated toward zero. For example, an expiry
                    // 10 days ahead shows 10, one 45 days ahead keeps the label hidden, and an
                    // expiry half a day ago truncates to 0 and still shows. Anything below -1 day
                    // stays hidden.
                    TimeSpan ts = Rbf.ExpirationDate - DateTime.Today;
                    int remain = (int)ts.TotalDays;
                    if (0 <= remain && remain < 31)
                    {
                        tslRemain.Visible = true;
                        tslRemain.Text = "ﾗｲｾﾝｽｷｰ有効期限まで残り" + remain.ToString() + "日";
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                if (f != null) f.Dispose();
            }
        }

        /// <summary>
        /// The dialog is created before the try, so an exception from its constructor is not caught
        /// by this handler. Disposal in finally runs whether ShowDialog returns or throws.
        /// </summary>
        private void mnuConfig_Click(object sender, EventArgs e)
        {
            frmConfig f = new frmConfig(m_Rbf);
            try
            {
                f.ShowDialog();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                f.Dispose();
            }
        }

        private void mnuParameter_Click(object sender, EventArgs e)
        {
            // Same pattern as the configuration dialog: construction is outside the try, and
            // disposal in finally is unconditional.
            frmParameter f = new frmParameter(m_Rbf);
            try
            {
                f.ShowDialog();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                f.Dispose();
            }
        }

        /// <summary>
        /// The location places the dialog's right edge at dp.Right and its top 25 pixels below
        /// dp.Top. The values are used as given, without PointToScreen.
        /// </summary>
        private void mnuCustomer_Click(object sender, EventArgs e)
        {
            frmCustomer f = new frmCustomer(m_Rbf);
            try
            {
                f.Location = new Point(dp.Right - f.Width, dp.Top + 25);
                f.ShowDialog();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                f.Dispose();
            }
        }

        private void mnuContractor_Click(object sender, EventArgs e)
        {
            // Placed like the customer dialog: right-aligned to dp and 25 pixels below its top.
            frmContractor f = new frmContractor(m_Rbf);
            try
            {
                f.Location = new Point(dp.Right - f.Width, dp.Top + 25);
                f.ShowDialog();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                f.Dispose();
            }
        }

        private void mnuFootingFolder_Click(object sender, EventArgs e)
        {
            // Placed like the customer dialog, before being shown modally.
            frmFootingFolder f = new frmFootingFolder(m_Rbf);
            try
            {
                f.Location = new Point(dp.Right - f.Width, dp.Top + 25);
                f.ShowDialog();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                f.Dispose();
            }
        }

        /// <summary>
        /// Both undo and redo history are cleared before the footing editor opens. Nothing done
        /// earlier can be undone or redone afterwards.
        /// </summary>
        private void mnuFootingData_Click(object sender, EventArgs e)
        {
            frmFooting f = new frmFooting(m_Rbf);
            try
            {
                m_Urm.ClearUndoStack();
                m_Urm.ClearRedoStack();
                f.ShowDialog();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                f.Dispose();
            }
        }

        /// <summary>
        /// PointToScreen turns dp's top-right corner from client to screen coordinates, so the
        /// dialog's right edge lines up with dp's right edge and its top with dp's top.
        /// </summary>
        private void mnuJointTable_Click(object sender, EventArgs e)
        {
            frmJointSetting f = null;
            try
            {
                f = new frmJointSetting(m_Rbf);
                f.Location = this.PointToScreen(new Point(dp.Left + dp.Width - f.Width, dp.Top));
                f.ShowDialog();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                if (f != null) f.Dispose();
            }
        }

        /// <summary>
        /// frmTable is opened on the slab table and placed at dp's top-right corner, like the joint
        /// dialog.
        /// </summary>
        private void mnuSlabTable_Click(object sender, EventArgs e)
        {
            frmTable f = null;
            try
            {
                f = new frmTable(m_Rbf, TableTypeEnum.Slab);
                f.Location = this.PointToScreen(new Point(dp.Left + dp.Width - f.Width, dp.Top));
                f.ShowDialog();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                if (f != null) f.Dispose();
            }
        }

        /// <summary>
        /// The block parts editor uses the same top-right placement and disposal pattern.
        /// </summary>
        private void mnuBlockPartsTable_Click(object sender, EventArgs e)
        {
            frmBlockParts f = null;
            try
            {
                f = new frmBlockParts(m_Rbf);
                f.Location = this.PointToScreen(new Point(dp.Left + dp.Width - f.Width, dp.Top));
                f.ShowDialog();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                if (f != null) f.Dispose();
            }
        }

        /// <summary>
        /// The same frmTable is used for bar parts, selected by TableTypeEnum.BarParts.
        /// </summary>
        private void mnuBarPartsTable_Click(object sender, EventArgs e)
        {
            frmTable f = null;
            try
            {
                f = new frmTable(m_Rbf, TableTypeEnum.BarParts);
                f.Location = this.PointToScreen(new Point(dp.Left + dp.Width - f.Width, dp.Top));
                f.ShowDialog();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                if (f != null) f.Dispose();
            }
        }

        /// <summary>
        /// The same frmTable is used for parts information, selected by TableTypeEnum.PartsInfo.
        /// </summary>
        private void mnuPartsInfo_Click(object sender, EventArgs e)
        {
            frmTable f = null;
            try
            {
                f = new frmTable(m_Rbf, TableTypeEnum.PartsInfo);
                f.Location = this.PointToScreen(new Point(dp.Left + dp.Width - f.Width, dp.Top));
                f.ShowDialog();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                if (f != null) f.Dispose();
            }
        }

        /// <summary>
        /// The same frmTable is used for unit information, selected by TableTypeEnum.UnitInfo.
        /// </summary>
        private void mnuUnitInfo_Click(object sender, EventArgs e)
        {
            frmTable f = null;
            try
            {
                f = new frmTable(m_Rbf, TableTypeEnum.UnitInfo);
                f.Location = this.PointToScreen(new Point(dp.Left + dp.Width - f.Width, dp.Top));
                f.ShowDialog();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                // Disposal only when construction succeeded. A constructor exception leaves f null
                // and is reported by the catch.
                if (f != null) f.Dispose();
            }
        }

    }
}
