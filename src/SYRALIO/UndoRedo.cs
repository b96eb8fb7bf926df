namespace SYRALIO
{
    using System;

    /// <summary>
    /// One undo/redo step of a panel. Data is either the text "FileName", meaning the whole
    /// panel is kept as a snapshot file, or a copy of one of the panel's collections (e.g.
    /// dp.Lines.Clone()) that is put back on undo.
    /// </summary>
    public partial class UndoRedo
    {
        private string m_PanelName;
        private object m_Data;
        private string m_FileName = null;

        public UndoRedo(string panelName, object data)
        {
            m_PanelName = panelName;
            m_Data = data;
        }

        public string PanelName { get { return m_PanelName; } }
        public object Data { get { return m_Data; } }
        /// <summary>The snapshot file of the panel, when the step keeps one.</summary>
        public string FileName { get { return m_FileName; } internal set { m_FileName = value; } }
    }
}
