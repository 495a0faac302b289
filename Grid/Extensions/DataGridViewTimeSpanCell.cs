/*
 * A grid cell whose value is a TimeSpan, edited through DataGridViewTimeSpanControl, which works
 * on a DateTime.
 */
using System;
using System.Windows.Forms;

namespace Grid.Extensions
{
    public class DataGridViewTimeSpanCell : DataGridViewTextBoxCell
    {
        public DataGridViewTimeSpanCell()
        { }
        public override void InitializeEditingControl(int rowIndex,
        object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            base.InitializeEditingControl(rowIndex, initialFormattedValue,
                                          dataGridViewCellStyle);
            DataGridViewTimeSpanControl ctl = DataGridView.
                EditingControl as DataGridViewTimeSpanControl;   
                // The span is added to today's midnight, so 01:30 shows as today at 01:30; a span
                // of 24 hours or more rolls into a later day.
                ctl.Value = DateTime.Now.Date + (TimeSpan)Value;
           
        }
        public override Type EditType
        {
            get
            {
                return typeof(DataGridViewTimeSpanControl);
            }
        }

        public override Type ValueType
        {
            get
            {
                return typeof(TimeSpan);
            }
        }

        /// <summary>
        /// New rows start with a zero span.
        /// </summary>
        public override object DefaultNewRowValue
        {
            get
            {
                return new TimeSpan();
            }
        }

    }
}
