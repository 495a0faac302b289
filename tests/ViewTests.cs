/*
 * Drives the program's Windows Forms views against the static DATA inside the fixture's empty
 * folder, where events.xml is written and read back. The tests check that SetControlSource builds
 * one bound control per DisplayName property and refuses a type it cannot map, and that the
 * settings window edits a working copy of the feeds that only Apply saves and redraws. They also
 * check that MainView lists feeds by position with each event's line, that a timer tick handles
 * due events, and how the feed dialog is laid out. Each test seeds DATA before building the window
 * it checks.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ELTATIX.Domains;
using ELTATIX.Services;
using ELTATIX.Views;
using Xunit;

namespace ELTATIX.Tests
{
    public class ViewTests : ProgramFixture
    {
        /// <summary>
        /// A model with a decimal DisplayName property, used only to reach SetControlSource's error
        /// for a type it has no control for.
        /// </summary>
        public class Priced
        {
            [DisplayName("Name")] public string name { get; set; }
            [DisplayName("Price")] public decimal price { get; set; }
        }

        [Fact]
        public void SetControlSource_builds_a_labelled_bound_control_per_DisplayName_property()
        {
            using (var form = new Form())
            {
                var panel = new Panel { Parent = form };
                // Binds the panel to the default notification settings, so edits in the generated
                // controls land in DATA.def_n_set.
                panel.SetControlSource(DATA.def_n_set);
                // Windows Forms bindings push control edits back to their source only once the
                // controls exist, so the form is shown before the setters below.
                form.Show();

                // The generated labels sit inside the panel's first child, one per DisplayName
                // property, ten in all.
                var labels = panel.Controls[0].Controls.OfType<Label>().Select(l => l.Text).ToList();
                Assert.Equal(10, labels.Count);
                Assert.Contains("Шрифт наступившего события", labels);
                // The property type picks the control: Font gives a FontTextBox, Color a
                // ColorTextBox, and the time field a DateTimePicker in Time format. Each control
                // is named after its property, which is how Find reaches it.
                Assert.IsType<FontTextBox>(Find<Control>(panel, "time_over_font_disp"));
                Assert.IsType<ColorTextBox>(Find<Control>(panel, "time_over_color_disp"));
                Assert.Equal(DateTimePickerFormat.Time, Find<DateTimePicker>(panel, "inc_hhmmss").Format);

                // Setting values through the controls and then reading DATA.def_n_set checks that
                // the binding runs both ways.
                Find<NumericUpDown>(panel, "delta_days").Value = 3;
                Find<CheckBox>(panel, "is_delete").Checked = true;
                Find<FontTextBox>(panel, "time_over_font_disp").CurrentFont = new Font(FontFamily.GenericSerif, 20);
                Find<ColorTextBox>(panel, "time_over_color_disp").CurrentColor = Color.Blue;
                Assert.Equal(3, DATA.def_n_set.delta_days);
                Assert.True(DATA.def_n_set.is_delete);
                Assert.Equal(20, DATA.def_n_set.time_over_font_disp.Size);
                // Colors are compared by ToArgb because Color equality also compares the name, and
                // Color.Blue would not equal an unnamed color with the same ARGB value.
                Assert.Equal(Color.Blue.ToArgb(), DATA.def_n_set.time_over_color_disp.ToArgb());
            }
        }

        [Fact]
        public void SetControlSource_rejects_a_DisplayName_property_of_an_unmapped_type()
        {
            // xUnit's Throws needs the exact type Exception, not a subclass.
            var e = Assert.Throws<Exception>(() => new Panel().SetControlSource(new Priced()));
            Assert.Equal("There no Component for view type 'System.Decimal', sorry.", e.Message);
        }

        [Fact]
        public void UserSettings_adds_moves_and_deletes_events_and_Apply_saves_them_and_redraws()
        {
            // The asserts below show AddNotification taking increment_days from inc_days, its
            // color from color_disp and its deadline from now plus delta_days. With delta_days of
            // 2, the deadline falls in the minute before Now plus two days.
            DATA.def_n_set.inc_days = 4;
            DATA.def_n_set.delta_days = 2;
            DATA.def_n_set.color_disp = Color.Purple;
            DATA.feeds.Add(NewFeed(1, "Work", 0, Note("A", TimeSpan.FromDays(1)), Note("B", TimeSpan.FromDays(2))));
            // UserSettings gets the main view so that Apply can redraw its feed buttons, as the
            // check on fp_feeds shows.
            using (var mv = new MainView())
            using (var us = new UserSettings(mv))
            {
                us.Show();
                var dg = Find<DataGridView>(us, "dg_notifications");
                var notes = us.cur_feed.notifications;

                us.AddNotification();
                var added = notes.Last();
                Assert.Equal(4, added.increment_days);
                Assert.Equal(Color.Purple.ToArgb(), added.color_disp.ToArgb());
                Assert.InRange(added.deadline, DateTime.Now.AddDays(2).AddMinutes(-1), DateTime.Now.AddDays(2));
                Assert.True(us.is_change);

                // Row 1 holds "B". Pressing up swaps it with "A", and the current cell follows it
                // to row 0. The added event's text is a single space.
                dg.CurrentCell = dg[0, 1];
                Find<Button>(us, "b_up").PerformClick();
                Assert.Equal(new[] { "B", "A", " " }, notes.Select(n => n.text));
                Assert.Equal(0, dg.CurrentCell.RowIndex);

                // Row 2 is the event added above, so deleting it leaves B and A.
                dg.CurrentCell = dg[0, 2];
                Find<Button>(us, "b_del").PerformClick();
                Assert.Equal(new[] { "B", "A" }, notes.Select(n => n.text));
                // Nothing is saved before Apply.
                Assert.Equal(new[] { "A", "B" }, DATA.feeds[0].notifications.Select(n => n.text));

                // A feed put straight into cur_feeds is saved and drawn along with the edited one.
                us.cur_feeds.Add(NewFeed(2, "Home", 1));
                Find<Button>(us, "b_apply").PerformClick();
                Assert.False(us.is_change);
                // Apply writes events.xml into the temporary folder, which is read back here
                // through Serializator.
                Assert.Equal(new[] { "B", "A" }, Serializator.FromFileToModel<System.Collections.Generic.List<Feed>>("events.xml")[0].notifications.Select(n => n.text));
                Assert.Equal(new[] { "Work", "Home" }, Find<FlowLayoutPanel>(mv, "fp_feeds").Controls.Cast<Control>().Select(c => c.Text));

                // Edits after Apply stay in the window until the next save; they are then
                // dropped, so Close asks nothing.
                us.AddNotification();
                // The count is still 2 because the event added after Apply has not reached
                // DATA.feeds.
                Assert.Equal(2, DATA.feeds[0].notifications.Count);
                us.is_change = false;
                us.Close();
            }
        }

        [Fact]
        public void MainView_shows_the_feeds_in_position_order_and_the_selected_feeds_lines()
        {
            DATA.feeds.Add(NewFeed(1, "Home", 1, Note("Clean", TimeSpan.FromDays(5))));
            DATA.feeds.Add(NewFeed(2, "Work", 0, Note("Report", TimeSpan.FromDays(2)), Note("Birthday", TimeSpan.FromDays(-2))));
            DATA.main_set.main_color_disp = Color.Teal;
            // An id of -1 matches no feed, and the asserts show MainView then selecting the first
            // feed by position, Work.
            Program.eltatix_set.last_id_feed = -1;
            using (var mv = new MainView())
            {
                mv.Show();
                var buttons = Find<FlowLayoutPanel>(mv, "fp_feeds").Controls.Cast<Button>().ToList();
                Assert.Equal(new[] { "Work", "Home" }, buttons.Select(b => b.Text));
                Assert.Equal(Color.Yellow.ToArgb(), buttons[0].BackColor.ToArgb());
                Assert.True(buttons[0].Font.Bold);
                Assert.Equal(Color.Teal.ToArgb(), mv.BackColor.ToArgb());

                var lines = Find<FlowLayoutPanel>(mv, "fp_notifications").Controls.Cast<Label>().ToList();
                // Each line is the text, two spaces, then "Left N days", or "Passed N days" once
                // the deadline is past. Past lines are drawn red at size 18, while others keep the
                // event's own blue.
                Assert.Equal(new[] { "Report  Left 2 days", "Birthday  Passed 2 days" }, lines.Select(l => l.Text));
                Assert.Equal(Color.Blue.ToArgb(), lines[0].ForeColor.ToArgb());
                Assert.Equal(Color.Red.ToArgb(), lines[1].ForeColor.ToArgb());
                Assert.Equal(18, lines[1].Font.Size);

                // Clicking Home stores its id, 1, in last_id_feed and redraws the lines for that
                // feed.
                buttons[1].PerformClick();
                Assert.Equal(1, Program.eltatix_set.last_id_feed);
                Assert.Equal("Clean  Left 5 days", Find<FlowLayoutPanel>(mv, "fp_notifications").Controls[0].Text);
            }
        }

        [Fact]
        public void A_tick_deletes_or_moves_on_the_events_that_came_and_saves_them()
        {
            // A period of 1 is what lets the tick come within the 3000 ms that Pump waits.
            DATA.def_f_set.period = 1;
            var mv = new MainView();
            // Made after the window, so their deadlines come after its opening.
            var gone = Note("Gone", TimeSpan.FromMilliseconds(300));
            // With delete_happen set, the tick removes "Gone" once it is due.
            gone.delete_happen = true;
            var daily = Note("Daily", TimeSpan.FromMilliseconds(300));
            // "Daily" moves on by increment_days plus the time of day in increment_hhmmss: its
            // deadline plus 1 day and 2 hours.
            daily.increment_days = 1;
            daily.increment_hhmmss = DateTime.Today.AddHours(2);
            var later = Note("Later", TimeSpan.FromHours(1));
            DATA.feeds.Add(NewFeed(1, "Work", 0, gone, daily, later));
            // The deadlines are captured before any tick so the saved values can be compared with
            // them.
            DateTime daily_deadline = daily.deadline, later_deadline = later.deadline;
            using (mv)
            {
                // Waits until the tick has removed "Gone" (3 events becoming 2), or for 3 s at
                // most, before reading the file.
                Pump(() => DATA.feeds[0].notifications.Count == 2, 3000);

                var saved = Serializator.FromFileToModel<System.Collections.Generic.List<Feed>>("events.xml")[0].notifications;
                Assert.Equal(new[] { "Daily", "Later" }, saved.Select(n => n.text));
                Assert.Equal(daily_deadline.AddDays(1).AddHours(2), saved[0].deadline);
                Assert.Equal(later_deadline, saved[1].deadline);
                // The new deadline is about 1 day and 2 hours away, which shows as the singular "1
                // day".
                Assert.Equal("Daily  Left 1 day", Find<FlowLayoutPanel>(mv, "fp_notifications").Controls[0].Text);
            }
        }

        /// <summary>
        /// Arms a timer that waits for the open query dialog, hands it to read and presses its OK.
        /// read must not throw: the dialog's loop would report it in another dialog.
        /// </summary>
        static void OnQueryForm(Action<QueryForm> read)
        {
            // A Windows Forms Timer ticks on the UI thread, so it keeps running inside the modal
            // dialog's message loop.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) => {
                var form = Application.OpenForms.OfType<QueryForm>().FirstOrDefault(f => f.Visible);
                if (form == null) return;
                // Disposed on the first visible dialog, so read and the OK click run once.
                timer.Dispose();
                read(form);
                form.b_ok.PerformClick();
            };
            timer.Start();
        }

        [Fact]
        public void The_feed_dialog_puts_OK_below_its_last_row_and_returns_the_edited_feed()
        {
            // Filled inside the callback and asserted only after the modal call returns.
            int rows_bottom = 0, ok_top = -1, ok_bottom = 0, client_height = 0;
            OnQueryForm(form => {
                rows_bottom = form.Controls.OfType<TableLayoutPanel>().Single().Bottom;
                ok_top = form.b_ok.Top;
                ok_bottom = form.b_ok.Bottom;
                client_height = form.ClientSize.Height;
                form.Controls.Find("name", true).OfType<TextBox>().Single().Text = "Gym";
            });
            // Blocks on the modal dialog until the timer armed above fills in "Gym" and presses
            // OK.
            var feed = ViewAnyModel.ViewFormQuery("Add new feed", new Feed { font = DATA.def_f_set.font, color = DATA.def_f_set.color });

            Assert.Equal("Gym", feed.name);
            // OK must sit at or below the bottom of the row table and end inside the client area.
            Assert.InRange(ok_top, rows_bottom, int.MaxValue);
            Assert.InRange(ok_bottom, 0, client_height);
        }

        [Fact]
        public void Deleting_events_in_a_feed_added_in_the_settings_window_removes_just_them()
        {
            using (var mv = new MainView())
            using (var us = new UserSettings(mv))
            {
                us.Show();
                foreach (var name in new[] { "Run", "Gym" })
                {
                    // A new timer is armed before each click opens its dialog, so each feed gets
                    // its own name. The last one added, Gym, stays the current feed.
                    OnQueryForm(form => form.Controls.Find("name", true).OfType<TextBox>().Single().Text = name);
                    Find<Button>(us, "b_add_feed").PerformClick();
                }
                for (int i = 0; i < 3; i++)
                {
                    Find<Button>(us, "b_add").PerformClick();
                    us.cur_feed.notifications[i].text = "N" + i;
                }
                var dg = Find<DataGridView>(us, "dg_notifications");

                // Deleting row 0 removes N0, which leaves N2 on row 1, so the second delete leaves
                // only N1.
                dg.CurrentCell = dg[0, 0];
                Find<Button>(us, "b_del").PerformClick();
                dg.CurrentCell = dg[0, 1];
                Find<Button>(us, "b_del").PerformClick();
                Assert.Equal(new[] { "N1" }, us.cur_feed.notifications.Select(n => n.text));

                Find<Button>(us, "b_apply").PerformClick();
                var feeds = Serializator.FromFileToModel<System.Collections.Generic.List<Feed>>("events.xml");
                // Two feeds added before a save get their own positions and ids.
                Assert.Equal(new[] { 0, 1 }, feeds.Select(f => f.position));
                Assert.Equal(feeds[0].id_feed + 1, feeds[1].id_feed);
                var saved = feeds[1];
                Assert.Equal("Gym", saved.name);
                Assert.Equal(new[] { "N1" }, saved.notifications.Select(n => n.text));
                us.Close();
            }
        }
    }
}
