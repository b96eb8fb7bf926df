namespace RebarFactory
{
    using SYRALIO;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// 印刷レイアウト（1枚の図面）：タブページ，タイトル，用紙，余白，縮尺と図面パネル
    /// </summary>
    public partial class Layout
    {
        private TabPage m_Page;
        private string m_Title;
        private string m_Paper;
        private float[] m_Margin;
        private float m_Scale;
        private List<DrawingPanel> m_Panels = new List<DrawingPanel>();

        /// <summary>
        /// 余白なし（左，上，右，下 = 0mm）のレイアウト
        /// </summary>
        public Layout(TabPage page, string title, string paper, float scale)
            : this(page, title, paper, new float[] { 0f, 0f, 0f, 0f }, scale)
        {
        }

        /// <summary>
        /// margin は左，上，右，下の余白[mm]
        /// </summary>
        public Layout(TabPage page, string title, string paper, float[] margin, float scale)
        {
            m_Page = page;
            m_Title = title;
            m_Paper = paper;
            m_Margin = margin;
            m_Scale = scale;
        }

        /// <summary>
        /// 用紙中心の画面座標
        /// </summary>
        public Point Center { get; set; }

        /// <summary>
        /// 用紙左上の画面座標
        /// </summary>
        public Point LeftTop { get; set; }

        /// <summary>
        /// 余白[mm]（左，上，右，下）
        /// </summary>
        public float[] Margin => m_Margin;

        /// <summary>
        /// 余白の保存用文字列 "左,上,右,下"
        /// </summary>
        public string MarginString => string.Join(",", System.Array.ConvertAll(m_Margin, m => m.ToString()));

        /// <summary>
        /// タブページ名（レイアウトとタブページを結び付ける）
        /// </summary>
        public string Name => m_Page.Name;

        /// <summary>
        /// 図面パネル
        /// </summary>
        public List<DrawingPanel> Panels => m_Panels;

        /// <summary>
        /// 用紙名（A3 など）
        /// </summary>
        public string Paper => m_Paper;

        /// <summary>
        /// 用紙[mm]／画面[pixel]の比率
        /// </summary>
        public double Ratio { get; set; }

        /// <summary>
        /// 縮尺の保存用文字列 "1/N"
        /// </summary>
        public string ScaleString => "1/" + m_Scale.ToString();

        /// <summary>
        /// 図面タイトル
        /// </summary>
        public string Title => m_Title;
    }
}
