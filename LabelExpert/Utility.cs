/*
 * Holds the settings for one barcode, such as symbology, module sizes, EAN size index and
 * reduction, margins, text options, checksum and GS1 flags, and QR error level. GetCode renders it
 * by choosing a generator class from CurrentCode and passing this object along. For EAN, ISBN and
 * UPC, GetCode overrides module width and height from the EAN size table and restores the caller's
 * values afterwards. AddModule and MakeBar fill black shapes shrunk by a reduction percentage, and
 * MakeEval stamps a demo watermark while the eval flag is set. processTilde turns text into bytes
 * and expands ~NNN escapes.
 */
using ZXing;
using ZXing.Common;
using ZXing.QrCode;
using ZXing.PDF417;
using ZXing.Datamatrix;
using System;
using System.Drawing ;
using System.Globalization;
using System.Text ;


namespace LabelExpert
{
    [Serializable ]
    public class Utility
    {
        /// <summary>
        /// Chooses the text encoding used by processTilde; DEFAULT keeps Encoding.Default.
        /// </summary>
        public QREncoding m_encoding = QREncoding.DEFAULT;

        /// <summary>
        /// Numeric symbology codes; GetCode itself switches on the BarcodeType enum, not on these.
        /// </summary>
        public const int CODE_128 = 1006;
        public const int CODE_128GS1 = 1007;
        public const int CODE_25IL = 1008;
        public const int CODE_25IND = 1009;
        public const int CODE_39 = 1010;
        public const int CODE_CODABAR = 1011;
        public const int CODE_DATAMATRIX = 1012;
        public const int CODE_EAN13 = 1001;
        public const int CODE_EAN8 = 1000;
        public const int CODE_ISBN10 = 1002;
        public const int CODE_ISBN13 = 1003;
        public const int CODE_PDF417 = 1013;
        public const int CODE_QR = 1014;
        public const int CODE_UPCA = 1004;
        public const int CODE_UPCE = 1005;
        /// <summary>
        /// Ten values from 0 to 9, the same range as the eansizes indices.
        /// </summary>
        public const int EAN_SC0 = 0;
        public const int EAN_SC1 = 1;
        public const int EAN_SC2 = 2;
        public const int EAN_SC3 = 3;
        public const int EAN_SC4 = 4;
        public const int EAN_SC5 = 5;
        public const int EAN_SC6 = 6;
        public const int EAN_SC7 = 7;
        public const int EAN_SC8 = 8;
        public const int EAN_SC9 = 9;
        public const int MAX_DATA = 0x1000;
        public const int MAX_FLEXCODE = 40;
        /// <summary>
        /// The QR error levels are not numbered in L, M, Q, H order: M is 0, which is also the
        /// _qrECC default.
        /// </summary>
        public const int QUALITY_H = 2;
        public const int QUALITY_L = 1;
        public const int QUALITY_M = 0;
        public const int QUALITY_Q = 3;

        /// <summary>
        /// Scale factors picked by _currentEANSize; index 2 is 1.0, the default size.
        /// </summary>
        private float[] eansizes = new float [] {0.818f, 0.9f, 1.0f, 1.1f, 1.2f, 1.35f, 1.5f, 1.65f, 1.85f, 2.0f} ;

        private string _addon;
        private bool _checksum;
        private BarcodeType _currentCode;
        private float _currentEANReduce;
        private int _currentEANSize;
        private string _dataToEncode;
        private bool _eval;
        private bool _gs1;
        private bool _humanReadable;
        private string _humanReadableFont;
        private float _humanReadableSize;
        private float _marginX;
        private float _marginY;
        private float _moduleHeight;
        private float _moduleWidth;
        private int _qrECC;
        private float _ratio;
        private float _reduction;
        private int _requestCols;

        public void AddModule(Graphics g, RectangleF rect, float reduction)
        {
            // Shrinks the module by a reduction percentage of the width: inset is half of it, and
            // width drops by that same half. For a rect 10 wide with reduction 20, inset is 1 and
            // width is 9, so the module spans X+1 to X+10. Height and vertical inset are scaled by
            // the rect's height-to-width ratio, so the shape keeps the rect's proportions.
            float inset = rect.Width * (reduction / 200.0f);
            float width = rect.Width - ((rect.Width * reduction) / 200.0f);
            float aspect = rect.Height / rect.Width;
            RectangleF module = new RectangleF();
            module.X = rect.X + inset;
            module.Y = rect.Y + inset * aspect;
            module.Width = width;
            module.Height = width * aspect;
            SolidBrush brush = new SolidBrush(Color.Black);
            g.FillRectangle(brush, module);
            brush.Dispose();
        }

        public Bitmap GetCode(float resolution, string strContent)
        {
            // The caller's module sizes are saved here and written back after the switch, because
            // the EAN and UPC cases overwrite them for the generator call only.
            float moduleWidth = this._moduleWidth;
            float moduleHeight = this._moduleHeight;
            this._dataToEncode = strContent;
            Bitmap bitmap = null;
            switch (this._currentCode)
            {
                case BarcodeType.EAN8:
                case BarcodeType.EAN13:
                case BarcodeType.ISBN10:
                case BarcodeType.ISBN13:
                    // Module width is 0.33 times the size factor and height is 26 times it,
                    // reduced by _currentEANReduce percent; size index 2 with reduce 20 gives 0.33
                    // and 20.8. _currentEANSize must be 0 to 9 or the array lookup throws.
                    this._moduleWidth = (this.eansizes [this._currentEANSize])*0.33f;
                    this._moduleHeight = ((26.0f * this.eansizes[this._currentEANSize]) * (100.0f - _currentEANReduce)) / 100f;
                    bitmap = new CodeEAN().CodeEAN_createCode(resolution, this);
                    break;

                case BarcodeType.UPCA:
                case BarcodeType.UPCE:
                    this._moduleWidth = 0.33f * this.eansizes[this._currentEANSize];
                    this._moduleHeight = ((26.0f * this.eansizes[this._currentEANSize]) * (100.0f - _currentEANReduce)) / 100f;
                    bitmap = new CodeUPC().CodeUPC_createCode(resolution, this);
                    break;

                case BarcodeType.CODE128:
                    {
                        Code128 code = new Code128();
                        // The GS1 flag is set for each case and is not restored, so it stays as
                        // the last Code 128 call left it.
                        this._gs1 = false;
                        bitmap = code.Code128_createCode(resolution, this);
                        break;
                    }
                case BarcodeType.CODE128GS1:
                    {
                        Code128 code2 = new Code128();
                        this._gs1 = true;
                        bitmap = code2.Code128_createCode(resolution, this);
                        break;
                    }
                case BarcodeType.CODE25IL:
                    bitmap = new Code25IL().Code25IL_createCode(resolution, this);
                    break;

                case BarcodeType.CODE25IND:
                    bitmap = new Code25IND().Code25IND_createCode(resolution, this);
                    break;

                case BarcodeType.CODE39:
                    bitmap = new Code39().Code39_createCode(resolution, this);
                    break;

                case BarcodeType.CODABAR:
                    bitmap = new Codabar().Codabar_createCode(resolution, this);
                    break;

                case BarcodeType.DATAMATRIX:
                    bitmap = new Datamatrix().DM_createCode(resolution, this);
                    break;

                case BarcodeType.PDF417:
                    bitmap = new PDF417().PD_createCode(resolution, this);
                    break;

                case BarcodeType.QR:
                    // QR receives strContent as an extra argument besides this object.
                    bitmap = new QR().QR_createCode(resolution, this, strContent);
                    break;
            }
            this._moduleWidth = moduleWidth;
            this._moduleHeight = moduleHeight;
            // A BarcodeType with no case above leaves bitmap null, and null is returned.
            return bitmap;
        }

        public void Init()
        {
            // Clears the demo flag before loading defaults; ResetToDefaults itself leaves _eval
            // alone.
            this._eval = false;
            this.ResetToDefaults();
        }

        public void MakeBar(Graphics g, RectangleF rect, float reduction)
        {
            // Uses the same left inset and width as AddModule, but the bar keeps the rect's full
            // height and top.
            float inset = rect.Width * (reduction / 200.0f);
            float width = rect.Width - ((rect.Width * reduction) / 200.0f);
            RectangleF bar = new RectangleF();
            bar.X = rect.X + inset;
            bar.Y = rect.Y;
            bar.Width = width;
            bar.Height = rect.Height;
            SolidBrush brush = new SolidBrush(Color.Black);
            g.FillRectangle(brush, bar);
            brush.Dispose();
        }

        public void MakeEval(Bitmap b)
        {
            if (this._eval)
            {
                int width = b.Width;
                int height = b.Height;
                // Resolution is floored at 96 dpi, and the font size is an eighth of the height,
                // using integer division, scaled down by dpi/96: a 200-pixel-high image gets 25 at
                // 96 dpi and 12.5 at 192 dpi.
                float f = (96f > b.VerticalResolution) ? 96f : b.VerticalResolution;
                float f2 = height / 8 / (f / 96);
                Font font = new Font("Arial", f2, FontStyle.Bold);
                Graphics graphics = Graphics.FromImage(b);
                // Semi-transparent gray with alpha 0xc0.
                SolidBrush brush = new SolidBrush(Color.FromArgb(0xc0, 0xc0, 0xc0, 0xc0));
                StringFormat format = new StringFormat();
                format.Alignment = StringAlignment.Center;
                // The text is centered in a band half the image high, starting an eighth of the
                // height above the vertical middle.
                graphics.DrawString("DEMO", font, brush, new RectangleF(0.0f, height / 2f - height / 8, (float)width, height / 2f), format);
            }
        }

        public byte[] processTilde(string srawdata)
        {
            // GBK and BIG5 are fetched by name and UTF8 uses Encoding.UTF8; DEFAULT or any other
            // value keeps Encoding.Default.
            System.Text.Encoding e = System.Text.Encoding.Default;
            if (m_encoding == QREncoding.GBK)
            {
                e = System.Text.Encoding.GetEncoding("GBK");
            }
            else if (m_encoding == QREncoding.BIG5)
            {
                e = System.Text.Encoding.GetEncoding("BIG5");
            }
            else if (m_encoding == QREncoding.UTF8)
            {
                e = System.Text.Encoding.UTF8;
            }

            byte[] bytes = e.GetBytes(srawdata);
            // Escapes only ever shrink the data, so the input length is enough room; the used part
            // is copied out at the end.
            byte[] buffer = new byte[bytes.Length];
            int index = 0;
            for (int i = 0; i < bytes.Length; i++)
            {
                // 0x7e is '~'. Only a tilde followed by at least three more bytes is treated as an
                // escape; a tilde closer to the end is copied as is.
                if (bytes[i] == 0x7e)
                {
                    if ((i + 3) < bytes.Length)
                    {
                        char[] digits = new char[] { (char)bytes[i + 1], (char)bytes[i + 2], (char)bytes[i + 3] };
                        int code;
                        // The three bytes are parsed as a signed decimal; if that fails, only the
                        // tilde is copied and the following bytes are scanned normally.
                        if (!int.TryParse(new string(digits), NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out code))
                        {
                            buffer[index] = bytes[i];
                            index++;
                            continue;
                        }
                        // Codes 1 to 127 become that byte ("~065" gives 0x41) and 999 becomes
                        // 0x86. Any other number that parses, such as 0, 200 or -12, emits
                        // nothing, yet its three characters are still consumed.
                        if ((code > 0) && (code <= 0x7f))
                        {
                            buffer[index] = (byte)(code & 0xff);
                            index++;
                        }
                        if (code == 999)
                        {
                            buffer[index] = 0x86;
                            index++;
                        }
                        i += 3;
                        continue;
                    }
                    buffer[index] = bytes[i];
                    index++;
                }
                else
                {
                    buffer[index] = bytes[i];
                    index++;
                }
            }
            byte[] result = new byte[index];
            Array.Copy(buffer, result, index);

            return result;
        }

        public void ResetToDefaults()
        {
            this._currentCode = BarcodeType.CODE39;
            this._dataToEncode = "401234567890";
            this._checksum = true;
            this._moduleHeight = 15.0f;
            this._moduleWidth = 0.5f;
            this._ratio = 3.0f;
            this._humanReadable = true;
            this._humanReadableSize = 12.0f;
            this._humanReadableFont = "Arial";
            this._reduction = 0.0f;
            this._marginX = 8.0f;
            this._marginY = 5.0f;
            // Index 2 selects the 1.0 factor in eansizes.
            this._currentEANSize = 2;
            this._currentEANReduce = 0.0f;
            this._addon = "90000";
            this._gs1 = false;
            this._requestCols = -1;
            this._qrECC = 0;
        }

        public bool Unlock(string user, string key)
        {
            // Reads user characters 1, 2, 7 and 8, so user needs at least nine characters or
            // indexing throws. The expected key is built from two products of character codes,
            // with a fixed offset added to the second; a match clears the demo flag and returns
            // true.
            char ch = user[1];
            char ch2 = user[2];
            int num = ch * ch2;
            ch = user[7];
            ch2 = user[8];
            int num2 = ch * ch2;
            num2 += 0x7a9;
            if (string.Format("WSFCX-0100-{0}{1}", num, num2) == key)
            {
                this._eval = false;
                return true;
            }
            return false;
        }

        public string Addon
        {
            get
            {
                return this._addon;
            }
            set
            {
                this._addon = value;
            }
        }

        public bool Checksum
        {
            get
            {
                return this._checksum;
            }
            set
            {
                this._checksum = value;
            }
        }

        public BarcodeType CurrentCode
        {
            get
            {
                return this._currentCode;
            }
            set
            {
                this._currentCode = value;
            }
        }

        /// <summary>
        /// Percentage subtracted from the EAN and UPC module height in GetCode.
        /// </summary>
        public float CurrentEANReduce
        {
            get
            {
                return this._currentEANReduce;
            }
            set
            {
                this._currentEANReduce = value;
            }
        }

        /// <summary>
        /// GetCode indexes eansizes with this value, so anything outside 0 to 9 makes EAN, ISBN and
        /// UPC rendering throw.
        /// </summary>
        public int CurrentEANSize
        {
            get
            {
                return this._currentEANSize;
            }
            set
            {
                this._currentEANSize = value;
            }
        }

        public string DataToEncode
        {
            get
            {
                return this._dataToEncode;
            }
            set
            {
                this._dataToEncode = value;
            }
        }

        /// <summary>
        /// While this is true, MakeEval stamps DEMO over the bitmaps passed to it; Unlock and Init
        /// set it to false.
        /// </summary>
        public bool Eval
        {
            get
            {
                return this._eval;
            }
            set
            {
                this._eval = value;
            }
        }

        /// <summary>
        /// GetCode overwrites this for CODE128 and CODE128GS1, so a value set here only lasts until
        /// one of those cases runs.
        /// </summary>
        public bool Gs1
        {
            get
            {
                return this._gs1;
            }
            set
            {
                this._gs1 = value;
            }
        }

        public bool HumanReadable
        {
            get
            {
                return this._humanReadable;
            }
            set
            {
                this._humanReadable = value;
            }
        }

        public string HumanReadableFont
        {
            get
            {
                return this._humanReadableFont;
            }
            set
            {
                this._humanReadableFont = value;
            }
        }

        public float HumanReadableSize
        {
            get
            {
                return this._humanReadableSize;
            }
            set
            {
                this._humanReadableSize = value;
            }
        }

        public float MarginX
        {
            get
            {
                return this._marginX;
            }
            set
            {
                this._marginX = value;
            }
        }

        public float MarginY
        {
            get
            {
                return this._marginY;
            }
            set
            {
                this._marginY = value;
            }
        }

        /// <summary>
        /// GetCode replaces this during EAN, ISBN and UPC generation and puts the value back
        /// afterwards.
        /// </summary>
        public float ModuleHeight
        {
            get
            {
                return this._moduleHeight;
            }
            set
            {
                this._moduleHeight = value;
            }
        }

        public float ModuleWidth
        {
            get
            {
                return this._moduleWidth;
            }
            set
            {
                this._moduleWidth = value;
            }
        }

        /// <summary>
        /// Compare against the QUALITY_ constants; ResetToDefaults sets 0, which is QUALITY_M.
        /// </summary>
        public int QrECC
        {
            get
            {
                return this._qrECC;
            }
            set
            {
                this._qrECC = value;
            }
        }

        public float Ratio
        {
            get
            {
                return this._ratio;
            }
            set
            {
                this._ratio = value;
            }
        }

        /// <summary>
        /// A field separate from CurrentEANReduce and from the reduction argument of AddModule and
        /// MakeBar; ResetToDefaults sets it to 0.
        /// </summary>
        public float Reduction
        {
            get
            {
                return this._reduction;
            }
            set
            {
                this._reduction = value;
            }
        }

        public int RequestCols
        {
            get
            {
                return this._requestCols;
            }
            set
            {
                this._requestCols = value;
            }
        }
    }
}
