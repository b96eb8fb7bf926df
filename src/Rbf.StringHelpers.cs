/*
 * Static text and UI helpers: they pad values to a fixed width counted in Shift_JIS bytes, check
 * URL and file-name text, convert between full-width and half-width Japanese characters, test
 * whether a string is all double-byte or all single-byte, and clear error marks from WinForms
 * controls and DataTable rows. The padding overloads share one rule: leading spaces fill the width
 * left after the value's Shift_JIS bytes and the trailing spaces. The string checks and
 * conversions are independent of one another and read or write none of the static fields declared
 * here.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Management;
using System.Text.RegularExpressions;
using System.Net.Mail;
using Microsoft.VisualBasic;

namespace RebarFactory
{
    public partial class Rbf : IDisposable
    {
        private static string m_SetupDate = string.Empty;
        private static string m_SetupPath = string.Empty;
        private static string m_SerialCode = string.Empty;
        private static string m_LicenseKey = string.Empty;
        /// <summary>
        /// Starts at a fixed default instead of DateTime.MinValue, so it holds a real date even
        /// before any value is assigned.
        /// </summary>
        private static DateTime m_ExpirationDate = new DateTime(2000, 1, 1);
        private static string m_OfflineCode = string.Empty;
        private static bool m_IsFraud = false;
        /// <summary>
        /// Built once, when the class is first used, from the current user's roaming AppData folder
        /// plus an Rbf subfolder; nothing here creates that folder.
        /// </summary>
        private static string m_BaseInfoFileName = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Rbf\BaseInfo.xml";
        private static string m_DefaultSettingFileName = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Rbf\Default.Setting.xml";
        private static string m_ManualFileName = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Rbf\マニュアル.pdf";
        private static string m_ConfigFileName = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Rbf\Config.xml";
        private static string m_SetupFileName = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Rbf\Setup.xml";
        private static string m_ProfileFileName = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Rbf\Profile.xml";
        private static string m_RbfFileName = string.Empty;
        private static string m_CsvFileName = string.Empty;
        private static string m_CompanyPhone = string.Empty;
        private static List<SYRALIO.Paper> m_PaperList = new List<SYRALIO.Paper>();

        #region "送信するシリアルコードのフォーマットをする"

        /// <summary>
        /// 指定したバイト数に満たない場合は前に空白を挿入し特定のバイト数固定長にする。
        /// </summary>
        /// <param name="data">文字列</param>
        /// <param name="totalBytes">バイト数</param>
        /// <param name="postSpace">文字列の後ろに入る空白数</param>
        /// <returns>前に半角スペースを挿入した文字列</returns>
        public static string ToFormatString(string data, int totalBytes, int postSpace)
        {
            //Shift_JISでのバイト数
            int byteSize = System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount(data);

            // A full-width character counts as 2 bytes here, so for "ABC" with totalBytes 10 and
            // postSpace 2, limit is 10-3-2=5 and the result is five spaces, "ABC", then two
            // spaces. For "あ" with totalBytes 5 and postSpace 0, limit is 3. If the value is too
            // long, limit is negative, the loop adds nothing, and the result is longer than
            // totalBytes rather than cut.
            int limit = totalBytes - byteSize - postSpace;

            StringBuilder preSpace = new StringBuilder();
            for (int i = 0; i < limit; i++)
            {
                preSpace.Append(" ");
            }

            StringBuilder addSpace = new StringBuilder();
            for (int i = 0; i < postSpace; i++)
            {
                addSpace.Append(" ");
            }

            return preSpace.ToString() + data + addSpace.ToString();

        }

        /// <summary>
        /// 指定したバイト数に満たない場合は前に空白を挿入し特定のバイト数固定長にする。
        /// </summary>
        /// <param name="data">文字列</param>
        /// <param name="totalBytes">バイト数</param>
        /// <param name="postSpace">文字列の後ろに入る空白数</param>
        /// <returns>前に半角スペースを挿入した文字列</returns>
        public static string ToFormatString(int data, string format, int totalBytes, int postSpace)
        {
            //Shift_JISでのバイト数
            string strData = data.ToString(format);
            // Bytes are counted on the formatted text, which uses the current culture; for
            // example, 42 with format "000" becomes "042", or 3 bytes.
            int byteSize = System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount(strData);

            int limit = totalBytes - byteSize - postSpace;

            StringBuilder preSpace = new StringBuilder();
            for (int i = 0; i < limit; i++)
            {
                preSpace.Append(" ");
            }

            StringBuilder addSpace = new StringBuilder();
            for (int i = 0; i < postSpace; i++)
            {
                addSpace.Append(" ");
            }

            return preSpace.ToString() + strData + addSpace.ToString();

        }

        /// <summary>
        /// 指定したバイト数に満たない場合は前に空白を挿入し特定のバイト数固定長にする。
        /// </summary>
        /// <param name="data">文字列</param>
        /// <param name="totalBytes">バイト数</param>
        /// <param name="postSpace">文字列の後ろに入る空白数</param>
        /// <returns>前に半角スペースを挿入した文字列</returns>
        public static string ToFormatString(float data, string format, int totalBytes, int postSpace)
        {
            //Shift_JISでのバイト数
            string strData = data.ToString(format);
            // The formatted text depends on the current culture's decimal separator; for example,
            // 1.5f with "0.00" gives "1.50" where that separator is a period.
            int byteSize = System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount(strData);

            int limit = totalBytes - byteSize - postSpace;

            StringBuilder preSpace = new StringBuilder();
            for (int i = 0; i < limit; i++)
            {
                preSpace.Append(" ");
            }

            StringBuilder addSpace = new StringBuilder();
            for (int i = 0; i < postSpace; i++)
            {
                addSpace.Append(" ");
            }

            return preSpace.ToString() + strData + addSpace.ToString();

        }

        #endregion

        #region "文字列 ヘルパーメソッド"
        /// <summary>
        /// URLが正しいか検査するメソッド
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        /// <remarks></remarks>
        public static bool IsValidUrl(string url)
            {
                // 正規表現パターンを作成
                string pattern = @"https?://[a-zA-Z0-9.-]+(?:\.[a-zA-Z]{2,})+";

                // URLを正規表現でチェック
                return Regex.IsMatch(url, pattern);
            }


        /// <summary>
        /// ファイル名に不正な文字が含まれるか検査するメソッド
        /// </summary>
        public static string IsValidString(string s)
        {
            // Returns a message instead of a bool, so an empty result means the name passed. A
            // null argument throws when IndexOf is called on it.
            string reject = @"\'/:,;*?""'<>|";
            char[] rejectChars = reject.ToCharArray();
            for (int i = 0; i < rejectChars.Length; i++)
            {
                if (s.IndexOf(rejectChars[i].ToString()) != -1)
                {
                    return "「\\」「'」「/」「:」「,」「;」「*」「?」「\"」「'」「<」「>」「|」は使用できません。";
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// 全角文字に変換する
        /// </summary>
        public static string ConvertToWide(string s)
        {
            // 1041 is the Japanese locale ID, so the VB conversion applies Japanese width rules,
            // including kana.
            return Strings.StrConv(s, VbStrConv.Wide, 1041);
        }

        /// <summary>
        /// 半角文字に変換する
        /// </summary>
        public static string ConvertToNarrow(string s)
        {
            return Strings.StrConv(s, VbStrConv.Narrow, 1041);
        }

        /// <summary>
        /// 全角かどうか判定する。
        /// </summary>
        /// <param name="word"></param>
        /// <returns></returns>
        /// <remarks></remarks>
        public static bool IsAllZenkaku(string word)
        {
            // Only the empty string is caught here; null reaches GetByteCount, which throws
            // ArgumentNullException.
            if (word == string.Empty) { return false; };
            // True only when every character takes 2 bytes: "あい" gives 4 bytes against 2*2, so the
            // result is true, while "あa" gives 3 against 4, so it is false.
            return System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount(word) == 2 * word.Length;

        }

        /// <summary>
        /// 半角かどうか判定する。
        /// </summary>
        /// <param name="word"></param>
        /// <returns></returns>
        /// <remarks></remarks>
        public static bool IsAllHankaku(string word)
        {
            if (word == string.Empty) { return false; };
            // Half-width katakana such as "ｱ" takes 1 byte in Shift_JIS, so it counts as
            // half-width here.
            return System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount(word) == word.Length;

        }

        #endregion

        #region "エラーアイコンを塗りつぶす処理"

        /// <summary>
        /// Clears the error on every descendant of ctl, but not on ctl itself; pass the form to
        /// clear the whole window.
        /// </summary>
        public static void ClearErrIcon(ErrorProvider err, Control ctl)
        {
            // Under Mono each error icon is a control the provider adds beside its control, so
            // the list is copied and the icons are passed over, or the loop never ends.
            foreach (Control c in ctl.Controls.Cast<Control>().ToArray())
            {
                if (c.GetType().DeclaringType == typeof(ErrorProvider)) continue;
                // Setting an empty message removes that control's error icon.
                err.SetError(c, "");
                // Depth-first recursion reaches controls nested inside panels, group boxes and
                // other containers.
                ClearErrIcon(err, c);
            }
        }

        #endregion

        #region "エラー行を初期化する(Gridを使う時用)"

        public static void ClearGridErr(DataTable dt)
        {
            // GetErrors returns an array of the rows whose HasErrors is set, so clearing errors
            // inside the loop does not change what is being iterated.
            foreach (DataRow dr in dt.GetErrors())
            {
                dr.RowError = string.Empty;
                foreach (DataColumn dc in dt.Columns)
                {
                    // HasErrors stays true while any column error remains, so every column is
                    // cleared as well as RowError; only then do grid error marks disappear.
                    dr.SetColumnError(dc, string.Empty);
                }
            }
        }
        #endregion
    }
}
