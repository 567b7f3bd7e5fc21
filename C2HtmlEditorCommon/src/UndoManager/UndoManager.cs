/*
 * Provides undo and redo for a TextControl by storing whole-document RTF snapshots together with
 * the caret position. PushOnUndoStack records the current state, and Undo and Redo each save the
 * current state onto the opposite list before loading the stored one. Both lists are LinkedLists
 * used as stacks from their Last end, so the oldest undo entry can be dropped from the First end.
 * CanUndo and CanRedo mirror whether each list is non-empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TXTextControl;

namespace C2HtmlEditor.Common.UndoManager
{
  public class CUndoItem
  {
    public string Text { get; set; }
    public int CaretPosition { get; set; }
    
    /// <summary>
    /// The caret is stored as a character offset and restored through Selection.Start.
    /// </summary>
    public CUndoItem(string text, int caret)
    {
      this.Text = text;
      this.CaretPosition = caret;
    }
  }

  /// <summary>
  /// https://www.codeproject.com/Articles/143238/Undo-Redo-for-WinForm-Applications
  /// </summary>
  public class CUndoManager
  {
    #region constructor/destructor
    public CUndoManager( TextControl tx)
    {
      m_editor = tx;
    }
    #endregion

    #region public methods
    public void Reset()
    {
      m_undoStack.Clear();
      m_redoStack.Clear();
      CanUndo = false;
      CanRedo = false;
    }

    /// <summary>
    /// Drops the oldest entry once the count exceeds UNDO_MAX_STACK_SIZE. A snapshot identical to
    /// the last stored one is not added; a new one starts a new history, so the redo stack is
    /// cleared.
    /// </summary>
    public void PushOnUndoStack()
    {
      // Trimming happens before the snapshot is taken. With 101 entries the oldest is removed,
      // then the new one brings the count back to 101.
      if ( IsStackReached())
      {
        m_undoStack.RemoveFirst();
      }
      string text = string.Empty;
      m_editor.Save( out text, StringStreamType.RichTextFormat);
      if ( m_undoStack.Count > 0 && m_undoStack.Last.Value.Text == text)
      {
        return;
      }
      m_undoStack.AddLast( new CUndoItem( text, m_editor.Selection.Start));
      CanUndo = true;
      m_redoStack.Clear();
      CanRedo = false;
    }

    public void Undo()
    {
      if ( m_undoStack.Count < 1)
      {
        CanUndo = false;
        return;
      }
      string syntax = string.Empty;
      m_editor.Save( out syntax, StringStreamType.RichTextFormat);
      // The current state is saved for redo before the document is replaced, so Redo can return to
      // it. Redo does the same in reverse with the undo list.
      m_redoStack.AddLast( new CUndoItem( syntax, m_editor.Selection.Start));
      CUndoItem undoItem = m_undoStack.Last.Value;
      // The contents are cleared before Load, so the snapshot replaces the document rather than
      // adding to it.
      m_editor.ResetContents();
      m_editor.Load( undoItem.Text, StringStreamType.RichTextFormat);
      m_editor.Selection.Start = undoItem.CaretPosition;
      m_undoStack.RemoveLast();
      CanRedo = true;
      if ( m_undoStack.Count < 1)
      {
        CanUndo = false;
      }
    }

    public void Redo()
    {
      if ( m_redoStack.Count == 0)
      {
        CanRedo = false;
        return;
      }
      string syntax = string.Empty;
      m_editor.Save( out syntax, StringStreamType.RichTextFormat);
      m_undoStack.AddLast( new CUndoItem( syntax, m_editor.Selection.Start));
      CUndoItem undoItem = m_redoStack.Last.Value;
      m_editor.ResetContents();
      m_editor.Load( undoItem.Text, StringStreamType.RichTextFormat);
      m_editor.Selection.Start = undoItem.CaretPosition;
      m_redoStack.RemoveLast();
      CanUndo = true;
      if ( m_redoStack.Count == 0)
      {
        CanRedo = false;
      }
    }

    /// <summary>
    /// Returns true only when the count is above UNDO_MAX_STACK_SIZE, not when it equals it. For
    /// example, 100 gives false and 101 gives true.
    /// </summary>
    public bool IsStackReached()
    {
      if ( m_undoStack.Count > UNDO_MAX_STACK_SIZE)
      {
        return true;
      }
      return false;
    }
    #endregion

    #region properties
    public bool CanUndo { get; set; }
    public bool CanRedo { get; set; }
    #endregion

    #region private members
    const int UNDO_MAX_STACK_SIZE = 100;
    private LinkedList<CUndoItem> m_undoStack = new LinkedList<CUndoItem>();
    private LinkedList<CUndoItem> m_redoStack = new LinkedList<CUndoItem>();
    private TextControl m_editor;
    #endregion
  }
}
