namespace SYRALIO
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;

    public partial class UndoRedoManager
    {
        public UndoRedoManager(string undoFolder, string redoFolder) { }
        public event EventHandler RedoStackChanged;
        public event EventHandler UndoStackChanged;
        public bool AfterRedo { get; set; }
        public bool AfterUndo { get; set; }
        public bool CanRedo { get; set; }
        public bool CanUndo { get; set; }
        public void ClearRedoStack() { throw new NotImplementedException(); }
        public void ClearUndoStack() { throw new NotImplementedException(); }
        public void PopUndo() { throw new NotImplementedException(); }
        public void PushUndo(UndoRedo item) { throw new NotImplementedException(); }
        public void PushUndo(UndoRedo item, DrawingPanel dp) { throw new NotImplementedException(); }
        public string Redo(DrawingPanel dp) { throw new NotImplementedException(); }
        public string Undo(DrawingPanel dp) { throw new NotImplementedException(); }
    }
}
