using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;

namespace LabelExpert
{
    /// <summary>
    /// Builds labels in the SATO printer language (SBPL). Every element is sent as a monochrome
    /// BMP graphic (ESC GB) at its dot position (ESC V, ESC H), turned by ESC %.
    /// </summary>
    class SATOPrinterGenerator : PrinterGenerator
    {
        private const string ESC = "\u001b";

        public SATOPrinterGenerator(double dpi, double labelWidth, double labelHeight)
            : base(dpi, labelWidth, labelHeight)
        {
        }

        /// <summary>
        /// A job of its own that sets the label size (ESC A1, height and width in dots) and moves
        /// the print origin by the offsets in millimetres (ESC A3).
        /// </summary>
        public override byte[] getLabelSetInfo(float hOffset, float vOffset)
        {
            int h = (int)Math.Round(hOffset * dotsPerMM), v = (int)Math.Round(vOffset * dotsPerMM);
            string command = ESC + "A"
                + ESC + "A1" + leftFill(4, ((int)Math.Round(labelHeight * dotsPerMM)).ToString(), "0") + leftFill(4, ((int)Math.Round(labelWidth * dotsPerMM)).ToString(), "0")
                + ESC + "A3H" + (h < 0 ? "-" : "+") + leftFill(4, Math.Abs(h).ToString(), "0") + "V" + (v < 0 ? "-" : "+") + leftFill(4, Math.Abs(v).ToString(), "0")
                + ESC + "Z";
            return Encoding.ASCII.GetBytes(command);
        }

        /// <summary>
        /// One label: ESC A, one command set per element that is printed, one copy, ESC Z.
        /// </summary>
        public override byte[] getCommandBytes(List<BaseElement> list)
        {
            byte[] result = Encoding.ASCII.GetBytes(ESC + "A");
            foreach (BaseElement be in list)
            {
                if (!be.Visible)
                    continue;
                BMPImage bmp = getElementImage(be);
                int[] pos = getPosition(be);
                string head = ESC + "V" + leftFill(4, pos[1].ToString(), "0") + ESC + "H" + leftFill(4, pos[0].ToString(), "0")
                    + ESC + "%" + getRotationDIR(be.Rotation) + ESC + "GB" + leftFill(5, bmp.getImageData().Length.ToString(), "0");
                result = mergeArray(mergeArray(result, Encoding.ASCII.GetBytes(head)), bmp.getImageData());
            }
            return mergeArray(result, Encoding.ASCII.GetBytes(ESC + "Q1" + ESC + "Z"));
        }

        /// <summary>
        /// The element unturned as a monochrome BMP at the printer's resolution: text and ellipses
        /// drawn by ImageUtil, every other element painted by itself and converted.
        /// </summary>
        private BMPImage getElementImage(BaseElement be)
        {
            BMPImage bmp = new BMPImage();
            if (be is NoWrapTextElement)
            {
                ImageUtil.Create(BaseElement.FontAt(be.Font, (float)dpi), be.m_display_text, dpi, ((NoWrapTextElement)be).XScale, bmp);
            }
            else if (be is NormalTextElement && !(be is RectangleElement))
            {
                NormalTextElement te = (NormalTextElement)be;
                ImageUtil.CreateNormalText(be.Size, BaseElement.FontAt(be.Font, (float)dpi), be.m_display_text, dpi, te.Alignment, te.LineAlignment, bmp);
            }
            else if (be is EclipseElement)
            {
                ImageUtil.drawEclipse(be.Size, dpi, be.BorderLineWidth, bmp);
            }
            else
            {
                // A line has no height of its own: its bitmap is as high as the line is thick.
                SizeF size = new SizeF(Math.Max(be.Size.Width, (float)minSize), Math.Max(be.Size.Height, be.BorderLineWidth));
                Bitmap image = new Bitmap((int)Math.Ceiling(size.Width * dotsPerMM), (int)Math.Ceiling(size.Height * dotsPerMM));
                image.SetResolution((float)dpi, (float)dpi);
                using (Graphics g = Graphics.FromImage(image))
                {
                    g.Clear(Color.White);
                    int rotation = be.m_rotation;
                    be.m_rotation = 0;
                    be.OnPaintAtResolution(g, new PointF(0, 0), new SizeF(image.Width, image.Height));
                    be.m_rotation = rotation;
                }
                ImageUtil.convertImage(size, image, dpi, bmp);
                image.Dispose();
            }
            return bmp;
        }
    }
}
