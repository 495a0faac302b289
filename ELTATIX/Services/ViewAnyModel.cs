/*
 * Builds a Windows Forms editor for any class instance through reflection. Each public property
 * marked with DisplayNameAttribute gets a label and an editing control in a two-column
 * TableLayoutPanel, bound two-way to the object. MapComponents picks the control type from the
 * property type, and CustomMapComponents then adjusts that control from the property's format
 * attributes. MapBindingComponents then binds the matching control property through one shared
 * BindingSource. ViewFormQuery puts this editor in a modal dialog and returns the object on OK, or
 * null otherwise.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Grid.Extensions;

namespace ELTATIX.Services
{
    public static class ViewAnyModel
    {
        /// <summary>
        /// Lookup is by exact property type, so types without an entry, such as long or int?,
        /// cannot be shown.
        /// </summary>
        public static Dictionary<Type, Type> MapComponents = new Dictionary<Type, Type> { 
            { typeof(String), typeof(TextBox) },
            { typeof(Int32), typeof(NumericUpDown) },
            { typeof(Boolean), typeof(CheckBox) },
            { typeof(Font), typeof(FontTextBox) },
            { typeof(Color), typeof(ColorTextBox) },
            { typeof(DateTime), typeof(DateTimePicker) },
        };

        /// <summary>
        /// Keyed by control type, not property type, so every control type in MapComponents needs
        /// an entry here. OnPropertyChanged writes to the object on each change rather than when
        /// focus leaves.
        /// </summary>
        public static Dictionary<Type, Func<Control, BindingSource, PropertyInfo, Control>> MapBindingComponents =
            new Dictionary<Type, Func<Control, BindingSource, PropertyInfo, Control>>{
            { typeof(TextBox), (control, bs, p) => {control.DataBindings.Add("Text", bs, p.Name, false, DataSourceUpdateMode.OnPropertyChanged);  return control;} },
            { typeof(CheckBox), (control, bs, p) => {control.DataBindings.Add("Checked", bs, p.Name, false, DataSourceUpdateMode.OnPropertyChanged); return control;} },
            { typeof(FontTextBox), (control, bs, p) => {control.DataBindings.Add("CurrentFont", bs, p.Name, false, DataSourceUpdateMode.OnPropertyChanged); return control;} },
            { typeof(ColorTextBox), (control, bs, p) => {control.DataBindings.Add("CurrentColor", bs, p.Name, false, DataSourceUpdateMode.OnPropertyChanged); return control;} },
            { typeof(NumericUpDown), (control, bs, p) => {control.DataBindings.Add("Value", bs, p.Name, false, DataSourceUpdateMode.OnPropertyChanged); return control;} },
            { typeof(DateTimePicker), (control, bs, p) => {control.DataBindings.Add("Value", bs, p.Name, false, DataSourceUpdateMode.OnPropertyChanged); return control;} },
        };

        /// <summary>
        /// An optional step run before binding, and only for the control types listed here.
        /// </summary>
        public static Dictionary<Type, Func<Control, PropertyInfo, Control>> CustomMapComponents =
            new Dictionary<Type, Func<Control, PropertyInfo, Control>>{
            { typeof(DateTimePicker), (control, p) => {
                // Only the first DateTimeFormatAttribute declared on the property is used, because
                // inherit is false.
                var df = p.GetCustomAttributes(typeof(DateTimeFormatAttribute), false).Cast<DateTimeFormatAttribute>().
                                            FirstOrDefault();
                if (df != null)
                {
                    ((DateTimePicker)control).Format = df.Format;
                    ((DateTimePicker)control).CustomFormat = df.CustomFormat;
                }
                else
                {
                    ((DateTimePicker)control).Format = DateTimePickerFormat.Short;
                }
            return control;} },
            { typeof(NumericUpDown), (control, p) => {
                    var nf = p.GetCustomAttributes(typeof(NumericFormatAttribute), false).Cast<NumericFormatAttribute>().
                                            FirstOrDefault();
                // Without NumericFormatAttribute the range defaults to 0 to 100. The range is set
                // before binding, so the bound value meets these limits.
                if (nf != null)
                {
                    ((NumericUpDown)control).Minimum = nf.MinValue;
                    ((NumericUpDown)control).Maximum = nf.MaxValue;
                }
                else
                {
                    ((NumericUpDown)control).Minimum = 0m;
                    ((NumericUpDown)control).Maximum = 100m;
                }
            return control;} },
        };

        /// <summary>
        /// Adds one new panel to gb on each call. Only properties with DisplayNameAttribute get a
        /// row, and i counts the rows placed so far, so a label and its control share row i and the
        /// tab order follows property order.
        /// </summary>
        public static void SetControlSource<T>(this Control gb, T data) where T : class
        {
            var properties = typeof(T).GetProperties();
            var i = 0;
            var new_tl_layout = new TableLayoutPanel
            {
                AutoSize = true,
                AutoSizeMode = AutoSizeMode.GrowAndShrink,
                Parent = gb,
                ColumnCount = 2,
                RowCount = properties.Count(p => p.GetCustomAttributes(typeof(DisplayNameAttribute), false).Length != 0),
            };

            // The type check is exact, so a GroupBox subclass takes the else branch. The 5 and 20
            // offsets place the panel below the group caption.
            if (gb.GetType() == typeof(GroupBox))
            {
                new_tl_layout.Left = 5;
                new_tl_layout.Top = 20;
                gb.AutoSize = true;
                ((GroupBox)gb).AutoSizeMode = AutoSizeMode.GrowAndShrink;
            }
            else
            gb.AutoSize = true;

            // One BindingSource holding the single object is shared by every control, so all
            // bindings refer to the same current item.
            var bs = new BindingSource();
            bs.Add(data);
            foreach (var p in typeof(T).GetProperties())
            {
                if(p.GetCustomAttributes(typeof(DisplayNameAttribute), false).Length == 0)
                    continue;

                // Any failure here, including a missing dictionary key, is rethrown as a plain
                // Exception that names the property type.
                try
                {
                    var type = MapComponents[p.PropertyType];
                    Control control = Activator.CreateInstance(type) as Control;

                    // The custom setup runs before the control gets a parent or a binding.
                    if (CustomMapComponents.ContainsKey(type))
                        control = CustomMapComponents[type](control, p);

                    control.Name = p.Name;
                    control.Parent = new_tl_layout;
                    control = MapBindingComponents[type](control, bs, p);
                    control.Dock = DockStyle.Fill;
                    control.TabIndex = i;
                    new_tl_layout.Controls.Add(control, 1, i);

                    var label = new Label
                    {
                        Text = ((DisplayNameAttribute) 
                                p.GetCustomAttributes(typeof (DisplayNameAttribute), false).First()).DisplayName,
                        Parent = new_tl_layout,
                        AutoSize = true,
                        Anchor = AnchorStyles.Top | AnchorStyles.Right,
                        Padding = new Padding(0, 3, 0, 0),
                    };
                    // i only advances after both cells are placed. For example, the third
                    // displayed property lands in row 2 and gets TabIndex 2.
                    new_tl_layout.Controls.Add(label, 0, i++);
                }
                catch
                {
                    throw new Exception("There no Component for view type '" + p.PropertyType + "', sorry.");
                }
            }
        }
        
        /// <summary>
        /// Blocks until the dialog closes. The editor rows are built before the buttons are moved
        /// and renumbered.
        /// </summary>
        public static T ViewFormQuery<T>(string caption, T data) where T : class
        {
            var form = new QueryForm(caption);
            SetControlSource(form, data);
            // Grows the form by the button height plus a 5 px margin so the buttons fit below the
            // panel.
            form.Size = new Size(form.Width, form.Height + form.b_ok.Height + 5);
            // Mono does not move anchored buttons while the form is hidden, so they are placed
            // against the new bottom here.
            form.b_ok.Top = form.b_cancel.Top = form.ClientSize.Height - form.b_ok.Height - 5;
            
            // Uses the same count as the panel's rows, so the buttons follow the last field. With
            // three fields, the fields take tab indices 0 to 2, OK takes 3 and Cancel takes 4.
            var i = typeof(T).GetProperties().Count(p => p.GetCustomAttributes(typeof(DisplayNameAttribute), false).Length != 0);
            form.b_ok.TabIndex = i++;
            form.b_cancel.TabIndex = i;

            // The edits are written straight into the passed object while the user types, so after
            // Cancel the caller's object still holds them; only the return value tells OK from
            // Cancel. The form and its controls are disposed once it closes.
            using (form)
            {
                if (form.ShowDialog() == DialogResult.OK)
                {
                    return data;
                }
            }
            
            // For a class type T, default(T) is null, which marks a cancelled dialog.
            return default(T);
        }
    }
}
