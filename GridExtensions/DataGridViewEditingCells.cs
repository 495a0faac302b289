/*
 * Editing support for DataGridView: a TimeSpan column, a date cell that edits in a DateTimePicker,
 * and an int cell that edits in a NumericUpDown. A cell names its editing control type through
 * EditType, and InitializeEditingControl copies the owning column's format or range and the cell
 * value into that control. The controls implement IDataGridViewEditingControl: a value change
 * marks the current cell dirty, and the grid reads the formatted value back and parses it into the
 * cell. The TimeSpan control is the date picker limited to the time of day.
 */
using System;
using System.Windows.Forms;

namespace Grid.Extensions
{
	public class DataGridViewTimeSpanColumn : DataGridViewColumn
	{
		public DataGridViewTimeSpanColumn()
			: base(new DataGridViewTimeSpanCell())
		{ }

		public override DataGridViewCell CellTemplate
		{
			get { return base.CellTemplate; }
			set
			{
				// Accepts null, or a cell whose type is DataGridViewTimeSpanCell or a type it
				// derives from; anything else throws.
				if (value != null &&
					!value.GetType().IsAssignableFrom(typeof(DataGridViewTimeSpanCell)))
				{
					throw new InvalidCastException("Must be a DataGridViewTimeSpanCell");
				}
				base.CellTemplate = value;
			}
		}
	}

	public class CalendarCell : DataGridViewTextBoxCell
	{
		public CalendarCell()
		{ }

		public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
		{
			// The text box cell's base method would put a text box in place of the picker under
			// Mono, so it is not called.
			CalendarEditingControl ctl = this.DataGridView.EditingControl as CalendarEditingControl;
			CalendarColumn column = this.OwningColumn as CalendarColumn;
			// Format and CustomFormat come from the owning CalendarColumn, which must be this
			// cell's column for the cast to give a column.
			ctl.Format = column.DateTimeFormat;
			ctl.CustomFormat = column.CustomFormat;
			ctl.ShowUpDown = column.ShowUpDown;
			// The cast needs the cell to hold a DateTime.
			ctl.Value = (DateTime)this.Value;
		}

		public override Type EditType
		{
			get { return typeof(CalendarEditingControl); }
		}

		public override Type ValueType
		{
			get { return typeof(DateTime); }
		}

		public override object DefaultNewRowValue
		{
			// A new row starts at the moment it is made.
			get { return DateTime.Now; }
		}
	}

	public class CalendarEditingControl : DateTimePicker, IDataGridViewEditingControl
	{
		public DataGridView EditingControlDataGridView { get; set; }

		public int EditingControlRowIndex { get; set; }

		public bool EditingControlValueChanged { get; set; }

		public Cursor EditingPanelCursor
		{
			get { return base.Cursor; }
		}

		public bool RepositionEditingControlOnValueChange
		{
			// The editor keeps its place in the cell when its value changes.
			get { return false; }
		}

		public object EditingControlFormattedValue
		{
			get { return GetEditingControlFormattedValue(DataGridViewDataErrorContexts.Formatting); }
			// The grid sets the value as text or as a DateTime; both go through
			// Convert.ToDateTime.
			set { Value = Convert.ToDateTime(value); }
		}

		/// <summary>
		/// Date and time in the current culture, which is the culture the cell parses it back in,
		/// so neither the time nor the day and month are lost.
		/// </summary>
		public virtual object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
		{
			return Value.ToString();
		}

		public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
		{
			Font = dataGridViewCellStyle.Font;
		}

		public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
		{
			// The picker keeps the keys that move between and change its fields.
			switch (keyData & Keys.KeyCode)
			{
				case Keys.Left:
				case Keys.Up:
				case Keys.Down:
				case Keys.Right:
				case Keys.Home:
				case Keys.End:
					return true;
				default:
					// Any other key goes to the picker only when the grid does not ask for it.
					return !dataGridViewWantsInputKey;
			}
		}

		/// <summary>
		/// Nothing is prepared, so selectAll has no effect.
		/// </summary>
		public void PrepareEditingControlForEdit(bool selectAll)
		{ }

		protected override void OnValueChanged(EventArgs eventargs)
		{
			EditingControlValueChanged = true;
			if (EditingControlDataGridView != null)
				EditingControlDataGridView.NotifyCurrentCellDirty(true);
			base.OnValueChanged(eventargs);
		}
	}

	/// <summary>
	/// Shows the time only and hands back the time of day, which the TimeSpan cell parses.
	/// </summary>
	public class DataGridViewTimeSpanControl : CalendarEditingControl
	{
		public DataGridViewTimeSpanControl()
		{
			Format = DateTimePickerFormat.Time;
			ShowUpDown = true;
		}

		public override object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
		{
			// Gives the time of day in TimeSpan form: 18:45:30 on any day gives "18:45:30".
			return Value.TimeOfDay.ToString();
		}
	}

	public class DataGridViewNumericCell : DataGridViewTextBoxCell
	{
		public DataGridViewNumericCell()
		{ }

		public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
		{
			// As in CalendarCell, the text box cell's base method is not called.
			DataGridViewNumericControl ctl = this.DataGridView.EditingControl as DataGridViewNumericControl;
			DataGridViewNumericColumn column = this.OwningColumn as DataGridViewNumericColumn;
			ctl.Minimum = column.MinValue;
			ctl.Maximum = column.MaxValue;
			// The range is set before the value, so a cell value inside the column's range is
			// accepted; the cast needs the cell to hold an int.
			ctl.Value = (int)this.Value;
		}

		public override Type EditType
		{
			get { return typeof(DataGridViewNumericControl); }
		}

		public override Type ValueType
		{
			get { return typeof(int); }
		}

		public override object DefaultNewRowValue
		{
			get { return 0; }
		}
	}

	public class DataGridViewNumericControl : NumericUpDown, IDataGridViewEditingControl
	{
		public DataGridView EditingControlDataGridView { get; set; }

		public int EditingControlRowIndex { get; set; }

		public bool EditingControlValueChanged { get; set; }

		public Cursor EditingPanelCursor
		{
			get { return base.Cursor; }
		}

		public bool RepositionEditingControlOnValueChange
		{
			get { return false; }
		}

		public object EditingControlFormattedValue
		{
			get { return GetEditingControlFormattedValue(DataGridViewDataErrorContexts.Formatting); }
			set { Value = Convert.ToDecimal(value); }
		}

		public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
		{
			// The cast drops any fraction, so the text is always a whole number.
			return ((int)Value).ToString();
		}

		public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
		{
			Font = dataGridViewCellStyle.Font;
		}

		public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
		{
			// The up-down keeps the arrows that step its value.
			switch (keyData & Keys.KeyCode)
			{
				case Keys.Up:
				case Keys.Down:
					return true;
				default:
					return !dataGridViewWantsInputKey;
			}
		}

		public void PrepareEditingControlForEdit(bool selectAll)
		{ }

		protected override void OnValueChanged(EventArgs eventargs)
		{
			EditingControlValueChanged = true;
			// As in the picker, a change marks the cell dirty so the grid commits it.
			if (EditingControlDataGridView != null)
				EditingControlDataGridView.NotifyCurrentCellDirty(true);
			base.OnValueChanged(eventargs);
		}
	}
}
