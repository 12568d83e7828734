/*
 * Turns an enum value into its display text for a property grid by looking it up in the list
 * UserCombox.ToListForBind builds for the value's type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;

namespace LabelExpert
{
    class EnumConverter : TypeConverter
    {
        /// <summary>
        /// Converts to a string only, the one type ConvertTo produces.
        /// </summary>
        public override bool
            CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return destinationType == typeof(string);
        }
        public override object
            ConvertTo(ITypeDescriptorContext context, CultureInfo culture,
            object value, System.Type destinationType)
        {
            // value.GetType() is called before any check, so a null value throws here.
            List<KeyValuePair<Enum, string>> ls = UserCombox.ToListForBind(value.GetType());
            foreach (KeyValuePair<Enum, string> kv in ls)
            {
                if (kv.Key.Equals(value))
                {
                    return kv.Value;
                }
            }
            // Reached when no entry's key equals value.
            return "Error!";
        }
    }
}
