/*
 * Returns the text of an enum member's DescriptionAttribute, or null when the value is not a named
 * member or the member has no such attribute.
 */
using System;
using System.ComponentModel;

namespace JALRINEX.Business
{
    public static class EnumExtension
    {
        public static string GetDescription(this Enum value)
        {
            Type type = value.GetType();
            // GetName returns null for values that match no declared member, such as an integer
            // cast to the enum, so those fall through to null.
            string name = Enum.GetName(type, value);
            if (name != null)
            {
                System.Reflection.FieldInfo field = type.GetField(name);
                if (field != null)
                {
                    DescriptionAttribute attr =
                           Attribute.GetCustomAttribute(field,
                             typeof(DescriptionAttribute)) as DescriptionAttribute;
                    if (attr != null)
                    {
                        return attr.Description;
                    }
                }
            }
            return null;
        }
    }
}
