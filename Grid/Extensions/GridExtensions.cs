/*
 * Builds DataGridView columns from a model type by reflection. SetDGSource walks the public
 * properties of T that carry DisplayNameAttribute and picks a column class from MapColumns by the
 * exact property type. CustomMapColumns then adjusts that column from attributes on the property,
 * and the grid is bound to the list. The width overload sizes the columns in the order they were
 * added.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.ComponentModel;
using System.Reflection;

namespace Grid.Extensions
{
    public static class GridExtensions
    {
        /// <summary>
        /// Keys must match the property type exactly; nullable, enum or other unlisted types are
        /// not found and make SetDGSource throw.
        /// </summary>
        public static Dictionary<Type, Type> MapColumns = new Dictionary<Type, Type>()
         {{typeof(string),typeof(DataGridViewTextBoxColumn) },
          {typeof(bool),typeof(DataGridViewCheckBoxColumn) },
          {typeof(Font),typeof(DataGridViewFontColumn)},
          {typeof(Color),typeof(DataGridViewColorColumn)},
          {typeof(DateTime),typeof(CalendarColumn)},
          {typeof(TimeSpan),typeof(DataGridViewTimeSpanColumn)},
          {typeof(int),typeof(DataGridViewNumericColumn)},
         };

        /// <summary>
        /// Keyed by column class, not property type. For Notification.deadline, the calendar column
        /// gets Custom with "dd.MM.yyyy HH:mm"; a DateTime property without DateTimeFormat falls
        /// back to Short.
        /// </summary>
        public static Dictionary<Type, Func<DataGridViewColumn, PropertyInfo, DataGridViewColumn>> CustomMapColumns = new Dictionary<Type, Func<DataGridViewColumn, PropertyInfo, DataGridViewColumn>>()
        {{typeof(CalendarColumn), (DataGridViewColumn dg_column , PropertyInfo p) => 
          {DateTimeFormatAttribute format = p.GetCustomAttributes(typeof(DateTimeFormatAttribute), false).Cast<DateTimeFormatAttribute>().FirstOrDefault();
            if (format != null)
                {
                  ((CalendarColumn)dg_column).DateTimeFormat = format.Format;
                  ((CalendarColumn)dg_column).CustomFormat = format.CustomFormat;
                }
             else ((CalendarColumn)dg_column).DateTimeFormat =DateTimePickerFormat.Short;
             return dg_column;
           }},
         {typeof(DataGridViewNumericColumn), (DataGridViewColumn dg_column,PropertyInfo p) =>
          {NumericFormatAttribute format = p.GetCustomAttributes(typeof(NumericFormatAttribute), false).Cast<NumericFormatAttribute>().FirstOrDefault();
            if (format != null)
                {
                  ((DataGridViewNumericColumn)dg_column).MinValue = format.MinValue;
                  ((DataGridViewNumericColumn)dg_column).MaxValue = format.MaxValue;
                }
            else
                {
                  ((DataGridViewNumericColumn)dg_column).MinValue = 0;
                  ((DataGridViewNumericColumn)dg_column).MaxValue = 100;
                }
            return dg_column;
          }},
        };
       
        public static void SetDGSource<T>(this System.Windows.Forms.DataGridView dg, BindingList<T> data)
        {
            // With auto generation off, properties without DisplayName, such as the ids, get no
            // column.
            dg.AutoGenerateColumns = false;
            dg.Columns.Clear();
            // A null or empty list leaves the grid unbound with no columns; a later call with rows
            // is needed to get any.
            if (data == null || data.Count == 0)
            {
                dg.DataSource = null;
                return;
            }
            dg.DataSource = data;
                       
            // Columns follow the order in which GetProperties returns the properties.
            foreach (PropertyInfo p in typeof(T).GetProperties())
            {
                
                if (p.GetCustomAttributes(typeof(DisplayNameAttribute), false).Length != 0)
                {
                    // An unmapped type throws after DataSource is already set and earlier columns
                    // have been added.
                    if (MapColumns.ContainsKey(p.PropertyType))
                        {
                             DataGridViewColumn dg_column = (DataGridViewColumn)Activator.CreateInstance(MapColumns[p.PropertyType]);
                             if (CustomMapColumns.ContainsKey(dg_column.GetType()))
                                 dg_column = CustomMapColumns[dg_column.GetType()](dg_column, p);
                             dg_column.DataPropertyName = p.Name;
                             dg_column.HeaderText = ((DisplayNameAttribute)p.GetCustomAttributes(typeof(DisplayNameAttribute), false).First()).DisplayName;
                             dg.Columns.Add(dg_column);
                         }
                    else throw new Exception("There no DataGridViewColumn extension realized type '" + p.PropertyType + 
                                             @"' in model, sorry. But YOU may call Jalvilia and ask him 
							for THIS type extension, maybe he helps you ;)");
                   }
            }
        }
        public static void SetDGSource<T>(this System.Windows.Forms.DataGridView dg, BindingList<T> data, string[] col_width)
        {
             dg.SetDGSource(data);
             // col_width needs at least ColumnCount numeric entries, e.g. {"240","150"} gives the
             // first two columns widths of 240 and 150 pixels. Too few entries or a non-number
             // throws. With an empty list there are no columns and the loop does nothing.
             for (int i = 0; i < dg.ColumnCount; i++)
                    dg.Columns[i].Width = Convert.ToInt32(col_width[i]);
        }
    }
}
