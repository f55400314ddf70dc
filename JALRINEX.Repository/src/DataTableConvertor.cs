/*
 * Converts a list of objects into a DataTable with one column per public property of T and one row
 * per item.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;

namespace JALRINEX.Repository
{
    public static class DataTableConvertor
    {
        public static DataTable ToDataTable<T>(this IList<T> data)
        {
            PropertyDescriptorCollection props = TypeDescriptor.GetProperties(typeof(T));
            DataTable table = new DataTable();
            for (int i = 0; i < props.Count; i++)
            {
                PropertyDescriptor prop = props[i];
                // DataTable columns cannot use Nullable types, so an int? property becomes an int
                // column, and null values are stored as DBNull. An empty list gives the columns
                // with no rows.
                table.Columns.Add(prop.Name, Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType);
            }

            foreach (T item in data)
            {
                DataRow dr = table.NewRow();

                foreach (PropertyDescriptor prop in props)
                {
                    dr[prop.Name] = prop.GetValue(item) ?? DBNull.Value;
                }

                table.Rows.Add(dr);
            }

            return table;

        }
    }
}
