/*
 * Extends DataColumn with metadata held in plain properties: alignment, ids and keys, four name
 * strings, length and range limits, and flags for key, order, filter, input, grid and statistics
 * roles. It also carries formats and source settings. Every accessor only stores or returns its
 * own field, with no validation and no link to the inherited DataColumn state. These values
 * therefore change nothing unless other code reads them.
 */
using System.Data;
using System.Windows.Forms;
namespace LabelExpert
{
   public class XLDataColumn:DataColumn
    {
        /// <summary>
        /// Defaults to HorizontalAlignment.Left, the enum's zero value.
        /// </summary>
        private HorizontalAlignment align;
        /// <summary>
        /// Ints such as this start at 0 and strings at null. Nothing checks for duplicate ids
        /// across columns.
        /// </summary>
        private int m_fieldId;

        public HorizontalAlignment Align
        {
            get { return align; }
            set { align = value; }
        }
        public int FieldId
        {
            get { return m_fieldId; }
            set { m_fieldId = value; }
        }
        private string m_viewName;

        public string ViewName
        {
            get { return m_viewName; }
            set { m_viewName = value; }
        }
        private string m_fieldKey;

        public string FieldKey
        {
            get { return m_fieldKey; }
            set { m_fieldKey = value; }
        }
        /// <summary>
        /// DatatypeKey, like DatatypeName and DatatypeMark, is a string kept apart from the
        /// inherited DataType, so setting it does not change what the column stores.
        /// </summary>
        private string m_datatypeKey;

        public string DatatypeKey
        {
            get { return m_datatypeKey; }
            set { m_datatypeKey = value; }
        }
        private string m_tableKey;

        public string TableKey
        {
            get { return m_tableKey; }
            set { m_tableKey = value; }
        }
        private string m_fieldName;

        public string FieldName
        {
            get { return m_fieldName; }
            set { m_fieldName = value; }
        }
        private string m_leftSeparator;

        public string LeftSeparator
        {
            get { return m_leftSeparator; }
            set { m_leftSeparator = value; }
        }
        private string m_rightSeparator;

        public string RightSeparator
        {
            get { return m_rightSeparator; }
            set { m_rightSeparator = value; }
        }
        /// <summary>
        /// NameCN, NameTW, NameEN and NameOR are four separate strings. No getter falls back to
        /// another name, or to ColumnName or Caption, when one is null.
        /// </summary>
        private string m_nameCN;

        public string NameCN
        {
            get { return m_nameCN; }
            set { m_nameCN = value; }
        }
        private string m_nameTW;

        public string NameTW
        {
            get { return m_nameTW; }
            set { m_nameTW = value; }
        }
        private string m_nameEN;

        public string NameEN
        {
            get { return m_nameEN; }
            set { m_nameEN = value; }
        }
        private string m_nameOR;

        public string NameOR
        {
            get { return m_nameOR; }
            set { m_nameOR = value; }
        }
        /// <summary>
        /// ByteLength, CharLength, NumberLength and ScaleLength are stored numbers only. They
        /// neither set the inherited MaxLength nor constrain row values.
        /// </summary>
        private int m_byteLength;

        public int ByteLength
        {
            get { return m_byteLength; }
            set { m_byteLength = value; }
        }
        private int m_charLength;

        public int CharLength
        {
            get { return m_charLength; }
            set { m_charLength = value; }
        }
        private int m_numberLength;

        public int NumberLength
        {
            get { return m_numberLength; }
            set { m_numberLength = value; }
        }
        private int m_scaleLength;

        public int ScaleLength
        {
            get { return m_scaleLength; }
            set { m_scaleLength = value; }
        }
        /// <summary>
        /// MinValue and MaxValue both start at 0. Nothing checks that the minimum is not above the
        /// maximum, and neither is applied to rows.
        /// </summary>
        private decimal m_minValue;

        public decimal MinValue
        {
            get { return m_minValue; }
            set { m_minValue = value; }
        }
        private decimal m_maxValue;

        public decimal MaxValue
        {
            get { return m_maxValue; }
            set { m_maxValue = value; }
        }
        /// <summary>
        /// MinCharLength and MaxCharLength are likewise not compared with each other or with
        /// MaxLength.
        /// </summary>
        private int m_minCharLength;

        public int MinCharLength
        {
            get { return m_minCharLength; }
            set { m_minCharLength = value; }
        }
        private int m_maxCharLength;

        public int MaxCharLength
        {
            get { return m_maxCharLength; }
            set { m_maxCharLength = value; }
        }
        private bool m_isNumbericChar;

        public bool IsNumbericChar
        {
            get { return m_isNumbericChar; }
            set { m_isNumbericChar = value; }
        }
        /// <summary>
        /// IsIdentity is independent of the inherited AutoIncrement, so setting it does not make
        /// the column generate values.
        /// </summary>
        private bool m_isIdentity;

        public bool IsIdentity
        {
            get { return m_isIdentity; }
            set { m_isIdentity = value; }
        }
        /// <summary>
        /// IsPrimaryKey does not add the column to a DataTable's PrimaryKey, and IsLeftKey is
        /// likewise a bare flag.
        /// </summary>
        private bool m_isPrimaryKey;

        public bool IsPrimaryKey
        {
            get { return m_isPrimaryKey; }
            set { m_isPrimaryKey = value; }
        }
        private bool m_isLeftKey;

        public bool IsLeftKey
        {
            get { return m_isLeftKey; }
            set { m_isLeftKey = value; }
        }
        private bool m_isOrderbyField;

        public bool IsOrderbyField
        {
            get { return m_isOrderbyField; }
            set { m_isOrderbyField = value; }
        }
        /// <summary>
        /// OrderbySequence is an int and OrderbyDirection a free string. No sort is applied here
        /// and any text is accepted.
        /// </summary>
        private int m_orderbySequence;

        public int OrderbySequence
        {
            get { return m_orderbySequence; }
            set { m_orderbySequence = value; }
        }
        private string m_orderbyDirection;

        public string OrderbyDirection
        {
            get { return m_orderbyDirection; }
            set { m_orderbyDirection = value; }
        }
        /// <summary>
        /// IsNullable is separate from the inherited AllowDBNull, so rows accept or reject nulls
        /// according to AllowDBNull alone.
        /// </summary>
        private bool m_isNullable;

        public bool IsNullable
        {
            get { return m_isNullable; }
            set { m_isNullable = value; }
        }

        private bool m_isDatabaseField;

        public bool IsDatabaseField
        {
            get { return m_isDatabaseField; }
            set { m_isDatabaseField = value; }
        }
        private bool m_isFilterField;

        public bool IsFilterField
        {
            get { return m_isFilterField; }
            set { m_isFilterField = value; }
        }
        /// <summary>
        /// Sequence, like PixelWidth, is a plain int with no ordering or range enforced.
        /// </summary>
        private int m_sequence;

        public int Sequence
        {
            get { return m_sequence; }
            set { m_sequence = value; }
        }
        /// <summary>
        /// PixelWidth is not tied to any control's column width here.
        /// </summary>
        private int pixelWidth;

        public int PixelWidth
        {
            get { return pixelWidth; }
            set { pixelWidth = value; }
        }
        /// <summary>
        /// InputVisible and GridVisible are set to false explicitly, which matches the default
        /// every other bool field gets.
        /// </summary>
        private bool inputVisible = false;

        public bool InputVisible
        {
            get { return inputVisible; }
            set { inputVisible = value; }
        }
        private bool gridVisible = false;

        public bool GridVisible
        {
            get { return gridVisible; }
            set { gridVisible = value; }
        }
        /// <summary>
        /// UpdateType, ControlType and AllowUpdate are only stored, and AllowUpdate is separate
        /// from the inherited ReadOnly.
        /// </summary>
        private string updateType;

        public string UpdateType
        {
            get { return updateType; }
            set { updateType = value; }
        }
        private string controlType;

        public string ControlType
        {
            get { return controlType; }
            set { controlType = value; }
        }
        private bool allowUpdate;

        public bool AllowUpdate
        {
            get { return allowUpdate; }
            set { allowUpdate = value; }
        }
        /// <summary>
        /// DefaultValue1 is a string separate from the inherited object-typed DefaultValue, so new
        /// rows do not receive it.
        /// </summary>
        private string defaultValue;

        public string DefaultValue1
        {
            get { return defaultValue; }
            set { defaultValue = value; }
        }
        /// <summary>
        /// InputDataFormat and GridDataFormat are kept as given, and no formatting is applied here.
        /// </summary>
        private string inputDataFormat;

        public string InputDataFormat
        {
            get { return inputDataFormat; }
            set { inputDataFormat = value; }
        }
        private string gridDataFormat;

        public string GridDataFormat
        {
            get { return gridDataFormat; }
            set { gridDataFormat = value; }
        }
        /// <summary>
        /// SourceType and Source are independent strings, and neither is checked against the other.
        /// </summary>
        private string sourceType;

        public string SourceType
        {
            get { return sourceType; }
            set { sourceType = value; }
        }
        private string source;

        public string Source
        {
            get { return source; }
            set { source = value; }
        }

        /// <summary>
        /// IsInputField and IsGridField are separate from InputVisible and GridVisible, and nothing
        /// keeps them in step.
        /// </summary>
        private bool isInputField;

        public bool IsInputField
        {
            get { return isInputField; }
            set { isInputField = value; }
        }
        private bool isGridField;

        public bool IsGridField
        {
            get { return isGridField; }
            set { isGridField = value; }
        }
        private bool isStatisticsField;

        public bool IsStatisticsField
        {
            get { return isStatisticsField; }
            set { isStatisticsField = value; }
        }
        /// <summary>
        /// StatisticsType is kept whether or not IsStatisticsField is true.
        /// </summary>
        private string statisticsType;

        public string StatisticsType
        {
            get { return statisticsType; }
            set { statisticsType = value; }
        }
        private string remark;

        public string Remark
        {
            get { return remark; }
            set { remark = value; }
        }
        private string datatypeName;

        public string DatatypeName
        {
            get { return datatypeName; }
            set { datatypeName = value; }
        }
        private string datatypeMark;

        public string DatatypeMark
        {
            get { return datatypeMark; }
            set { datatypeMark = value; }
        }
    }
}
