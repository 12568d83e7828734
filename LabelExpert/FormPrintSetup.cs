/*
 * Builds a print dialog in code whose public fields the caller reads after ShowDialog. m_dlg is
 * tied to m_pd, so clicking OK puts the printer chosen in the list into m_pd's settings and copies
 * the count into m_qty. The offsets stay as raw text in their text boxes, and useCommand is left
 * for the caller to check.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace LabelExpert
{
    /// <summary>
    /// Print setup of the Designer: printer, number of labels, offsets in millimetres, and whether
    /// to send printer commands instead of a printed page.
    /// </summary>
    public class FormPrintSetup : Form
    {
        /// <summary>
        /// Stays 1, or the last accepted count, until OK is clicked.
        /// </summary>
        public int m_qty = 1;
        public PrintDocument m_pd = new PrintDocument();
        public PrintDialog m_dlg = new PrintDialog();
        public TextBox HOffsetText = new TextBox { Text = "0" };
        public TextBox VOffsetText = new TextBox { Text = "0" };
        public CheckBox useCommand = new CheckBox { Text = "以打印机指令打印", AutoSize = true };
        private ComboBox cboPrinter = new ComboBox();
        private NumericUpDown nudQty = new NumericUpDown { Minimum = 1, Maximum = 100000, Value = 1 };

        public FormPrintSetup()
        {
            this.Text = "打印";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ClientSize = new Size(320, 210);
            // With Document set, m_dlg.PrinterSettings is m_pd's PrinterSettings, which is how
            // btnOK_Click changes m_pd's printer.
            m_dlg.Document = m_pd;
            cboPrinter.DropDownStyle = ComboBoxStyle.DropDownList;
            foreach (string name in PrinterSettings.InstalledPrinters)
            {
                cboPrinter.Items.Add(name);
            }
            // A new PrintDocument starts on the default printer, so that entry is preselected. If
            // it is not in the list, nothing is selected.
            cboPrinter.SelectedItem = m_pd.PrinterSettings.PrinterName;
            AddRow("打印机", cboPrinter, 10);
            AddRow("打印数量", nudQty, 40);
            AddRow("水平偏移(毫米)", HOffsetText, 70);
            AddRow("垂直偏移(毫米)", VOffsetText, 100);
            useCommand.Location = new Point(10, 132);
            this.Controls.Add(useCommand);
            Button btnOK = new Button { Text = "打印", DialogResult = DialogResult.OK, Location = new Point(150, 170) };
            Button btnCancel = new Button { Text = "取消", DialogResult = DialogResult.Cancel, Location = new Point(235, 170) };
            btnOK.Click += new EventHandler(btnOK_Click);
            this.Controls.Add(btnOK);
            this.Controls.Add(btnCancel);
            this.AcceptButton = btnOK;
            this.CancelButton = btnCancel;
        }

        private void AddRow(string caption, Control input, int top)
        {
            this.Controls.Add(new Label { Text = caption, Location = new Point(10, top + 3), AutoSize = true });
            input.Location = new Point(120, top);
            input.Width = 190;
            this.Controls.Add(input);
        }

        /// <summary>
        /// Runs before the dialog closes with OK. Cancel skips it, leaving m_qty and the printer as
        /// they were.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            m_qty = (int)nudQty.Value;
            // With no selection, for example when no printer is installed, the current printer is
            // kept.
            if (cboPrinter.SelectedItem != null)
            {
                m_dlg.PrinterSettings.PrinterName = cboPrinter.SelectedItem.ToString();
            }
        }
    }
}
