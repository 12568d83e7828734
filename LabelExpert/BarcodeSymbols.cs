/*
 * Turns the barcode data held by a Utility into a Bitmap at a given printer resolution. Each
 * symbol class gets its modules from a ZXing writer or encoder, or builds its own pattern for
 * Industrial 2 of 5, and hands them to BarcodeDrawing. 1D symbols become run widths through Runs
 * and are drawn by Draw1D. 2D symbols are drawn cell by cell by Draw2D. Both drawing methods
 * convert millimetres to dots the same way and end in Finish.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using ZXing;
using ZXing.Common;
using ZXing.Datamatrix;
using ZXing.OneD;
using ZXing.PDF417;
using ZXing.PDF417.Internal;
using ZXing.QrCode.Internal;

namespace LabelExpert
{
    /// <summary>
    /// Draws the symbols that Utility.GetCode asks for, in printer dots at the given resolution:
    /// modules of u.ModuleWidth mm (at least one dot), 1D bars u.ModuleHeight mm high, wide
    /// elements u.Ratio times a narrow one, u.Reduction applied to every bar or module, and
    /// u.MarginX / u.MarginY mm of white around the symbol.
    /// </summary>
    static class BarcodeDrawing
    {
        /// <summary>
        /// Widths of the alternating bars and spaces, starting with a bar, in modules. Where
        /// wideRuns is set, every run longer than one module is a wide element of u.Ratio modules.
        /// </summary>
        internal static List<float> Runs(bool[] modules, bool wideRuns, Utility u)
        {
            List<float> runs = new List<float>();
            // n counts the modules of the current run. After a run is recorded, n is set to 0, so
            // the loop's n++ starts the next run at 1. Example: modules 1,1,0,1 give runs 2,1,1,
            // or Ratio,1,1 with wideRuns. An empty array gives an empty list.
            for (int i = 0, n = 1; i < modules.Length; i++, n++)
            {
                if (i == modules.Length - 1 || modules[i] != modules[i + 1])
                {
                    // With wideRuns, any run over one module becomes u.Ratio whatever its length.
                    // This is used for Code 39, Codabar and interleaved 2 of 5.
                    runs.Add(wideRuns && n > 1 ? u.Ratio : n);
                    n = 0;
                }
            }
            return runs;
        }

        internal static Bitmap Draw1D(List<float> runs, float resolution, Utility u)
        {
            // Dots per millimetre. At 203 dpi this is about 7.99, so a 0.33 mm module rounds to 3
            // dots. A size that rounds to 0 is raised to 1.
            float dot = resolution / 25.4f;
            int mw = Math.Max(1, (int)Math.Round(u.ModuleWidth * dot));
            int h = Math.Max(1, (int)Math.Round(u.ModuleHeight * dot));
            int mx = (int)Math.Round(u.MarginX * dot), my = (int)Math.Round(u.MarginY * dot);
            // The width is the run total times mw, rounded up because u.Ratio may be fractional,
            // plus a margin on each side. Example: runs 2,1,1 with mw 3 and mx 8 give 12 + 16 = 28
            // dots.
            Bitmap bitmap = new Bitmap(Math.Max(1, (int)Math.Ceiling(runs.Sum() * mw) + 2 * mx), h + 2 * my);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.Clear(Color.White);
                float x = mx;
                for (int i = 0; i < runs.Count; i++)
                {
                    // Runs alternate bar and space, so only even-indexed runs are drawn, but x
                    // advances for spaces too.
                    if (i % 2 == 0)
                        u.MakeBar(g, new RectangleF(x, my, runs[i] * mw, h), u.Reduction);
                    x += runs[i] * mw;
                }
            }
            return Finish(bitmap, resolution, u);
        }

        internal static Bitmap Draw2D(int cols, int rows, Func<int, int, bool> dark, float resolution, Utility u)
        {
            float dot = resolution / 25.4f;
            int mw = Math.Max(1, (int)Math.Round(u.ModuleWidth * dot));
            int mx = (int)Math.Round(u.MarginX * dot), my = (int)Math.Round(u.MarginY * dot);
            // Cells are square, mw dots a side; ModuleHeight plays no part here.
            Bitmap bitmap = new Bitmap(cols * mw + 2 * mx, rows * mw + 2 * my);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.Clear(Color.White);
                for (int y = 0; y < rows; y++)
                    for (int x = 0; x < cols; x++)
                        if (dark(x, y))
                            u.AddModule(g, new RectangleF(mx + x * mw, my + y * mw, mw, mw), u.Reduction);
            }
            return Finish(bitmap, resolution, u);
        }

        internal static Bitmap Draw(BitMatrix m, float resolution, Utility u)
        {
            return Draw2D(m.Width, m.Height, (x, y) => m[x, y], resolution, u);
        }

        private static Bitmap Finish(Bitmap bitmap, float resolution, Utility u)
        {
            // The resolution is stamped before u.MakeEval sees the bitmap, so its physical size
            // matches its dot size at that DPI.
            bitmap.SetResolution(resolution, resolution);
            u.MakeEval(bitmap);
            return bitmap;
        }

        internal static string Digits(Utility u, int length)
        {
            // Keeps only the digits, treating null as empty, then zero-pads on the left and cuts
            // to length. For length 7, "12-34" gives "0001234" and "123456789" gives "1234567".
            string digits = new string((u.DataToEncode ?? "").Where(char.IsDigit).ToArray());
            return digits.PadLeft(length, '0').Substring(0, length);
        }
    }

    class CodeEAN
    {
        public Bitmap CodeEAN_createCode(float resolution, Utility u)
        {
            bool[] modules;
            // ISBN-10 becomes the EAN-13 of 978 plus its first nine digits. Any type other than
            // EAN8 or ISBN10 is drawn as EAN-13 from twelve digits.
            if (u.CurrentCode == BarcodeType.EAN8)
                modules = new EAN8Writer().encode(BarcodeDrawing.Digits(u, 7));
            else if (u.CurrentCode == BarcodeType.ISBN10)
                modules = new EAN13Writer().encode("978" + BarcodeDrawing.Digits(u, 9));
            else
                modules = new EAN13Writer().encode(BarcodeDrawing.Digits(u, 12));
            return BarcodeDrawing.Draw1D(BarcodeDrawing.Runs(modules, false, u), resolution, u);
        }
    }

    class CodeUPC
    {
        public Bitmap CodeUPC_createCode(float resolution, Utility u)
        {
            // UPC-E gets number system 0 plus six digits. UPC-A is drawn as the EAN-13 whose first
            // digit is 0.
            bool[] modules = u.CurrentCode == BarcodeType.UPCE
                ? new UPCEWriter().encode("0" + BarcodeDrawing.Digits(u, 6))
                : new EAN13Writer().encode("0" + BarcodeDrawing.Digits(u, 11));
            return BarcodeDrawing.Draw1D(BarcodeDrawing.Runs(modules, false, u), resolution, u);
        }
    }

    class Code128
    {
        /// <summary>
        /// With u.Gs1 the symbol starts with FNC1, as GS1-128 asks.
        /// </summary>
        public Bitmap Code128_createCode(float resolution, Utility u)
        {
            bool[] modules = new Code128Writer().encode((u.Gs1 ? "\u00f1" : "") + u.DataToEncode);
            return BarcodeDrawing.Draw1D(BarcodeDrawing.Runs(modules, false, u), resolution, u);
        }
    }

    class Code25IL
    {
        public Bitmap Code25IL_createCode(float resolution, Utility u)
        {
            string digits = new string(u.DataToEncode.Where(char.IsDigit).ToArray());
            // Interleaved 2 of 5 encodes digits in pairs, so an odd count gets a leading zero:
            // "12345" becomes "012345".
            bool[] modules = new ITFWriter().encode(digits.Length % 2 == 0 ? digits : "0" + digits);
            return BarcodeDrawing.Draw1D(BarcodeDrawing.Runs(modules, true, u), resolution, u);
        }
    }

    class Code25IND
    {
        /// <summary>
        /// Industrial 2 of 5 by Code25Element's table: five bars a digit, narrow spaces between
        /// them, start bars wide-wide-narrow and stop bars wide-narrow-wide.
        /// </summary>
        public Bitmap Code25IND_createCode(float resolution, Utility u)
        {
            string pattern = "wnwnnn";
            foreach (char c in u.DataToEncode.Where(char.IsDigit))
            {
                pattern += Code25Element.Code25MapTable[c - '0'];
            }
            pattern += "wnnnw";
            // Each letter is one element, alternating bar and space from a bar as Draw1D expects.
            // A w becomes u.Ratio modules and an n becomes one.
            List<float> runs = pattern.Select(c => c == 'w' ? u.Ratio : 1f).ToList();
            return BarcodeDrawing.Draw1D(runs, resolution, u);
        }
    }

    class Code39
    {
        public Bitmap Code39_createCode(float resolution, Utility u)
        {
            bool[] modules = new Code39Writer().encode(u.DataToEncode.ToUpper());
            return BarcodeDrawing.Draw1D(BarcodeDrawing.Runs(modules, true, u), resolution, u);
        }
    }

    class Codabar
    {
        public Bitmap Codabar_createCode(float resolution, Utility u)
        {
            bool[] modules = new CodaBarWriter().encode(u.DataToEncode);
            return BarcodeDrawing.Draw1D(BarcodeDrawing.Runs(modules, true, u), resolution, u);
        }
    }

    class Datamatrix
    {
        public Bitmap DM_createCode(float resolution, Utility u)
        {
            // A zero width and height leave one cell per module, so Draw2D does all the scaling.
            return BarcodeDrawing.Draw(new DataMatrixWriter().encode(u.DataToEncode, BarcodeFormat.DATA_MATRIX, 0, 0), resolution, u);
        }
    }

    class PDF417
    {
        /// <summary>
        /// u.RequestCols above 0 fixes the number of data columns; each row is four modules high.
        /// </summary>
        public Bitmap PD_createCode(float resolution, Utility u)
        {
            Dictionary<EncodeHintType, object> hints = new Dictionary<EncodeHintType, object>();
            // The writer adds no quiet zone; Draw2D adds the margins from u instead.
            hints[EncodeHintType.MARGIN] = 0;
            if (u.RequestCols > 0)
                hints[EncodeHintType.PDF417_DIMENSIONS] = new Dimensions(u.RequestCols, u.RequestCols, 3, 90);
            return BarcodeDrawing.Draw(new PDF417Writer().encode(u.DataToEncode, BarcodeFormat.PDF_417, 0, 0, hints), resolution, u);
        }
    }

    class QR
    {
        /// <summary>
        /// Error correction from u.QrECC (Utility.QUALITY_M, _L, _H, _Q) and the text's character set
        /// from u.m_encoding.
        /// </summary>
        public Bitmap QR_createCode(float resolution, Utility u, string content)
        {
            ErrorCorrectionLevel[] levels = { ErrorCorrectionLevel.M, ErrorCorrectionLevel.L, ErrorCorrectionLevel.H, ErrorCorrectionLevel.Q };
            // Indexed by u.m_encoding: the system's default code page, then GBK, Big5 and UTF-8.
            string[] charsets = { System.Text.Encoding.Default.WebName, "GBK", "Big5", "UTF-8" };
            Dictionary<EncodeHintType, object> hints = new Dictionary<EncodeHintType, object>();
            hints[EncodeHintType.CHARACTER_SET] = charsets[(int)u.m_encoding];
            ByteMatrix m = Encoder.encode(content, levels[u.QrECC], hints).Matrix;
            // The encoder's matrix has no quiet zone and marks dark cells with 1.
            return BarcodeDrawing.Draw2D(m.Width, m.Height, (x, y) => m[x, y] == 1, resolution, u);
        }
    }
}
