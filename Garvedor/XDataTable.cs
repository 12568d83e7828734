/*
 * Builds a typed DataTable from two delimited strings: a field spec that defines the columns and a
 * data string that supplies the rows. Columns are created first, in spec order, and each data cell
 * is matched to a column by position, so both strings must list fields in the same order. A
 * malformed spec or value throws, and Ajax.send catches it.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Collections;

namespace Garvedor
{    
    public class XDataTable : DataTable
    {
        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="strField"></param>
        /// <param name="strData"></param>
        public void InitDataTable(string strField, string strData)
        {
            string strFieldName = "";
            string columnType = "";
            string dataType = "";
            string[] arrField = null;
            string[] arrDataRow = null;
            string[] arrDataCol = null;
            string[] arrFieldDef = null;
            string[] arrRow = null;
            DataRow rowObject;

            // Fields are separated by character 1, attributes by character 2, and each attribute's
            // name from its value by character 3. Every field needs name, columnType and dataType
            // attributes, or the ToString call on the missing entry throws.
            arrField = strField.Split((char)1);
            for (int i = 0; i < arrField.Length; i++)
            {
                Hashtable table = new Hashtable();
                arrFieldDef = arrField[i].Split((char)2);
                for (int j = 0; j < arrFieldDef.Length; j++)
                {
                    arrDataCol = arrFieldDef[j].Split((char)3);
                    // An attribute without character 3, or a repeated attribute name, throws here.
                    table.Add(arrDataCol[0], arrDataCol[1]);
                }
                DataColumn column = new DataColumn();
                this.Columns.Add(column);
                strFieldName = table["name"].ToString();
                column.ColumnName = strFieldName;
                dataType = table["dataType"].ToString().ToLower();
                columnType = table["columnType"].ToString();
                if (columnType.Equals("string"))
                {
                    column.DataType = typeof(System.String);
                }
                else if (columnType.Equals("number"))
                {
                    // dataType is lowercased, so INT or Int also gives Int32, and any other number
                    // type becomes Double.
                    if (dataType.Equals("int"))
                        column.DataType = typeof(System.Int32);
                    else
                        column.DataType = typeof(System.Double);
                }
                else if (columnType.Equals("datetime"))
                {
                    column.DataType = typeof(System.DateTime);
                }
                else
                {
                    throw (new Exception("尚未支持的数据类型。"));
                }
            }

            // This check is needed because splitting an empty string yields one empty element,
            // which would otherwise add a single row.
            if (strData.Length > 0)
            {
                arrDataRow = strData.Split((char)1);
                for (int i = 0; i < arrDataRow.Length; i++)
                {
                    // Cells are separated by character 2. A row with more cells than columns
                    // throws, and columns past the last cell stay DBNull.
                    arrRow = arrDataRow[i].Split((char)2);
                    rowObject = this.NewRow();
                    for (int j = 0; j < arrRow.Length; j++)
                    {

                        // An empty cell becomes an empty string in String columns and DBNull in
                        // every other column type.
                        if (arrRow[j].Equals(""))
                        {
                            if (this.Columns[j].DataType == typeof(System.String))
                            {
                                rowObject[j] = arrRow[j];
                            }
                            else if (this.Columns[j].DataType == typeof(System.DateTime))
                            {
                                rowObject[j] = System.DBNull.Value;
                            }
                            else if (this.Columns[j].DataType == typeof(System.Int32))
                            {
                                rowObject[j] = System.DBNull.Value;
                            }
                            else
                            {
                                rowObject[j] = System.DBNull.Value;
                            }
                        }
                        else
                        {
                            // Non-empty text is stored as it is, and DataRow converts it to the
                            // column type, for example "42" into an Int32 column. Text that does
                            // not parse throws.
                            rowObject[j] = arrRow[j];
                        }

                    }
                    this.Rows.Add(rowObject);
                }

            }
        }

    }
}
