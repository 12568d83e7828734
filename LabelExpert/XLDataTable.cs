/*
 * Builds a DataTable of string columns from a delimited text format and writes a table back out as
 * delimited text. readFromData cuts the input into a definition segment and a data segment.
 * _fillDataTable splits each segment into records. _addColumns turns the parallel definition
 * records into one XLDataColumn per column, adding it both to Columns and to the m_columns hash.
 * Rows are then filled by column position, so columns must exist before any row is read. XLColumns
 * reads the hash by name or index, and toString writes header records and rows using the first
 * character of each separator array.
 */
using System;
using System.Collections;
using System.Text;
using System.Data;
using System.Windows.Forms;
namespace LabelExpert
{
    /// <summary>
    /// 作为表单模型的数据读取单元，该类与DataXXXX以及V_DataXXX对象对应
    /// </summary>
    public class XLDataTable : DataTable
    {
        /// <summary>
        /// Maps FieldName to its XLDataColumn for XLColumns. Adding a duplicate FieldName throws.
        /// </summary>
        private Hashtable m_columns = new Hashtable();
        /// <summary>
        /// 通过字符串填充数据库，第一个字符串是字段定义的字符串，第二个字符串是数据记录的字符串，第三个字符串是dt类型
        /// </summary>
        /// <param name="columnsString"></param>
        /// <param name="dataString"></param>
        /// <param name="dtType"></param>
        /// <returns></returns>
        private bool _fillDataTable(string columnsString, string dataString,string dtType)
        {
            // With an empty definition string no columns are added, and rows are filled against
            // whatever columns the table already has; with none, each row is added with no values.
            if (columnsString.Length > 0)
            {
                string[] fieldsString = columnsString.Split(XLConst.SEPARATOR_OF_RECORD);
                // Columns are created before any row is read, because each row value below is
                // assigned by column index, not by name.
                _addColumns(fieldsString);
            }
            if(dataString.Length>0)
            {
                // An empty data string skips this block, so a definition-only input yields a table
                // with columns and no rows.
                string[] dataSet = dataString.Split(XLConst.SEPARATOR_OF_RECORD);
                DataRow dr;
                string[] datas;
                for (int i = 0; i < dataSet.Length; i++)
                {
                    dr = NewRow();
                    // A record with fewer values than Columns.Count makes datas[j] throw, and the
                    // rows added before that record stay in the table.
                    datas = dataSet[i].Split(XLConst.SEPARATOR_OF_FIELD);
                    // Extra values past Columns.Count in a record are ignored. All columns are
                    // strings, so values are stored as text.
                    for (int j = 0; j < this.Columns.Count; j++)
                    {
                        dr[j] = datas[j];
                    }
                    this.Rows.Add(dr);
                }
            }
            // Always returns true; a bad input only shows up as an exception from the steps above.
            return true;
        }
        /// <summary>
        /// Output is four header records (names, captions, type names, auto-increment 1/0), then
        /// the segment separator, then the data. Each value is followed by a field separator and
        /// each row by a record separator.
        /// </summary>
        public string toString()
        {
            // The four header builders are filled in the same loop, so entry k of names, captions,
            // types and auto-increment flags all describe column k.
            StringBuilder columnNames = new StringBuilder();
            StringBuilder columnsCaption = new StringBuilder();
            StringBuilder columnsTypes = new StringBuilder();
            StringBuilder columnsAutoIncrement = new StringBuilder();
            StringBuilder _tmpStr = new StringBuilder();
            StringBuilder _dataStr = new StringBuilder();
            string col;
            for (int i = 0; i < this.Columns.Count; i++)
            {
                columnNames.Append(this.Columns[i].ColumnName);
                // A null or empty caption falls back to the column name, so every column still has
                // an entry in the captions record.
                if (this.Columns[i].Caption != null && this.Columns[i].Caption.Length > 0)
                {
                    columnsCaption.Append(this.Columns[i].Caption);
                }
                else
                {
                    columnsCaption.Append(this.Columns[i].ColumnName);
                }
                // DataType.ToString gives the full CLR name, compared ignoring case; for example
                // System.Int64 maps to "int", System.Single to "decimal" and System.Guid falls to
                // the final "string" branch.
                col = this.Columns[i].DataType.ToString();
                // Only these CLR types get their own names. Every other type is written as
                // "string".
                if (col.Equals("System.String", StringComparison.CurrentCultureIgnoreCase))
                {
                    columnsTypes.Append("string");
                }
                else if (col.Equals("System.Int32", StringComparison.CurrentCultureIgnoreCase) || col.Equals("System.Int64", StringComparison.CurrentCultureIgnoreCase) || col.Equals("System.Int16", StringComparison.CurrentCultureIgnoreCase) || col.Equals("System.Byte", StringComparison.CurrentCultureIgnoreCase))
                {
                    columnsTypes.Append("int");
                }
                else if (col.Equals("System.Double",StringComparison.CurrentCultureIgnoreCase) || col.Equals("System.Single",StringComparison.CurrentCultureIgnoreCase) || col.Equals("System.Decimal",StringComparison.CurrentCultureIgnoreCase))
                {
                    columnsTypes.Append("decimal");
                }
                else if (col.Equals("System.Boolean", StringComparison.CurrentCultureIgnoreCase))
                {
                    columnsTypes.Append("boolean");
                }
                else if (col.Equals("System.DateTime", StringComparison.CurrentCultureIgnoreCase))
                {
                    columnsTypes.Append("datetime");
                }
                else
                {
                    columnsTypes.Append("string");
                }
                // Each column's auto-increment flag is written as "1" or "0".
                if (this.Columns[i].AutoIncrement)
                {
                    columnsAutoIncrement.Append("1");
                }
                else
                {
                    columnsAutoIncrement.Append("0");
                }

                // Header lists have no separator after their last entry.
                if (i != this.Columns.Count - 1)
                {
                    // Only the first character of SEPARATOR_OF_FIELD is written, while Split in
                    // the reading methods accepts any character in that array.
                    columnNames.Append(XLConst.SEPARATOR_OF_FIELD[0]);
                    columnsCaption.Append(XLConst.SEPARATOR_OF_FIELD[0]);
                    columnsTypes.Append(XLConst.SEPARATOR_OF_FIELD[0]);
                    columnsAutoIncrement.Append(XLConst.SEPARATOR_OF_FIELD[0]);
                }
            }


            // Each row value is written with ToString, so a DBNull value becomes an empty string
            // and other values use their default text form.
            for (int i = 0; i < this.Rows.Count; i++)
            {
                for (int j = 0; j < this.Columns.Count; j++)
                {
                    // Values are written in column order, matching the positional reading in
                    // _fillDataTable.
                    _tmpStr.Append(this.Rows[i][j].ToString());
                    if (j == this.Columns.Count)
                    {
                        _tmpStr.Append(XLConst.SEPARATOR_OF_FIELD[0] + "re");
                    }
                    else
                    {
                        _tmpStr.Append(XLConst.SEPARATOR_OF_FIELD[0]);
                    }

                }
                if (i != this.Rows.Count)
                {
                    _tmpStr.Append(XLConst.SEPARATOR_OF_RECORD[0]);
                }
            }
            // The header records are joined in the fixed order names, captions, types,
            // auto-increment.
            _dataStr.Append(columnNames.ToString() + XLConst.SEPARATOR_OF_RECORD[0]
                + columnsCaption.ToString() + XLConst.SEPARATOR_OF_RECORD[0]
                + columnsTypes.ToString() + XLConst.SEPARATOR_OF_RECORD[0]
                + columnsAutoIncrement.ToString());
            // The segment separator marks the boundary between the header records and the rows,
            // the same separator readFromData splits on.
            _dataStr.Append(XLConst.SEPARATOR_OF_SEGMENT);
            _dataStr.Append(_tmpStr.ToString());
            return _dataStr.ToString();
        }
        /// <summary>
        /// 增加列
        /// </summary>
        /// <param name="fields"></param>
        /// <returns></returns>
        private bool _addColumns(string[] fieldsString)
        {
            // The definition must have at least 51 records, each with one value per column. The
            // column count comes from record 0 (field ids). Any shorter record makes tmpN[i]
            // throw.
            string[] tmp0 = fieldsString[0].Split(XLConst.SEPARATOR_OF_FIELD);
            // Each definition record is split into one value per column; record k holds the same
            // property for every column, for example record 5 holds all field names and record 8
            // all Chinese names.
            string[] tmp1 = fieldsString[1].Split(XLConst.SEPARATOR_OF_FIELD);
            string[] tmp2 = fieldsString[2].Split(XLConst.SEPARATOR_OF_FIELD);
            string[] tmp3 = fieldsString[3].Split(XLConst.SEPARATOR_OF_FIELD);
            string[] tmp4 = fieldsString[4].Split(XLConst.SEPARATOR_OF_FIELD);
            string[] tmp5 = fieldsString[5].Split(XLConst.SEPARATOR_OF_FIELD);
            string[] tmp6 = fieldsString[6].Split(XLConst.SEPARATOR_OF_FIELD);
            string[] tmp7 = fieldsString[7].Split(XLConst.SEPARATOR_OF_FIELD);
            string[] tmp8 = fieldsString[8].Split(XLConst.SEPARATOR_OF_FIELD);
            string[] tmp9 = fieldsString[9].Split(XLConst.SEPARATOR_OF_FIELD);
            string[] tmp10 = fieldsString[10].Split(XLConst.SEPARATOR_OF_FIELD);
            string[] tmp11 = fieldsString[11].Split(XLConst.SEPARATOR_OF_FIELD);
            string[] tmp12 = fieldsString[12].Split(XLConst.SEPARATOR_OF_FIELD);
            string[] tmp13 = fieldsString[13].Split(XLConst.SEPARATOR_OF_FIELD);
            string[] tmp14 = fieldsString[14].Split(XLConst.SEPARATOR_OF_FIELD);
            string[] tmp15 = fieldsString[15].Split(XLConst.SEPARATOR_OF_FIELD);
            string[] tmp16 = fieldsString[16].Split(XLConst.SEPARATOR_OF_FIELD);
            string[] tmp17 = fieldsString[17].Split(XLConst.SEPARATOR_OF_FIELD);
            string[] tmp18 = fieldsString[18].Split(XLConst.SEPARATOR_OF_FIELD);
            string[] tmp19 = fieldsString[19].Split(XLConst.SEPARATOR_OF_FIELD);
            string[] tmp20 = fieldsString[20].Split(XLConst.SEPARATOR_OF_FIELD);
            string[] tmp21 = fieldsString[21].Split(XLConst.SEPARATOR_OF_FIELD);
            string[] tmp22 = fieldsString[22].Split(XLConst.SEPARATOR_OF_FIELD);
            string[] tmp23 = fieldsString[23].Split(XLConst.SEPARATOR_OF_FIELD);
            string[] tmp24 = fieldsString[24].Split(XLConst.SEPARATOR_OF_FIELD);
            string[] tmp25 = fieldsString[25].Split(XLConst.SEPARATOR_OF_FIELD);
            string[] tmp26 = fieldsString[26].Split(XLConst.SEPARATOR_OF_FIELD);
            string[] tmp27 = fieldsString[27].Split(XLConst.SEPARATOR_OF_FIELD);
            string[] tmp28 = fieldsString[28].Split(XLConst.SEPARATOR_OF_FIELD);
            string[] tmp29 = fieldsString[29].Split(XLConst.SEPARATOR_OF_FIELD);
            string[] tmp30 = fieldsString[30].Split(XLConst.SEPARATOR_OF_FIELD);
            string[] tmp31 = fieldsString[31].Split(XLConst.SEPARATOR_OF_FIELD);
            string[] tmp32 = fieldsString[32].Split(XLConst.SEPARATOR_OF_FIELD);
            string[] tmp33 = fieldsString[33].Split(XLConst.SEPARATOR_OF_FIELD);
            string[] tmp34 = fieldsString[34].Split(XLConst.SEPARATOR_OF_FIELD);
            string[] tmp35 = fieldsString[35].Split(XLConst.SEPARATOR_OF_FIELD);
            string[] tmp36 = fieldsString[36].Split(XLConst.SEPARATOR_OF_FIELD);
            string[] tmp37 = fieldsString[37].Split(XLConst.SEPARATOR_OF_FIELD);
            string[] tmp38 = fieldsString[38].Split(XLConst.SEPARATOR_OF_FIELD);
            string[] tmp39 = fieldsString[39].Split(XLConst.SEPARATOR_OF_FIELD);
            string[] tmp40 = fieldsString[40].Split(XLConst.SEPARATOR_OF_FIELD);
            string[] tmp41 = fieldsString[41].Split(XLConst.SEPARATOR_OF_FIELD);
            string[] tmp42 = fieldsString[42].Split(XLConst.SEPARATOR_OF_FIELD);
            string[] tmp43 = fieldsString[43].Split(XLConst.SEPARATOR_OF_FIELD);
            string[] tmp44 = fieldsString[44].Split(XLConst.SEPARATOR_OF_FIELD);
            string[] tmp45 = fieldsString[45].Split(XLConst.SEPARATOR_OF_FIELD);
            string[] tmp46 = fieldsString[46].Split(XLConst.SEPARATOR_OF_FIELD);
            string[] tmp47 = fieldsString[47].Split(XLConst.SEPARATOR_OF_FIELD);
            string[] tmp48 = fieldsString[48].Split(XLConst.SEPARATOR_OF_FIELD);
            string[] tmp49 = fieldsString[49].Split(XLConst.SEPARATOR_OF_FIELD);
            string[] tmp50 = fieldsString[50].Split(XLConst.SEPARATOR_OF_FIELD);
            // Record 0 (field ids) alone sets how many columns are built; the other records are
            // read at the same index i.
            for (int i = 0; i < tmp0.Length; i++)
            {
                // A new XLDataColumn is filled from column i's entry in each definition record,
                // then added to the table.
                XLDataColumn col = new XLDataColumn();
                // int.Parse and decimal.Parse throw on empty or non-numeric text, which aborts the
                // whole load partway. Columns added before the failure stay in the table.
                col.ByteLength = int.Parse(tmp12[i]);
                col.CharLength = int.Parse(tmp13[i]);
                col.DatatypeKey = tmp3[i];
                // FieldId comes from record 0, so a non-numeric id there also stops the load at
                // this column.
                col.FieldId = int.Parse(tmp0[i]);
                col.FieldKey = tmp2[i];
                col.FieldName = tmp5[i];
                // In every flag record, only the exact string "0" means false. Any other text,
                // including empty, means true.
                if (tmp28[i].Equals("0"))
                {
                    col.IsDatabaseField = false;
                }
                else
                {
                    col.IsDatabaseField = true;
                }
                if (tmp30[i].Equals("0"))
                {
                    col.IsFilterField = false;
                }
                else
                {
                    col.IsFilterField = true;
                }
                if (tmp21[i].Equals("0"))
                {
                    col.IsIdentity = false;
                }
                else
                {
                    col.IsIdentity = true;
                }
                if (tmp23[i].Equals("0"))
                {
                    col.IsLeftKey = false;
                }
                else
                {
                    col.IsLeftKey = true;
                }
                if (tmp27[i].Equals("0"))
                {
                    col.IsNullable = false;
                }
                else
                {
                    col.IsNullable = true;
                }
                if (tmp20[i].Equals("0"))
                {
                    col.IsNumbericChar = false;
                }
                else
                {
                    col.IsNumbericChar = true;
                }
                if (tmp24[i].Equals("0"))
                {
                    col.IsOrderbyField = false;
                }
                else
                {
                    col.IsOrderbyField = true;
                }
                if (tmp22[i].Equals("0"))
                {
                    col.IsPrimaryKey = false;
                }
                else
                {
                    col.IsPrimaryKey = true;
                }
                // Text properties such as separators, names and keys are copied as they stand,
                // with no trimming or checks.
                col.LeftSeparator = tmp6[i];
                col.MaxCharLength = int.Parse(tmp19[i]);
                // decimal.Parse and int.Parse use the current culture's number format, so the same
                // text can parse differently, or fail, on machines with other regional settings.
                col.MaxValue = decimal.Parse(tmp17[i]);
                col.MinCharLength = int.Parse(tmp18[i]);
                col.MinValue = decimal.Parse(tmp16[i]);
                col.NameCN = tmp8[i];
                col.NameEN = tmp10[i];
                col.NameOR = tmp11[i];
                col.NameTW = tmp9[i];
                col.NumberLength = int.Parse(tmp14[i]);
                col.OrderbyDirection = tmp26[i];
                col.OrderbySequence = int.Parse(tmp25[i]);
                col.RightSeparator = tmp7[i];
                col.ScaleLength = int.Parse(tmp15[i]);
                col.Sequence = int.Parse(tmp31[i]);
                col.TableKey = tmp4[i];
                col.ViewName = tmp1[i];

                // Only lowercase "left" and "right" match. Everything else centres the column.
                switch (tmp32[i])
                {
                    case "left":
                        col.Align = HorizontalAlignment.Left;
                        break;
                    case "right":
                        col.Align = HorizontalAlignment.Right;
                        break;
                    default:
                        col.Align = HorizontalAlignment.Center;
                        break;
                }
                // PixelWidth must be an integer; text such as "80.5" throws here.
                col.PixelWidth = int.Parse(tmp33[i]);
                if (tmp34[i].Equals("0"))
                {
                    col.InputVisible = false;
                }
                else
                {
                    col.InputVisible = true;
                }
                if (tmp35[i].Equals("0"))
                {
                    col.GridVisible = false;
                }
                else
                {
                    col.GridVisible = true;
                }
                // UpdateType, ControlType and the format and source strings are stored as raw text
                // for later use by the column's consumers.
                col.UpdateType = tmp36[i];
                col.ControlType = tmp37[i];
                if (tmp38[i].Equals("0"))
                {
                    col.AllowUpdate = false;
                }
                else
                {
                    col.AllowUpdate = true;
                }
                // DefaultValue1 is kept as text even though every column's data type is string.
                col.DefaultValue1 = tmp39[i];
                col.InputDataFormat = tmp40[i];
                col.GridDataFormat = tmp41[i];
                col.SourceType = tmp42[i];
                col.Source = tmp43[i];
                if (tmp44[i].Equals("0"))
                {
                    col.IsInputField = false;
                }
                else
                {
                    col.IsInputField = true;
                }
                if (tmp45[i].Equals("0"))
                {
                    col.IsGridField = false;
                }
                else
                {
                    col.IsGridField = true;
                }
                if (tmp46[i].Equals("0"))
                {
                    col.IsStatisticsField = false;
                }
                else
                {
                    col.IsStatisticsField = true;
                }
                col.Remark = tmp48[i];
                col.DatatypeName = tmp49[i];
                col.DatatypeMark = tmp50[i];
                // FieldName becomes the DataColumn name, so FieldName values must be unique, or
                // Columns.Add throws. The Chinese name becomes the caption.
                col.ColumnName = col.FieldName;
                col.Caption = col.NameCN;
                // Every column is typed as string, whatever DatatypeKey says.
                col.DataType = Type.GetType("System.String");
                // The column joins Columns first; if that throws on a duplicate name, m_columns is
                // not changed for this column.
                Columns.Add(col);
                // m_columns is keyed by the same FieldName used as ColumnName, so a name from
                // Columns can always be looked up in the hash for columns built here.
                m_columns.Add(col.FieldName, col);
            }
            // Always returns true once every column is added; any parse failure leaves this method
            // by exception instead.
            return true;
        }
        /// <summary>
        /// 根据列获取XLDataColumn实例
        /// </summary>
        /// <param name="col"></param>
        /// <returns></returns>
        public XLDataColumn XLColumns(object col)
        {
            int colIndex;
            // A null argument throws here, before the try block, because ToString is called on it.
            string colName = col.ToString();
            try
            {
                // Text that parses as an integer is taken as a column index; for example 2
                // resolves to Columns[2].ColumnName.
                colIndex = int.Parse(col.ToString());
                colName = this.Columns[colIndex].ColumnName;
            }
            catch (Exception ex)
            {
                // A non-numeric argument, or an index outside Columns, lands here and the
                // argument's text itself is used as the column name.
                colName = col.ToString();
                // The exception is only written to the console, so a name lookup always passes
                // through this branch.
                Console.WriteLine(ex.Message);
            }
            // The Hashtable indexer returns null for an unknown key, so an unknown name or a
            // column not built by _addColumns yields null rather than an exception.
            return (XLDataColumn)m_columns[colName];
        }
        /// <summary>
        /// The input needs at least one segment separator: part 0 holds the column definition and
        /// part 1 holds the rows. Without it, index 1 throws. Text after a second separator is
        /// ignored.
        /// </summary>
        public bool readFromData(string dataString)
        {
            // Splitting on SEPARATOR_OF_SEGMENT gives the definition in part 0 and the rows in
            // part 1.
            string[] dataStrings = dataString.Split(XLConst.SEPARATOR_OF_SEGMENT);
            // Columns from part 0 are built before rows from part 1 are filled.
            _fillDataTable(dataStrings[0], dataStrings[1], "read");
            // Always returns true; failures from the split or the parse steps propagate as
            // exceptions.
            return true;
        }
    }
}
