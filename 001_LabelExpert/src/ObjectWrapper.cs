using System;
using System.ComponentModel;
using System.Linq;

namespace LabelExpert
{
    /// <summary>
    /// Presents SelectedObject to a FilteredPropertyGrid with only the properties the grid shows.
    /// Editors reach the object through SelectedObject.
    /// </summary>
    public class ObjectWrapper : ICustomTypeDescriptor
    {
        private FilteredPropertyGrid m_grid;

        public ObjectWrapper(object selectedObject, FilteredPropertyGrid grid)
        {
            SelectedObject = selectedObject;
            m_grid = grid;
        }

        public object SelectedObject { get; private set; }

        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            PropertyDescriptorCollection all = TypeDescriptor.GetProperties(SelectedObject, attributes, true);
            return new PropertyDescriptorCollection(all.Cast<PropertyDescriptor>().Where(m_grid.Shows).ToArray());
        }

        public PropertyDescriptorCollection GetProperties()
        {
            return GetProperties(new Attribute[] { BrowsableAttribute.Yes });
        }

        public object GetPropertyOwner(PropertyDescriptor pd) { return SelectedObject; }
        public AttributeCollection GetAttributes() { return TypeDescriptor.GetAttributes(SelectedObject, true); }
        public string GetClassName() { return TypeDescriptor.GetClassName(SelectedObject, true); }
        public string GetComponentName() { return TypeDescriptor.GetComponentName(SelectedObject, true); }
        public TypeConverter GetConverter() { return TypeDescriptor.GetConverter(SelectedObject, true); }
        public EventDescriptor GetDefaultEvent() { return TypeDescriptor.GetDefaultEvent(SelectedObject, true); }
        public PropertyDescriptor GetDefaultProperty() { return TypeDescriptor.GetDefaultProperty(SelectedObject, true); }
        public object GetEditor(Type editorBaseType) { return TypeDescriptor.GetEditor(SelectedObject, editorBaseType, true); }
        public EventDescriptorCollection GetEvents(Attribute[] attributes) { return TypeDescriptor.GetEvents(SelectedObject, attributes, true); }
        public EventDescriptorCollection GetEvents() { return TypeDescriptor.GetEvents(SelectedObject, true); }
    }
}
