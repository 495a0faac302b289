using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ELTATIX.Domains;
using Xunit;

// DATA and the settings are static, and Windows Forms wants one thread at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ELTATIX.Tests
{
    /// <summary>
    /// Runs each test in an empty working folder, where DATA reads and writes its files, with the
    /// built-in defaults loaded as Program.Main loads them.
    /// </summary>
    public abstract class ProgramFixture : IDisposable
    {
        readonly string old_dir = Environment.CurrentDirectory;
        protected readonly string dir = Path.Combine(Path.GetTempPath(), "eltatix-" + Guid.NewGuid().ToString("N"));

        protected ProgramFixture()
        {
            Directory.CreateDirectory(dir);
            Environment.CurrentDirectory = dir;
            DATA.LoadDefSet();
            DATA.LoadFeeds();
        }

        public void Dispose()
        {
            Environment.CurrentDirectory = old_dir;
            Directory.Delete(dir, true);
        }

        protected static Notification Note(string text, TimeSpan from_now)
        {
            return new Notification {
                text = text, font_disp = new Font(FontFamily.GenericSansSerif, 10), color_disp = Color.Blue,
                deadline = DateTime.Now + from_now, increment_hhmmss = DateTime.Today };
        }

        protected static Feed NewFeed(int id, string name, int position, params Notification[] notifications)
        {
            return new Feed {
                id_feed = id, name = name, position = position, font_disp = new Font(FontFamily.GenericSerif, 12, FontStyle.Bold),
                color_disp = Color.Yellow, notifications = new BindingList<Notification>(notifications.ToList()) };
        }

        protected static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// Pumps the message loop until done holds or the time is up.
        /// </summary>
        protected static void Pump(Func<bool> done, int ms)
        {
            var sw = Stopwatch.StartNew();
            while (!done() && sw.ElapsedMilliseconds < ms)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }
    }
}
