/*
 * Edits working copies of the stored feeds and their notifications, shown as a feed list box
 * beside a notification grid, plus three group boxes bound to the default and main settings. The
 * MainView constructor copies DATA.feeds into cur_feeds, binds Save and Apply to is_change and
 * restores the saved window geometry. Load then binds the list box, whose selection drives
 * lb_feeds_SelectedValueChanged to put the chosen feed's notifications into the grid. Buttons,
 * keys and cell edits change only the copies and set is_change. SaveAll writes them back through
 * DATA and redraws the main view, and FormClosing stores the layout and asks about unsaved edits.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using ELTATIX.Domains;
using ELTATIX.Services;
using System.Drawing.Design;
using System.Drawing;
using Grid.Extensions;
using MoreLinq;

namespace ELTATIX.Views {

    public partial class UserSettings : Form {

        /// <summary>
        /// Working copies that every feed and notification action edits. They are the list box's
        /// data source and the list handed to DATA.SaveFeeds.
        /// </summary>
        public BindingList<Feed> cur_feeds;
        /// <summary>
        /// Feed whose notifications the grid shows, or null when none is selected.
        /// lb_feeds_SelectedValueChanged compares against it to skip repeated reports.
        /// </summary>
        public Feed cur_feed;
        /// <summary>
        /// Saved grid column widths as strings, one per Notification property with a DisplayName.
        /// They are passed to SetDGSource each time a feed is selected.
        /// </summary>
        string[] colWidth;
        /// <summary>
        /// Main view that is redrawn after saving or when the window closes.
        /// </summary>
        MainView mv;
        /// <summary>
        /// The setter refreshes the currency manager of bs so the Enabled bindings on Save and
        /// Apply read the new value. Without the Refresh the buttons would keep their old state.
        /// </summary>
        public bool is_change { get { return _is_change; } set { _is_change = value; ((CurrencyManager)BindingContext[bs]).Refresh(); } }
        /// <summary>
        /// Starts false. Only the is_change setter should write it, so the button bindings stay in
        /// step.
        /// </summary>
        bool _is_change = false;
        
        
        /// <summary>
        /// Only builds the controls. The MainView overload chains here before it copies data or
        /// binds anything.
        /// </summary>
        public UserSettings() {
            InitializeComponent();
            
            
        }
        /// <summary>
        /// Works on copies. Each feed is rebuilt and each notification goes through new
        /// Notification(n), so adding, removing or reordering here leaves DATA.feeds untouched
        /// until SaveAll.
        /// </summary>
        public UserSettings(MainView n_mv):this() {
            cur_feeds = new BindingList<Feed>();
            foreach (var f1 in DATA.feeds) {
                Feed f2 = new Feed() {
                    id_feed = f1.id_feed,
                    id_global = f1.id_global,
                    name = f1.name,
                    font = f1.font,
                    color = f1.color,
                    position = f1.position,
                    notifications = new BindingList<Notification>(),
                };
                foreach (var n in f1.notifications) {
                    f2.notifications.Add(new Notification(n));
                }
                cur_feeds.Add(f2);
            }
            mv = n_mv;
            // The binding source holds the form itself, so "is_change" can be bound as a property
            // of bs.
            bs.Add(this);
            // Both buttons bind to the same property, so Save and Apply are always enabled or
            // disabled together.
            b_save.DataBindings.Add("Enabled", bs, "is_change");
            b_apply.DataBindings.Add("Enabled", bs, "is_change");
            // Runs in the constructor, so position, size and splitter are set before Load and
            // before the window is shown.
            LoadUSAppearance();
        }

        /// <summary>
        /// Setting the list box's DataSource may select the first feed, which runs
        /// lb_feeds_SelectedValueChanged and fills the grid.
        /// </summary>
        private void UserSettings_Load(object sender, EventArgs e) {
            UpdateFeedSource();
            
            gb_main_set.SetControlSource(DATA.main_set);
            gb_def_feeds.SetControlSource(DATA.def_f_set);
            gb_def_notifications.SetControlSource(DATA.def_n_set);
            // Cleared after all sources are attached, so the window opens with Save and Apply
            // disabled.
            is_change = false;
        }
        void LoadUSAppearance() {
            // Column widths are stored as one ";"-separated string in the program settings.
            colWidth = Program.eltatix_set.us_col_width.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
            // The saved widths must hold exactly one entry per Notification property that has a
            // DisplayName. On any other count the defaults are written back and used.
            // RemoveEmptyEntries drops the trailing ";", so "200;...;45;" gives 9 entries.
            if (colWidth.Length != typeof(Notification).GetProperties().Where(p => p.GetCustomAttributes(typeof(DisplayNameAttribute), false).Count() > 0).Count()) {
                Program.eltatix_set.us_col_width = "200;25;85;75;110;75;75;50;45;";
                Program.eltatix_set.Save();
                colWidth = Program.eltatix_set.us_col_width.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
            }
            string[] s = Program.eltatix_set.us_scale.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);

            // Needs exactly 5 entries: Left, Top, Width, Height, SplitterDistance.
            // "50;50;830;375;120;" splits to 5.
            if (s.Length != 5) {
                Program.eltatix_set.us_scale = "50;50;830;375;120;";
                Program.eltatix_set.Save();
                s = Program.eltatix_set.us_scale.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
            }
            // The count check does not look at the contents. A non-numeric entry makes
            // Convert.ToInt32 throw a FormatException here, inside the constructor.
            Left = Convert.ToInt32(s[0]);
            Top = Convert.ToInt32(s[1]);
            Width = Convert.ToInt32(s[2]);
            Height = Convert.ToInt32(s[3]);
            splitContainer1.SplitterDistance = Convert.ToInt32(s[4]);
        }

        #region feeds
        /// <summary>
        /// Setting SelectedItem raises SelectedValueChanged, which rebinds the grid to this feed's
        /// notifications.
        /// </summary>
        public void SetFeed(Feed n_cur_feed) {
            lb_feeds.SelectedItem = n_cur_feed;
        }

        /// <summary>
        /// Called after every feed add, delete and edit to reattach cur_feeds, so the list box
        /// shows the changed list.
        /// </summary>
        void UpdateFeedSource() {
            lb_feeds.DataSource = cur_feeds;
            lb_feeds.ValueMember = "id_feed";
            lb_feeds.DisplayMember = "name";
        }

        /// <summary>
        /// KeyPreview is set in InitializeComponent, so this form handler sees keys before the
        /// focused control. Insert adds a notification and Ctrl+Insert a feed. Alt+Up and Alt+Down
        /// move a row, Ctrl+C copies it and Ctrl+S applies. Right is caught and does nothing.
        /// </summary>
        private void UserSettings_KeyDown(object sender, KeyEventArgs e) {
            switch (e.KeyCode) {
                case Keys.Escape:
                    // Escape closes the window only outside cell editing, so while editing it ends
                    // the edit instead.
                    if (!dg_notifications.IsCurrentCellInEditMode)
                        b_cancel_Click(null, null);
                    break;
                case Keys.Insert:
                    if (e.Control)
                        b_add_feed_Click(null, null);
                    else
                        b_add_Click(null, null);
                    break;
                case Keys.Delete:
                    // Ctrl+Delete removes the whole feed even during cell editing. A plain Delete
                    // removes notifications only outside editing.
                    if (e.Control)
                        DelFeed();
                    else if (!dg_notifications.IsCurrentCellInEditMode)
                        DeleteNotification();
                    break;
                case Keys.Up:
                    // With the grid focused, is_button is false and the current cell stays at the
                    // old index. From any other control it follows the moved row.
                    if (e.Alt && !dg_notifications.IsCurrentCellInEditMode)
                        MoveNotification(!dg_notifications.Focused, true);
                    break;
                case Keys.Right:
                    break;
                case Keys.Down:
                    if (e.Alt && !dg_notifications.IsCurrentCellInEditMode)
                        MoveNotification(!dg_notifications.Focused, false);
                    break;
                case Keys.C:
                    if (e.Control && !dg_notifications.IsCurrentCellInEditMode)
                        b_copy_Click(null, null);
                    break;
                case Keys.S:
                    if (e.Control && !dg_notifications.IsCurrentCellInEditMode)
                        b_apply_Click(null, null);
                    break;
                default:
                    break;
            }
        }
        void AddFeed() {
            // The dialog starts from the feed defaults and id index_indent. A null result means
            // nothing is added.
            var n_feed = ViewAnyModel.ViewFormQuery("Add new feed", new Feed() { color = DATA.def_f_set.color, font = DATA.def_f_set.font, id_global = 1, id_feed = Program.eltatix_set.index_indent });
            if (n_feed != null) {
                // With no feeds in the window the new one gets position 0 and id index_indent + 1.
                // Otherwise both are the maximum over cur_feeds plus one, e.g. ids 3 and 7 give
                // 8, so feeds added before a save get their own.
                if (cur_feeds.Count == 0) {
                    n_feed.position = 0;
                    n_feed.id_feed = Program.eltatix_set.index_indent + 1;
                } else {
                    n_feed.position = cur_feeds.Max(x => x.position) + 1;
                    n_feed.id_feed = cur_feeds.Max(x => x.id_feed) + 1;
                }
                // The notification list is always replaced by a new empty one, whatever the dialog
                // returned.
                n_feed.notifications = new BindingList<Notification>();
                cur_feeds.Add(n_feed);
                is_change = true;
                UpdateFeedSource();
                // UpdateFeedSource rebinds the list, and the added feed is the last item.
                SetFeed((Feed)lb_feeds.Items[lb_feeds.Items.Count - 1]);
            }
        }
        void DelFeed() {
            if (lb_feeds.SelectedItem == null) {
                return;
            }
            // Any answer but OK leaves the feed in place.
            if (MessageBox.Show("You are really want to delete this feed/category?", "Want to delete?", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK) {
                return;
            }
            // The feed's notifications go with it. DATA is only affected once SaveAll runs.
            cur_feeds.Remove((Feed)lb_feeds.SelectedItem);
            is_change = true;
            UpdateFeedSource();
            if (lb_feeds.Items.Count == 0) {
                // The list box may report no change when its list empties, so the handler is run
                // here to drop the deleted feed.
                lb_feeds_SelectedValueChanged(null, null);
                return;
            }
            // After a delete the selection moves to the last feed, not to the deleted feed's
            // neighbour.
            SetFeed((Feed)lb_feeds.Items[lb_feeds.Items.Count - 1]);
        }
        void EditFeed() {
            if (lb_feeds.SelectedItem == null) {
                return;
            }
            {
                // The dialog receives the selected feed object, and the result is stored at the
                // same index in cur_feeds.
                var n_feed = ViewAnyModel.ViewFormQuery("Edit feed", (Feed)lb_feeds.SelectedItem);
                if (n_feed != null) {
                    // Replaces the feed at the selected index with the object the dialog returns.
                    cur_feeds[lb_feeds.SelectedIndex] = n_feed;
                    is_change = true;
                    UpdateFeedSource();
                    SetFeed(n_feed);
                }
            }
        }
        private void b_add_feed_Click(object sender, EventArgs e) {
            AddFeed();
        }
        private void b_del_feed_Click(object sender, EventArgs e) {
            DelFeed();
        }
        /// <summary>
        /// A double click and F2 in the list box both open the edit dialog for the selected feed.
        /// </summary>
        private void lb_feeds_MouseDoubleClick(object sender, MouseEventArgs e) {
            EditFeed();
        }

        private void lb_feeds_KeyDown(object sender, KeyEventArgs e) {
            switch (e.KeyCode) {
                case Keys.F2:
                    EditFeed();
                    break;
                default:
                    break;
            }
        }
        private void lb_feeds_SelectedValueChanged(object sender, EventArgs e) {
            // Returns early when the same feed is reported again, so the grid is not rebound and
            // the handler not attached again for it.
            if (cur_feed == (Feed)lb_feeds.SelectedItem) return;
            cur_feed = (Feed)lb_feeds.SelectedItem;
            if (cur_feed == null) {
                // With no feed the grid is emptied, so delete and copy find no row.
                dg_notifications.SetDGSource<Notification>(null);
                return;
            }
            // Each time a feed is selected, the saved column widths are applied again.
            dg_notifications.SetDGSource(cur_feed.notifications, colWidth);
            // Any add, remove or move in this feed's list marks the settings as changed.
            cur_feed.notifications.ListChanged += notifications_ListChanged;
        }
        /// <summary>
        /// Refreshes the grid's currency manager for the changed list so the rows match it, then
        /// marks the settings changed.
        /// </summary>
        void notifications_ListChanged(object sender, ListChangedEventArgs e) {
            ((CurrencyManager)dg_notifications.BindingContext[sender]).Refresh();
            is_change = true;
        }
        #endregion
        #region notifications
        public void AddNotification() {
            // cur_feed must be set, and b_add_Click checks this. The deadline is now plus
            // def_n_set's delta_days and the clock part of delta_hhmmss. For example, 1 day and
            // 02:30:00 gives a deadline 26.5 hours from now.
            cur_feed.notifications.Add(new Notification() {
                text = " ",
                id_feed = cur_feed.id_feed,
                font = DATA.def_n_set.font,
                color = DATA.def_n_set.color,
                deadline = DateTime.Now.Add(new TimeSpan(DATA.def_n_set.delta_days, DATA.def_n_set.delta_hhmmss.Hour, DATA.def_n_set.delta_hhmmss.Minute, DATA.def_n_set.delta_hhmmss.Second)),
                increment_days = DATA.def_n_set.inc_days,
                increment_hhmmss = DATA.def_n_set.inc_hhmmss,
                ringed = DATA.def_n_set.is_ringed,
                delete_happen = DATA.def_n_set.is_delete,
            });
            // Rebinds the grid and attaches the change handler when the list has just gone from
            // empty to one item. The handler that lb_feeds_SelectedValueChanged attached to the
            // empty list is taken off first, so the list keeps one handler, attached after the
            // grid is bound.
            if (cur_feed.notifications.Count == 1) {
                dg_notifications.SetDGSource(cur_feed.notifications);
                cur_feed.notifications.ListChanged -= notifications_ListChanged;
                cur_feed.notifications.ListChanged += notifications_ListChanged;
            }
        }
        /// <summary>
        /// When is_button is true the current cell follows the moved row: moving row 2 up swaps
        /// rows 1 and 2 and puts the cell on row 1. When it is false the cell stays at the original
        /// index.
        /// </summary>
        void MoveNotification(bool is_button, bool is_up) {
            if (dg_notifications.CurrentCell == null) {
                return;
            }
            // The first row can't go up and the last can't go down. Without these checks Exchange
            // would get an index of -1 or RowCount.
            if (is_up) {
                if (dg_notifications.CurrentCell.RowIndex == 0) {
                    return;
                }
            } else {
                if (dg_notifications.CurrentCell.RowIndex == dg_notifications.RowCount - 1) {
                    return;
                }
            }
            // Row and column are read before the swap, so the current cell can be placed on the
            // same column afterwards.
            int n_cur = dg_notifications.CurrentCell.RowIndex;
            int n_col = dg_notifications.CurrentCell.ColumnIndex;
            if (is_up) {
                cur_feed.notifications.Exchange(n_cur, n_cur - 1);
            } else {
                cur_feed.notifications.Exchange(n_cur, n_cur + 1);
            }
            if (is_button) {
                if (is_up) {
                    n_cur--;
                } else {
                    n_cur++;
                }
            }
            // Keeps the column. Only the row changes, when is_button is true.
            dg_notifications.CurrentCell = dg_notifications[n_col, n_cur];
        }
        void DeleteNotification() {
            if (dg_notifications.CurrentCell == null) {
                return;
            }
            // Rows are collected into a list before any removal, because removing from the bound
            // list changes the grid's rows and SelectedCells. Several selected cells in one row
            // give one entry.
            var ex_rows = dg_notifications.SelectedCells.Cast<DataGridViewCell>().DistinctBy(x => x.OwningRow).Select(x => (Notification)x.OwningRow.DataBoundItem).ToList();
            foreach (var row in ex_rows) {
                // Remove returns false if the item is not in the feed's list. The error is
                // reported and the remaining rows are still removed.
                if (!cur_feed.notifications.Remove(row)) {
                    Raise.Error("There are unknown mystic error!", "Error while deleting!");
                }
            }
            ex_rows.Clear();
        }
        private void b_add_Click(object sender, EventArgs e) {
            // Also reached from Insert in the form's KeyDown, so this check guards the keyboard
            // path as well.
            if (cur_feed == null) {
                MessageBox.Show("Before add a new notification, previously you must change or create feed/category!", "Can't add notification!", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            AddNotification();
        }
        private void b_copy_Click(object sender, EventArgs e) {
            if (dg_notifications.CurrentCell==null)
                return;
            // The copy is appended at the end, and the current cell moves to its first column.
            cur_feed.notifications.Add(new Notification((Notification)dg_notifications.CurrentRow.DataBoundItem));
            // Rows.Count - 1 is the index of the row just appended, because the grid has no
            // new-row line.
            dg_notifications.CurrentCell=dg_notifications[0,dg_notifications.Rows.Count-1];
            dg_notifications.Focus();
        }
        private void b_del_Click(object sender, EventArgs e) {
            DeleteNotification();
        }
        private void b_up_Click(object sender, EventArgs e) {
            MoveNotification(true, true);
        }
        private void b_down_Click(object sender, EventArgs e) {
            MoveNotification(true, false);
        }
        #endregion
        #region save
        /// <summary>
        /// is_change is cleared last, after the defaults and feeds are stored and the main view
        /// redrawn. FormClosing then finds no pending changes.
        /// </summary>
        void SaveAll() {
            // Defaults first, then feeds, then the redraw, so the main view draws the data just
            // stored.
            DATA.SaveDefSet();
            DATA.SaveFeeds(cur_feeds);
            mv.Redraw();
            is_change = false;
        }
        private void b_apply_Click(object sender, EventArgs e) {
            SaveAll();
        }

        
        /// <summary>
        /// SaveAll clears is_change before Close, so FormClosing saves the layout and does not ask.
        /// </summary>
        private void b_save_Click(object sender, EventArgs e) {
            SaveAll();
            this.Close();
        }
        private void b_cancel_Click(object sender, EventArgs e) {
            // Only closes the window. FormClosing decides whether to prompt about unsaved edits.
            this.Close();
        }
        private void UserSettings_FormClosing(object sender, FormClosingEventArgs e) {
            // Window size and column widths are stored on every close attempt, including one the
            // user cancels below.
            SaveUSAppearance();
            if (is_change) {
                switch (MessageBox.Show("Save changes?", "Changes do not save!", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question)) {
                    // Discarding just drops cur_feeds. Only the main view is redrawn.
                    case DialogResult.No:
                        mv.Redraw();
                        e.Cancel = false;
                        break;
                    case DialogResult.Yes:
                        SaveAll();
                        // SaveAll already redraws the main view, and the redraw runs once more
                        // here.
                        mv.Redraw();
                        e.Cancel = false;
                        break;
                    case DialogResult.Cancel:
                        // Keeps the window open with the edits still pending.
                        e.Cancel = true;
                        break;
                }
            } else {
                // With nothing pending the window closes without a prompt.
                e.Cancel = false;
            }
        }
        void SaveUSAppearance() {
            // Builds the width string in the same ";"-terminated form that LoadUSAppearance reads.
            var sb = new StringBuilder();
            // One width per grid column, each followed by ";". With no columns the previous value
            // is kept.
            for (int i = 0; i < dg_notifications.Columns.Count; i++) {
                sb.Append(dg_notifications.Columns[i].Width.ToString()).Append(";");
            }
            if (sb.Length != 0) {
                Program.eltatix_set.us_col_width = sb.ToString();
            }
            sb = new StringBuilder();
            // No trailing ";" here. The split in LoadUSAppearance still yields 5 entries.
            Program.eltatix_set.us_scale = sb.Append(Left).Append(";").Append(Top).Append(";").Append(Width).Append(";").Append(Height).Append(";").Append(splitContainer1.SplitterDistance).ToString();
            Program.eltatix_set.Save();
        }
        #endregion

        /// <summary>
        /// Catches edits typed into existing cells, which add, remove or move no item in the list.
        /// </summary>
        private void dg_notifications_CellValueChanged(object sender, DataGridViewCellEventArgs e) {
            is_change = true;
        }
    }
    public partial class UserSettings : Form {
        /// <summary>
        /// Holds bs, so the binding source is disposed along with the form.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the container's components, then lets the base Form release its controls.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out a tab control with two pages. The first page holds a two-row table: a split
        /// container with the feed list box on the left and the grid on the right, and a row of
        /// buttons below. The grid edits only on F2, has no blank new-row line and selects single
        /// cells. AcceptButton is Apply, so Enter applies the changes, and CancelButton is Cancel.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserSettings));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.b_add_feed = new System.Windows.Forms.Button();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.lb_feeds = new System.Windows.Forms.ListBox();
            this.dg_notifications = new System.Windows.Forms.DataGridView();
            this.b_del_feed = new System.Windows.Forms.Button();
            this.b_apply = new System.Windows.Forms.Button();
            this.b_save = new System.Windows.Forms.Button();
            this.b_copy = new System.Windows.Forms.Button();
            this.b_del = new System.Windows.Forms.Button();
            this.b_up = new System.Windows.Forms.Button();
            this.b_add = new System.Windows.Forms.Button();
            this.b_down = new System.Windows.Forms.Button();
            this.b_cancel = new System.Windows.Forms.Button();
            this.tc = new System.Windows.Forms.TabControl();
            this.tp_notifications = new System.Windows.Forms.TabPage();
            this.tp_userset = new System.Windows.Forms.TabPage();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.gb_def_feeds = new System.Windows.Forms.GroupBox();
            this.gb_main_set = new System.Windows.Forms.GroupBox();
            this.gb_def_notifications = new System.Windows.Forms.GroupBox();
            this.bs = new System.Windows.Forms.BindingSource(this.components);
            this.tableLayoutPanel1.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dg_notifications)).BeginInit();
            this.tc.SuspendLayout();
            this.tp_notifications.SuspendLayout();
            this.tp_userset.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bs)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 13;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 44F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 48F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 47F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 42F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 41F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 37F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 121F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutPanel1.Controls.Add(this.b_add_feed, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.splitContainer1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.b_del_feed, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.b_apply, 11, 1);
            this.tableLayoutPanel1.Controls.Add(this.b_save, 10, 1);
            this.tableLayoutPanel1.Controls.Add(this.b_copy, 4, 1);
            this.tableLayoutPanel1.Controls.Add(this.b_del, 5, 1);
            this.tableLayoutPanel1.Controls.Add(this.b_up, 7, 1);
            this.tableLayoutPanel1.Controls.Add(this.b_add, 3, 1);
            this.tableLayoutPanel1.Controls.Add(this.b_down, 8, 1);
            this.tableLayoutPanel1.Controls.Add(this.b_cancel, 12, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(762, 371);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // b_add_feed
            // 
            this.b_add_feed.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.b_add_feed.Dock = System.Windows.Forms.DockStyle.Fill;
            this.b_add_feed.Image = global::ELTATIX.Properties.Resources.S_PLUS;
            this.b_add_feed.Location = new System.Drawing.Point(3, 345);
            this.b_add_feed.Name = "b_add_feed";
            this.b_add_feed.Size = new System.Drawing.Size(44, 23);
            this.b_add_feed.TabIndex = 5;
            this.b_add_feed.UseVisualStyleBackColor = true;
            this.b_add_feed.Click += new System.EventHandler(this.b_add_feed_Click);
            // 
            // splitContainer1
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.splitContainer1, 14);
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(3, 3);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.lb_feeds);
            this.splitContainer1.Panel1MinSize = 100;
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.dg_notifications);
            this.splitContainer1.Panel2MinSize = 120;
            this.splitContainer1.Size = new System.Drawing.Size(756, 336);
            this.splitContainer1.SplitterDistance = 110;
            this.splitContainer1.TabIndex = 4;
            // 
            // lb_feeds
            // 
            this.lb_feeds.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lb_feeds.FormattingEnabled = true;
            this.lb_feeds.Location = new System.Drawing.Point(0, 0);
            this.lb_feeds.Name = "lb_feeds";
            this.lb_feeds.Size = new System.Drawing.Size(110, 329);
            this.lb_feeds.TabIndex = 0;
            this.lb_feeds.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lb_feeds_MouseDoubleClick);
            this.lb_feeds.SelectedValueChanged += new System.EventHandler(this.lb_feeds_SelectedValueChanged);
            this.lb_feeds.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lb_feeds_KeyDown);
            // 
            // dg_notifications
            // 
            this.dg_notifications.AllowUserToAddRows = false;
            this.dg_notifications.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dg_notifications.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dg_notifications.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnF2;
            this.dg_notifications.Location = new System.Drawing.Point(0, 0);
            this.dg_notifications.Name = "dg_notifications";
            this.dg_notifications.RowHeadersVisible = false;
            this.dg_notifications.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dg_notifications.Size = new System.Drawing.Size(642, 336);
            this.dg_notifications.StandardTab = true;
            this.dg_notifications.TabIndex = 1;
            this.dg_notifications.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dg_notifications_CellValueChanged);
            // 
            // b_del_feed
            // 
            this.b_del_feed.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.b_del_feed.Dock = System.Windows.Forms.DockStyle.Fill;
            this.b_del_feed.Image = global::ELTATIX.Properties.Resources.S_MINUS;
            this.b_del_feed.Location = new System.Drawing.Point(53, 345);
            this.b_del_feed.Name = "b_del_feed";
            this.b_del_feed.Size = new System.Drawing.Size(44, 23);
            this.b_del_feed.TabIndex = 6;
            this.b_del_feed.UseVisualStyleBackColor = true;
            this.b_del_feed.Click += new System.EventHandler(this.b_del_feed_Click);
            // 
            // b_apply
            // 
            this.b_apply.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.b_apply.Dock = System.Windows.Forms.DockStyle.Fill;
            this.b_apply.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.b_apply.Location = new System.Drawing.Point(544, 345);
            this.b_apply.Name = "b_apply";
            this.b_apply.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.b_apply.Size = new System.Drawing.Size(115, 23);
            this.b_apply.TabIndex = 13;
            this.b_apply.Text = "Apply";
            this.b_apply.UseVisualStyleBackColor = true;
            this.b_apply.Click += new System.EventHandler(this.b_apply_Click);
            // 
            // b_save
            // 
            this.b_save.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.b_save.Dock = System.Windows.Forms.DockStyle.Fill;
            this.b_save.FlatAppearance.BorderSize = 0;
            this.b_save.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.b_save.Location = new System.Drawing.Point(444, 345);
            this.b_save.Name = "b_save";
            this.b_save.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.b_save.Size = new System.Drawing.Size(94, 23);
            this.b_save.TabIndex = 12;
            this.b_save.Text = "Save";
            this.b_save.UseVisualStyleBackColor = true;
            this.b_save.Click += new System.EventHandler(this.b_save_Click);
            // 
            // b_copy
            // 
            this.b_copy.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.b_copy.Dock = System.Windows.Forms.DockStyle.Fill;
            this.b_copy.Image = global::ELTATIX.Properties.Resources.Copy;
            this.b_copy.Location = new System.Drawing.Point(195, 345);
            this.b_copy.Name = "b_copy";
            this.b_copy.Size = new System.Drawing.Size(41, 23);
            this.b_copy.TabIndex = 8;
            this.b_copy.UseVisualStyleBackColor = true;
            this.b_copy.Click += new System.EventHandler(this.b_copy_Click);
            // 
            // b_del
            // 
            this.b_del.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.b_del.Dock = System.Windows.Forms.DockStyle.Fill;
            this.b_del.Image = global::ELTATIX.Properties.Resources.S_MINUS1;
            this.b_del.Location = new System.Drawing.Point(242, 345);
            this.b_del.Name = "b_del";
            this.b_del.Size = new System.Drawing.Size(36, 23);
            this.b_del.TabIndex = 9;
            this.b_del.UseVisualStyleBackColor = true;
            this.b_del.Click += new System.EventHandler(this.b_del_Click);
            // 
            // b_up
            // 
            this.b_up.BackgroundImage = global::ELTATIX.Properties.Resources.arrows_UP;
            this.b_up.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.b_up.Dock = System.Windows.Forms.DockStyle.Fill;
            this.b_up.Location = new System.Drawing.Point(313, 345);
            this.b_up.Name = "b_up";
            this.b_up.Size = new System.Drawing.Size(35, 23);
            this.b_up.TabIndex = 10;
            this.b_up.UseVisualStyleBackColor = true;
            this.b_up.Click += new System.EventHandler(this.b_up_Click);
            // 
            // b_add
            // 
            this.b_add.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.b_add.Dock = System.Windows.Forms.DockStyle.Fill;
            this.b_add.Image = global::ELTATIX.Properties.Resources.S_PLUS;
            this.b_add.Location = new System.Drawing.Point(147, 345);
            this.b_add.Name = "b_add";
            this.b_add.Size = new System.Drawing.Size(42, 23);
            this.b_add.TabIndex = 7;
            this.b_add.UseVisualStyleBackColor = true;
            this.b_add.Click += new System.EventHandler(this.b_add_Click);
            // 
            // b_down
            // 
            this.b_down.BackgroundImage = global::ELTATIX.Properties.Resources.arrows_DOWN;
            this.b_down.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.b_down.Dock = System.Windows.Forms.DockStyle.Fill;
            this.b_down.Location = new System.Drawing.Point(354, 345);
            this.b_down.Name = "b_down";
            this.b_down.Size = new System.Drawing.Size(31, 23);
            this.b_down.TabIndex = 11;
            this.b_down.UseVisualStyleBackColor = true;
            this.b_down.Click += new System.EventHandler(this.b_down_Click);
            // 
            // b_cancel
            // 
            this.b_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.b_cancel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.b_cancel.Location = new System.Drawing.Point(665, 345);
            this.b_cancel.Name = "b_cancel";
            this.b_cancel.Size = new System.Drawing.Size(94, 23);
            this.b_cancel.TabIndex = 14;
            this.b_cancel.Text = "Cancel";
            this.b_cancel.UseVisualStyleBackColor = true;
            this.b_cancel.Click += new System.EventHandler(this.b_cancel_Click);
            // 
            // tc
            // 
            this.tc.Controls.Add(this.tp_notifications);
            this.tc.Controls.Add(this.tp_userset);
            this.tc.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tc.Location = new System.Drawing.Point(0, 0);
            this.tc.Name = "tc";
            this.tc.SelectedIndex = 0;
            this.tc.Size = new System.Drawing.Size(776, 403);
            this.tc.TabIndex = 2;
            // 
            // tp_notifications
            // 
            this.tp_notifications.Controls.Add(this.tableLayoutPanel1);
            this.tp_notifications.Location = new System.Drawing.Point(4, 22);
            this.tp_notifications.Name = "tp_notifications";
            this.tp_notifications.Padding = new System.Windows.Forms.Padding(3);
            this.tp_notifications.Size = new System.Drawing.Size(768, 377);
            this.tp_notifications.TabIndex = 0;
            this.tp_notifications.Text = "Cобытия";
            this.tp_notifications.UseVisualStyleBackColor = true;
            // 
            // tp_userset
            // 
            this.tp_userset.Controls.Add(this.flowLayoutPanel1);
            this.tp_userset.Location = new System.Drawing.Point(4, 22);
            this.tp_userset.Name = "tp_userset";
            this.tp_userset.Padding = new System.Windows.Forms.Padding(3);
            this.tp_userset.Size = new System.Drawing.Size(768, 377);
            this.tp_userset.TabIndex = 1;
            this.tp_userset.Text = "Общие настройки";
            this.tp_userset.UseVisualStyleBackColor = true;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoScroll = true;
            this.flowLayoutPanel1.Controls.Add(this.gb_def_feeds);
            this.flowLayoutPanel1.Controls.Add(this.gb_main_set);
            this.flowLayoutPanel1.Controls.Add(this.gb_def_notifications);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(3, 3);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(762, 371);
            this.flowLayoutPanel1.TabIndex = 4;
            // 
            // gb_def_feeds
            // 
            this.gb_def_feeds.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gb_def_feeds.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.gb_def_feeds.Location = new System.Drawing.Point(3, 3);
            this.gb_def_feeds.Name = "gb_def_feeds";
            this.gb_def_feeds.Size = new System.Drawing.Size(357, 0);
            this.gb_def_feeds.TabIndex = 3;
            this.gb_def_feeds.TabStop = false;
            this.gb_def_feeds.Text = "Значения по умолчанию для новых категорий";
            // 
            // gb_main_set
            // 
            this.gb_main_set.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gb_main_set.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.gb_main_set.Location = new System.Drawing.Point(366, 3);
            this.gb_main_set.Name = "gb_main_set";
            this.gb_main_set.Size = new System.Drawing.Size(377, 0);
            this.gb_main_set.TabIndex = 3;
            this.gb_main_set.TabStop = false;
            this.gb_main_set.Text = "Общие значения";
            // 
            // gb_def_notifications
            // 
            this.gb_def_notifications.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gb_def_notifications.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.gb_def_notifications.Location = new System.Drawing.Point(3, 9);
            this.gb_def_notifications.Name = "gb_def_notifications";
            this.gb_def_notifications.Size = new System.Drawing.Size(382, 0);
            this.gb_def_notifications.TabIndex = 2;
            this.gb_def_notifications.TabStop = false;
            this.gb_def_notifications.Text = "Значения по умолчанию для новых событий";
            // 
            // UserSettings
            // 
            this.AcceptButton = this.b_apply;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.b_cancel;
            this.ClientSize = new System.Drawing.Size(776, 403);
            this.Controls.Add(this.tc);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(780, 430);
            this.Name = "UserSettings";
            this.Text = "User settings";
            this.Load += new System.EventHandler(this.UserSettings_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.UserSettings_FormClosing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.UserSettings_KeyDown);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dg_notifications)).EndInit();
            this.tc.ResumeLayout(false);
            this.tp_notifications.ResumeLayout(false);
            this.tp_userset.ResumeLayout(false);
            this.flowLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bs)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Two rows and 13 columns. The percent column between the move buttons and Save takes the
        /// spare width.
        /// </summary>
        private TableLayoutPanel tableLayoutPanel1;
        /// <summary>
        /// Bound through SetDGSource to the selected feed's notification list.
        /// </summary>
        private DataGridView dg_notifications;
        private TabControl tc;
        private TabPage tp_notifications;
        private TabPage tp_userset;
        private SplitContainer splitContainer1;
        private Button b_add_feed;
        private Button b_del_feed;
        private Button b_apply;
        private Button b_save;
        private Button b_copy;
        private Button b_del;
        private Button b_up;
        private Button b_add;
        private Button b_down;
        private Button b_cancel;
        ColorTextBox tc_def_color_feed;
        FontTextBox tf_def_font;
        FontTextBox tf_def_font_feed;
        ColorTextBox tc_def_color;
        private GroupBox gb_def_notifications;
        private GroupBox gb_def_feeds;
        /// <summary>
        /// Shows feed names from cur_feeds with id_feed as its value. Its selection sets cur_feed.
        /// </summary>
        private ListBox lb_feeds;
        ColorTextBox cb_maincolor;
        private GroupBox gb_main_set;
        private FlowLayoutPanel flowLayoutPanel1;
        /// <summary>
        /// Holds the form itself as its only item, so controls can bind to is_change.
        /// </summary>
        BindingSource bs;
    }
}
