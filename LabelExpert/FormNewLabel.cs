/*
 * Builds a fixed dialog in code with numeric boxes for width and height and a drop-down of three
 * resolutions. After ShowDialog the caller reads LabelWidth, labelHeight and PrinterDPI.
 * SetLabelSize can preload the size.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LabelExpert
{
    /// <summary>
    /// Asks the size of a new label in millimetres and the printer's resolution.
    /// </summary>
    public class FormNewLabel : Form
    {
        private NumericUpDown nudWidth = new NumericUpDown();
        private NumericUpDown nudHeight = new NumericUpDown();
        private ComboBox cboDPI = new ComboBox();

        public FormNewLabel()
        {
            this.Text = "新建标签";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ClientSize = new Size(260, 150);
            AddRow("标签宽度(毫米)", nudWidth, 10);
            AddRow("标签高度(毫米)", nudHeight, 40);
            AddRow("打印机分辨率(DPI)", cboDPI, 70);
            // The range is set before Value below, because NumericUpDown throws when Value lies
            // outside Minimum to Maximum. Sizes run from 1 to 1000 mm, shown to one decimal.
            foreach (NumericUpDown nud in new NumericUpDown[] { nudWidth, nudHeight })
            {
                nud.DecimalPlaces = 1;
                nud.Minimum = 1;
                nud.Maximum = 1000;
            }
            nudWidth.Value = 80;
            nudHeight.Value = 40;
            cboDPI.DropDownStyle = ComboBoxStyle.DropDownList;
            cboDPI.Items.AddRange(new object[] { "203", "300", "600" });
            // The list allows only these three entries and starts at 203, so PrinterDPI always
            // parses a number.
            cboDPI.SelectedIndex = 0;
            // A button carrying a DialogResult closes the dialog with that result, so no click
            // handlers are needed.
            Button btnOK = new Button { Text = "确定", DialogResult = DialogResult.OK, Location = new Point(90, 110) };
            Button btnCancel = new Button { Text = "取消", DialogResult = DialogResult.Cancel, Location = new Point(175, 110) };
            this.Controls.Add(btnOK);
            this.Controls.Add(btnCancel);
            this.AcceptButton = btnOK;
            this.CancelButton = btnCancel;
        }

        private void AddRow(string caption, Control input, int top)
        {
            // The caption sits 3 px lower so its text lines up with the input's.
            this.Controls.Add(new Label { Text = caption, Location = new Point(10, top + 3), AutoSize = true });
            input.Location = new Point(140, top);
            input.Width = 110;
            this.Controls.Add(input);
        }

        public void SetLabelSize(float width, float height)
        {
            // Values outside 1 to 1000 make NumericUpDown throw.
            nudWidth.Value = (decimal)width;
            nudHeight.Value = (decimal)height;
        }

        public float LabelWidth
        {
            get { return (float)nudWidth.Value; }
        }

        public float labelHeight
        {
            get { return (float)nudHeight.Value; }
        }

        public float PrinterDPI
        {
            get { return float.Parse(cboDPI.Text); }
        }
    }
}
