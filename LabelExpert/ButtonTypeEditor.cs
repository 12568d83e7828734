/*
 * Property-grid editor that opens a modal dialog for an element's SNRule property. It parses the
 * current rule string into a SequenceRuler, or builds a default one when the string is empty, and
 * lets FormRule edit it. On OK it writes the new rule string back to the selected element and
 * redraws the canvas.
 */
using System;
using System.Drawing.Design;
using System.ComponentModel;
using System.ComponentModel.Design;

using System.Windows.Forms;

namespace LabelExpert
{
    class ButtonTypeEditor : UITypeEditor
    {
        //启动模式
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // Modal makes the property grid show an ellipsis button, and clicking it calls
            // EditValue.
            return UITypeEditorEditStyle.Modal;
        }
        //显示自定义窗体
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if (context.PropertyDescriptor.Name.Equals("SNRule"))
            {
                // The grid hands over an ObjectWrapper, so the real element is its SelectedObject.
                BaseElement be = (BaseElement)(((ObjectWrapper)context.Instance).SelectedObject);
                SequenceRuler sr;
                // An empty rule string gets a default ruler with a single fixed-value sequence
                // seeded from the element's current text.
                if (value.ToString().Length == 0)
                {
                    sr = new SequenceRuler();
                    sr.AddSequence(new Sequence(be, be.Text, Sequence.DataSourceType.FixedValue, "", true, 1, 1, false, "10000000", "00000001", "yyyyMMdd", false, 1, "day", "", ""));
                }
                else
                    sr = new SequenceRuler(be, be.Name, value.ToString());
                FormRule fr = new FormRule(((BaseElement)(((ObjectWrapper)context.Instance).SelectedObject)).Container, sr);
                if (fr.ShowDialog() == DialogResult.OK)
                {
                    value = fr.ToRuleString();
                    // The element is updated before the canvas redraw so the repaint shows the new
                    // rule.
                    be.SetSNRuler(value.ToString());
                    be.Container.Redraw();
                    // Assigning Text to itself runs its setter again after the new rule is in
                    // place.
                    be.Text = be.Text;
                }
                fr.Dispose();
                // Once the dialog closes, focus goes back to the form that hosts the canvas, if
                // there is one.
                var nForm = be.Container.FindForm();
                if (nForm != null)
                {
                    nForm.Activate();
                }
            }
            else if (context.PropertyDescriptor.Name.Equals("ApplyIdentifier"))
            {
                MessageBox.Show("Hello");
            }
            else
            { }
            // Returns the new rule string when the dialog ends with OK, and otherwise the incoming
            // value unchanged; the grid stores whichever comes back.
            return value;
        }
    }
}
