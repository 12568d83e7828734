using System;
using Garvedor;
using Xunit;

namespace LabelExpert.Tests
{
    public class XDataTableTests
    {
        static string Field(string name, string columnType, string dataType)
        {
            return "name" + (char)3 + name + (char)2 + "columnType" + (char)3 + columnType + (char)2 + "dataType" + (char)3 + dataType;
        }

        /// <summary>
        /// Four fields, one for each column kind that the table turns into a .NET type.
        /// </summary>
        static readonly string Fields = Field("s", "string", "varchar") + (char)1 + Field("i", "number", "INT")
            + (char)1 + Field("d", "number", "decimal") + (char)1 + Field("t", "datetime", "date");

        [Fact]
        public void ColumnsTakeTheirTypesAndEmptyCellsBecomeEmptyOrNull()
        {
            var table = new XDataTable();
            table.InitDataTable(Fields, "a" + (char)2 + "7" + (char)2 + "1.5" + (char)2 + "2024-03-05" + (char)1 + "" + (char)2 + "" + (char)2 + "" + (char)2 + "");

            Assert.Equal(typeof(string), table.Columns["s"].DataType);
            Assert.Equal(typeof(int), table.Columns["i"].DataType);
            // For a number column the dataType picks the type: INT gives int and decimal gives
            // double.
            Assert.Equal(typeof(double), table.Columns["d"].DataType);
            Assert.Equal(typeof(DateTime), table.Columns["t"].DataType);
            Assert.Equal(2, table.Rows.Count);
            Assert.Equal(7, table.Rows[0]["i"]);
            Assert.Equal(1.5, table.Rows[0]["d"]);
            Assert.Equal(new DateTime(2024, 3, 5), table.Rows[0]["t"]);
            // An empty cell stays an empty string in a text column but becomes DBNull in the typed
            // columns.
            Assert.Equal("", table.Rows[1]["s"]);
            Assert.Equal(DBNull.Value, table.Rows[1]["i"]);
            Assert.Equal(DBNull.Value, table.Rows[1]["d"]);
            Assert.Equal(DBNull.Value, table.Rows[1]["t"]);
        }

        [Fact]
        public void NoDataGivesColumnsWithoutRows()
        {
            var table = new XDataTable();
            // Empty data gives no rows at all, not one row of empty cells.
            table.InitDataTable(Fields, "");
            Assert.Equal(4, table.Columns.Count);
            Assert.Equal(0, table.Rows.Count);
        }

        [Fact]
        public void LabelTablesWriteSingleAndDecimalColumnsAsDecimal()
        {
            var table = new XLDataTable();
            table.Columns.Add("f", typeof(float));
            table.Columns.Add("m", typeof(decimal));
            // A single column is written the same way as a decimal column, with decimal as both
            // columnType and dataType.
            Assert.Contains("decimal\u0003decimal", table.toString());
        }

        [Fact]
        public void UnsupportedColumnTypeThrows()
        {
            var table = new XDataTable();
            // Assert.Throws needs exactly Exception, not a subclass, for a columnType outside the
            // known ones.
            Assert.Throws<Exception>(() => table.InitDataTable(Field("b", "blob", "x"), ""));
        }
    }
}
