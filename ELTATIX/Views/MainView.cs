/*
 * Shows the feeds as buttons and the chosen feed's notifications as labels, both rebuilt from DATA
 * on every Redraw. A feed button stores its feed's id in the user settings and redraws, and the
 * settings button opens UserSettings modally with this form as owner. The timer's interval comes
 * from the default feed period, and each tick alerts, deletes or reschedules the notifications
 * that came due, saves the feeds if one changed, then redraws. InitializeComponent must run before
 * Redraw, which sets the timer and fills the panels it creates.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using ELTATIX.Domains;

namespace ELTATIX.Views {

    /// <summary>
    /// The feeds as buttons and the selected feed's notifications with the time left or passed.
    /// Everything shown comes from DATA.
    /// </summary>
    public partial class MainView : Form {

        /// <summary>
        /// The end of the span the last tick handled; the first tick counts from the opening.
        /// </summary>
        DateTime last_tick = DateTime.Now;

        public MainView() {
            // Builds the panels and the timer first, since Redraw writes to both.
            InitializeComponent();
            Redraw();
            timer.Start();
        }

        public void Redraw() {
            BackColor = DATA.main_set.main_color_disp;
            // The period is in seconds and a period of 0 or below becomes 1 s: 10 gives 10000 ms,
            // and -3 gives 1000 ms.
            timer.Interval = Math.Max(1, DATA.def_f_set.period) * 1000;

            // Buttons follow position order; Tag carries the feed, which the click handler reads
            // back.
            var feeds = DATA.feeds.OrderBy(x => x.position).ToList();
            ClearPanel(fp_feeds);
            foreach (var f in feeds) {
                var b = new Button() {
                    Text = f.name,
                    Font = f.font_disp,
                    BackColor = f.color_disp,
                    AutoSize = true,
                    Tag = f,
                };
                b.Click += b_feed_Click;
                fp_feeds.Controls.Add(b);
            }

            ClearPanel(fp_notifications);
            // With no or an unknown saved id the first feed is shown.
            Feed cur_feed = DATA.feeds.FirstOrDefault(x => x.id_feed == Program.eltatix_set.last_id_feed) ?? feeds.FirstOrDefault();
            if (cur_feed == null) {
                return;
            }
            bool hm = false;
            // hm goes by ref through every GetText call in this loop, so each call starts from the
            // value the previous one left.
            foreach (var n in cur_feed.notifications) {
                // A past deadline swaps the notification's own font and colour for the time-over
                // ones from the notification defaults.
                bool is_over = n.deadline < DateTime.Now;
                fp_notifications.Controls.Add(new Label() {
                    Text = n.text + "  " + Controller.GetText(n.deadline, ref hm),
                    Font = is_over ? DATA.def_n_set.time_over_font_disp : n.font_disp,
                    ForeColor = is_over ? DATA.def_n_set.time_over_color_disp : n.color_disp,
                    AutoSize = true,
                });
            }
        }

        static void ClearPanel(Control panel) {
            // Disposing a control also takes it out of the panel.
            while (panel.Controls.Count > 0) {
                panel.Controls[0].Dispose();
            }
        }

        private void b_feed_Click(object sender, EventArgs e) {
            // Saved at once, so both the next Redraw and the next start open this feed.
            Program.eltatix_set.last_id_feed = ((Feed)((Button)sender).Tag).id_feed;
            Program.eltatix_set.Save();
            Redraw();
        }

        private void b_settings_Click(object sender, EventArgs e) {
            // The using block disposes the dialog once it closes.
            using (var us = new UserSettings(this)) {
                us.ShowDialog(this);
            }
        }

        /// <summary>
        /// Handles once each notification whose deadline came since the previous tick: alerts it,
        /// then deletes it or moves it on by its period, and saves the feeds if any changed.
        /// </summary>
        private void timer_Tick(object sender, EventArgs e) {
            DateTime from = last_tick;
            // Taken before any alert opens, so a tick while an alert is open does not alert again.
            last_tick = DateTime.Now;
            // Due items are gathered first, because handling them can remove items from the lists
            // being walked.
            var due = new List<KeyValuePair<Feed, Notification>>();
            foreach (var f in DATA.feeds) {
                foreach (var n in f.notifications) {
                    // The window is open at the start and closed at the end, so a deadline on the
                    // boundary of two ticks is handled once, by the earlier tick.
                    if (n.deadline > from && n.deadline <= last_tick) {
                        due.Add(new KeyValuePair<Feed, Notification>(f, n));
                    }
                }
            }
            bool is_change = false;
            foreach (var d in due) {
                Notification n = d.Value;
                if (n.ringed) {
                    MessageBox.Show(n.text, d.Key.name);
                }
                // Days plus the time of day of increment_hhmmss: 1 day with 02:30:00 gives 1 day
                // 2.5 h.
                TimeSpan period = TimeSpan.FromDays(n.increment_days) + n.increment_hhmmss.TimeOfDay;
                // Deletion wins over any period; with no deletion and a zero period the
                // notification is left unchanged.
                if (n.delete_happen) {
                    d.Key.notifications.Remove(n);
                    is_change = true;
                } else if (period != TimeSpan.Zero) {
                    n.deadline = n.deadline + period;
                    is_change = true;
                }
            }
            if (is_change) {
                // Saves every feed at once, inside a new BindingList over DATA.feeds.
                DATA.SaveFeeds(new BindingList<Feed>(DATA.feeds));
            }
            // Runs on every tick, even with nothing due, so the times left or passed stay current.
            Redraw();
        }
    }
    public partial class MainView : Form {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                // The timer is created in components, so disposing them stops it.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.fp_feeds = new System.Windows.Forms.FlowLayoutPanel();
            this.fp_notifications = new System.Windows.Forms.FlowLayoutPanel();
            this.b_settings = new System.Windows.Forms.Button();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // fp_feeds
            // 
            this.fp_feeds.AutoSize = true;
            this.fp_feeds.Dock = System.Windows.Forms.DockStyle.Top;
            this.fp_feeds.Name = "fp_feeds";
            this.fp_feeds.TabIndex = 0;
            // 
            // fp_notifications
            // 
            this.fp_notifications.AutoScroll = true;
            this.fp_notifications.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fp_notifications.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.fp_notifications.Name = "fp_notifications";
            this.fp_notifications.TabIndex = 1;
            this.fp_notifications.WrapContents = false;
            // 
            // b_settings
            // 
            this.b_settings.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.b_settings.Name = "b_settings";
            this.b_settings.TabIndex = 2;
            this.b_settings.Text = "Settings";
            this.b_settings.UseVisualStyleBackColor = true;
            this.b_settings.Click += new System.EventHandler(this.b_settings_Click);
            // 
            // timer
            // 
            this.timer.Tick += new System.EventHandler(this.timer_Tick);
            // 
            // MainView
            // 
            this.ClientSize = new System.Drawing.Size(480, 320);
            this.Controls.Add(this.fp_notifications);
            this.Controls.Add(this.fp_feeds);
            this.Controls.Add(this.b_settings);
            this.Name = "MainView";
            this.Text = "ELTATIX";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private FlowLayoutPanel fp_feeds;
        private FlowLayoutPanel fp_notifications;
        private Button b_settings;
        private Timer timer;
    }
}
