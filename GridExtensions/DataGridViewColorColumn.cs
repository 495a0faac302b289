/*
 * Defines DataGridView columns and cells that hold Color, Font, TimeSpan, DateTime and int values,
 * plus two property attributes that carry date and number settings. Each column hands a new cell
 * of its own type to the base constructor as its template. Its CellTemplate setter checks any
 * replacement cell against that type. The colour and font cells open a standard dialog as soon as
 * editing starts, write the chosen value straight into Value, and leave a read-only text box
 * showing its text. Their ParseFormattedValue returns that Value instead of converting the text
 * back, so the edit commits what the dialog chose.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Security.Permissions;
using System.Drawing;

namespace Grid.Extensions
{
	/// <summary>
	/// Column whose cells hold Color values; DefaultColor starts as Black and is only stored here.
	/// </summary>
	public class DataGridViewColorColumn : DataGridViewColumn
	{
		public DataGridViewColorColumn()
			: base(new DataGridViewColorCell())
		{
			DefaultColor = Color.Black;
		}

		public override DataGridViewCell CellTemplate
		{
			get { return base.CellTemplate; }
			set
			{
				// A null template goes straight to the base setter; any other value must pass this
				// type check or an InvalidCastException is thrown before the template is replaced.
				if (value != null &&
					!value.GetType().IsAssignableFrom(typeof(DataGridViewColorCell)))
				{
					throw new InvalidCastException("Must be a DataGridViewColorCell");
				}
				base.CellTemplate = value;
			}
		}

		private Color _DefaultColor;

		public Color DefaultColor
		{
			get { return _DefaultColor;  }
			set { _DefaultColor = value; }
		}
	}

	/// <summary>
	/// Text box cell whose value is a TimeSpan, edited in a DataGridViewTimeSpanControl; new rows
	/// start at a zero span.
	/// </summary>
	public class DataGridViewTimeSpanCell : DataGridViewTextBoxCell
	{
		public DataGridViewTimeSpanCell()
		{ }

		public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
		{ 
		    // Set the value of the editing control to the current cell value. The text box cell's
			// base method would put a text box in place of the picker under Mono, so it is not called.
			DataGridViewTimeSpanControl dtc = this.DataGridView.EditingControl as DataGridViewTimeSpanControl;
			// The picker holds a DateTime, so the span is added to today's midnight: a span of
			// 1:30:00 becomes today at 01:30. Value must hold a TimeSpan here, since unboxing null
			// to TimeSpan throws.
			dtc.Value = DateTime.Now.Date + (TimeSpan)this.Value;
		}

		public override Type EditType
		{
			get { return typeof(DataGridViewTimeSpanControl); }
		}

		public override Type ValueType
		{
			get { return typeof(TimeSpan); }
		}

		public override object DefaultNewRowValue
		{
			get { return new TimeSpan(); }
		}
	}

	/// <summary>
	/// DateTime column that keeps picker settings (format, up-down, custom format string) and turns
	/// the format into the template's display format string.
	/// </summary>
	public class CalendarColumn : DataGridViewColumn
	{
		public CalendarColumn() : base(new CalendarCell())
		{ }

		DateTimePickerFormat _format;
		bool _showUpDown;
		string _customFormat;

		public DateTimePickerFormat DateTimeFormat
		{
			get { return _format;       }
			set { _format = value;      }
		}

		public bool ShowUpDown
		{
			get { return _showUpDown;   }
			set { _showUpDown = value;  }
		}

		public string CustomFormat
		{
			get { return _customFormat; }
			set { _customFormat = value;}
		}

		public override DataGridViewCell CellTemplate
		{
			get
			{
				// Long maps to "D", Short to "d" and Time to "T"; Custom and any other value use
				// the CustomFormat string as it stands.
				switch (DateTimeFormat)
				{
					case DateTimePickerFormat.Long:
					{
						// The template's Style is changed in place on each read, so cells cloned
						// from the template afterwards pick up the current DateTimeFormat.
						base.CellTemplate.Style.Format = "D";
						break;
					}
					case DateTimePickerFormat.Short:
					{
						base.CellTemplate.Style.Format = "d";
						break;
					}
					case DateTimePickerFormat.Time:
					{
						base.CellTemplate.Style.Format = "T";
						break;
					}
					default:
					{
						base.CellTemplate.Style.Format = CustomFormat;
						break;
					}
				}

				return base.CellTemplate;
			}
			set
			{
				// Ensure that the cell used for the template is a CalendarCell.
				if (value != null &&
					!value.GetType().IsAssignableFrom(typeof(CalendarCell)))
				{
					throw new InvalidCastException("Must be a CalendarCell");
				}
				base.CellTemplate = value;
			}
		}
	}

	/// <summary>
	/// Text box cell holding a Color, edited through a ColorDialog rather than by typing.
	/// </summary>
	public class DataGridViewColorCell : DataGridViewTextBoxCell
	{
		public DataGridViewColorCell()
		{}

		public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
		{
			// The base call sets up the grid's text box editor first; it is then made read-only so
			// the dialog is the only way to change the value.
			base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
			DataGridViewTextBoxEditingControl ctl = this.DataGridView.EditingControl as DataGridViewTextBoxEditingControl; ctl.ReadOnly = true;

			using (ColorDialog cd = new ColorDialog())
			{
				// Value must already be a Color for this cast; new rows get Black from
				// DefaultNewRowValue.
				cd.Color = (Color)Value; 
				cd.FullOpen = true;
				// On Cancel, Value is left alone and cd.Color is still the starting colour, so the
				// text and styles below show the old colour again.
				if (cd.ShowDialog() == DialogResult.OK) Value = cd.Color;
				// Color.Name gives a known name such as "Red", or eight hex digits for a colour
				// without one.
				ctl.Text = cd.Color.Name;

				// Only this cell's own Style is changed, so the chosen colour fills this cell's
				// background and not the column's.
				Style.BackColor = cd.Color;
				// This subtracts packed ARGB values. White is -1, so for Black (-16777216) the
				// result is 16777215, which is 0x00FFFFFF: RGB channels inverted. Alpha is set
				// back to 255, so the text stays visible.
				Style.ForeColor = Color.FromArgb(255, Color.FromArgb(Color.White.ToArgb() - cd.Color.ToArgb()));
			}
		}

		public override Type EditType
		{
			get { return typeof(DataGridViewTextBoxEditingControl); }
		}

		public override Type ValueType
		{
			get { return typeof(Color); }
		}

		/// <summary>
		/// The dialog has already set the value; the text of a colour with no name, such as
		/// "ff102030", is not a form ColorConverter reads back.
		/// </summary>
		public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle, TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter)
		{
			return Value;
		}

		public override object DefaultNewRowValue
		{
			get { return Color.Black; }
		}
	}

	/// <summary>
	/// Column whose cells hold Font values; DefaultFont is only stored here and starts as null.
	/// </summary>
	public class DataGridViewFontColumn : DataGridViewColumn
	{
		public DataGridViewFontColumn()
			: base(new DataGridViewFontCell())
		{ }

		public override DataGridViewCell CellTemplate
		{
			get { return base.CellTemplate; }
			set
			{
				if (value != null &&
					!value.GetType().IsAssignableFrom(typeof(DataGridViewFontCell)))
				{
					throw new InvalidCastException("Must be a DataGridViewFontCell");
				}
				base.CellTemplate = value;
			}
		}

		#region Default font
		private Font _DefaultFont;

		public Font DefaultFont
		{
			get { return _DefaultFont;  }
			set { _DefaultFont = value; }
		}
		#endregion
	}

	#region Attributes

	/// <summary>
	/// Put on a model property; GridExtensions reads it to set the picker format and custom format
	/// of a CalendarColumn.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class DateTimeFormatAttribute : Attribute
	{
		DateTimePickerFormat _format;
		string _customFormat;

		public DateTimePickerFormat Format
		{
			get { return _format;          }
			set { _format = value;         }
		}

		public string CustomFormat
		{
			get { return _customFormat;    }
			set { _customFormat = value;   }
		}
	}

	/// <summary>
	/// Put on an int model property; GridExtensions copies both bounds onto a
	/// DataGridViewNumericColumn, and a bound that is not set stays 0.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class NumericFormatAttribute : Attribute
	{
		int _min_value;
		int _max_value;

		public int MinValue
		{
			get { return _min_value;  }
			set { _min_value = value; }
		}

		public int MaxValue
		{
			get { return _max_value;  }
			set { _max_value = value; }
		}
	}

	#endregion

	/// <summary>
	/// Text box cell holding a Font, edited through a FontDialog; the text shows family name and
	/// size in points.
	/// </summary>
	public class DataGridViewFontCell : DataGridViewTextBoxCell
	{
		public DataGridViewFontCell()
		{}

		public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
		{
			base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
			DataGridViewTextBoxEditingControl ctl = this.DataGridView.EditingControl as DataGridViewTextBoxEditingControl; ctl.ReadOnly = true;

			using (FontDialog fd = new FontDialog())
			{
				// Value must be a Font; new rows get a new Arial 10 font from DefaultNewRowValue.
				fd.Font = (Font)Value;
				if (fd.ShowDialog() == DialogResult.OK) Value = fd.Font;
				// Same text as GetFormattedValue, so the editor and the shown cell agree: Arial at
				// 10 points reads "Arial; 10pt". After Cancel it shows the starting font.
				ctl.Text = String.Format("{0}; {1}pt", fd.Font.FontFamily.Name, fd.Font.SizeInPoints);
			}
		}

		public override Type EditType
		{
			get { return typeof(DataGridViewTextBoxEditingControl); }
		}

		public override Type ValueType
		{
			get { return typeof(Font); }
		}

		/// <summary>
		/// Shows the font as the editor does; Mono's FontConverter fails here without a culture.
		/// </summary>
		protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle, TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
		{
			Font f = value as Font;
			// Null or non-Font values fall back to the base formatting.
			if (f == null)
				return base.GetFormattedValue(value, rowIndex, ref cellStyle, valueTypeConverter, formattedValueTypeConverter, context);
			return String.Format("{0}; {1}pt", f.FontFamily.Name, f.SizeInPoints);
		}

		/// <summary>
		/// The dialog has already set the value, and the text is not a form FontConverter reads back.
		/// </summary>
		public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle, TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter)
		{
			return Value;
		}

		public override object DefaultNewRowValue
		{
			// Each read builds a new Font object, so every new row gets its own instance.
			get { return new Font("Arial", 10); }
		}
	}

	/// <summary>
	/// Int column whose bounds are set from NumericFormatAttribute by GridExtensions, or to 0 and
	/// 100 when the property has none.
	/// </summary>
	public class DataGridViewNumericColumn : DataGridViewColumn
	{
		public DataGridViewNumericColumn()
			: base(new DataGridViewNumericCell())
		{ }


		private int _min_value;
		public int MinValue
		{
			get { return _min_value;  }
			set { _min_value = value; }
		}

		private int _max_value;
		public int MaxValue
		{
			get { return _max_value;  }
			set { _max_value = value; }
		}

		public override DataGridViewCell CellTemplate
		{
			get { return base.CellTemplate; }
			set
			{
				if (value != null &&
					!value.GetType().IsAssignableFrom(typeof(DataGridViewNumericCell)))
				{
					throw new InvalidCastException("Must be a DataGridViewNumericCell");
				}
				base.CellTemplate = value;
			}
		}
	}
}
