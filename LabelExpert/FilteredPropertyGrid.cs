using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace LabelExpert
{
    /// <summary>
    /// A PropertyGrid that shows the selected object through an ObjectWrapper, which can limit the
    /// properties shown: only BrowsableProperties, none of HiddenProperties, none carrying one of
    /// HiddenAttributes. Null means no filter.
    /// </summary>
    public class FilteredPropertyGrid : PropertyGrid
    {
        public string[] BrowsableProperties { get; set; }
        public Attribute[] HiddenAttributes { get; set; }
        public string[] HiddenProperties { get; set; }

        public new object SelectedObject
        {
            get
            {
                ObjectWrapper wrapper = base.SelectedObject as ObjectWrapper;
                return wrapper == null ? base.SelectedObject : wrapper.SelectedObject;
            }
            set { base.SelectedObject = value == null ? null : new ObjectWrapper(value, this); }
        }

        internal bool Shows(PropertyDescriptor property)
        {
            return (BrowsableProperties == null || BrowsableProperties.Contains(property.Name))
                && (HiddenProperties == null || !HiddenProperties.Contains(property.Name))
                && (HiddenAttributes == null || !HiddenAttributes.Any(a => property.Attributes.Contains(a)));
        }
    }
}
