/*
 * Edits one Sequence through a tabbed dialog and writes the edits back into the same object. The
 * constructor stores the sequence and a delimited list of other shared names. Load fixes the month
 * abbreviations in a private culture copy, builds the lookup tables that feed the combo boxes,
 * copies the sequence into the controls, then syncs which groups are enabled. While the dialog is
 * open, event handlers enable or disable groups and refill the rule string and initial value.
 * SetValue backs both OK and Preview: it copies the controls into the sequence, checks name
 * uniqueness, the interval and the fixed-value scope, then recomputes the initial value for date
 * and reference types.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Globalization;
using System.Windows.Forms;

namespace LabelExpert
{
	/// <summary>
	/// Dialog that edits one Sequence in place. The caller reads the result back through Seq after
	/// DialogResult.OK.
	/// </summary>
	public class FormRulerDetail : System.Windows.Forms.Form
	{
		/// <summary>
		/// The Sequence passed in by the caller. SetValue writes straight into this object, and Seq
		/// returns the same reference.
		/// </summary>
		private Sequence m_seq;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.ToolTip toolTip1;
		/// <summary>
		/// Enabled for the Sequence, FixedValue and DateTime types and disabled for all others. The
		/// switching is done by cboValueType_SelectedIndexChanged.
		/// </summary>
		private System.Windows.Forms.GroupBox grpDateTime;
		private System.Windows.Forms.CheckBox chkOffset;
		private System.Windows.Forms.NumericUpDown nudOffsetQty;
		private System.Windows.Forms.ComboBox cboOffsetUnit;
		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.ComboBox cboFillMode;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.NumericUpDown nudMinLen;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Label label12;
		/// <summary>
		/// Holds txtScope. It is enabled only when the value type is FixedValue.
		/// </summary>
		private System.Windows.Forms.GroupBox grpFixedValue;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.ComboBox cboValueType;
		/// <summary>
		/// Holds the counting controls: direction, interval, per-count, character set and
		/// grpReinit. It is enabled only for the Sequence type.
		/// </summary>
		private System.Windows.Forms.GroupBox grpSetup;
		/// <summary>
		/// Nested inside grpSetup, so grpSetup's state overrides it. Inside it, chkReinit also
		/// enables or disables the limit and reinit boxes.
		/// </summary>
		private System.Windows.Forms.GroupBox grpReinit;
		private System.Windows.Forms.TextBox txtReinitValue;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.CheckBox chkReinit;
		private System.Windows.Forms.NumericUpDown nudPer;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.RadioButton rdoReduce;
		private System.Windows.Forms.RadioButton rdoIncrease;
		private System.Windows.Forms.Label label3;
		/// <summary>
		/// Bound to m_dtSNType. Its SelectedIndex is used directly as a row index into that table,
		/// so the combo and the table must keep the same row order.
		/// </summary>
		private System.Windows.Forms.ComboBox cboSNType;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox txtInitValue;
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// Holds cboReferenceName. It is enabled in the branch for every value type other than
		/// Sequence, FixedValue and DateTime.
		/// </summary>
		private System.Windows.Forms.GroupBox grpColumn;
		/// <summary>
		/// This combo is not a DropDownList, so it accepts typed text. When no listed item is
		/// selected, SelectedValue is null and SetValue stores an empty ReferenceName.
		/// </summary>
		private System.Windows.Forms.ComboBox cboReferenceName;
		private System.Windows.Forms.Label label10;
		
		/// <summary>
		/// This is a writable copy of the current culture. The month names set on Load change only
		/// this copy, never the thread culture.
		/// </summary>
		private CultureInfo m_ci = (CultureInfo)CultureInfo.CurrentCulture.Clone();
		
		/// <summary>
		/// Columns added by name alone are string columns, so the ints stored in "value" come back
		/// as strings. That is why callers compare with ToString() and convert with int.Parse.
		/// </summary>
		private DataTable m_dtValueType;
		/// <summary>
		/// The "text" column holds the character set that becomes the rule string. The "value"
		/// column holds the key used to select the row.
		/// </summary>
		private DataTable m_dtSNType;
		/// <summary>
		/// Holds the offset units "day", "month" and "year". SetValue compares OffsetUnit against
		/// "day" and "month" by exact string match.
		/// </summary>
		private DataTable m_dtOffsetUnit;
		/// <summary>
		/// Has one row per eligible record in m_sequenceNames. Both
		/// cboReferenceName_SelectedIndexChanged and SetValue search it row by row on "value" and
		/// stop at the first match.
		/// </summary>
		private DataTable m_dtReference;
		/// <summary>
		/// The first row is "none" with a blank display text. Its selected value, not its text, is
		/// stored in FillMode.
		/// </summary>
		private DataTable m_dtFillMode;
		/// <summary>
		/// Its first row "none" has a blank display text.
		/// </summary>
		private DataTable m_dtUpperCase;
		
		/// <summary>
		/// Records are split by XLConst.SEPARATOR_OF_RECORD, and fields within a record by
		/// XLConst.SEPARATOR_OF_FIELD. InitControl reads fields 0 to 5, so every non-empty record
		/// needs at least six fields or indexing throws.
		/// </summary>
		private string m_sequenceNames; 
		
		private System.Windows.Forms.Button btnPreview;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.TabPage tabPage2;
		private System.Windows.Forms.GroupBox groupBox2;
		/// <summary>
		/// A free-text combo whose text is stored as FormatString. SetValue and the reference
		/// handler use that string as a date pattern. The preset list also contains number
		/// patterns.
		/// </summary>
		private System.Windows.Forms.ComboBox cboFormat;
		private System.Windows.Forms.Label label9;
		/// <summary>
		/// This combo is not a DropDownList. InitValue and SetValue both go through Text, so
		/// Uppercase holds the text shown in the box (the display column), not the value column.
		/// </summary>
		private System.Windows.Forms.ComboBox cboUppercase;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.TextBox txtFillChar;
		private System.Windows.Forms.CheckBox chkAllowRef;
		private System.Windows.Forms.CheckBox chkForceVerify;
		private System.Windows.Forms.CheckBox chkAllowChange;
		private System.Windows.Forms.TextBox txtSequenceDescription;
		private System.Windows.Forms.TextBox txtSequenceName;
		private System.Windows.Forms.TextBox txtScope;
		private System.Windows.Forms.TextBox txtLimit;
		/// <summary>
		/// Must parse as a whole number in SetValue, or the save is refused.
		/// </summary>
		private System.Windows.Forms.TextBox txtQty;
		private System.Windows.Forms.TextBox txtSNRulerString;
		/// <summary>
		/// Only the script body is edited here. label18 and label19 show the fixed method header
		/// that takes p1 and the closing brace. SetValue stores the body trimmed in CSharpScript.
		/// </summary>
		private System.Windows.Forms.TextBox txtScript;
		private System.Windows.Forms.Label label19;
		private System.Windows.Forms.Label label18;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// No control is read or written here. Everything else waits for Load. A null or empty
		/// sequenceNames is treated as having no records.
		/// </summary>
		public FormRulerDetail(Sequence seq, string sequenceNames)
		{
			m_seq = seq;
			m_sequenceNames = sequenceNames; 
			InitializeComponent();
		}

		private void FormRulerDetail_Load(object sender, EventArgs e)
		{
			DateTimeFormatInfo dtfi = m_ci.DateTimeFormat;
			// DateTimeFormatInfo takes exactly 13 abbreviated month names, so the 13th entry is
			// left empty. "MMM" then always formats and parses as these English abbreviations,
			// whatever the user's culture. For example, "ddMMMyyyy" gives "05Mar2024".
			dtfi.AbbreviatedMonthNames = new string[13] {"Jan", "Feb", "Mar", "Apr", "May", "Jun", "Jul", "Aug", "Sep", "Oct", "Nov", "Dec", ""};
			// InitControl must run before InitValue, because InitValue selects values in the lists
			// that InitControl binds.
			this.InitControl();
			this.InitValue();
		}
		
		/// <summary>
		/// Builds six lookup tables and binds each one to its combo. ValueMember and DisplayMember
		/// are always set before DataSource.
		/// </summary>
		private void InitControl()
		{
			m_dtValueType = new DataTable();
			m_dtValueType.Columns.Add("value");
			m_dtValueType.Columns.Add("display");
			// The single variable dr is reused for every row of every table. Each Rows.Add must
			// come before the next NewRow.
			DataRow dr = m_dtValueType.NewRow();
			// These numbers are cast straight to Sequence.DataSourceType, so each one must equal
			// the matching enum value. No row has the value 4.
			dr["value"] = 1;
			dr["display"] = "固定值";
			m_dtValueType.Rows.Add(dr);
			dr = m_dtValueType.NewRow();
			dr["value"] = 2;
			dr["display"] = "序列";
			m_dtValueType.Rows.Add(dr);
			dr = m_dtValueType.NewRow();
			dr["value"] = 3;
			dr["display"] = "日期时间";
			m_dtValueType.Rows.Add(dr);
			dr = m_dtValueType.NewRow();
			dr["value"] = 5;
			dr["display"] = "引用共享变量";
			m_dtValueType.Rows.Add(dr);
			dr = m_dtValueType.NewRow();
			dr["value"] = 6;
			dr["display"] = "C#脚本";
			m_dtValueType.Rows.Add(dr);
			// The members are set before binding because binding can raise SelectedIndexChanged.
			// cboValueType_SelectedIndexChanged parses SelectedValue as an int, and that works
			// only when SelectedValue is the value column rather than the row object.
			cboValueType.ValueMember = "value";
			cboValueType.DisplayMember = "display";
			cboValueType.DataSource = m_dtValueType;
			
			m_dtSNType = new DataTable();
			m_dtSNType.Columns.Add("value");
			m_dtSNType.Columns.Add("display");
			m_dtSNType.Columns.Add("text");
			dr = m_dtSNType.NewRow();
			dr["value"] = "auto";
			dr["display"] = "数字或字母自动";
			dr["text"] = "AUTO";
			m_dtSNType.Rows.Add(dr);
			dr = m_dtSNType.NewRow();
			dr["value"] = "numeric";
			dr["display"] = "仅数字(基数为10)";
			dr["text"] = "0123456789";
			m_dtSNType.Rows.Add(dr);
			dr = m_dtSNType.NewRow();
			dr["value"] = "char";
			dr["display"] = "仅字母(26个字母)";
			dr["text"] = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
			m_dtSNType.Rows.Add(dr);
			dr = m_dtSNType.NewRow();
			dr["value"] = "numeric_and_char";
			dr["display"] = "数字和字符(基数为36)";
			dr["text"] = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";
			m_dtSNType.Rows.Add(dr);
			dr = m_dtSNType.NewRow();
			dr["value"] = "sixteen";
			dr["display"] = "十六进制(基数为16)";
			dr["text"] = "0123456789ABCDEF";
			m_dtSNType.Rows.Add(dr);
			dr = m_dtSNType.NewRow();
			dr["value"] = "NoIO";
            dr["display"] = "不包括I和O的字符数字";
            dr["text"] = "0123456789ABCDEFGHJKLMNPQRSTUVWXYZ";
            m_dtSNType.Rows.Add(dr);
			dr = m_dtSNType.NewRow();
			// "user" must stay the last row. cboSNType_SelectedIndexChanged makes the rule string
			// editable only for the last index. Its text matches the numeric_and_char row, so a
			// loaded rule string equal to that text selects numeric_and_char, not "user".
			dr["value"] = "user";
			dr["display"] = "自定义";
			dr["text"] = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";
			m_dtSNType.Rows.Add(dr);
			
			cboSNType.ValueMember = "value";
			cboSNType.DisplayMember = "display";
			cboSNType.DataSource = m_dtSNType;
			
			m_dtOffsetUnit = new DataTable();
			m_dtOffsetUnit.Columns.Add("value");
			m_dtOffsetUnit.Columns.Add("display");
			dr = m_dtOffsetUnit.NewRow();
			dr["value"] = "day";
			dr["display"] = "天";
			m_dtOffsetUnit.Rows.Add(dr);
			dr = m_dtOffsetUnit.NewRow();
			dr["value"] = "month";
			dr["display"] = "月";
			m_dtOffsetUnit.Rows.Add(dr);
			dr = m_dtOffsetUnit.NewRow();
			dr["value"] = "year";
			dr["display"] = "年";
			m_dtOffsetUnit.Rows.Add(dr);
			cboOffsetUnit.ValueMember = "value";
			cboOffsetUnit.DisplayMember = "display";
			cboOffsetUnit.DataSource = m_dtOffsetUnit;
			
			m_dtReference = new DataTable();
			m_dtReference.Columns.Add("value");
			m_dtReference.Columns.Add("display");
			m_dtReference.Columns.Add("currentValue");
			m_dtReference.Columns.Add("dst");
			m_dtReference.Columns.Add("format");
			// A null or empty list leaves m_dtReference with no rows, and cboReferenceName stays
			// empty.
			if (m_sequenceNames != null && m_sequenceNames.Length > 0)
			{
				string[] strRecords = m_sequenceNames.Split(XLConst.SEPARATOR_OF_RECORD);
				for (int i = 0; i < strRecords.Length; i++)
				{
					// Empty records, such as the one after a trailing record separator, are
					// skipped before the fields are split.
					if (strRecords[i].Length > 0)
					{
						string[] fieldValue = strRecords[i].Split(XLConst.SEPARATOR_OF_FIELD);
						// Only records whose field 3 is "1" become reference targets. Field 0 is
						// the key, field 2 the current value, field 4 the data source type and
						// field 5 the date format.
						if (fieldValue[3].Equals("1")) {
							dr = m_dtReference.NewRow();
							dr["value"] = fieldValue[0];
							// For example, key "LOT", field 1 "Lot no" and field 2 "A001" give the
							// display text "LOT  [A001] Lot no", with two spaces after the key.
							dr["display"] = fieldValue[0] + "  [" + fieldValue[2] + "] " + fieldValue[1];
							dr["currentValue"] = fieldValue[2];
							dr["dst"] = fieldValue[4];
							dr["format"] = fieldValue[5];
							m_dtReference.Rows.Add(dr);
						}
					}
				}
			}
			cboReferenceName.ValueMember = "value";
			cboReferenceName.DisplayMember = "display";
			cboReferenceName.DataSource = m_dtReference;
			
			m_dtUpperCase = new DataTable();
			m_dtUpperCase.Columns.Add("value");
			m_dtUpperCase.Columns.Add("display");
			dr = m_dtUpperCase.NewRow();
			dr["value"] = "none";
			dr["display"] = "";
			m_dtUpperCase.Rows.Add(dr);
			dr = m_dtUpperCase.NewRow();
			dr["value"] = "upperCase";
			dr["display"] = "转换为大写";
			m_dtUpperCase.Rows.Add(dr);
			dr = m_dtUpperCase.NewRow();
			dr["value"] = "lowerCase";
			dr["display"] = "转换为小写";
			m_dtUpperCase.Rows.Add(dr);
			cboUppercase.ValueMember = "value";
			cboUppercase.DisplayMember = "display";
			cboUppercase.DataSource = m_dtUpperCase;
			
			m_dtFillMode = new DataTable();
			m_dtFillMode.Columns.Add("value");
			m_dtFillMode.Columns.Add("display");
			dr = m_dtFillMode.NewRow();
			dr["value"] = "none";
			dr["display"] = "";
			m_dtFillMode.Rows.Add(dr);
			dr = m_dtFillMode.NewRow();
			dr["value"] = "left";
			dr["display"] = "左侧";
			m_dtFillMode.Rows.Add(dr);
			dr = m_dtFillMode.NewRow();
			dr["value"] = "right";
			dr["display"] = "右侧";
			m_dtFillMode.Rows.Add(dr);
			cboFillMode.ValueMember = "value";
			cboFillMode.DisplayMember = "display";
			cboFillMode.DataSource = m_dtFillMode;
		}
		
		/// <summary>
		/// Copies every Sequence property into its control. It assumes InitControl has already
		/// bound the lists.
		/// </summary>
		private void InitValue()
		{
			// The enum is turned into an int and then a string so it matches the string "value"
			// column of m_dtValueType.
			cboValueType.SelectedValue = ((int)m_seq.DST).ToString();
			if (m_seq.Asc) 
			{
				rdoIncrease.Checked = true;
			}
			else
			{
				rdoReduce.Checked = true;
			}
			txtQty.Text = m_seq.Increase.ToString();
			// nudPer, nudOffsetQty and nudMinLen keep the NumericUpDown default range of 0 to 100.
			// Setting Value outside that range throws, so Per, OffsetQty and MinLen must lie
			// within it.
			nudPer.Value = m_seq.Per;
			txtInitValue.Text = m_seq.CurrentValue;
			// "user" is the fallback for a rule string that matches no preset. The loop stops at
			// the first match.
			cboSNType.SelectedValue = "user";
			for (int i = 0; i < m_dtSNType.Rows.Count; i++)
			{
				// The stored rule string must match a preset's character set exactly, with the
				// same case and order, to select that preset.
				if (m_dtSNType.Rows[i]["text"].ToString().Equals(m_seq.RuleString)) 
				{
					cboSNType.SelectedValue = m_dtSNType.Rows[i]["value"].ToString();
					break;
				}
			}
			// Selecting a type fires cboSNType_SelectedIndexChanged, which overwrites this box
			// with the preset text. Setting the rule string afterwards restores the stored value.
			txtSNRulerString.Text = m_seq.RuleString;
			chkReinit.Checked = m_seq.Reinit;
			txtLimit.Text = m_seq.Limit.ToString();
			txtReinitValue.Text = m_seq.ReinitValue.ToString();
			// The format is set through Text, not the item list, so a format that is not among the
			// presets still loads.
			cboFormat.Text = m_seq.FormatString;
			cboUppercase.Text = m_seq.Uppercase;
			chkOffset.Checked = m_seq.Offset;
			nudOffsetQty.Value = m_seq.OffsetQty;
			cboOffsetUnit.SelectedValue = m_seq.OffsetUnit;
			txtScope.Text = m_seq.Scope;
			txtSequenceName.Text = m_seq.SequenceName;
			txtSequenceDescription.Text = m_seq.SequenceDescription;
			// A reference name that is not in the list can throw here. The dialog still opens in
			// that case.
			try
			{
				// Selecting a listed reference here raises cboReferenceName_SelectedIndexChanged.
				// That handler can replace the initial value set above with the reference's
				// current value.
				cboReferenceName.SelectedValue = m_seq.ReferenceName;
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.Message);
			}
			
			chkAllowChange.Checked = m_seq.AllowChange;
			chkAllowRef.Checked = m_seq.AllowRef;
			nudMinLen.Value = m_seq.MinLen;
			cboFillMode.SelectedValue = m_seq.FillMode;
			txtFillChar.Text = m_seq.FillChar;

			txtScript.Text = m_seq.CSharpScript;
			chkForceVerify.Checked = m_seq.ForceVerify;

			// Setting Checked or SelectedValue to the value a control already holds does not fire
			// its event. These calls bring the enabled state of the groups in line with the loaded
			// values regardless.
			this.chkReinit_CheckedChanged(null, null);
			// When the loaded type is DateTime and the loaded format is empty, this call fills in
			// "yyyyMMdd". SetValue then saves that format.
			this.cboValueType_SelectedIndexChanged(null, null);
			this.chkOffset_CheckedChanged(null, null);
		}
		
		/// <summary>
		/// When SetValue returns false, the dialog stays open. SetValue has already shown the
		/// message.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			if (this.SetValue()) {
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
		}
		
		/// <summary>
		/// Preview runs the same updates and checks as OK, including writing into m_seq, but keeps
		/// the dialog open. The recalculated initial value is shown in txtInitValue.
		/// </summary>
		private void btnPreview_Click(object sender, EventArgs e)
		{
			this.SetValue();
		}
		
		/// <summary>
		/// Escape comes here as well, because btnCancel is the form's CancelButton.
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}
		
		/// <summary>
		/// This only enables or disables the two boxes. SetValue saves Limit and ReinitValue
		/// whether or not Reinit is checked.
		/// </summary>
		private void chkReinit_CheckedChanged(object sender, System.EventArgs e)
		{
			txtLimit.Enabled = chkReinit.Checked;
			txtReinitValue.Enabled = chkReinit.Checked;
		}
		
		/// <summary>
		/// As with reinit, SetValue saves the offset quantity and unit even when the offset is
		/// unchecked. They take effect only while Offset is true.
		/// </summary>
		private void chkOffset_CheckedChanged(object sender, EventArgs e)
		{
			nudOffsetQty.Enabled = chkOffset.Checked;
			cboOffsetUnit.Enabled = chkOffset.Checked;
		}
		
		private void cboSNType_SelectedIndexChanged(object sender, EventArgs e)
		{
			int index = cboSNType.SelectedIndex;
			// The rule string is refilled from the selected preset on every change, so an edited
			// custom string is lost when the user switches type.
			txtSNRulerString.Text = m_dtSNType.Rows[index]["text"].ToString();
			// The last item is the "user" row. That is the only choice that lets the user type a
			// custom rule string.
			if (index == cboSNType.Items.Count - 1)
			{
				txtSNRulerString.Enabled = true;
			}
			else
			{
				txtSNRulerString.Enabled = false;
			}
		}

		private void cboValueType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// SelectedValue is a string from the "value" column. It is parsed and cast to the
			// enum. The same conversion appears in chkAllowChange_CheckedChanged and SetValue.
			Sequence.DataSourceType dst = (Sequence.DataSourceType)(int.Parse(cboValueType.SelectedValue.ToString()));
			if (dst == Sequence.DataSourceType.Sequence)
			{
				grpFixedValue.Enabled = false;
				grpReinit.Enabled = true;
				grpSetup.Enabled = true;
				grpDateTime.Enabled = true;
				grpColumn.Enabled = false;
			}
			else if (dst == Sequence.DataSourceType.FixedValue)
			{
				grpFixedValue.Enabled = true;
				grpReinit.Enabled = false;
				grpSetup.Enabled = false;
				grpDateTime.Enabled = true;
				grpColumn.Enabled = false;
			}
			else if (dst == Sequence.DataSourceType.DateTime)
			{
				grpFixedValue.Enabled = false;
				grpReinit.Enabled = false;
				grpSetup.Enabled = false;
				grpDateTime.Enabled = true;
				grpColumn.Enabled = false;
				// Only an empty format is defaulted, so a format the user chose earlier survives
				// switching to DateTime.
				if (cboFormat.Text.Length == 0)
				{
					cboFormat.Text = "yyyyMMdd";
				}
			}
			else
			{
				grpFixedValue.Enabled = false;
				grpReinit.Enabled = false;
				grpSetup.Enabled = false;
				grpDateTime.Enabled = false;
				grpColumn.Enabled = true;
			}
		}
		
		/// <summary>
		/// Copies the chosen reference's current value into txtInitValue. The value type is not
		/// checked, so any change that lands on a listed reference replaces the box.
		/// </summary>
		private void cboReferenceName_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (cboReferenceName.SelectedValue != null)
			{
				string sn = cboReferenceName.SelectedValue.ToString();
				for (int i = 0; i < m_dtReference.Rows.Count; i++ )
				{
					if (m_dtReference.Rows[i]["value"].ToString().Equals(sn))
					{
						txtInitValue.Text = m_dtReference.Rows[i]["currentValue"].ToString();
						// The date conversion runs only when field 4 of the reference's record is
						// exactly "DateTime".
						if (m_dtReference.Rows[i]["dst"].ToString().Equals("DateTime"))
						{
							// The reference's value is parsed with the reference's own format and
							// shown in this sequence's format. A value that does not fit that
							// format is shown as it is.
							DateTime dt;
							if (DateTime.TryParseExact(txtInitValue.Text, m_dtReference.Rows[i]["format"].ToString(), m_ci.DateTimeFormat, DateTimeStyles.None, out dt))
								txtInitValue.Text = dt.ToString(m_seq.FormatString, m_ci.DateTimeFormat);
						}
						break;
					}
				}
			}
		}
		
		/// <summary>
		/// Unchecking the box inside this handler raises CheckedChanged again with Checked false.
		/// That second call exits without doing anything.
		/// </summary>
		private void chkAllowChange_CheckedChanged(object sender, System.EventArgs e)
		{
			if (chkAllowChange.Checked) 
			{
				Sequence.DataSourceType dst = (Sequence.DataSourceType)(int.Parse(cboValueType.SelectedValue.ToString()));
				if (dst == Sequence.DataSourceType.Refrence) 
				{
					XLFunctions.ShowMessage("当前子串类型为“引用共享变量”, 属性“允许打印前修改”无效。");
					chkAllowChange.Checked = false;
				}
			}
		}
		
		public Sequence Seq
		{
			// Returns the instance given to the constructor, including any changes a Preview wrote
			// before a Cancel.
			get{ return m_seq; }
		}
		
		/// <summary>
		/// Copies the controls into m_seq and validates them, and returns false to keep the dialog
		/// open. The fields assigned before a failing check are already written to m_seq when it
		/// returns false.
		/// </summary>
		private bool SetValue()
		{
			// DST is written before any check. It stays changed even when the name check below
			// returns false.
			m_seq.DST = (Sequence.DataSourceType)(int.Parse(cboValueType.SelectedValue.ToString()));
			string sequenceName = txtSequenceName.Text;
			if (m_sequenceNames != null && m_sequenceNames.Length > 0)
			{
				string[] strRecords = m_sequenceNames.Split(XLConst.SEPARATOR_OF_RECORD);
				for (int i = 0; i < strRecords.Length; i++)
				{
					if (strRecords[i].Length > 0)
					{
						string[] fieldValue = strRecords[i].Split(XLConst.SEPARATOR_OF_FIELD);
						// Field 0 of every non-empty record is compared, whatever its field 3. The
						// match is exact and case-sensitive: with a record "LOT", the name "LOT"
						// is refused but "lot" is accepted.
						if (fieldValue[0].Equals(sequenceName)) {
							XLFunctions.ShowMessage("共享名称不能重复。");
							return false;
						}
					}
				}
			}
			
			m_seq.Asc = rdoIncrease.Checked ;  
			m_seq.ColumnName = "";
			m_seq.FormatString = cboFormat.Text;
			m_seq.Uppercase = cboUppercase.Text;
			int increase;
			// int.TryParse accepts an optional sign. "-1" is accepted, while "", "1.5" and "1,000"
			// are refused.
			if (!int.TryParse(txtQty.Text, out increase))
			{
				XLFunctions.ShowMessage("间隔必须是整数。");
				return false;
			}
			m_seq.Increase = increase;
			m_seq.Limit = txtLimit.Text;
			m_seq.Offset = chkOffset.Checked;
			m_seq.OffsetQty = (int)nudOffsetQty.Value;
			m_seq.OffsetUnit = cboOffsetUnit.SelectedValue.ToString();
			m_seq.Per = (int)nudPer.Value; 
			m_seq.Reinit = chkReinit.Checked;
			m_seq.ReinitValue = txtReinitValue.Text;
			m_seq.RuleString = txtSNRulerString.Text;
			m_seq.Scope = txtScope.Text;
			if (cboReferenceName.SelectedValue != null)
			{
				m_seq.ReferenceName = cboReferenceName.SelectedValue.ToString();
			}
			else 
			{
				m_seq.ReferenceName = "";
			}
			m_seq.SequenceDescription = txtSequenceDescription.Text;
			m_seq.SequenceName = txtSequenceName.Text;
			
			m_seq.AllowChange = this.chkAllowChange.Checked;
			m_seq.AllowRef = this.chkAllowRef.Checked;
			// nudMinLen has no decimal places, so the conversion yields the whole number shown.
			m_seq.MinLen = Convert.ToInt32(this.nudMinLen.Value);
			if (cboFillMode.SelectedValue != null)
			{
				m_seq.FillMode = cboFillMode.SelectedValue.ToString();
			}
			else{
				m_seq.FillMode = "";
			}
			m_seq.FillChar = txtFillChar.Text;
			
			// Leading and trailing whitespace is trimmed from the script before it is stored.
			m_seq.CSharpScript = this.txtScript.Text.Trim();
			m_seq.ForceVerify = this.chkForceVerify.Checked;

			// With an offset, the date always starts from now. Without one, the typed initial
			// value is reparsed in the chosen format, and now is used if that fails. AddMonths
			// clamps the day: Jan 31 plus 1 month gives Feb 28 or 29.
			DateTime dtNow; 
			// Only the DateTime type recomputes the initial value here. nudOffsetQty cannot go
			// below 0, so the offset can only move the date forward or leave it unchanged.
			if (m_seq.DST == Sequence.DataSourceType.DateTime)
			{
				dtNow = DateTime.Now;
				if (m_seq.Offset)
				{
					if (m_seq.OffsetUnit.Equals("day")) 
					{
						dtNow = dtNow.AddDays(m_seq.OffsetQty);
					}
					else if (m_seq.OffsetUnit.Equals("month")) 
					{
						dtNow = dtNow.AddMonths(m_seq.OffsetQty);
					}
					else 
					{
						// Any unit other than "day" or "month" is treated as years.
						dtNow = dtNow.AddYears(m_seq.OffsetQty);
					}
				}
				else
				{
					try
					{
						// Parsing uses m_ci, so "MMM" matches only the English abbreviations set
						// on Load. An empty format makes ParseExact throw, which falls back to
						// now.
						dtNow = DateTime.ParseExact(txtInitValue.Text, m_seq.FormatString, m_ci.DateTimeFormat);
					}
					catch (Exception)
					{
						dtNow = DateTime.Now;
					}
				}
				// Writes the computed date back in the chosen format. This text is what
				// CurrentValue receives below.
				txtInitValue.Text = dtNow.ToString(m_seq.FormatString, m_ci.DateTimeFormat);
			}
			
			string referenceName;
			// This refreshes the initial value from the chosen reference, as
			// cboReferenceName_SelectedIndexChanged does, so a save shows the reference's current
			// value.
			if (m_seq.DST == Sequence.DataSourceType.Refrence)
			{
				referenceName = m_seq.ReferenceName;
				for (int j = 0; j < m_dtReference.Rows.Count; j++)
				{
					if (m_dtReference.Rows[j]["value"].ToString().Equals(referenceName))
					{
						txtInitValue.Text = m_dtReference.Rows[j]["currentValue"].ToString();
						if (m_dtReference.Rows[j]["dst"].ToString().Equals("DateTime"))
						{
							// dtNow is reused as the out variable. If parsing fails, txtInitValue
							// keeps the raw current value.
							if (DateTime.TryParseExact(txtInitValue.Text, m_dtReference.Rows[j]["format"].ToString(), m_ci.DateTimeFormat, DateTimeStyles.None, out dtNow))
								txtInitValue.Text = dtNow.ToString(m_seq.FormatString, m_ci.DateTimeFormat);
						}
						break;
					}
				}
			}
			
			// An empty scope skips all checks, so any initial value is accepted for FixedValue.
			if (m_seq.DST == Sequence.DataSourceType.FixedValue && txtScope.Text.Length > 0)
			{
				string[] strScopeValue;
				bool v;
				string[] vals;
				int i;
				// Text wrapped in brackets is read as a range, and anything else as a
				// comma-separated list.
				if (txtScope.Text.StartsWith("[") && txtScope.Text.EndsWith("]"))
				{
					// Index 0 is the "[", so any dash inside the brackets passes this test. A
					// range that does not split into exactly two parts, such as "[1-2-3]", is
					// accepted without a bounds check.
					if (txtScope.Text.IndexOf("-") > 0)
					{
						// The brackets are stripped before splitting on "-". For example,
						// "[01-20]" becomes "01-20" and then the bounds "01" and "20".
						strScopeValue = txtScope.Text.Substring(1, txtScope.Text.Length - 2).Split('-');
						if (strScopeValue.Length == 2)
						{
							// The comparison is between strings, not numbers. With "[01-20]", "05"
							// is inside the range, but "5" is outside because "5" sorts after
							// "20". The bounds therefore need the same width as the value.
							if (txtInitValue.Text.CompareTo(strScopeValue[0]) >= 0 && txtInitValue.Text.CompareTo(strScopeValue[1]) <= 0)
							{
								
							}
							else
							{
								XLFunctions.ShowMessage("初始值不在固定值范围内。");
								return false;
							}
						}
					}
					else
					{
						// Reached for bracketed text with no dash, such as "[0120]".
						XLFunctions.ShowMessage("固定值范围格式不对，必须是类似[01-20]格式。");
						return false;
					}
				}
				else
				{
					// v records whether any list entry matched, and the loop stops at the first
					// match.
					v = false;
					// The list form needs an exact, case-sensitive match with no trimming. With
					// "JAN, FEB", the value "FEB" does not match " FEB".
					vals = txtScope.Text.Split(',');
					for (i = 0; i < vals.Length; i++)
					{
						if (vals[i].Equals(txtInitValue.Text))
						{
							v = true;
							break;
						}
					}
					if (!v)
					{
						XLFunctions.ShowMessage("初始值不在固定值范围内。");
						return false;
					}
				}
			}
			
			// For fixed-value and sequence types, ForceVerify is off only while CurrentValue is
			// assigned, then the user's choice is restored. The box is then refilled from
			// CurrentValue so it shows what the property returns.
			bool forceVerify = m_seq.ForceVerify;
			if (m_seq.DST == Sequence.DataSourceType.FixedValue || m_seq.DST == Sequence.DataSourceType.Sequence) {
				m_seq.ForceVerify = false;
			}
			m_seq.CurrentValue = this.txtInitValue.Text;
			m_seq.ForceVerify = forceVerify;
			txtInitValue.Text = m_seq.CurrentValue;
			// True means every check passed and m_seq holds all the values from the controls.
			return true;
		}
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// components owns toolTip1, which was created with it in InitializeComponent, so
				// disposing components also releases the tooltip.
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnPreview = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.txtScript = new System.Windows.Forms.TextBox();
            this.cboFormat = new System.Windows.Forms.ComboBox();
            this.txtFillChar = new System.Windows.Forms.TextBox();
            this.cboFillMode = new System.Windows.Forms.ComboBox();
            this.nudMinLen = new System.Windows.Forms.NumericUpDown();
            this.txtScope = new System.Windows.Forms.TextBox();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.label19 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.grpDateTime = new System.Windows.Forms.GroupBox();
            this.chkOffset = new System.Windows.Forms.CheckBox();
            this.nudOffsetQty = new System.Windows.Forms.NumericUpDown();
            this.cboOffsetUnit = new System.Windows.Forms.ComboBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label17 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.cboUppercase = new System.Windows.Forms.ComboBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label16 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.chkAllowRef = new System.Windows.Forms.CheckBox();
            this.chkForceVerify = new System.Windows.Forms.CheckBox();
            this.chkAllowChange = new System.Windows.Forms.CheckBox();
            this.txtSequenceDescription = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.txtSequenceName = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.grpFixedValue = new System.Windows.Forms.GroupBox();
            this.label11 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.cboValueType = new System.Windows.Forms.ComboBox();
            this.grpSetup = new System.Windows.Forms.GroupBox();
            this.grpReinit = new System.Windows.Forms.GroupBox();
            this.chkReinit = new System.Windows.Forms.CheckBox();
            this.txtReinitValue = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.txtLimit = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.nudPer = new System.Windows.Forms.NumericUpDown();
            this.label5 = new System.Windows.Forms.Label();
            this.txtQty = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.rdoReduce = new System.Windows.Forms.RadioButton();
            this.rdoIncrease = new System.Windows.Forms.RadioButton();
            this.txtSNRulerString = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.cboSNType = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtInitValue = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.grpColumn = new System.Windows.Forms.GroupBox();
            this.cboReferenceName = new System.Windows.Forms.ComboBox();
            this.label10 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.nudMinLen)).BeginInit();
            this.tabPage2.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.grpDateTime.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudOffsetQty)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.grpFixedValue.SuspendLayout();
            this.grpSetup.SuspendLayout();
            this.grpReinit.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudPer)).BeginInit();
            this.grpColumn.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(690, 495);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(80, 32);
            this.btnOK.TabIndex = 5;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(592, 495);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 32);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnPreview
            // 
            this.btnPreview.ForeColor = System.Drawing.Color.Blue;
            this.btnPreview.Location = new System.Drawing.Point(486, 495);
            this.btnPreview.Name = "btnPreview";
            this.btnPreview.Size = new System.Drawing.Size(80, 32);
            this.btnPreview.TabIndex = 14;
            this.btnPreview.Text = "预览";
            this.btnPreview.UseVisualStyleBackColor = true;
            this.btnPreview.Click += new System.EventHandler(this.btnPreview_Click);
            // 
            // txtScript
            // 
            this.txtScript.Font = new System.Drawing.Font("Courier New", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtScript.ForeColor = System.Drawing.Color.Blue;
            this.txtScript.Location = new System.Drawing.Point(30, 24);
            this.txtScript.Multiline = true;
            this.txtScript.Name = "txtScript";
            this.txtScript.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtScript.Size = new System.Drawing.Size(730, 405);
            this.txtScript.TabIndex = 0;
            this.toolTip1.SetToolTip(this.txtScript, "样例：\r\n\r\nstring strReturn = \"\";\r\n\r\nstrReturn = p1.Substring(0, 4);\r\n\r\nreturn strR" +
        "eturn;");
            // 
            // cboFormat
            // 
            this.cboFormat.FormattingEnabled = true;
            this.cboFormat.Items.AddRange(new object[] {
            "",
            "yyyyMMdd",
            "yyyy-MM-dd",
            "ddMMMyyyy",
            "MMMyy",
            "MMM dd, yyyy",
            "HH:mm:ss",
            "yyyyMMddHHmmss",
            "yyyy-MM-dd HH:mm:ss",
            "#,##0",
            "0000"});
            this.cboFormat.Location = new System.Drawing.Point(82, 21);
            this.cboFormat.Margin = new System.Windows.Forms.Padding(2);
            this.cboFormat.Name = "cboFormat";
            this.cboFormat.Size = new System.Drawing.Size(276, 22);
            this.cboFormat.TabIndex = 13;
            this.toolTip1.SetToolTip(this.cboFormat, "格式化字符串");
            // 
            // txtFillChar
            // 
            this.txtFillChar.Location = new System.Drawing.Point(270, 48);
            this.txtFillChar.Margin = new System.Windows.Forms.Padding(2);
            this.txtFillChar.Name = "txtFillChar";
            this.txtFillChar.Size = new System.Drawing.Size(89, 23);
            this.txtFillChar.TabIndex = 23;
            this.toolTip1.SetToolTip(this.txtFillChar, "补足的字符，例如包装数量，不足3位时左侧补零");
            // 
            // cboFillMode
            // 
            this.cboFillMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboFillMode.FormattingEnabled = true;
            this.cboFillMode.Location = new System.Drawing.Point(270, 16);
            this.cboFillMode.Margin = new System.Windows.Forms.Padding(2);
            this.cboFillMode.Name = "cboFillMode";
            this.cboFillMode.Size = new System.Drawing.Size(89, 22);
            this.cboFillMode.TabIndex = 21;
            this.toolTip1.SetToolTip(this.cboFillMode, "长度不足时补足方式，例如左侧补零或者右侧补零");
            // 
            // nudMinLen
            // 
            this.nudMinLen.Location = new System.Drawing.Point(102, 21);
            this.nudMinLen.Margin = new System.Windows.Forms.Padding(2);
            this.nudMinLen.Name = "nudMinLen";
            this.nudMinLen.Size = new System.Drawing.Size(73, 23);
            this.nudMinLen.TabIndex = 19;
            this.toolTip1.SetToolTip(this.nudMinLen, "子串最小长度，0表示不限定");
            // 
            // txtScope
            // 
            this.txtScope.Location = new System.Drawing.Point(82, 21);
            this.txtScope.Margin = new System.Windows.Forms.Padding(2);
            this.txtScope.Multiline = true;
            this.txtScope.Name = "txtScope";
            this.txtScope.Size = new System.Drawing.Size(275, 48);
            this.txtScope.TabIndex = 11;
            this.toolTip1.SetToolTip(this.txtScope, "JAN,FEB,MAR,APR,MAY,JUN,JUL,AUG,SEP,OCT,NOV,DEC");
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.label19);
            this.tabPage2.Controls.Add(this.label18);
            this.tabPage2.Controls.Add(this.txtScript);
            this.tabPage2.Location = new System.Drawing.Point(4, 24);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(759, 449);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "C#脚本代码";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.label19.Font = new System.Drawing.Font("Courier New", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label19.Location = new System.Drawing.Point(3, 428);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(18, 18);
            this.label19.TabIndex = 2;
            this.label19.Text = "}";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Dock = System.Windows.Forms.DockStyle.Top;
            this.label18.Font = new System.Drawing.Font("Courier New", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label18.Location = new System.Drawing.Point(3, 3);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(408, 18);
            this.label18.TabIndex = 1;
            this.label18.Text = "public string DynamicScript(string p1) {";
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Location = new System.Drawing.Point(3, 12);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(767, 477);
            this.tabControl1.TabIndex = 23;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.grpDateTime);
            this.tabPage1.Controls.Add(this.groupBox2);
            this.tabPage1.Controls.Add(this.groupBox1);
            this.tabPage1.Controls.Add(this.chkAllowRef);
            this.tabPage1.Controls.Add(this.chkForceVerify);
            this.tabPage1.Controls.Add(this.chkAllowChange);
            this.tabPage1.Controls.Add(this.txtSequenceDescription);
            this.tabPage1.Controls.Add(this.label13);
            this.tabPage1.Controls.Add(this.txtSequenceName);
            this.tabPage1.Controls.Add(this.label12);
            this.tabPage1.Controls.Add(this.grpFixedValue);
            this.tabPage1.Controls.Add(this.label8);
            this.tabPage1.Controls.Add(this.cboValueType);
            this.tabPage1.Controls.Add(this.grpSetup);
            this.tabPage1.Controls.Add(this.txtInitValue);
            this.tabPage1.Controls.Add(this.label1);
            this.tabPage1.Controls.Add(this.grpColumn);
            this.tabPage1.Location = new System.Drawing.Point(4, 24);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(759, 449);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "通用";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // grpDateTime
            // 
            this.grpDateTime.Controls.Add(this.chkOffset);
            this.grpDateTime.Controls.Add(this.nudOffsetQty);
            this.grpDateTime.Controls.Add(this.cboOffsetUnit);
            this.grpDateTime.Location = new System.Drawing.Point(378, 315);
            this.grpDateTime.Name = "grpDateTime";
            this.grpDateTime.Size = new System.Drawing.Size(371, 95);
            this.grpDateTime.TabIndex = 39;
            this.grpDateTime.TabStop = false;
            this.grpDateTime.Text = "日期时间";
            // 
            // chkOffset
            // 
            this.chkOffset.AutoSize = true;
            this.chkOffset.Location = new System.Drawing.Point(14, 24);
            this.chkOffset.Margin = new System.Windows.Forms.Padding(2);
            this.chkOffset.Name = "chkOffset";
            this.chkOffset.Size = new System.Drawing.Size(72, 16);
            this.chkOffset.TabIndex = 5;
            this.chkOffset.Text = "日期偏移";
            this.chkOffset.UseVisualStyleBackColor = true;
            this.chkOffset.CheckedChanged += new System.EventHandler(this.chkOffset_CheckedChanged);
            // 
            // nudOffsetQty
            // 
            this.nudOffsetQty.Location = new System.Drawing.Point(101, 19);
            this.nudOffsetQty.Margin = new System.Windows.Forms.Padding(2);
            this.nudOffsetQty.Name = "nudOffsetQty";
            this.nudOffsetQty.Size = new System.Drawing.Size(73, 23);
            this.nudOffsetQty.TabIndex = 11;
            this.nudOffsetQty.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // cboOffsetUnit
            // 
            this.cboOffsetUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboOffsetUnit.FormattingEnabled = true;
            this.cboOffsetUnit.Location = new System.Drawing.Point(197, 20);
            this.cboOffsetUnit.Margin = new System.Windows.Forms.Padding(2);
            this.cboOffsetUnit.Name = "cboOffsetUnit";
            this.cboOffsetUnit.Size = new System.Drawing.Size(74, 22);
            this.cboOffsetUnit.TabIndex = 12;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label17);
            this.groupBox2.Controls.Add(this.cboFormat);
            this.groupBox2.Controls.Add(this.label9);
            this.groupBox2.Controls.Add(this.cboUppercase);
            this.groupBox2.Location = new System.Drawing.Point(1, 315);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(371, 95);
            this.groupBox2.TabIndex = 38;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "字符格式";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(15, 55);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(63, 14);
            this.label17.TabIndex = 16;
            this.label17.Text = "大小写：";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(18, 24);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(63, 14);
            this.label9.TabIndex = 3;
            this.label9.Text = "格式化：";
            // 
            // cboUppercase
            // 
            this.cboUppercase.FormattingEnabled = true;
            this.cboUppercase.Location = new System.Drawing.Point(81, 55);
            this.cboUppercase.Margin = new System.Windows.Forms.Padding(2);
            this.cboUppercase.Name = "cboUppercase";
            this.cboUppercase.Size = new System.Drawing.Size(137, 22);
            this.cboUppercase.TabIndex = 15;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.txtFillChar);
            this.groupBox1.Controls.Add(this.label16);
            this.groupBox1.Controls.Add(this.cboFillMode);
            this.groupBox1.Controls.Add(this.label15);
            this.groupBox1.Controls.Add(this.label14);
            this.groupBox1.Controls.Add(this.nudMinLen);
            this.groupBox1.Location = new System.Drawing.Point(377, 154);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(371, 78);
            this.groupBox1.TabIndex = 37;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "长度限制";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(195, 51);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(77, 14);
            this.label16.TabIndex = 22;
            this.label16.Text = "填充字符：";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(195, 19);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(77, 14);
            this.label15.TabIndex = 20;
            this.label15.Text = "填充方式：";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(6, 24);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(91, 14);
            this.label14.TabIndex = 3;
            this.label14.Text = "最小字符数：";
            // 
            // chkAllowRef
            // 
            this.chkAllowRef.AutoSize = true;
            this.chkAllowRef.Location = new System.Drawing.Point(264, 425);
            this.chkAllowRef.Margin = new System.Windows.Forms.Padding(2);
            this.chkAllowRef.Name = "chkAllowRef";
            this.chkAllowRef.Size = new System.Drawing.Size(138, 18);
            this.chkAllowRef.TabIndex = 36;
            this.chkAllowRef.Text = "允许其它子串引用";
            this.chkAllowRef.UseVisualStyleBackColor = true;
            // 
            // chkForceVerify
            // 
            this.chkForceVerify.AutoSize = true;
            this.chkForceVerify.Location = new System.Drawing.Point(139, 425);
            this.chkForceVerify.Margin = new System.Windows.Forms.Padding(2);
            this.chkForceVerify.Name = "chkForceVerify";
            this.chkForceVerify.Size = new System.Drawing.Size(110, 18);
            this.chkForceVerify.TabIndex = 35;
            this.chkForceVerify.Text = "强制校验规则";
            this.chkForceVerify.UseVisualStyleBackColor = true;
            // 
            // chkAllowChange
            // 
            this.chkAllowChange.AutoSize = true;
            this.chkAllowChange.Location = new System.Drawing.Point(9, 425);
            this.chkAllowChange.Margin = new System.Windows.Forms.Padding(2);
            this.chkAllowChange.Name = "chkAllowChange";
            this.chkAllowChange.Size = new System.Drawing.Size(124, 18);
            this.chkAllowChange.TabIndex = 34;
            this.chkAllowChange.Text = "允许打印前修改";
            this.chkAllowChange.UseVisualStyleBackColor = true;
            this.chkAllowChange.CheckedChanged += new System.EventHandler(this.chkAllowChange_CheckedChanged);
            // 
            // txtSequenceDescription
            // 
            this.txtSequenceDescription.Location = new System.Drawing.Point(459, 38);
            this.txtSequenceDescription.Margin = new System.Windows.Forms.Padding(2);
            this.txtSequenceDescription.Name = "txtSequenceDescription";
            this.txtSequenceDescription.Size = new System.Drawing.Size(275, 23);
            this.txtSequenceDescription.TabIndex = 33;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(383, 41);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(77, 14);
            this.label13.TabIndex = 32;
            this.label13.Text = "名称描述：";
            // 
            // txtSequenceName
            // 
            this.txtSequenceName.Location = new System.Drawing.Point(82, 11);
            this.txtSequenceName.Margin = new System.Windows.Forms.Padding(2);
            this.txtSequenceName.Name = "txtSequenceName";
            this.txtSequenceName.Size = new System.Drawing.Size(277, 23);
            this.txtSequenceName.TabIndex = 31;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(6, 40);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(70, 14);
            this.label12.TabIndex = 30;
            this.label12.Text = "类型(&Y)：";
            // 
            // grpFixedValue
            // 
            this.grpFixedValue.Controls.Add(this.txtScope);
            this.grpFixedValue.Controls.Add(this.label11);
            this.grpFixedValue.Location = new System.Drawing.Point(377, 66);
            this.grpFixedValue.Name = "grpFixedValue";
            this.grpFixedValue.Size = new System.Drawing.Size(371, 78);
            this.grpFixedValue.TabIndex = 29;
            this.grpFixedValue.TabStop = false;
            this.grpFixedValue.Text = "固定值";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(6, 24);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(70, 14);
            this.label11.TabIndex = 3;
            this.label11.Text = "范围(&P)：";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(6, 13);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(49, 14);
            this.label8.TabIndex = 27;
            this.label8.Text = "名称：";
            // 
            // cboValueType
            // 
            this.cboValueType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboValueType.FormattingEnabled = true;
            this.cboValueType.Location = new System.Drawing.Point(83, 39);
            this.cboValueType.Margin = new System.Windows.Forms.Padding(2);
            this.cboValueType.Name = "cboValueType";
            this.cboValueType.Size = new System.Drawing.Size(277, 22);
            this.cboValueType.TabIndex = 26;
            this.cboValueType.SelectedIndexChanged += new System.EventHandler(this.cboValueType_SelectedIndexChanged);
            // 
            // grpSetup
            // 
            this.grpSetup.Controls.Add(this.grpReinit);
            this.grpSetup.Controls.Add(this.nudPer);
            this.grpSetup.Controls.Add(this.label5);
            this.grpSetup.Controls.Add(this.txtQty);
            this.grpSetup.Controls.Add(this.label4);
            this.grpSetup.Controls.Add(this.rdoReduce);
            this.grpSetup.Controls.Add(this.rdoIncrease);
            this.grpSetup.Controls.Add(this.txtSNRulerString);
            this.grpSetup.Controls.Add(this.label3);
            this.grpSetup.Controls.Add(this.cboSNType);
            this.grpSetup.Controls.Add(this.label2);
            this.grpSetup.Location = new System.Drawing.Point(0, 66);
            this.grpSetup.Margin = new System.Windows.Forms.Padding(2);
            this.grpSetup.Name = "grpSetup";
            this.grpSetup.Padding = new System.Windows.Forms.Padding(2);
            this.grpSetup.Size = new System.Drawing.Size(372, 235);
            this.grpSetup.TabIndex = 25;
            this.grpSetup.TabStop = false;
            this.grpSetup.Text = "序列设置";
            // 
            // grpReinit
            // 
            this.grpReinit.Controls.Add(this.chkReinit);
            this.grpReinit.Controls.Add(this.txtReinitValue);
            this.grpReinit.Controls.Add(this.label7);
            this.grpReinit.Controls.Add(this.txtLimit);
            this.grpReinit.Controls.Add(this.label6);
            this.grpReinit.Location = new System.Drawing.Point(10, 123);
            this.grpReinit.Margin = new System.Windows.Forms.Padding(2);
            this.grpReinit.Name = "grpReinit";
            this.grpReinit.Padding = new System.Windows.Forms.Padding(2);
            this.grpReinit.Size = new System.Drawing.Size(350, 89);
            this.grpReinit.TabIndex = 11;
            this.grpReinit.TabStop = false;
            // 
            // chkReinit
            // 
            this.chkReinit.AutoSize = true;
            this.chkReinit.BackColor = System.Drawing.Color.White;
            this.chkReinit.Location = new System.Drawing.Point(9, 0);
            this.chkReinit.Margin = new System.Windows.Forms.Padding(2);
            this.chkReinit.Name = "chkReinit";
            this.chkReinit.Size = new System.Drawing.Size(48, 16);
            this.chkReinit.TabIndex = 3;
            this.chkReinit.Text = "归位";
            this.chkReinit.UseVisualStyleBackColor = false;
            this.chkReinit.CheckedChanged += new System.EventHandler(this.chkReinit_CheckedChanged);
            // 
            // txtReinitValue
            // 
            this.txtReinitValue.Location = new System.Drawing.Point(85, 53);
            this.txtReinitValue.Margin = new System.Windows.Forms.Padding(2);
            this.txtReinitValue.Name = "txtReinitValue";
            this.txtReinitValue.Size = new System.Drawing.Size(252, 23);
            this.txtReinitValue.TabIndex = 12;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(9, 56);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(84, 14);
            this.label7.TabIndex = 11;
            this.label7.Text = "归位为(&O)：";
            // 
            // txtLimit
            // 
            this.txtLimit.Location = new System.Drawing.Point(84, 20);
            this.txtLimit.Margin = new System.Windows.Forms.Padding(2);
            this.txtLimit.Name = "txtLimit";
            this.txtLimit.Size = new System.Drawing.Size(253, 23);
            this.txtLimit.TabIndex = 10;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(8, 23);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(70, 14);
            this.label6.TabIndex = 9;
            this.label6.Text = "上限(&L)：";
            // 
            // nudPer
            // 
            this.nudPer.Location = new System.Drawing.Point(264, 96);
            this.nudPer.Margin = new System.Windows.Forms.Padding(2);
            this.nudPer.Name = "nudPer";
            this.nudPer.Size = new System.Drawing.Size(95, 23);
            this.nudPer.TabIndex = 10;
            this.nudPer.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(182, 98);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(56, 14);
            this.label5.TabIndex = 9;
            this.label5.Text = "每(&E)：";
            // 
            // txtQty
            // 
            this.txtQty.Location = new System.Drawing.Point(82, 96);
            this.txtQty.Margin = new System.Windows.Forms.Padding(2);
            this.txtQty.Name = "txtQty";
            this.txtQty.Size = new System.Drawing.Size(95, 23);
            this.txtQty.TabIndex = 8;
            this.txtQty.Text = "1";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 98);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(70, 14);
            this.label4.TabIndex = 7;
            this.label4.Text = "间隔(&I)：";
            // 
            // rdoReduce
            // 
            this.rdoReduce.AutoSize = true;
            this.rdoReduce.Location = new System.Drawing.Point(108, 72);
            this.rdoReduce.Margin = new System.Windows.Forms.Padding(2);
            this.rdoReduce.Name = "rdoReduce";
            this.rdoReduce.Size = new System.Drawing.Size(47, 16);
            this.rdoReduce.TabIndex = 6;
            this.rdoReduce.Text = "减量";
            this.rdoReduce.UseVisualStyleBackColor = true;
            // 
            // rdoIncrease
            // 
            this.rdoIncrease.AutoSize = true;
            this.rdoIncrease.Checked = true;
            this.rdoIncrease.Location = new System.Drawing.Point(10, 72);
            this.rdoIncrease.Margin = new System.Windows.Forms.Padding(2);
            this.rdoIncrease.Name = "rdoIncrease";
            this.rdoIncrease.Size = new System.Drawing.Size(47, 16);
            this.rdoIncrease.TabIndex = 5;
            this.rdoIncrease.TabStop = true;
            this.rdoIncrease.Text = "增量";
            this.rdoIncrease.UseVisualStyleBackColor = true;
            // 
            // txtSNRulerString
            // 
            this.txtSNRulerString.Location = new System.Drawing.Point(82, 44);
            this.txtSNRulerString.Margin = new System.Windows.Forms.Padding(2);
            this.txtSNRulerString.Name = "txtSNRulerString";
            this.txtSNRulerString.Size = new System.Drawing.Size(277, 23);
            this.txtSNRulerString.TabIndex = 4;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 47);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(70, 14);
            this.label3.TabIndex = 3;
            this.label3.Text = "顺序(&Q)：";
            // 
            // cboSNType
            // 
            this.cboSNType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboSNType.FormattingEnabled = true;
            this.cboSNType.Location = new System.Drawing.Point(82, 16);
            this.cboSNType.Margin = new System.Windows.Forms.Padding(2);
            this.cboSNType.Name = "cboSNType";
            this.cboSNType.Size = new System.Drawing.Size(277, 22);
            this.cboSNType.TabIndex = 2;
            this.cboSNType.SelectedIndexChanged += new System.EventHandler(this.cboSNType_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 19);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(70, 14);
            this.label2.TabIndex = 1;
            this.label2.Text = "类型(&T)：";
            // 
            // txtInitValue
            // 
            this.txtInitValue.Location = new System.Drawing.Point(459, 11);
            this.txtInitValue.Margin = new System.Windows.Forms.Padding(2);
            this.txtInitValue.Name = "txtInitValue";
            this.txtInitValue.Size = new System.Drawing.Size(275, 23);
            this.txtInitValue.TabIndex = 24;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(383, 14);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(84, 14);
            this.label1.TabIndex = 23;
            this.label1.Text = "初始值(&I)：";
            // 
            // grpColumn
            // 
            this.grpColumn.Controls.Add(this.cboReferenceName);
            this.grpColumn.Controls.Add(this.label10);
            this.grpColumn.Location = new System.Drawing.Point(377, 243);
            this.grpColumn.Name = "grpColumn";
            this.grpColumn.Size = new System.Drawing.Size(371, 58);
            this.grpColumn.TabIndex = 28;
            this.grpColumn.TabStop = false;
            this.grpColumn.Text = "引用共享变量";
            // 
            // cboReferenceName
            // 
            this.cboReferenceName.FormattingEnabled = true;
            this.cboReferenceName.Location = new System.Drawing.Point(82, 21);
            this.cboReferenceName.Margin = new System.Windows.Forms.Padding(2);
            this.cboReferenceName.Name = "cboReferenceName";
            this.cboReferenceName.Size = new System.Drawing.Size(277, 22);
            this.cboReferenceName.TabIndex = 14;
            this.cboReferenceName.SelectedIndexChanged += new System.EventHandler(this.cboReferenceName_SelectedIndexChanged);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(6, 24);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(70, 14);
            this.label10.TabIndex = 3;
            this.label10.Text = "名称(&N)：";
            // 
            // FormRulerDetail
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(779, 532);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.btnPreview);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormRulerDetail";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "子串规则设定";
            this.Load += new System.EventHandler(this.FormRulerDetail_Load);
            ((System.ComponentModel.ISupportInitialize)(this.nudMinLen)).EndInit();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.grpDateTime.ResumeLayout(false);
            this.grpDateTime.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudOffsetQty)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.grpFixedValue.ResumeLayout(false);
            this.grpFixedValue.PerformLayout();
            this.grpSetup.ResumeLayout(false);
            this.grpSetup.PerformLayout();
            this.grpReinit.ResumeLayout(false);
            this.grpReinit.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudPer)).EndInit();
            this.grpColumn.ResumeLayout(false);
            this.grpColumn.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion
	}
}
