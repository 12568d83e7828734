/*
 * Keeps undo history as BinaryFormatter snapshots of the Document: m_current holds the latest,
 * m_undo older ones up to the capacity, m_redo the states undone. Callers call AddUndo after each
 * change and check CanUndo or CanRedo first, since Undo and Redo assume entries exist.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace LabelExpert
{
    /// <summary>
    /// Keeps deep copies of the document after each change. The copy of the current state is held
    /// apart; Undo hands back the state before it, Redo the state undone last.
    /// </summary>
    class UndoManager
    {
        private int m_capacity;
        private List<byte[]> m_undo = new List<byte[]>();
        private Stack<byte[]> m_redo = new Stack<byte[]>();
        private byte[] m_current = null;

        public UndoManager(int capacity)
        {
            m_capacity = capacity;
        }

        public bool CanUndo
        {
            get { return m_undo.Count > 0; }
        }

        public bool CanRedo
        {
            get { return m_redo.Count > 0; }
        }

        public void AddUndo(Document doc)
        {
            if (m_current != null)
            {
                m_undo.Add(m_current);
                // Example: with capacity 2, after four AddUndo calls m_undo holds states 2 and 3
                // and m_current state 4; state 1 is dropped.
                if (m_undo.Count > m_capacity)
                {
                    m_undo.RemoveAt(0);
                }
            }
            m_current = Save(doc);
            // A new change makes the undone states unreachable, so they are discarded.
            m_redo.Clear();
        }

        public object Undo(Document current)
        {
            // The document passed in is saved rather than m_current, so changes made since the
            // last AddUndo are kept for Redo.
            m_redo.Push(Save(current));
            m_current = m_undo[m_undo.Count - 1];
            m_undo.RemoveAt(m_undo.Count - 1);
            return Load(m_current);
        }

        public object Redo()
        {
            m_undo.Add(m_current);
            m_current = m_redo.Pop();
            return Load(m_current);
        }

        public void ReInit()
        {
            m_undo.Clear();
            m_redo.Clear();
            m_current = null;
        }

        private static byte[] Save(Document doc)
        {
            MemoryStream ms = new MemoryStream();
            new BinaryFormatter().Serialize(ms, doc);
            return ms.ToArray();
        }

        private static Document Load(byte[] data)
        {
            return (Document)new BinaryFormatter().Deserialize(new MemoryStream(data));
        }
    }
}
