/*
 * Shows a reference drawing for a given type in a fixed-size window whose drawing panel is set up
 * in the designer part. The parent Rbf is stored by the constructor, and setting Type builds a
 * file path from the parent's template folder, then loads and restyles that drawing. On load, the
 * window title shows the product name and the type.
 */
using SYRALIO;
using System;
using System.Windows.Forms;

namespace RebarFactory
{
    public partial class frmBendingType : Form
    {
        /// <summary>
        /// Parent screen that supplies TemplateFolder, so it must be set before Type is assigned.
        /// </summary>
        private Rbf m_Rbf = null;
        /// <summary>
        /// Stays empty until Type is set, in which case the title ends with the separator alone.
        /// </summary>
        private string m_Type = string.Empty;

        /// <summary>形鋼リブの参考図画面を表示する。</summary>
        /// <param name="rbf">親画面</param>
        public frmBendingType(Rbf rbf)
        {
            InitializeComponent();
            m_Rbf = rbf;
        }
        /// <summary>形鋼リブのタイプを指定する。</summary>
        public string Type
        {
            set
            {
                m_Type = value;
                // 図面の描画
                string fn = m_Rbf.TemplateFolder + @"\" + m_Type + ".Footing.xml";
                Draw(fn);
            }
        }
        private void frmBendingType_Load(object sender, EventArgs e)
        {
            try
            {
                Text = Application.ProductName + "：" + m_Type.ToString();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>ポイント配筋形状を表示する。</summary>
        /// <param name="fileName">参考図ファイル名</param>
        private void Draw(string fileName)
        {
            try
            {
                // When the file is missing, nothing is loaded and the panel keeps its current
                // content, with no error.
                if (System.IO.File.Exists(fileName))
                {
                    // 指定ファイルの読み込み
                    dp.Load(fileName, false, false);
                    // レイヤの動的表示
                    // BaseLinesの表示
                    dp.BaseLines.HideLayer(LayerEnum.SubLine.ToString());
                    // Linesの表示
                    dp.Lines.HideLayer(LayerEnum.Outline.ToString(), false);
                    // Polygonsの表示
                    dp.Polygons.HideLayer(LayerEnum.Outline.ToString(), false);
                    // Stringsの表示
                    dp.Strings.HideLayer();
                    // Point
                    for (int i = 0; i < dp.Points.Count; i++)
                    {
                        // 線幅1
                        dp.Points[i].Width = 1f;
                    }
                    // Line
                    for (int i = 0; i < dp.Lines.Count; i++)
                    {
                        // 線幅2
                        dp.Lines[i].Width = 2f;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure while loading or restyling reaches the caller as an
                // ApplicationException that carries only the original message.
                throw new System.ApplicationException(ex.Message);
            }
        }
    }
}
