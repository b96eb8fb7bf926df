namespace SYRALIO
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;

    /// <summary>
    /// Undo and redo stacks of UndoRedo steps. A "FileName" step pushed with its panel keeps the
    /// whole panel as a snapshot file (DrawingPanel.Save) in the undo or redo folder; a step
    /// holding a collection copy puts that copy back into the collection it was cloned from.
    /// Undo and Redo first keep the current state as a step on the other stack. AfterUndo and
    /// AfterRedo tell which of the two ran last; clearing a stack resets them, so the caller's
    /// "an edit after an undo drops the redo stack" rule runs once.
    /// </summary>
    public partial class UndoRedoManager
    {
        private string m_UndoFolder;
        private string m_RedoFolder;
        private Stack<UndoRedo> m_UndoStack = new Stack<UndoRedo>();
        private Stack<UndoRedo> m_RedoStack = new Stack<UndoRedo>();
        private bool m_AfterUndo = false;
        private bool m_AfterRedo = false;
        private int m_FileCount = 0;

        public UndoRedoManager(string undoFolder, string redoFolder)
        {
            m_UndoFolder = undoFolder;
            m_RedoFolder = redoFolder;
        }

        public event EventHandler UndoStackChanged;
        public event EventHandler RedoStackChanged;

        public bool CanUndo { get { return m_UndoStack.Count > 0; } }
        public bool CanRedo { get { return m_RedoStack.Count > 0; } }
        /// <summary>The last stack operation was an Undo.</summary>
        public bool AfterUndo { get { return m_AfterUndo; } }
        /// <summary>The last stack operation was a Redo.</summary>
        public bool AfterRedo { get { return m_AfterRedo; } }

        public void PushUndo(UndoRedo item)
        {
            PushUndo(item, null);
        }

        /// <summary>Pushes item; a "FileName" step first saves dp to a new file in the undo folder.</summary>
        public void PushUndo(UndoRedo item, DrawingPanel dp)
        {
            if (dp != null && item.Data is string)
            {
                item.FileName = NewFileName(m_UndoFolder, item.PanelName);
                dp.Save(item.FileName);
            }
            m_UndoStack.Push(item);
            OnUndoStackChanged();
        }

        /// <summary>Drops the newest undo step without applying it.</summary>
        public void PopUndo()
        {
            if (m_UndoStack.Count == 0) return;
            DeleteFile(m_UndoStack.Pop());
            OnUndoStackChanged();
        }

        public void ClearUndoStack()
        {
            while (m_UndoStack.Count > 0) DeleteFile(m_UndoStack.Pop());
            m_AfterUndo = false;
            m_AfterRedo = false;
            OnUndoStackChanged();
        }

        public void ClearRedoStack()
        {
            while (m_RedoStack.Count > 0) DeleteFile(m_RedoStack.Pop());
            m_AfterUndo = false;
            m_AfterRedo = false;
            OnRedoStackChanged();
        }

        /// <summary>
        /// Restores the newest undo step into dp after keeping the current state on the redo
        /// stack. Returns the step's tag: "FileName" for a panel snapshot, else the name of the
        /// collection type put back; empty when there is nothing to undo.
        /// </summary>
        public string Undo(DrawingPanel dp)
        {
            if (m_UndoStack.Count == 0) return string.Empty;
            UndoRedo item = m_UndoStack.Pop();
            m_RedoStack.Push(Capture(item, dp, m_RedoFolder));
            Restore(item, dp);
            m_AfterUndo = true;
            m_AfterRedo = false;
            OnUndoStackChanged();
            OnRedoStackChanged();
            return GetTag(item);
        }

        /// <summary>The mirror of Undo: restores the newest redo step, keeping the current state for undo.</summary>
        public string Redo(DrawingPanel dp)
        {
            if (m_RedoStack.Count == 0) return string.Empty;
            UndoRedo item = m_RedoStack.Pop();
            m_UndoStack.Push(Capture(item, dp, m_UndoFolder));
            Restore(item, dp);
            m_AfterRedo = true;
            m_AfterUndo = false;
            OnUndoStackChanged();
            OnRedoStackChanged();
            return GetTag(item);
        }

        // A step of the same kind as item holding the current state.
        private UndoRedo Capture(UndoRedo item, DrawingPanel dp, string folder)
        {
            IObjectCollection data = item.Data as IObjectCollection;
            if (data != null) return new UndoRedo(item.PanelName, GetTarget(data, dp).Clone());
            UndoRedo current = new UndoRedo(item.PanelName, item.Data);
            if (item.FileName != null && dp != null)
            {
                current.FileName = NewFileName(folder, item.PanelName);
                dp.Save(current.FileName);
            }
            return current;
        }

        private void Restore(UndoRedo item, DrawingPanel dp)
        {
            IObjectCollection data = item.Data as IObjectCollection;
            if (data != null)
            {
                GetTarget(data, dp).Restore((IList)data);
            }
            else if (item.FileName != null && dp != null)
            {
                dp.Load(item.FileName, false, false);
                DeleteFile(item);
            }
        }

        // The collection a copy goes back to: the one it was cloned from when dp still holds it,
        // otherwise dp's collection of that kind.
        private static IObjectCollection GetTarget(IObjectCollection data, DrawingPanel dp)
        {
            if (dp == null) return (IObjectCollection)data.Source;
            IObjectCollection[] owned = { dp.Lines, dp.BaseLines, dp.Points, dp.Polygons, dp.Polylines, dp.Rectangles, dp.Strings, dp.Arcs };
            foreach (IObjectCollection c in owned)
            {
                if (c != null && ReferenceEquals(c, data.Source)) return c;
            }
            if (data is Lines) return dp.Lines;
            if (data is Points) return dp.Points;
            if (data is Polygons) return dp.Polygons;
            if (data is Polylines) return dp.Polylines;
            if (data is Rectangles) return dp.Rectangles;
            if (data is Strings) return dp.Strings;
            if (data is Arcs) return dp.Arcs;
            return (IObjectCollection)data.Source;
        }

        private static string GetTag(UndoRedo item)
        {
            string text = item.Data as string;
            return text ?? (item.Data == null ? string.Empty : item.Data.GetType().Name);
        }

        private string NewFileName(string folder, string panelName)
        {
            m_FileCount++;
            return Path.Combine(folder, panelName + "_" + m_FileCount.ToString("00000") + ".xml");
        }

        private static void DeleteFile(UndoRedo item)
        {
            if (item.FileName != null && File.Exists(item.FileName)) File.Delete(item.FileName);
        }

        private void OnUndoStackChanged()
        {
            if (UndoStackChanged != null) UndoStackChanged(this, EventArgs.Empty);
        }

        private void OnRedoStackChanged()
        {
            if (RedoStackChanged != null) RedoStackChanged(this, EventArgs.Empty);
        }
    }
}
