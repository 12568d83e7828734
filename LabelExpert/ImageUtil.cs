/*
 * Renders label content (stretched images, ellipses, boxed text and horizontally scaled text) into
 * 24-bit GDI+ bitmaps sized in dots from millimetre sizes and dpi, then thresholds each bitmap to
 * 1 bit per pixel with ConvertTo24bppTo1bpp. Every public method follows the same path: draw on a
 * white canvas, convert, save the 1-bit bitmap as BMP into a memory stream, copy the stream's
 * bytes and hand them with width and height to the caller's BMPImage. A measuring helper sizes
 * text on a throwaway 10×10 bitmap before Create allocates its canvas.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.Remoting.Messaging;
using System.IO;
using System.Runtime.InteropServices;

namespace LabelExpert
{
    class ImageUtil
    {
        /// <summary>
        /// Measures text with the given font and format at dpi; the 10×10 bitmap only supplies a
        /// Graphics with that resolution, since MeasureString is not limited by it. Results are
        /// rounded to the nearest dot by adding 0.5 before truncating.
        /// </summary>
        static int[] getWidthAndHeight(Font f, string text, double dpi, StringFormat sf)
        {
            Bitmap bm = new Bitmap(10, 10, PixelFormat.Format24bppRgb);
            bm.SetResolution((float)dpi, (float)dpi);
            Graphics gr = Graphics.FromImage(bm);
            gr.Clear(Color.Red);
            gr.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            gr.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            gr.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
            SizeF sf2 = gr.MeasureString(text, f, new PointF(0, 0), sf);
            int w = (int)(sf2.Width + 0.5);
            int h = (int)(sf2.Height + 0.5);
            bm.Dispose();
            gr.Dispose();
            int[] arr2=new int[2];
            arr2[0] =w;
            arr2[1] = h;
            return arr2;
        }

        /// <summary>
        /// 根据传入的图像对象获取图像
        /// </summary>
        /// <param name="img"></param>
        /// <returns></returns>
        public static void convertImage(SizeF size,Image img,double dpi, BMPImage bmp)
        {
            // Millimetres to dots: dividing by the size of one dot, 25.4/dpi, and rounding up;
            // e.g. 50 mm at 203 dpi is about 399.6, so 400 dots.
            int w = (int)Math.Ceiling((size.Width) / (25.4 / dpi));
            int h = (int)Math.Ceiling((size.Height) / (25.4 / dpi));
            
            Bitmap objByteBitmap = new Bitmap(w, h, PixelFormat.Format24bppRgb);
            objByteBitmap.SetResolution((float)dpi, (float)dpi);
            RectangleF imgRectangle = new RectangleF(0,0,w,h);
            Graphics g = Graphics.FromImage(objByteBitmap);

            g.Clear(Color.White);
            Matrix oldTransform = g.Transform;
            // The image is stretched to fill the whole canvas, ignoring its aspect ratio.
            g.DrawImage(img, imgRectangle);
            g.Transform = oldTransform;

            // Keeps the 24-bit bitmap reachable so it can still be disposed after the variable is
            // reassigned to the 1-bit copy.
            Bitmap objByteBitmap24 = objByteBitmap;
            objByteBitmap = ConvertTo24bppTo1bpp(objByteBitmap);


            Stream stream = new MemoryStream();
            objByteBitmap.Save(stream, ImageFormat.Bmp);
            int offset = 0;
            byte[] objImageDataBits = new byte[stream.Length];
            stream.Seek(0, SeekOrigin.Begin);
            // The buffer holds the complete BMP file, headers included, not raw pixel rows.
            offset = stream.Read(objImageDataBits, 0, objImageDataBits.Length);

            bmp.setImageData(objImageDataBits);
            bmp.setImageHeight(objByteBitmap.Height);
            bmp.setImageWidth(objByteBitmap.Width);

            objByteBitmap.Dispose();
            g.Dispose();
            objByteBitmap24.Dispose();
            stream.Close();
        }

        public static void drawEclipse(SizeF s, double dpi, float lineWidth, BMPImage bmp)
        {
            int w = (int)Math.Ceiling((s.Width) / (25.4 / dpi));
            int h = (int)Math.Ceiling((s.Height) / (25.4 / dpi));
            // Line width is converted to whole dots the same way as the size.
            int lw = (int)Math.Ceiling((lineWidth) / (25.4 / dpi));
            Bitmap objByteBitmap = new Bitmap(w, h, PixelFormat.Format24bppRgb);
            objByteBitmap.SetResolution((float)dpi, (float)dpi);
            Graphics g = Graphics.FromImage(objByteBitmap);
            g.Clear(Color.White);
            Pen p = new Pen(Brushes.Black, lw);
            // The pen stroke is centred on the path, so insetting by half the width keeps it
            // inside the bitmap; e.g. lw 3 insets by 1 (integer division) and shrinks the box by
            // 3.
            RectangleF rect = new RectangleF(lw/2, lw/2, w-lw, h-lw);
            g.DrawEllipse(p, rect);

            Bitmap bm2 = ConvertTo24bppTo1bpp(objByteBitmap);

            Stream stream = new MemoryStream();
            bm2.Save(stream, ImageFormat.Bmp);
            int offset = 0;
            byte[] objImageDataBits = new byte[stream.Length];
            stream.Seek(0, SeekOrigin.Begin);
            offset = stream.Read(objImageDataBits, 0, objImageDataBits.Length);

            bmp.setImageData(objImageDataBits);
            bmp.setImageHeight(h);
            bmp.setImageWidth(w);
            objByteBitmap.Dispose();
            bm2.Dispose();
            g.Dispose();
            p.Dispose();
            stream.Close();
            
        }

        /// <summary>
        /// Gives the same result as getWidthAndHeight for the same text, font, dpi and format.
        /// </summary>
        static int[] getWidthAndHeightForNormalText(SizeF rectSize,Font f, string text, double dpi, StringFormat sf)
        {
            Bitmap bm = new Bitmap(10, 10, PixelFormat.Format24bppRgb);
            bm.SetResolution((float)dpi, (float)dpi);
            Graphics gr = Graphics.FromImage(bm);
            gr.Clear(Color.Red);
            gr.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            gr.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            gr.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;

            RectangleF rectF1 = new RectangleF(0, 0, rectSize.Width,rectSize.Height);
            SizeF sf2 = gr.MeasureString(text, f, new PointF(0, 0), sf);
            int w = (int)(sf2.Width + 0.5);
            int h = (int)(sf2.Height + 0.5);
            bm.Dispose();
            gr.Dispose();
            int[] arr2 = new int[2];
            arr2[0] = w;
            arr2[1] = h;
            return arr2;
        }


        /// <summary>
        /// Thresholds a 24-bit bitmap into a new 1-bit bitmap of the same size and resolution,
        /// packing 8 pixels per byte with the leftmost pixel in the highest bit. The caller owns
        /// and must dispose the returned bitmap.
        /// </summary>
        public unsafe static Bitmap ConvertTo24bppTo1bpp(Bitmap SrcImg)
        {
            Bitmap RltImg = new Bitmap(SrcImg.Width, SrcImg.Height, PixelFormat.Format1bppIndexed);
            RltImg.SetResolution(SrcImg.HorizontalResolution, SrcImg.VerticalResolution);

            SrcImg.Palette = RltImg.Palette;

            BitmapData SrcData = new BitmapData();
            SrcImg.LockBits(new Rectangle(0, 0, SrcImg.Width, SrcImg.Height), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb, SrcData);

            BitmapData RltData = new BitmapData();
            RltImg.LockBits(new Rectangle(0, 0, SrcImg.Width, SrcImg.Height), ImageLockMode.ReadWrite, PixelFormat.Format1bppIndexed, RltData);

            int Width = SrcImg.Width;
            int Height = SrcImg.Height;

            int SrcStride = SrcData.Stride;
            int RltStride = RltData.Stride;


            for (int y = 0; y < Height; y++)
            {
                // Rows start at Scan0 plus y times stride, since stride can include padding beyond
                // the pixel bytes.
                byte* pSrc = (byte*)SrcData.Scan0 + y * SrcStride;
                byte* pRlt = (byte*)RltData.Scan0 + y * RltStride;

                int Shift = 7;
                int Tmp = 0;

                for (int x = 0; x < Width; x++, pSrc += 3)
                {
                    // Pixel bytes are blue, green, red; the weighted sum B + 2G + R ranges 0 to
                    // 1020, so black (0) sets the bit, white (1020) clears it, and mid grey 128
                    // gives exactly 512 and stays clear.
                    if (pSrc[0] + (pSrc[1] << 1) + pSrc[2] < 512)
                    {
                        Tmp += 1 << Shift;
                    }

                    // After the eighth pixel the byte is full, so it is written and packing
                    // restarts at the next byte.
                    if (Shift == 0)
                    {
                        *pRlt = (byte)Tmp;

                        Tmp = 0;
                        Shift = 7;

                        pRlt++;
                    }
                    else
                    {
                        Shift--;
                    }
                }

                // A row width not divisible by 8 leaves a partial byte; e.g. width 10 writes a
                // second byte whose top two bits hold pixels 8 and 9 and whose other bits are
                // zero.
                if (Shift != 7)
                {
                    *pRlt = (byte)Tmp;
                }
            }

            // Both bitmaps must be unlocked before the result is saved or drawn.
            SrcImg.UnlockBits(SrcData);
            RltImg.UnlockBits(RltData);

            return RltImg;
        }

        /// <summary>
        /// Draws text inside a box of s millimetres converted to dots; vectorAlign sets horizontal
        /// placement and lineAlign vertical placement within that box, and lines wrap at the box
        /// width.
        /// </summary>
        public static void CreateNormalText(SizeF s,Font f, string text, double dpi,StringAlignment vectorAlign,StringAlignment lineAlign, BMPImage bmp) {

            StringFormat sf = new StringFormat();
            sf.LineAlignment = lineAlign;
            sf.Alignment = vectorAlign;

            int w = (int)Math.Ceiling((s.Width) / (25.4 / dpi));
            int h = (int)Math.Ceiling((s.Height) / (25.4 / dpi));

            Bitmap objByteBitmap = new Bitmap(w, h, PixelFormat.Format24bppRgb);
            objByteBitmap.SetResolution((float)dpi, (float)dpi);
            Graphics g = Graphics.FromImage(objByteBitmap);

            g.Clear(Color.White);

            Brush b = new SolidBrush(Color.Black);

            RectangleF textRectangle = new RectangleF(0, 0, w, h);
            g.FillRectangle(Brushes.White, textRectangle);
            g.DrawString(text, f, b,textRectangle,sf);
            
            Bitmap bm2 = ConvertTo24bppTo1bpp(objByteBitmap);

            Stream stream = new MemoryStream();
            bm2.Save(stream, ImageFormat.Bmp);
            int offset = 0;
            byte[] objImageDataBits = new byte[stream.Length];
            stream.Seek(0, SeekOrigin.Begin);
            offset = stream.Read(objImageDataBits, 0, objImageDataBits.Length);

            bmp.setImageData(objImageDataBits);
            bmp.setImageHeight(h);
            bmp.setImageWidth(w);

            objByteBitmap.Dispose();
            bm2.Dispose();
            g.Dispose();
            b.Dispose();
            sf.Dispose();
            stream.Close();
        }

        /// <summary>
        /// 根据传入的文字生成图片
        /// </summary>
        /// <param name="f"></param>
        /// <param name="text"></param>
        /// <param name="dpi">dpi 203 or 300</param>
        /// <returns></returns>
        public static void Create(Font f, string text,double dpi,float xScale, BMPImage bmp)
        {
            StringFormat sf = new StringFormat();
            sf.Alignment = StringAlignment.Near;

            int[] arr= ImageUtil.getWidthAndHeight(f,text  ,dpi,sf);
            int w = arr[0];
            int h = arr[1];


             // Scales the measured width by xScale percent; e.g. w 200 and xScale 50 gives 100
             // plus 5, so 105 dots wide, while height stays unscaled.
             int newWidth = (int)Math.Ceiling((w*xScale/100f)) + 5; //In order to avoid font being cut off

             Bitmap objByteBitmap = new Bitmap(newWidth, h, PixelFormat.Format24bppRgb);
            objByteBitmap.SetResolution((float)dpi, (float)dpi);
            Graphics g = Graphics.FromImage(objByteBitmap);
            g.Clear(Color.White);

            Matrix m = new Matrix();
            float fx = xScale / 100f;
            // Drawing through this matrix compresses or stretches glyphs horizontally by the same
            // factor used for the canvas width.
            m.Scale(fx, 1f);

            g.Clear(Color.White);
            g.Transform = m;
            Brush b = new SolidBrush(Color.Black);

            g.DrawString(text, f, b, new PointF(0, 0), sf);
             Bitmap bm2 = ImageUtil.ConvertTo24bppTo1bpp(objByteBitmap);

            Stream stream = new MemoryStream();
            bm2.Save(stream, ImageFormat.Bmp);
            int offset = 0;
            byte[] objImageDataBits = new byte[stream.Length];
            stream.Seek(0, SeekOrigin.Begin);
            offset = stream.Read(objImageDataBits, 0, objImageDataBits.Length);

            bmp.setImageData(objImageDataBits);
            // The reported size comes from the 1-bit bitmap, which matches the canvas, newWidth by
            // h.
            bmp.setImageHeight(bm2.Height);
            bmp.setImageWidth(bm2.Width);
           
            objByteBitmap.Dispose();
            bm2.Dispose();
            g.Dispose();
            b.Dispose();
            m.Dispose();
            sf.Dispose();
            stream.Close();

        }
    }

}
