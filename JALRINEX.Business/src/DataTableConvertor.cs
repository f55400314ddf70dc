/*
 * Turns a sequence of objects into a DataTable by reflecting over the properties of T, with one
 * column per property and one row per item. The first overload honors DisplayName attributes and
 * an exclusion list, and maps nullable and DateTimeOffset properties to string columns. The second
 * overload uses raw property names and unwrapped nullable types.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.ComponentModel;
using JALRINEX.Models;

namespace JALRINEX.Business
{
    /// <summary>
    /// Data Table Convertor
    /// </summary>
    public static class DataTableConvertor
    {
        /// <summary>
        /// To the data table.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="source">The source.</param>
        /// <returns></returns>
        public static DataTable ToDataTable<T>(this IEnumerable<T> source, List<string> excludeColumns)
        {
            DataTable table = new DataTable();

            PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(typeof(T));
            // excludeColumns is matched against property names, not display names, and null keeps
            // every property. Two properties sharing a display name make Columns.Add throw a
            // duplicate-column error.
            foreach (PropertyDescriptor prop in properties)
            {
                if (excludeColumns == null || !excludeColumns.Contains(prop.Name))
                {
                    string dispName = GetDisplayName(prop);
                    // Any Nullable<T> property, such as int?, gets a string column here, because
                    // the check compares the generic type name.
                    if (prop.PropertyType.Name.Equals("Nullable`1"))
                    {
                        table.Columns.Add(dispName, typeof(string));
                    }
                    else if (prop.PropertyType.IsGenericType
                        && prop.PropertyType.GetGenericTypeDefinition().Equals(typeof(Nullable<>)))
                    {
                        table.Columns.Add(dispName, prop.PropertyType.GetGenericArguments()[0]);
                    }
                    else if (prop.PropertyType.Name.Equals("DateTimeOffset"))
                    {
                        table.Columns.Add(dispName, typeof(string));
                    }
                    else
                    {
                        table.Columns.Add(dispName, prop.PropertyType);
                    }
                }
            }
            // Rows repeat the exclusion test and address each cell by display name so they line up
            // with the columns built above; null values are stored as DBNull.
            foreach (T item in source)
            {
                DataRow row = table.NewRow();
                foreach (PropertyDescriptor prop in properties)
                {
                    string dispName = GetDisplayName(prop);
                    if (excludeColumns == null || !excludeColumns.Contains(prop.Name))
                        row[dispName] = prop.GetValue(item) ?? DBNull.Value;
                }
                table.Rows.Add(row);
            }
            return table;
        }

        private static string GetDisplayName(PropertyDescriptor propDesc)
        {
            // A DisplayName attribute with non-null text wins; otherwise the property name becomes
            // the column name.
            DisplayNameAttribute attr = propDesc.Attributes.OfType<DisplayNameAttribute>().FirstOrDefault();
            if (attr != null && attr.DisplayName != null)
            {
                return attr.DisplayName;
            }
            return propDesc.Name;
        }

        /// <summary>
        /// To the data table.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="data">The data.</param>
        /// <returns></returns>
        public static DataTable ToDataTable<T>(this IList<T> data)
        {
            PropertyDescriptorCollection props = TypeDescriptor.GetProperties(typeof(T));
            DataTable table = new DataTable();
            // Every property becomes a column named by its property name; this overload has no
            // exclusion or display-name handling.
            for (int i = 0; i < props.Count; i++)
            {
                PropertyDescriptor prop = props[i];
                // Nullable properties get their underlying type, so an int? property becomes an
                // int column and its nulls are stored as DBNull.
                table.Columns.Add(prop.Name, Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType);
            }
            foreach (T item in data)
            {
                DataRow row = table.NewRow();
                foreach (PropertyDescriptor prop in props)
                {
                    row[prop.Name] = prop.GetValue(item) ?? DBNull.Value;
                }
                table.Rows.Add(row);
            }
            return table;
        }


        private static string GetDisplayName(Type type, PropertyInfo info, bool hasMetaDataAttribute)
        {
            if (hasMetaDataAttribute)
            {
                DisplayNameAttribute attr = TypeDescriptor.GetProperties(type).Find(info.Name, true).Attributes.OfType<DisplayNameAttribute>().FirstOrDefault();
                return attr == null ? null : attr.DisplayName;
            }
            else
            {
                var attr = info.GetCustomAttributes(typeof(DisplayNameAttribute), false);
                if (attr.Length > 0)
                {
                    return ((DisplayNameAttribute)attr[0]).DisplayName;
                }
                return info.Name;
            }
        }
    }
}
