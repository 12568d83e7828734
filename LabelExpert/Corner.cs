/*
 * Draws a 12-by-12 pixel handle at a given spot and records where that square lies on screen once
 * rotated with its element. OnPaint fills the square, then calls CalcPath to rebuild PixelPath.
 * CalcPath shifts the spot by the graphics translation and turns each corner around the element's
 * zoomed center by the element's Rotation. PixelPath stays null until the first OnPaint.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace LabelExpert
{
    class Corner
    {
         public enum CornerPosition
        {
            TopLeft,
            TopMiddle,
            TopRight,
            MiddleLeft,
            MiddleRight,
            BottomLeft,
            BottomMiddle,
            BottomRight,
            MiddleMiddle
        };

        private BaseElement m_be;
        private CornerPosition m_cp;
        /// <summary>
        /// Owned by this Corner; each CalcPath disposes the previous path before replacing it.
        /// </summary>
        private GraphicsPath m_pixelPath;

        public BaseElement RelationElement
        {
            get { return m_be; }
        }
        public CornerPosition CornerType
        {
            get { return m_cp; }
        }

        public GraphicsPath PixelPath
        {
            get { return m_pixelPath; }

        }
        public void OnPaint(Graphics g,PointF location)
        {
            // Only the translation entries (Elements[4] and [5]) reach the path; scale or rotation
            // in this transform is not applied to it.
            System.Drawing.Drawing2D.Matrix oldMatrix = g.Transform;

            RectangleF r = new RectangleF(location, new Size(12, 12));

            // With a transform translated by (100, 50) and location (10, 10), the path square
            // starts at (110, 60) before rotation.
            CalcPath(new PointF(location.X + oldMatrix.Elements[4], location.Y +oldMatrix.Elements[5]), new Size(12,12));
            SolidBrush brush = new SolidBrush(Color.FromArgb(0,0,0));
            g.FillRectangle(brush, r);
            brush.Dispose();
            // The 10-by-10 fill inset by one pixel leaves a one-pixel black border.
            r = new RectangleF(location.X + 1, location.Y + 1, 10, 10);
            brush = new SolidBrush(Color.FromArgb(0,255,0));
            g.FillRectangle(brush, r);
            brush.Dispose();
        }
        public Corner(BaseElement be, CornerPosition cp)
        {
            m_be = be;
            m_cp = cp;
        }
        /// <summary>
        /// Moves the point so the center is the origin, rotates it by the angle in degrees, then
        /// moves it back; center (0,0), point (10,0) and 90 degrees gives about (0,10).
        /// </summary>
        protected PointF Rotate(PointF center, PointF point, float angleInDegree)
        {
            System.Drawing.Drawing2D.Matrix globalMatrix = new System.Drawing.Drawing2D.Matrix();
            globalMatrix.Rotate(angleInDegree);
            PointF[] points = { new PointF() };
            points[0] = new PointF(point.X - center.X, point.Y - center.Y);
            globalMatrix.TransformPoints(points);
            return new PointF(center.X + points[0].X, center.Y + points[0].Y);
        }
        protected void CalcPath(PointF location, SizeF size)
        {
            Point[] points = new Point[4];
            PointF temp;
            Point elementLocation = m_be.Container.convertLocationWithZoom(m_be.Location);
            Size elementSize = m_be.Container.convertSizeWithZoom(m_be.Size);
            // Integer division truncates, so a width of 25 gives a center offset of 12.
            PointF elementCenter = new PointF(elementLocation.X + elementSize.Width / 2, elementLocation.Y + elementSize.Height / 2);
            //top-left
            temp = Rotate(elementCenter, location, m_be.Rotation);
            // The int cast drops the fraction of each rotated coordinate.
            points[0] = new Point((int)temp.X, (int)temp.Y);
            //top-right
            temp = Rotate(elementCenter, new PointF(location.X + size.Width, location.Y), m_be.Rotation);
            points[1] = new Point((int)temp.X, (int)temp.Y);
            //buttom-right
            temp = Rotate(elementCenter, new PointF(location.X + size.Width, location.Y + size.Height), m_be.Rotation);
            points[2] = new Point((int)temp.X, (int)temp.Y);
            //buttom-left
            temp = Rotate(elementCenter, new PointF(location.X, location.Y + size.Height), m_be.Rotation);
            points[3] = new Point((int)temp.X, (int)temp.Y);

            // Frees the old path's GDI+ resources before the reference is overwritten.
            if (m_pixelPath != null) m_pixelPath.Dispose();
            m_pixelPath = new GraphicsPath();
            m_pixelPath.AddLines(points);
        }
    }
}
