/*
 * Event data carrying a canvas offset point and a float zoom factor, each held in a field behind a
 * plain property.
 */
using System;
using System.Drawing;

namespace LabelExpert
{
    public class CanvasEventArgs : System.EventArgs
    {
        private Point m_offset;
        private float m_zoom;

        public Point Offset
        {
            get { return m_offset; }
            set { m_offset = value; }
        }

        public float Zoom
        {
            get { return m_zoom; }
            set { m_zoom = value; }
        }
    }
}
