/*
 * Drives the SetDGSource extension on DataGridView through classes whose DisplayName properties
 * each map to one column type, and through the editing controls behind those columns. AllTypes
 * covers every mapped type with format and range attributes, Plain relies on the defaults, and
 * Unmapped holds a type with no column. The structure tests need only a grid; the edit tests put
 * the grid in a shown form, start an edit on row 0, set the editing control's value, end the edit
 * and read the bound object. The date test switches the thread culture and restores it in a
 * finally block.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Grid.Extensions;
using Xunit;

namespace ELTATIX.Tests
{
    public class GridExtensionsTests
    {
        /// <summary>
        /// One property per mapped type; hidden has no DisplayName, so its eight properties give
        /// seven columns.
        /// </summary>
        public class AllTypes
        {
            [DisplayName("Text")] public string text { get; set; }
            [DisplayName("Flag")] public bool flag { get; set; }
            [DisplayName("Font")] public Font font { get; set; }
            [DisplayName("Color")] public Color color { get; set; }
            /// <summary>
            /// The custom format and the numeric range are read from these attributes when the
            /// columns are built.
            /// </summary>
            [DisplayName("When"), DateTimeFormat(Format = DateTimePickerFormat.Custom, CustomFormat = "dd.MM.yyyy HH:mm")]
            public DateTime when { get; set; }
            [DisplayName("Span")] public TimeSpan span { get; set; }
            [DisplayName("Count"), NumericFormat(MinValue = -5, MaxValue = 5)] public int count { get; set; }
            public string hidden { get; set; }
        }

        /// <summary>
        /// No format attributes, so its columns take the default date format and range.
        /// </summary>
        public class Plain
        {
            [DisplayName("Day")] public DateTime day { get; set; }
            [DisplayName("Number")] public int number { get; set; }
        }

        public class Unmapped
        {
            [DisplayName("Name")] public string name { get; set; }
            /// <summary>
            /// decimal has no column type, so building columns stops here.
            /// </summary>
            [DisplayName("Price")] public decimal price { get; set; }
        }

        static BindingList<AllTypes> Data()
        {
            // One row with every mapped property set; flag keeps its default false.
            return new BindingList<AllTypes> { new AllTypes {
                text = "a", font = new Font("Arial", 10), color = Color.Red,
                when = new DateTime(2026, 1, 2, 3, 4, 0), span = TimeSpan.FromHours(1), count = 1 } };
        }

        static DataGridView ShownGrid(Form form)
        {
            // The grid sits in a shown form so it has a window and can open editing controls.
            var dg = new DataGridView { Parent = form, Dock = DockStyle.Fill };
            form.Show();
            return dg;
        }

        [Fact]
        public void SetDGSource_builds_one_typed_column_per_DisplayName_property_in_order()
        {
            var dg = new DataGridView();
            dg.SetDGSource(Data());

            Assert.Equal(new[] { typeof(DataGridViewTextBoxColumn), typeof(DataGridViewCheckBoxColumn), typeof(DataGridViewFontColumn),
                                 typeof(DataGridViewColorColumn), typeof(CalendarColumn), typeof(DataGridViewTimeSpanColumn), typeof(DataGridViewNumericColumn) },
                         dg.Columns.Cast<DataGridViewColumn>().Select(c => c.GetType()));
            Assert.Equal(new[] { "Text", "Flag", "Font", "Color", "When", "Span", "Count" },
                         dg.Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText));
            // The column binds by property name and shows the DisplayName as its header.
            Assert.Equal("when", dg.Columns[4].DataPropertyName);
        }

        [Fact]
        public void Column_format_and_range_come_from_the_attributes_or_the_defaults()
        {
            var dg = new DataGridView();
            dg.SetDGSource(Data());
            var calendar = (CalendarColumn)dg.Columns[4];
            var numeric = (DataGridViewNumericColumn)dg.Columns[6];
            Assert.Equal(DateTimePickerFormat.Custom, calendar.DateTimeFormat);
            // The custom format string becomes the format of the template cell's style.
            Assert.Equal("dd.MM.yyyy HH:mm", calendar.CellTemplate.Style.Format);
            Assert.Equal(-5, numeric.MinValue);
            Assert.Equal(5, numeric.MaxValue);

            // A second call replaces the earlier columns, so Plain's columns start at index 0.
            dg.SetDGSource(new BindingList<Plain> { new Plain() });
            Assert.Equal(DateTimePickerFormat.Short, ((CalendarColumn)dg.Columns[0]).DateTimeFormat);
            // With no attribute, a date column gets the short format, "d", and a number column the
            // range 0 to 100.
            Assert.Equal("d", dg.Columns[0].CellTemplate.Style.Format);
            Assert.Equal(0, ((DataGridViewNumericColumn)dg.Columns[1]).MinValue);
            Assert.Equal(100, ((DataGridViewNumericColumn)dg.Columns[1]).MaxValue);
        }

        [Fact]
        public void An_unmapped_DisplayName_type_throws_and_keeps_the_columns_before_it()
        {
            var dg = new DataGridView();
            var e = Assert.Throws<Exception>(() => dg.SetDGSource(new BindingList<Unmapped> { new Unmapped() }));
            Assert.StartsWith("There no DataGridViewColumn extension realized type 'System.Decimal'", e.Message);
            // The Name column built before the decimal property stays in the grid.
            Assert.Equal(1, dg.ColumnCount);
        }

        [Fact]
        public void The_widths_overload_sizes_each_column()
        {
            var dg = new DataGridView();
            // Widths are given as text and applied to the columns in order; the third width has no
            // column.
            dg.SetDGSource(new BindingList<Plain> { new Plain() }, new[] { "77", "55", "9" });
            Assert.Equal(new[] { 77, 55 }, dg.Columns.Cast<DataGridViewColumn>().Select(c => c.Width));
        }

        [Fact]
        public void Font_and_colour_cells_show_their_value_and_keep_the_value_their_dialog_set()
        {
            using (var form = new Form())
            {
                var dg = ShownGrid(form);
                var data = Data();
                data[0].color = Color.FromArgb(16, 32, 48);
                dg.SetDGSource(data);
                // A font cell shows the family name and the size in points.
                Assert.Equal(data[0].font.FontFamily.Name + "; 10pt", dg[2, 0].FormattedValue);

                var style = new DataGridViewCellStyle();
                // Parsing the shown text hands back the very Font the object holds.
                Assert.Same(data[0].font, dg[2, 0].ParseFormattedValue(dg[2, 0].FormattedValue, style, null, null));
                // The colour editor shows the colour's name, which for this colour is its ARGB value.
                Assert.Equal(data[0].color, dg[3, 0].ParseFormattedValue("ff102030", style, null, null));
            }
        }

        /// <summary>
        /// Starts an edit on row 0 of the given column with all text selected, checks the editing
        /// control's type and returns it.
        /// </summary>
        static T BeginEdit<T>(DataGridView dg, int column) where T : Control
        {
            dg.CurrentCell = dg[column, 0];
            Assert.True(dg.BeginEdit(true));
            return Assert.IsType<T>(dg.EditingControl);
        }

        [Fact]
        public void A_date_entered_in_the_picker_reaches_the_object_with_its_time_in_any_culture()
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            // In en-US the month comes before the day, unlike the column's custom format, so the
            // value must reach the object through the picker's culture rather than that format.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            try
            {
                using (var form = new Form())
                {
                    var dg = ShownGrid(form);
                    var data = Data();
                    dg.SetDGSource(data);
                    var picker = BeginEdit<CalendarEditingControl>(dg, 4);
                    Assert.Equal(DateTimePickerFormat.Custom, picker.Format);
                    Assert.Equal("dd.MM.yyyy HH:mm", picker.CustomFormat);
                    // The picker opens with the cell's whole value, time included.
                    Assert.Equal(data[0].when, picker.Value);

                    picker.Value = new DateTime(2026, 12, 15, 18, 45, 0);
                    Assert.True(dg.EndEdit());
                    // Day 15 cannot be read as a month, so a swap of day and month would not give
                    // this date, and 18:45 shows the time was kept.
                    Assert.Equal(new DateTime(2026, 12, 15, 18, 45, 0), data[0].when);
                }
            }
            finally
            {
                // Restoring the culture keeps this change from reaching other tests.
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void A_time_entered_in_the_time_span_picker_reaches_the_object()
        {
            using (var form = new Form())
            {
                var dg = ShownGrid(form);
                var data = Data();
                dg.SetDGSource(data);
                var picker = BeginEdit<DataGridViewTimeSpanControl>(dg, 5);
                Assert.Equal(DateTimePickerFormat.Time, picker.Format);
                // The one-hour span appears as the picker's time of day.
                Assert.Equal(TimeSpan.FromHours(1), picker.Value.TimeOfDay);

                picker.Value = DateTime.Today + new TimeSpan(18, 45, 30);
                Assert.True(dg.EndEdit());
                // The seconds survive, since the control hands back the full time of day for the
                // cell to parse.
                Assert.Equal(new TimeSpan(18, 45, 30), data[0].span);
            }
        }

        [Fact]
        public void A_number_entered_in_the_up_down_reaches_the_object_within_the_column_range()
        {
            using (var form = new Form())
            {
                var dg = ShownGrid(form);
                var data = Data();
                dg.SetDGSource(data);
                var updown = BeginEdit<DataGridViewNumericControl>(dg, 6);
                Assert.Equal(-5m, updown.Minimum);
                // The range comes from the NumericFormat attribute on count.
                Assert.Equal(5m, updown.Maximum);

                // -4 lies within the range of -5 to 5, so the up-down accepts it and the grid
                // commits it.
                updown.Value = -4;
                Assert.True(dg.EndEdit());
                Assert.Equal(-4, data[0].count);
            }
        }
    }
}
