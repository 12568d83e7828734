using System;
using System.Collections.Generic;

namespace LabelExpert
{
    /// <summary>
    /// Carries the elements selected on the canvas to event handlers.
    /// </summary>
    public class ElementSelectionEventArgs : EventArgs
    {
        private List<BaseElement> m_elements;

        public ElementSelectionEventArgs(List<BaseElement> elements)
        {
            m_elements = elements;
        }

        public List<BaseElement> Elements
        {
            get { return m_elements; }
        }
    }
}
