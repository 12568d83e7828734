/*
 * Wraps an object for a FilteredPropertyGrid: GetProperties takes the object's own property
 * descriptors, keeps those the grid's Shows accepts and wraps each in a WrappedProperty. Because
 * GetPropertyOwner names the wrapper, the grid passes the wrapper to each descriptor, and
 * WrappedProperty turns it back into SelectedObject before reading or writing. The other
 * descriptor queries are forwarded to TypeDescriptor for SelectedObject.
 */
using System;
using System.ComponentModel;
using System.Linq;

namespace LabelExpert
{
    /// <summary>
    /// Presents SelectedObject to a FilteredPropertyGrid with only the properties the grid shows.
    /// The wrapper stays the owner of its properties (Mono's grid replaces the selected object by
    /// the owner), so editors reach the object through SelectedObject.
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
            // The final true makes TypeDescriptor skip any ICustomTypeDescriptor on SelectedObject
            // itself and read its declared properties; the attributes filter them, so the
            // BrowsableAttribute.Yes passed by the overload below drops properties marked not
            // browsable.
            PropertyDescriptorCollection all = TypeDescriptor.GetProperties(SelectedObject, attributes, true);
            return new PropertyDescriptorCollection(all.Cast<PropertyDescriptor>().Where(m_grid.Shows).Select(p => new WrappedProperty(p)).ToArray());
        }

        public PropertyDescriptorCollection GetProperties()
        {
            return GetProperties(new Attribute[] { BrowsableAttribute.Yes });
        }

        public object GetPropertyOwner(PropertyDescriptor pd) { return this; }
        public AttributeCollection GetAttributes() { return TypeDescriptor.GetAttributes(SelectedObject, true); }
        public string GetClassName() { return TypeDescriptor.GetClassName(SelectedObject, true); }
        public string GetComponentName() { return TypeDescriptor.GetComponentName(SelectedObject, true); }
        public TypeConverter GetConverter() { return TypeDescriptor.GetConverter(SelectedObject, true); }
        public EventDescriptor GetDefaultEvent() { return TypeDescriptor.GetDefaultEvent(SelectedObject, true); }
        public PropertyDescriptor GetDefaultProperty() { return TypeDescriptor.GetDefaultProperty(SelectedObject, true); }
        public object GetEditor(Type editorBaseType) { return TypeDescriptor.GetEditor(SelectedObject, editorBaseType, true); }
        public EventDescriptorCollection GetEvents(Attribute[] attributes) { return TypeDescriptor.GetEvents(SelectedObject, attributes, true); }
        public EventDescriptorCollection GetEvents() { return TypeDescriptor.GetEvents(SelectedObject, true); }

        /// <summary>
        /// A property of SelectedObject read and written through the wrapper.
        /// </summary>
        private class WrappedProperty : PropertyDescriptor
        {
            private PropertyDescriptor m_inner;

            /// <summary>
            /// base(inner) copies the inner property's name and attributes, so the grid shows the
            /// same label, category and editor.
            /// </summary>
            public WrappedProperty(PropertyDescriptor inner) : base(inner) { m_inner = inner; }

            private static object Target(object component)
            {
                // A component that is not a wrapper is passed through unchanged, so the descriptor
                // also works when called with the wrapped object itself.
                ObjectWrapper wrapper = component as ObjectWrapper;
                return wrapper == null ? component : wrapper.SelectedObject;
            }

            /// <summary>
            /// ComponentType still names the wrapped object's type, not ObjectWrapper.
            /// </summary>
            public override Type ComponentType { get { return m_inner.ComponentType; } }
            public override bool IsReadOnly { get { return m_inner.IsReadOnly; } }
            public override Type PropertyType { get { return m_inner.PropertyType; } }
            public override bool CanResetValue(object component) { return m_inner.CanResetValue(Target(component)); }
            public override object GetValue(object component) { return m_inner.GetValue(Target(component)); }
            public override void ResetValue(object component) { m_inner.ResetValue(Target(component)); }
            /// <summary>
            /// Writes go straight to SelectedObject, so the object's own setter runs.
            /// </summary>
            public override void SetValue(object component, object value) { m_inner.SetValue(Target(component), value); }
            public override bool ShouldSerializeValue(object component) { return m_inner.ShouldSerializeValue(Target(component)); }
        }
    }
}
