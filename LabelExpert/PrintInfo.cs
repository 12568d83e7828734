using LabelExpert;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Management;

namespace LabelExpert
{
    //动态 传递
    public class PrintInfo
    {
        public int Copies = 1;// 打印的份数
        public int Qty;//总数
        public bool isCopy = false;
        /// <summary>
        /// Kept separate from Columns so that fewer columns than the layout holds can be printed.
        /// </summary>
        public int printCols = 1;//进一步打印给定的列数，用以去除不为1列一起打印的情况
        public int Columns;//列数
        public int RowsPerPage;//行数
        public float colsDistance = 0;//列距
        public float rowsDistance = 0;//行距
        public PointF PageLocation;//起始位置
        public SizeF LabelMargin;//标签的边距
        public float HOffset = 0;
        public float VOffset = 0;
        public int currentPage;//当前第几页
        public DataTable DtData;//打印数据
        public bool stopPrint;//停止打印标志
        public bool isDemo;//是否为试打印
    }
}
