using System;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Printing;
using System.ComponentModel;
using System.ComponentModel.Design;


using LabelExpert.Properties;
using Garvedor;

namespace LabelExpert
{
    /// <summary>
    /// Enumerations shared across the label designer: element kinds, edit actions, barcode
    /// symbologies, alignments, QR text encodings and QR error-correction levels.
    /// </summary>
    public enum ElementType
    {
        TextBox,
        Barcode,
        QRCode,
        DataMatrix,
        Pdf417,
        Line,
        Rectangle,
        Eclipse,
        Image,
        Datetime,
        /// <summary>
        /// None is the last member, not the first, so default(ElementType) is TextBox rather than
        /// None.
        /// </summary>
        None
    }

    public enum Action
    {
        Select,
        Rotate,
        Edit
    }

    /// <summary>
    /// The values start at 1010 and step by ten, so they are not the 0-based ordinals, and any
    /// stored or compared value must use these exact numbers; the Description strings carry the
    /// display names.
    /// </summary>
    public enum BarcodeType
    {
        [Description("Codabar")]
        CODABAR = 1010,

        [Description("Code 39")]
        CODE39 = 1020,

        [Description("Code 128")]
        CODE128 = 1030,

        [Description("Data Matrix")]
        DATAMATRIX = 1040,

        [Description("EAN 8")]
        EAN8 = 1050,

        [Description("EAN 13")]
        EAN13 = 1060,

        [Description("Industrial 2 of 5")]
        CODE25IND = 1070,

        [Description("Interleaved 2 of 5")]
        CODE25IL = 1080,

        [Description("ISBN 10")]
        ISBN10 = 1090,

        [Description("ISBN 13")]
        ISBN13 = 1100,

        [Description("PDF417")]
        PDF417 = 1110,

        [Description("QR Code")]
        QR = 1120,

        [Description("UCC/EAN 128")]
        CODE128GS1 = 1130,

        [Description("UPC-A")]
        UPCA = 1140,

        [Description("UPC-E")]
        UPCE = 1150
    }

    /// <summary>
    /// The Description attributes on this enum and the next hold the user-facing labels in Chinese.
    /// </summary>
    public enum LineAlignment
    {
        [Description("顶端对齐")]
        Top,

        [Description("居中对齐")]
        Center,
        [Description("底端对齐")]
        Bottom
    }

    public enum TextAlignment
    {
        [Description("左对齐")]
        Left,

        [Description("居中对齐")]
        Center,

        [Description("右对齐")]
        Right
    }

    /// <summary>
    /// The values are fixed at 0 through 3, so an unassigned field, which defaults to 0, means
    /// DEFAULT.
    /// </summary>
    public enum QREncoding
    {
        DEFAULT = 0,

        GBK = 1,

        BIG5 = 2,

        UTF8 = 3
    }

    /// <summary>
    /// The members are not listed by strength, and QualityM is first, so it is the default value 0
    /// and the ordinal says nothing about correction level.
    /// </summary>
    public enum QrECCLevel
    {
        QualityM,
        QualityL,
        QualityH,
        QualityQ
    }
}
