/*
 * Draws a two-dimensional symbol, QR by default, as a label element, and sizes it so that its
 * modules fall on whole printer dots. A single Utility instance holds every symbol setting. The
 * properties read and write that instance directly, and most of them raise OnPropertyChanged when
 * set. OnPaint, DoAutoSize and CalcMinSize each ask Utility for a bitmap at the element's dpi,
 * measure or draw it, then dispose of it. DoAutoSize and CalcMinSize leave a new module width
 * behind in Utility, so the next paint uses it. The XML methods save and restore the module sizes
 * and the symbology on top of the base element's data.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;


namespace LabelExpert  
{
	[Serializable]
	class Barcode2DElement : Barcode1DElement
	{
        /// <summary>
        /// Default font for the readable text. OnPaint copies its name and size into Utility on
        /// every paint, so a new Font shows at the next paint.
        /// </summary>
        protected System.Drawing.Font font = new System.Drawing.Font("Arial", 9.0f);

        public Barcode2DElement() 
        {
            init();
        }

        /// <summary>
        /// Read-only here and hidden from the property grid. It returns the stored bar height even
        /// though the symbol's height comes from ModuleHeight.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.Description("条码高度")]
        [global::System.ComponentModel.DisplayName("条码高度")]
        [global::System.ComponentModel.Category("条码参数")]
        public override float BarHeight
        {
            get
            {
                return this.m_barHeight;
            }
        }

        /// <summary>
        /// Holds every symbol setting and produces the bitmaps. Field initializers run before any
        /// constructor body, so init() can use it.
        /// </summary>
        protected Utility m_utility = new Utility();

		#region 初始化
		/// <summary>
		/// Resets Utility, then selects QR with zero margins, four corner handles and no text.
		/// Subclass constructors run after this and may replace the symbology.
		/// </summary>
		private void init()
		{
            this.m_utility.Init();
			this.m_utility.CurrentCode = BarcodeType.QR;
			this.m_utility.MarginX = 0.00f;
			this.m_utility.MarginY = 0.00f;
            this.m_cornerType = LabelExpert.BaseElement.numCornerType.FourCorner;
            this.m_showText = false;
		}
		#endregion

		#region OnPaint
		public override void OnPaint(System.Drawing.Graphics g ,System.Drawing.PointF location ,System.Drawing.SizeF size)
		{
            base.OnPaint(g, location, size);
            
            
            // The transform is saved so that the translate and rotate below apply only to this
            // element.
            Matrix org = g.Transform;
            // The rectangle is centred on the origin, so after translating to the element's centre
            // the symbol turns about its own middle.
            RectangleF rect = new RectangleF(-size.Width / 2.0f, -size.Height / 2.0f, size.Width, size.Height);
            g.TranslateTransform(location.X + size.Width / 2.0f, location.Y + size.Height / 2.0f);
            g.RotateTransform((float)m_rotation);            
            // Any failure while encoding or drawing is swallowed, and the transform restore after
            // the catch still runs.
            try
            {
                float mw = this.m_utility.ModuleWidth;
                float mh = this.m_utility.ModuleHeight;                
                
                // The font is pushed into Utility before GetCode so that the bitmap is built with
                // the current font.
                this.m_utility.HumanReadableFont = this.font.Name;
                this.m_utility.HumanReadableSize = this.font.Size;
                 
                this.m_utility.DataToEncode = m_text;                
                // GetCode builds a fresh bitmap at the element's dpi, or returns null. The bitmap
                // is disposed once it has been drawn.
                System.Drawing.Bitmap bg = this.m_utility.GetCode(m_dpi,Text);
                if (bg != null)
                {
                    // Sized from the symbol's resolution: libgdiplus draws a bitmap given only a
                    // point one device pixel per bitmap pixel.
                    g.DrawImage(bg, rect.X, rect.Y, bg.Width * g.DpiX / bg.HorizontalResolution, bg.Height * g.DpiY / bg.VerticalResolution);
                    bg.Dispose();
                }
            }
            catch
            {
            }
            g.Transform = org;
		}
		#endregion	
    
		#region DoAutoSize
		
        /// <summary>
        /// Chooses the widest module, in whole printer dots, whose symbol still fits the given
        /// width, then returns the symbol's size in screen units. The module height is pinned to
        /// the element's height for every trial. The chosen module width stays in Utility
        /// afterwards.
        /// </summary>
        public override SizeF DoAutoSize(System.Drawing.Graphics g ,System.Drawing.SizeF size)
		{           
			float height = m_size.Height;

			//barheight
			this.m_utility.ModuleHeight = height;

			float width = this.m_utility.ModuleWidth;
			// Millimetres per printer dot: at 300 dpi, t = 25.4 / 300 ≈ 0.0847 mm.
			float t = 25.4f / ((float)m_dpi);

			// Fallback of two dots, used when no trial up to 99 dots ever overflows the width, or
			// when every trial returns null.
			int sn = 2;
			Bitmap bg = null;
			// Tries module widths of 1, 2, 3 … dots and stops at the first one whose bitmap is too
			// wide.
			for (int n = 1 ; n < 100 ; n++)
			{
			
				this.m_utility.ModuleWidth = n * t;
				bg = this.m_utility.GetCode(m_dpi,Text);
				if (bg != null)
				{
					// The available width is converted into printer dots. For example, 96 screen
					// units at DpiX 96 and m_dpi 300 gives 300 dots; a bitmap 310 dots wide at n =
					// 4 stops the loop with sn = 3.
					if (bg.Width  > size.Width * m_dpi / g.DpiX)
					{
                       
						sn = n-1;
						break;
					}
				}

			
				// Each trial bitmap is disposed before the next try; the overflowing one that
				// survives the break is disposed after the loop.
				if (null != bg) {bg.Dispose();}
                    bg = null; 
			}
			if (null != bg) {bg.Dispose();}
            // If even one dot overflows, n = 1 gives sn = 0. It is raised to 1 so that the module
            // never has zero width.
            if (sn < 1)
            {
                sn = 1;
            }
			this.m_utility.ModuleWidth  = sn * t;

			// A symbol that cannot be made (null, as the loop allows) leaves the size as it was.
			bg = this.m_utility.GetCode(m_dpi,Text);

            this.m_utility.ModuleHeight = height;
            if (null == bg)
            {
                return size;
            }
			// Bitmap dots are converted back into screen units, plus two units of padding. For
			// example, 300 dots at 300 dpi and DpiX 96 gives 96 + 2 = 98.
			SizeF sizef = new SizeF( (float)bg.Width / m_dpi * g.DpiX + 2 ,(float) bg.Height / m_dpi * g.DpiX + 2);

            bg.Dispose();
            bg = null;
			
			return sizef;
		}

        #endregion

        #region 计算出最小大小

        //由于条码是个基本上不可变形的元素，因此它的最小大小
        //应该等于它的矩形外框的大小
        public override SizeF CalcMinSize(Graphics g, SizeF size)
        {
            // The smallest symbol uses a one-dot module. This width stays set in Utility after the
            // call returns.
            float t = 25.4f / ((float)m_dpi);
            this.m_utility.ModuleWidth = 1 * t;
            Bitmap bg = this.m_utility.GetCode(m_dpi, Text);
            // When no symbol can be made, the size passed in is returned unchanged.
            if (null == bg)
            {
                return size;
            }
            // Unlike DoAutoSize, no padding is added here. A 150-dot-wide bitmap at 300 dpi and
            // DpiX 96 gives 48 units.
            SizeF sizef = new SizeF(((float)bg.Width) / m_dpi * g.DpiX, ((float)bg.Height) / m_dpi * g.DpiX);
            bg.Dispose();
            bg = null;

            return sizef;
        }
		#endregion
        

		#region Properties
        [global::System.ComponentModel.DefaultValue(0)]
        [global::System.ComponentModel.Category("属性")]
        [global::System.ComponentModel.DisplayName("数据编码")]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.Description("数据编码")]
        public virtual QREncoding Encoding
        {
            // Reads and writes Utility's encoding field directly. Unlike the other setters, this
            // one raises no property-changed notification.
            get
            {
                return this.m_utility.m_encoding;
            }
            set
            {
                this.m_utility.m_encoding = value;
            }
        }
		
        

        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.Category("属性")]
		[global::System.ComponentModel.DefaultValue("")]
        [global::System.ComponentModel.Description("Addon (5 digits)")]
		public string Addon
		{
			get
			{
				return this.m_utility.Addon;
			}
			set
            {
                this.m_utility.Addon = value;
                OnPropertyChanged();
            }
        }

        [global::System.ComponentModel.Description("Checksum calculation (True = yes, False = no)")]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DefaultValue(1)]
        [global::System.ComponentModel.Category("属性")]
		public bool Checksum
		{
			get
			{
				return this.m_utility.Checksum;
			}
			set
            {
                this.m_utility.Checksum = value;
                OnPropertyChanged();
            }
        }

        [global::System.ComponentModel.Description("条形码类型")]
        [global::System.ComponentModel.Category("条形码")]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.TypeConverter(typeof(System.ComponentModel.EnumConverter))]		
        public BarcodeType CurrentCode
		{
			get
			{
				return this.m_utility.CurrentCode;
			}
			set
            {
                this.m_utility.CurrentCode = value;
                OnPropertyChanged();
            }
        }

        [global::System.ComponentModel.Description("Height reduction (0-80%)")]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DefaultValue(0f)]
        [global::System.ComponentModel.Category("属性")]
		public float CurrentEANReduce
		{
			get
			{
				return this.m_utility.CurrentEANReduce;
			}
			set
            {
                this.m_utility.CurrentEANReduce = value;
                OnPropertyChanged();
            }
        }
        [global::System.ComponentModel.Category("属性")]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DefaultValue(2)]
        [global::System.ComponentModel.Description("SC Size (0-9)")]
		public int CurrentEANSize
		{
			get
			{
				return this.m_utility.CurrentEANSize;
			}
			set
            {
                this.m_utility.CurrentEANSize = value;
                OnPropertyChanged();
            }
        }
        [global::System.ComponentModel.Category("属性")]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DefaultValue(1)]
        [global::System.ComponentModel.Description("Human readable text (True = yes, False = no)")]
		public bool HumanReadable
		{
			get
			{
				return this.m_utility.HumanReadable;
			}
			set
            {
                this.m_utility.HumanReadable = value;
                OnPropertyChanged();
            }
        }

        [global::System.ComponentModel.DisplayName("字体")]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.Category("属性")]
        [global::System.ComponentModel.Bindable(true)]
        [global::System.ComponentModel.Description("字体")]
        public override System.Drawing.Font Font
        {
            get
            {
                return this.font;
            }
            set
            {
                this.font = value;
                OnPropertyChanged();
            }
        }

        [global::System.ComponentModel.Category("属性")]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.Description("Human readable font (name)")]
        [global::System.ComponentModel.DefaultValue("Arial")]
		public string HumanReadableFont
		{
			get
			{
				return this.m_utility.HumanReadableFont;
			}
			set
            {
                this.m_utility.HumanReadableFont = value;
                OnPropertyChanged();
            }
        }
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.Description("Human readable font (point size)")]
        [global::System.ComponentModel.DefaultValue(12f)]
        [global::System.ComponentModel.Category("属性")]        
		public float HumanReadableSize
		{
			get
			{
				return this.m_utility.HumanReadableSize;
			}
			set
            {
                this.m_utility.HumanReadableSize = value;
                OnPropertyChanged();
            }
        }
        [global::System.ComponentModel.Description("Margin left/right (mm)")]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DefaultValue(8f)]
        [global::System.ComponentModel.Category("属性")]        
		public float MarginX
		{
			get
			{
				return this.m_utility.MarginX;
			}
			set
            {
                this.m_utility.MarginX = value;
                OnPropertyChanged();
            }
        }
        [global::System.ComponentModel.Category("属性")]        
        [global::System.ComponentModel.DefaultValue(5f)]
        [global::System.ComponentModel.Description("Margin top/bottom (mm)")]
        [global::System.ComponentModel.Browsable(false)]
		public float MarginY
		{
			get
			{
				return this.m_utility.MarginY;
			}
			set
            {
                this.m_utility.MarginY = value;
                OnPropertyChanged();
            }
        }
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.Description("Module height (mm)")]
        [global::System.ComponentModel.DefaultValue(15f)]
        [global::System.ComponentModel.Category("属性")]
		public float ModuleHeight
		{
			get
			{
				return this.m_utility.ModuleHeight;
			}
			set
            {
                this.m_utility.ModuleHeight = value;
                OnPropertyChanged();
            }
        }
        [global::System.ComponentModel.DefaultValue(0.5f)]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DisplayName("最小元素大小")]
        [global::System.ComponentModel.Category("条形码")]
        [global::System.ComponentModel.Description("最小元素大小，单位毫米")]
        public float ModuleWidth
		{
			get
			{
				return this.m_utility.ModuleWidth;
			}
			set
            {
                this.m_utility.ModuleWidth = value;
                OnPropertyChanged();
            }
        }
        [global::System.ComponentModel.DefaultValue(0.5f)]
        [global::System.ComponentModel.DisplayName("最小元素大小")]
        [global::System.ComponentModel.Description("最小元素大小，单位毫米")]
        [global::System.ComponentModel.Category("条形码")]
        public float  ModuleWidthMM
        {
            get
            {
                return (float)Math.Round(this.m_utility.ModuleWidth,2);
            }
        }
        [global::System.ComponentModel.DefaultValue(0)]
        [global::System.ComponentModel.Category("条形码")]
        [global::System.ComponentModel.Description("Quality (0-3, 0 for default)")]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DisplayName("纠错级别")]
        public virtual QrECCLevel QrECC
        {
            get
            {
                return (QrECCLevel)this.m_utility.QrECC;
            }
            set
            {
                this.m_utility.QrECC = (int)value;
                OnPropertyChanged();
            }
        }
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.Category("属性")]        
        [global::System.ComponentModel.Description("Ratio (width of wide to narrow bar, 2.0 - 3.0)")]
        [global::System.ComponentModel.DefaultValue(3f)]
		public float Ratio
		{
			get
			{
				return this.m_utility.Ratio;
			}
			set
            {
                this.m_utility.Ratio = value;
                OnPropertyChanged();
            }
        }
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DefaultValue(0f)]
        [global::System.ComponentModel.Description("Bar width reduction (0-80%)")]
        [global::System.ComponentModel.Category("属性")]        
		public float Reduction
		{
			get
			{
				return this.m_utility.Reduction;
			}
			set
            {
                this.m_utility.Reduction = value;
                OnPropertyChanged();
            }
        }
        [global::System.ComponentModel.DefaultValue(-1)]
        [global::System.ComponentModel.Description("Number of Columns (3-30, -1 for default)")]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.Category("条形码")]
        [global::System.ComponentModel.DisplayName("列数")]
        public virtual int RequestCols
        {
            get
            {
                return this.m_utility.RequestCols;
            }
            set
            {
                this.m_utility.RequestCols = value;
                OnPropertyChanged();
            }
        }

		#endregion 

        #region Xml Convert
        /// <summary>
        /// The base element is restored first; then the module sizes and symbology are read from
        /// child elements written by ToXmlElement. A missing node makes SelectSingleNode return
        /// null and the read throws. The numbers are parsed with the current culture, matching the
        /// ToString calls that wrote them.
        /// </summary>
        public override void FromXmlElement(System.Xml.XmlNode ele)
        {
            base.FromXmlElement(ele);
            this.m_utility.ModuleWidth = float.Parse(
                ele.SelectSingleNode("modulewidth").InnerText);

            this.m_utility.ModuleHeight = float.Parse(
                ele.SelectSingleNode("moduleheight").InnerText);

            // Setting through the property also raises OnPropertyChanged. The stored symbology
            // replaces whatever a subclass constructor chose.
            this.CurrentCode = (BarcodeType)int.Parse(
                ele.SelectSingleNode("symbology").InnerText);

            // Copies the element's Text into Utility's data once the load is done, so Utility
            // holds the loaded data.
            this.m_utility.DataToEncode = this.Text;
        }

        public override System.Xml.XmlElement ToXmlElement(System.Xml.XmlDocument xd)
        {
            // The child element names written here must match those read in FromXmlElement.
            System.Xml.XmlElement ele_this = base.ToXmlElement(xd);
            System.Xml.XmlElement ele;

            ele = xd.CreateElement("modulewidth");
            System.Xml.XmlText text = xd.CreateTextNode(this.ModuleWidth.ToString());
            ele.AppendChild(text);
            ele_this.AppendChild(ele);

            ele = xd.CreateElement("moduleheight");
            text = xd.CreateTextNode(this.ModuleHeight.ToString());
            ele.AppendChild(text);
            ele_this.AppendChild(ele);

            ele = xd.CreateElement("symbology");
            // The symbology is stored as its integer value and cast back to BarcodeType on load.
            text = xd.CreateTextNode(((int)this.CurrentCode).ToString());
            ele.AppendChild(text);
            ele_this.AppendChild(ele);

            return ele_this;
        }
        #endregion	
	}
}
