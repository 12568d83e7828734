/*
 * Builds a dialog over one SequenceRuler and changes it in place. Additions and removals go
 * straight into its ListSN. The unique flag is written back only by ToRuleString, which the caller
 * calls to get the rule's string. Each part is edited in FormRulerDetail, which receives the other
 * parts it may refer to, gathered from this rule and from the canvas's other elements.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace LabelExpert
{
    /// <summary>
    /// Edits an element's serial-number rule: lists its parts and adds, edits and removes them,
    /// each part in FormRulerDetail.
    /// </summary>
    public class FormRule : Form
    {
        private Canvas m_canvas;
        private SequenceRuler m_sr;
        private ListBox lstParts = new ListBox();
        private CheckBox chkUnique = new CheckBox { Text = "值唯一", AutoSize = true };

        public FormRule(Canvas canvas, SequenceRuler sr)
        {
            m_canvas = canvas;
            m_sr = sr;
            this.Text = "序号规则";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ClientSize = new Size(400, 260);
            lstParts.SetBounds(10, 10, 290, 210);
            lstParts.DoubleClick += new EventHandler(btnEdit_Click);
            this.Controls.Add(lstParts);
            AddButton("添加", 10, btnAdd_Click);
            AddButton("修改", 45, btnEdit_Click);
            AddButton("删除", 80, btnRemove_Click);
            chkUnique.Location = new Point(10, 230);
            chkUnique.Checked = sr.IsUnique;
            this.Controls.Add(chkUnique);
            Button btnOK = AddButton("确定", 190, null);
            btnOK.DialogResult = DialogResult.OK;
            Button btnCancel = AddButton("取消", 225, null);
            btnCancel.DialogResult = DialogResult.Cancel;
            this.AcceptButton = btnOK;
            this.CancelButton = btnCancel;
            FillList();
        }

        private Button AddButton(string text, int top, EventHandler click)
        {
            Button b = new Button { Text = text, Location = new Point(310, top), Width = 80 };
            if (click != null)
                b.Click += click;
            this.Controls.Add(b);
            return b;
        }

        private void FillList()
        {
            lstParts.Items.Clear();
            foreach (Sequence seq in m_sr.ListSN)
            {
                // Items are added in ListSN order, so a list index is a ListSN index; edit and
                // remove rely on this.
                lstParts.Items.Add(seq.SequenceName + "  [" + seq.CurrentValue + "]  " + seq.SequenceDescription);
            }
        }

        /// <summary>
        /// The parts that FormRulerDetail may refer to: every other part of this rule and of the
        /// canvas's other elements, one record each (name, description, current value, "1" if it
        /// can be referenced, data source type, format).
        /// </summary>
        private string SequenceNames(Sequence edited)
        {
            // A copy, so adding other elements' parts leaves the rule's own list unchanged.
            List<Sequence> all = new List<Sequence>(m_sr.ListSN);
            foreach (BaseElement be in m_canvas.AllElements)
            {
                // m_sr.m_be is skipped, so that element's parts are not gathered through be.m_sr.
                if (be != m_sr.m_be)
                    all.AddRange(be.m_sr.ListSN);
            }
            string names = "";
            foreach (Sequence seq in all)
            {
                // The part being edited is left out, so it cannot refer to itself.
                if (seq == edited)
                    continue;
                string[] fields = { seq.SequenceName, seq.SequenceDescription, seq.CurrentValue, seq.AllowRef ? "1" : "0", seq.DST.ToString(), seq.FormatString };
                // Fields are joined by the first character of SEPARATOR_OF_FIELD, and every record
                // ends with the first character of SEPARATOR_OF_RECORD. With no other parts the
                // result is an empty string.
                names += string.Join(XLConst.SEPARATOR_OF_FIELD[0].ToString(), fields) + XLConst.SEPARATOR_OF_RECORD[0];
            }
            return names;
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            Sequence s = new Sequence(m_sr.m_be, "1", Sequence.DataSourceType.FixedValue, "0123456789", true, 1, 1, false, "10000000", "00000001", "", false, 1, "day", "", "");
            // Numbered from the shared counter. The counter moves on only when the dialog returns
            // OK, so a cancelled add reuses the number.
            s.SequenceNumber = XLFunctions.m_share_sn;
            s.SequenceName = "共享变量" + XLFunctions.m_share_sn;
            FormRulerDetail f = new FormRulerDetail(s, SequenceNames(s));
            if (f.ShowDialog(this) == DialogResult.OK)
            {
                XLFunctions.m_share_sn++;
                m_sr.AddSequence(f.Seq);
                FillList();
            }
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            if (lstParts.SelectedIndex < 0)
                return;
            Sequence s = m_sr.ListSN[lstParts.SelectedIndex];
            new FormRulerDetail(s, SequenceNames(s)).ShowDialog(this);
            // The list is refilled whatever the dialog returns.
            FillList();
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            // The last part is never removed, so a rule keeps at least one. A removal takes effect
            // at once, and Cancel does not restore it.
            if (lstParts.SelectedIndex < 0 || m_sr.ListSN.Count == 1)
                return;
            m_sr.ListSN.RemoveAt(lstParts.SelectedIndex);
            FillList();
        }

        public string ToRuleString()
        {
            // This is the only place the check box reaches the rule.
            m_sr.IsUnique = chkUnique.Checked;
            return m_sr.ToString();
        }
    }
}
