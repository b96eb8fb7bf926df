namespace RebarFactory
{
    using System;
    using System.Data;
    using System.IO;
    using System.Xml;

    /// <summary>
    /// 得意先データベース。DataSet XML ファイル（ルート "Rbf"、インラインスキーマ付き）で、
    /// テーブル M01_Customer, M02_Branch, M03_Contractor を持つ。
    /// 抽出条件は DataView の RowFilter、並び順は Sort として与える。
    /// </summary>
    public partial class DataBase : IDisposable
    {
        private string m_FileName = string.Empty;
        private DataSet m_DataSet = null;

        public DataBase(string fileName)
        {
            m_FileName = fileName;
        }

        /// <summary>
        /// データベースファイルを読み込む
        /// </summary>
        public void Connect()
        {
            FileStream fs = null;
            XmlTextReader xr = null;
            try
            {
                m_DataSet = new DataSet("Rbf");
                fs = new FileStream(m_FileName, FileMode.Open, FileAccess.Read);
                xr = new XmlTextReader(fs);
                xr.XmlResolver = null;
                // The inline schema gives F_Show its Boolean type, so "F_Show = TRUE" works.
                m_DataSet.ReadXml(xr);
            }
            finally
            {
                if (xr != null) xr.Close();
                if (fs != null) fs.Close();
            }
        }

        /// <summary>
        /// テーブルを抽出条件と並び順で取得する。返すテーブルは写しなので、呼び出し側で破棄してよい。
        /// </summary>
        /// <param name="table">テーブル名</param>
        /// <param name="filter">抽出条件（RowFilter 式、空なら全件）</param>
        /// <param name="order">並び順（Sort 式、空なら格納順）</param>
        public DataTable GetTable(string table, string filter, string order)
        {
            if (m_DataSet == null || !m_DataSet.Tables.Contains(table))
                throw new ApplicationException("ﾃｰﾌﾞﾙが見つかりません。(" + table + ")");
            using (DataView dv = new DataView(m_DataSet.Tables[table], filter, order, DataViewRowState.CurrentRows))
            {
                return dv.ToTable(table);
            }
        }

        public void Dispose()
        {
            if (m_DataSet != null) m_DataSet.Dispose();
            m_DataSet = null;
        }
    }
}
