/*
 * Conversion helpers for building a DataTable from an ArrayList, turning a DateTime into
 * milliseconds, and shortening text with an ellipsis.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;

namespace Valdavia.Framework.Utility
{
    /// <summary>
    /// 类型转换辅助方法
    /// </summary>
    public class ConvertUtility
    {
        /// <summary>
        /// 把对象列表转成DataTable，每个公共属性一列（字符串等简单类型为一列"Value"）
        /// </summary>
        public static DataTable ToDataTable(ArrayList list)
        {
            DataTable dt = new DataTable();
            // A null or empty list gives a table with no columns and no rows.
            if (list == null || list.Count == 0)
            {
                return dt;
            }
            object first = list[0];
            // The first item alone decides the table's shape, so every item is expected to share
            // its type.
            if (first is string || first.GetType().IsPrimitive)
            {
                dt.Columns.Add("Value", first.GetType());
                foreach (object item in list)
                {
                    dt.Rows.Add(item);
                }
                return dt;
            }
            PropertyDescriptorCollection props = TypeDescriptor.GetProperties(first);
            foreach (PropertyDescriptor p in props)
            {
                // DataColumn cannot hold Nullable<T>, so a property of type int? becomes an int
                // column.
                dt.Columns.Add(p.Name, Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType);
            }
            foreach (object item in list)
            {
                DataRow dr = dt.NewRow();
                foreach (PropertyDescriptor p in props)
                {
                    // A null property value is stored as DBNull, which is how DataRow represents a
                    // missing value.
                    dr[p.Name] = p.GetValue(item) ?? DBNull.Value;
                }
                dt.Rows.Add(dr);
            }
            return dt;
        }

        /// <summary>
        /// 转换日期（毫秒数）
        /// </summary>
        public static double ConvertTimeToFloat(DateTime dt)
        {
            // Ticks count 100-nanosecond steps since 0001-01-01, so dividing by 10000 gives
            // milliseconds from that date, not from 1970. For example, one second is 10,000,000
            // ticks, or 1000.
            return dt.Ticks / 10000d;
        }

        /// <summary>
        /// 超过maxLen的文本截断并加省略号
        /// </summary>
        public static string ToOmitString(string text, int maxLen)
        {
            if (string.IsNullOrEmpty(text) || text.Length <= maxLen)
            {
                return text;
            }
            // The result is maxLen characters plus "...". For example, "abcdef" with maxLen 4
            // gives "abcd...".
            return text.Substring(0, maxLen) + "...";
        }
    }
}
