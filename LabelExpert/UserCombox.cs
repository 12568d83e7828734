using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace LabelExpert
{
    /// <summary>
    /// The drop-down list of an enum property: its values by their Description, the current one
    /// selected; a click chooses a value and closes the drop-down.
    /// </summary>
    public class UserCombox : ListBox
    {
        private IWindowsFormsEditorService m_service;
        private Enum m_value;

        public UserCombox(Enum value, IWindowsFormsEditorService service)
        {
            m_value = value;
            m_service = service;
            this.BorderStyle = BorderStyle.None;
            this.DisplayMember = "Value";
            this.ValueMember = "Key";
            this.DataSource = ToListForBind(value.GetType());
            this.SelectedValue = value;
            this.Click += new EventHandler(UserCombox_Click);
        }

        private void UserCombox_Click(object sender, EventArgs e)
        {
            if (this.SelectedValue != null)
                m_value = (Enum)this.SelectedValue;
            m_service.CloseDropDown();
        }

        public Enum MyValue
        {
            get { return m_value; }
        }

        /// <summary>
        /// Each value of the enum with its Description, or its name where it has none.
        /// </summary>
        public static List<KeyValuePair<Enum, string>> ToListForBind(Type enumType)
        {
            List<KeyValuePair<Enum, string>> list = new List<KeyValuePair<Enum, string>>();
            foreach (FieldInfo field in enumType.GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                DescriptionAttribute d = (DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute));
                list.Add(new KeyValuePair<Enum, string>((Enum)field.GetValue(null), d == null ? field.Name : d.Description));
            }
            return list;
        }
    }
}
