/*
 * A property-grid editor that edits a text value in a modal dialog with a multi-line RichTextBox
 * and OK and Cancel buttons, returning the new text only on OK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace LabelExpert
{
    /// <summary>
    /// Edits a text property of the property grid in a multi-line box.
    /// </summary>
    public class PropertyGridRichText : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // Modal makes the grid show an ellipsis button that calls EditValue.
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            IWindowsFormsEditorService service = provider == null ? null : provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
            // With no editor service the value comes back unchanged.
            if (service == null)
                return value;
            Form form = new Form { Text = "显示文本", ClientSize = new Size(400, 250), StartPosition = FormStartPosition.CenterParent, MinimizeBox = false };
            RichTextBox box = new RichTextBox { Text = value == null ? "" : value.ToString(), Dock = DockStyle.Fill };
            Panel buttons = new Panel { Dock = DockStyle.Bottom, Height = 32 };
            Button btnOK = new Button { Text = "确定", DialogResult = DialogResult.OK, Location = new Point(230, 4) };
            Button btnCancel = new Button { Text = "取消", DialogResult = DialogResult.Cancel, Location = new Point(315, 4) };
            buttons.Controls.Add(btnOK);
            buttons.Controls.Add(btnCancel);
            form.Controls.Add(box);
            // The button panel is added after the box because docking is laid out from the last
            // control added: the panel takes the bottom first and the box fills what remains.
            form.Controls.Add(buttons);
            form.CancelButton = btnCancel;
            // Cancel, Escape or closing the window returns the original value.
            return service.ShowDialog(form) == DialogResult.OK ? box.Text : value;
        }
    }
}
