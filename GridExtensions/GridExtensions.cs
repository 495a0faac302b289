/*
 * Binds a BindingList<T> to a DataGridView and builds its columns by reflection over T's public
 * properties. Only properties marked with DisplayNameAttribute get a column. The property type is
 * looked up in MapColumns to pick a column class, which is created with Activator. When
 * CustomMapColumns has an entry for that class, the entry reads format attributes off the property
 * and sets up the column. Both tables are public and static, so a change to either affects every
 * later call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
using System.Drawing;

namespace Grid.Extensions
{
	public static class GridExtensions
	{
		#region Extensions
		public static void SetDGSource<T>(this DataGridView dg, BindingList<T> data)
		#region Method description
		/*		
		 *		EXAMPLE: To set datagridview datasource
		 *		
		 *		dg.SetDGSource(customer);
		 * */
		#endregion
		{
			// Auto generation is turned off before binding so the grid does not add its own column
			// for every property next to the ones built here; clearing keeps repeated calls from
			// stacking columns.
			dg.AutoGenerateColumns = false;
			dg.Columns.Clear();

			// A null or empty list unbinds the grid and leaves it with no columns.
			if (data == null || data.Count == 0)
			{
				dg.DataSource = null;
				return;
			}

			dg.DataSource = data;

			// Columns are added in the order GetProperties returns. A marked property whose type
			// is not in MapColumns throws, leaving the grid bound and holding the columns added
			// before it.
			foreach (PropertyInfo p in typeof(T).GetProperties())
				if (p.GetCustomAttributes(typeof(DisplayNameAttribute), false).Length != 0)
					if (MapColumns.ContainsKey(p.PropertyType))
					{
						// The mapped column type needs a public parameterless constructor for
						// Activator.
						DataGridViewColumn dg_column = Activator.CreateInstance(MapColumns[p.PropertyType]) as DataGridViewColumn;

						if (CustomMapColumns.ContainsKey(dg_column.GetType()))
							dg_column = CustomMapColumns[dg_column.GetType()](dg_column, p);

						// DataPropertyName ties the column to the property by name; the header
						// takes the text of the property's DisplayName.
						dg_column.DataPropertyName = p.Name;
						dg_column.HeaderText = ((DisplayNameAttribute[])p.GetCustomAttributes(typeof(DisplayNameAttribute), false)).First().DisplayName;

						dg.Columns.Add(dg_column);
					}
					else
						throw new Exception("There no DataGridViewColumn extension realized type '" + p.PropertyType + "' in model, sorry. But YOU may call Boris and ask him \r\n\t\t\t\t\t\t\tfor THIS type extension, maybe he helps you ;)");
		}

		public static void SetDGSource<T>(this DataGridView dg, BindingList<T> data, string[] col_width)
		#region Method description
		/*		
		 *		EXAMPLE: To set datagridview datasource with preset column width
		 *		
		 *		dg.SetDGSource(customer, new string[] { "77", "55", "77", "44", "55", "77", "9", "5" });
		 * */
		#endregion
		{
			SetDGSource(dg, data);

			#region Set Column Width

			// Widths go to columns by position in build order, so col_width needs an entry per
			// column, each an integer string. With three columns and { "77", "55", "77", "44" }
			// the widths are 77, 55 and 77, and "44" is unused.
			for (int col_idx = 0; col_idx < dg.ColumnCount; col_idx++)
				dg.Columns[col_idx].Width = Convert.ToInt32(col_width[col_idx]);

			#endregion
		}
		#endregion

		/// <summary>
		/// Map columns ordinar types
		/// </summary>
		public static Dictionary<Type, Type> MapColumns = new Dictionary<Type, Type>
		{
			{ typeof(string), typeof(DataGridViewTextBoxColumn) },
			{ typeof(bool), typeof(DataGridViewCheckBoxColumn) },
			{ typeof(Font), typeof(DataGridViewFontColumn) },			
			{ typeof(Color), typeof(DataGridViewColorColumn) },
			{ typeof(DateTime), typeof(CalendarColumn) },
			{ typeof(TimeSpan), typeof(DataGridViewTimeSpanColumn) },
			{ typeof(int), typeof(DataGridViewNumericColumn) }
		};

		/// <summary>
		/// Keyed by column class; each function sets up the freshly created column from the
		/// property's attributes and returns the column that is then added.
		/// </summary>
		public static Dictionary<Type, Func<DataGridViewColumn, PropertyInfo, DataGridViewColumn>> CustomMapColumns =
			new Dictionary<Type, Func<DataGridViewColumn, PropertyInfo, DataGridViewColumn>>
		{
			#region Configuring CalendarColumn for DateTimeFormat
			{
				typeof(CalendarColumn),
				(dg_column, p) =>
				{
					// With the attribute, both its format and custom string are copied; without
					// it, dates show in Short form, which CalendarColumn turns into the "d"
					// format.
					DateTimeFormatAttribute dt_format = p.GetCustomAttributes(typeof(DateTimeFormatAttribute), false).Cast<DateTimeFormatAttribute>().FirstOrDefault();
					if (dt_format != null)
					{
						((CalendarColumn)dg_column).DateTimeFormat = dt_format.Format;
						((CalendarColumn)dg_column).CustomFormat   = dt_format.CustomFormat;
					}
					else
						((CalendarColumn)dg_column).DateTimeFormat = DateTimePickerFormat.Short;

					return dg_column;
				}
			},
			#endregion
			#region Configuring DataGridViewNumericColumn for NumericFormat
			{
				typeof(DataGridViewNumericColumn),
				(dg_column, p) =>
				{
					NumericFormatAttribute numeric_format = p.GetCustomAttributes(typeof(NumericFormatAttribute), false).Cast<NumericFormatAttribute>().FirstOrDefault();
					// Without the attribute, the column's range defaults to 0 to 100.
					if (numeric_format != null)
					{
						((DataGridViewNumericColumn)dg_column).MinValue = numeric_format.MinValue;
						((DataGridViewNumericColumn)dg_column).MaxValue = numeric_format.MaxValue;
					}
					else
					{
						((DataGridViewNumericColumn)dg_column).MinValue = 0;
						((DataGridViewNumericColumn)dg_column).MaxValue = 100;
					}

					return dg_column;
				}
			}
			#endregion
		};
	}
}
