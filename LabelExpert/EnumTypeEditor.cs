/*
 * Supplies a drop-down editor for enum-typed properties in a property grid. It asks the host for
 * the editor service, shows a UserCombox built from the current value, and returns that control's
 * MyValue after the drop-down closes.
 */
using System;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using System.Drawing.Design;
using System.ComponentModel;
namespace LabelExpert
{
    public class EnumTypeEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }
        public override object EditValue(ITypeDescriptorContext context, System.IServiceProvider provider, object value)
        {
            IWindowsFormsEditorService vals = null;
            if (provider != null)
            {
                vals = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
            }
            // Without the service, the incoming value is returned unchanged.
            if (vals != null)
            {
                    UserCombox box = new UserCombox((Enum)value, vals);
                    vals.DropDownControl(box);
                    value = box.MyValue;
                    box.Dispose();
            }
            return value;            
        }
    }
}
