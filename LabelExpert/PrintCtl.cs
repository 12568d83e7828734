/*
 * Loads a label layout from a web endpoint onto the canvas, gathers variable values into a
 * DataTable with one row per sequence number, and prints them. Init must be called first: it
 * stores the server address, label name and user, builds the table and adds a string column for
 * each named canvas element. SetVariable fills rows; PrintOut posts each row to the server and,
 * unless the server rejects one, prints all rows through the canvas. It then keeps the printed
 * table for the demo button and starts an empty table with the same columns.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Web;
using System.Data;
using System.Drawing.Printing;

namespace LabelExpert
{
    public partial class PrintCtl : UserControl
    {
        private string m_webUrl;
        private string m_labelName;
        /// <summary>
        /// Columns 0 and 1 are always sequence and task_data_id; PrintOut and the demo handler
        /// start at index 2, so only later columns are sent as variables.
        /// </summary>
        private DataTable m_dt;
        /// <summary>
        /// Stays null until PrintOut finishes printing once; the demo button reuses its rows.
        /// </summary>
        private DataTable m_lastDt = null;
        private string m_user;

        public PrintCtl()
        {
            InitializeComponent();
        }

        public void ZoomToFit()
        {
            cvs.ZoomToFit();
        }

        public void Init(string webUrl, string labelName, string user)
        {
            m_webUrl = webUrl;
            m_labelName = labelName;
            m_user = user;
            // Calling Init again discards any rows already collected.
            m_dt = new DataTable();
            m_dt.Columns.Add("sequence", System.Type.GetType("System.Int32"));
            m_dt.Columns.Add("task_data_id", System.Type.GetType("System.Int32"));
            this.InitCanvas();
        }

        private void InitCanvas()
        {
            XLAjax ajax = new XLAjax();
            string url = m_webUrl + "label.do?processType=cn.com.welvivel.label.OnlinePrint&actionType=getLabelXMLString";
            string content = "label_name=" + HttpUtility.UrlEncode(m_labelName);
            if (ajax.loadPost(url, content))
            {
                string returnValue = ajax.convertResponseText(ajax.getResponseText(), ajax.getCharset());
                // The first segment is a status code; the second is the layout XML on success or
                // the message to show on failure.
                string[] retArray = returnValue.Split(XLConst.SEPARATOR_OF_SEGMENT);
                if (retArray[0].Equals(XLConst.RETURN_OK))
                {
                    cvs.OpenXML(retArray[1]);
                    // Elements with an empty name get no column, and names are matched
                    // case-insensitively, so two elements named "Code" and "code" share one
                    // column.
                    foreach (BaseElement be in this.cvs.AllElements)
                    {
                        if (be.Name.Length > 0)
                        {
                            bool found=false;
                            for (int i=0;i<m_dt.Columns.Count;i++)
                            {
                                if (m_dt.Columns[i].ColumnName.Equals(be.Name, StringComparison.CurrentCultureIgnoreCase))
                                {
                                    found = true;
                                    break;
                                }
                            }
                            if (!found)
                            {
                                m_dt.Columns.Add(be.Name, System.Type.GetType("System.String"));
                            }
                        }
                    }
                }
                else
                {
                    XLFunctions.ShowMessage(retArray[1]);
                }
            }
            // Runs whether or not the layout loaded, so the canvas is always locked against
            // resizing and fitted to the view.
            this.cvs.SetNoResize();
            this.cvs.SetNoPrintElementVisible(false);
            this.ZoomToFit();
        }

        /// <summary>
        /// Returns false, changing nothing, when varName matches no column. Otherwise it updates
        /// the row with this sequence or appends one. Example: on an empty table SetVariable(3,
        /// "code", "A1") adds the row {3, 3, "A1"}, and a later SetVariable(3, "name", "B") fills
        /// "name" in that same row.
        /// </summary>
        public bool SetVariable(int sequence, string varName, string varValue)
        {
            bool found = false;
            for (int i = 0; i < m_dt.Columns.Count; i++)
            {
                if (m_dt.Columns[i].ColumnName.Equals(varName, StringComparison.CurrentCultureIgnoreCase))
                {
                    found = true;
                    break;
                }
            }
            if (!found)
            {
                return false;
            }
            found = false;
            int rowIndex = -1;
            for (int i = 0; i < m_dt.Rows.Count; i++)
            {
                // The sequence cell is read back through its string form and compared as an int.
                if (int.Parse(m_dt.Rows[i]["sequence"].ToString()) == sequence)
                {
                    found = true;
                    rowIndex = i;
                    break;
                }
            }
            if (found)
            {
                m_dt.Rows[rowIndex][varName] = varValue;
            }
            else
            {
                DataRow dr = m_dt.NewRow();
                dr["sequence"] = sequence;
                // task_data_id simply mirrors the sequence number.
                dr["task_data_id"] = sequence;
                dr[varName] = varValue;
                m_dt.Rows.Add(dr);
            }
            return true;
        }

        public void PrintOut()
        {
            System.Drawing.Printing.PrintDocument printDocument = new System.Drawing.Printing.PrintDocument ();

            PrintInfo printInfo = new PrintInfo();
            printInfo.DtData = m_dt;
            printInfo.Columns = 1;
            printInfo.isDemo = false ;
            printInfo.Qty = m_dt.Rows.Count;
            printInfo.RowsPerPage = 1;
            // The margin boxes are parsed with the current culture; non-numeric text throws here,
            // before any request is sent.
            printInfo.PageLocation = new PointF(float.Parse(txtLeftMargin.Text), 
                float.Parse(txtTopMargin.Text));

            string varName="";
            string varValue="";
            // Built once for all rows: each variable column name is followed by the first field
            // separator character, so columns code and name give code, sep, name, sep.
            for (int j = 2; j < m_dt.Columns.Count; j++)
            {
                varName +=  m_dt.Columns[j].ColumnName + XLConst.SEPARATOR_OF_FIELD[0];
            }
            string url = m_webUrl + "label.do?processType=cn.com.welvivel.label.OnlinePrint&actionType=printLabel";
            string content;
            XLAjax ajax = new XLAjax();
            // Rows are posted one request at a time. A server rejection shows its message, clears
            // every collected row and returns without printing; a post for which loadPost returns
            // false is passed over and the loop goes on.
            for (int i = 0; i < m_dt.Rows.Count; i++)
            {
                content = "";
                content += "labelName=" + HttpUtility.UrlEncode(m_labelName) + "&varName=" + HttpUtility.UrlEncode(varName) + "&user=" + HttpUtility.UrlEncode(m_user);
                varValue = "";
                for (int j = 2; j < m_dt.Columns.Count; j++)
                {
                    varValue += m_dt.Rows[i][j].ToString() + XLConst.SEPARATOR_OF_FIELD[0];
                }
                content += "&varValue=" + HttpUtility.UrlEncode(varValue);
                if (ajax.loadPost(url, content))
                {
                    string returnValue = ajax.convertResponseText(ajax.getResponseText(), ajax.getCharset());
                    string[] retArray = returnValue.Split(XLConst.SEPARATOR_OF_SEGMENT);
                    if (retArray[0].Equals(XLConst.RETURN_OK))
                    {
                    }
                    else
                    {
                        XLFunctions.ShowMessage(retArray[1]);
                        m_dt.Rows.Clear();
                        return;
                    }
                }

            }
            // The canvas prints every row of m_dt in one job, one label per page.
            cvs.PrintOut(printDocument, printInfo);
            // Clone copies only the schema, so the printed rows stay in m_lastDt and the next
            // batch starts empty with the same variable columns.
            m_lastDt = m_dt;
            m_dt = m_lastDt.Clone();
        }


        private void cvs_SizeChanged(object sender, EventArgs e)
        {
        }

        private void btnPrintDemo_Click(object sender, EventArgs e)
        {
             // Prints one demo label first, using the last printed table when there is one and
             // leaving DtData unset otherwise, then reports the demo to the server.
             System.Drawing.Printing.PrintDocument printDocument = new System.Drawing.Printing.PrintDocument ();
            PrintInfo printInfo=new PrintInfo();
            if (m_lastDt != null)
            {
                printInfo.DtData = m_lastDt;
                printInfo.Qty = 1;
            }
            else
            {
                printInfo.Qty = 1;
            }
            printInfo.Columns = 1;
            printInfo.isDemo = true;
            printInfo.RowsPerPage = 1;
            printInfo.PageLocation = new PointF(float.Parse(txtLeftMargin.Text),
                float.Parse(txtTopMargin.Text));
            cvs.PrintOut(printDocument, printInfo);

            string varName = "";
            string varValue = "";
            // Names come from m_dt, whose columns match m_lastDt because PrintOut replaced it with
            // a clone.
            for (int j = 2; j < m_dt.Columns.Count; j++)
            {
                varName += m_dt.Columns[j].ColumnName + XLConst.SEPARATOR_OF_FIELD[0];
            }
            string url = m_webUrl + "label.do?processType=cn.com.welvivel.label.OnlinePrint&actionType=printLabelDemo";
            string content;
            XLAjax ajax = new XLAjax();
            // Each row of the last table is posted to the demo action and the responses are
            // ignored; with no earlier print a single request is sent with an empty varValue.
            if (m_lastDt != null)
            {
                for (int i = 0; i < m_lastDt.Rows.Count; i++)
                {
                    content = "";
                    content += "labelName=" + HttpUtility.UrlEncode(m_labelName) + "&varName=" + HttpUtility.UrlEncode(varName) + "&user=" +
                        HttpUtility.UrlEncode(m_user);
                    varValue = "";
                    for (int j = 2; j < m_lastDt.Columns.Count; j++)
                    {
                        varValue += m_lastDt.Rows[i][j].ToString() + XLConst.SEPARATOR_OF_FIELD[0];
                    }
                    content += "&varValue=" + HttpUtility.UrlEncode(varValue);
                    if (ajax.loadPost(url, content))
                    {
                    }
                }
            }
            else
            {
                content = "";
                content += "labelName=" + HttpUtility.UrlEncode(m_labelName) + "&varName=" + HttpUtility.UrlEncode(varName) + "&user=" +
                    HttpUtility.UrlEncode(m_user);
                varValue = "";
                content += "&varValue=" + varValue;
                if (ajax.loadPost(url, content))
                {
                }
            }


        }

        /// <summary>
        /// Refits the label to the current view size.
        /// </summary>
        private void btnTest_Click(object sender, EventArgs e)
        {
            this.cvs.ZoomToFit();
        }
    }
}
