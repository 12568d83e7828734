/*
 * Holds a label design: its ordered element list, the current selection, the label size, printer
 * DPI, the page grid layout and the data source name. The order of AllElements is the stacking
 * order that ToBack and ToFront change. Selection is a second list of references into the same
 * elements, and the delete methods keep the two lists in step. Both lists are returned live, so
 * callers that change them change the document.
 */
using System;
using System.Collections.Generic;
using LabelExpert;
using System.Drawing;

namespace LabelExpert
{
    /// <summary>
    /// Runtime serialization includes every field, including both element lists.
    /// </summary>
    [Serializable]
    public class Document
    {
        #region 变量声明
        List<BaseElement> m_allElements = new List<BaseElement>();
        /// <summary>
        /// Holds references to elements that are also in m_allElements.
        /// </summary>
        List<BaseElement> m_selectedElements = new List<BaseElement>();

        /// <summary>
        /// Defaults to 600 and is only changed through the DPI setter.
        /// </summary>
        float m_dpi = 600;
        SizeF m_size;
        string m_dataSource = "";

        /// <summary>
        /// A new document lays out one label per page, one column and one row, with zero spacing.
        /// </summary>
        int label_columns = 1;
        int label_rows = 1;
        float label_column_distance = 0.0f;
        float label_row_distance = 0.0f;

        #endregion
        #region 属性
        public int LabelColumns
        {
            get { return label_columns; }
            set { label_columns = value; }
        }

        public int LabelRows
        {
            get { return label_rows; }
            set { label_rows = value; }
        }

        public float ColumnDistance
        {
            get { return label_column_distance; }
            set { label_column_distance = value; }
        }

        public float RowDistance
        {
            get { return label_row_distance; }
            set { label_row_distance = value; }
        }

        public string DataSource
        {
            get
            {
                return m_dataSource;
            }
            set
            {
                m_dataSource = value;
            }
        }

        public float DPI
        {
            get
            {
                return m_dpi;
            }
            set
            {
                m_dpi = value;
            }
        }

        public List<BaseElement> AllElements
        {
            get
            {
                return m_allElements;
            }
        }

        public List<BaseElement> SelectedElements
        {
            get
            {
                return m_selectedElements;
            }
        }

        public void AddSelectedElement(BaseElement be)
        {
            // Ignores duplicates, so selecting the same element twice keeps one entry.
            if (!m_selectedElements.Contains(be))
            {
                m_selectedElements.Add(be);
            }
        }

        /// <summary>
        /// Moves each selected element to index 0 in turn, so their order flips. From [A,B,C,D]
        /// with selection [B,D]: B first gives [B,A,C,D], then D gives [D,B,A,C].
        /// </summary>
        public void ToBack()
        {
            foreach (BaseElement be in m_selectedElements)
            {
                m_allElements.Remove(be);
                m_allElements.Insert(0, be);
            }
        }

        /// <summary>
        /// Moves each selected element to the end in selection order. From [A,B,C,D] with selection
        /// [B,D]: [A,C,D,B], then [A,C,B,D].
        /// </summary>
        public void ToFront()
        {
            foreach (BaseElement be in m_selectedElements)
            {
                m_allElements.Remove(be);
                m_allElements.Add(be);
            }
        }

        /// <summary>
        /// Rebuilds the selection as a copy of AllElements in the same order.
        /// </summary>
        public void SelectAll()
        {
            m_selectedElements.Clear();
            foreach (BaseElement be in m_allElements)
            {
                m_selectedElements.Add(be);
            }

        }

        public SizeF Size
        {
            get { return m_size; }
            set { m_size = value; }
        }
        #endregion

        public void AddElement(BaseElement be)
        {
            // Adds at the end, which is the top of the stacking order, without checking for
            // duplicates.
            m_allElements.Add(be);
        }


        /// <summary>
        /// Removes the element from the selection as well as from the list, so no selected
        /// reference is left pointing at a deleted element.
        /// </summary>
        public void DeleteElement(BaseElement be)
        {
            // de-select
            if (m_selectedElements.Contains(be))
            {
                m_selectedElements.Remove(be);
            }

            // delete
            if (m_allElements.Contains(be))
            {
                m_allElements.Remove(be);
            }
        }

        public void DeleteSelectedElements()
        {
            foreach (BaseElement be in m_selectedElements)
            {
                // Loops over the selection while changing only m_allElements, so the enumeration
                // stays valid; the selection is cleared afterwards.
                m_allElements.Remove(be);
            }

            m_selectedElements.Clear();
        }

        public void ClearSelectedElements()
        {
            m_selectedElements.Clear();
        }
    }
}
