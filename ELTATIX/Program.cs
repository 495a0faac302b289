using System;
using System.Configuration;
using System.Windows.Forms;
using ELTATIX.Domains;
using ELTATIX.Views;

namespace ELTATIX
{
    static class Program
    {
        /// <summary>
        /// The user settings: file names of the defaults and the events, the settings window's
        /// layout and the last selected feed.
        /// </summary>
        public static Properties.Settings eltatix_set = Properties.Settings.Default;

        static Program()
        {
            // Mono's settings provider saves a value that still holds its default as empty, which
            // the next start would read; once set, each value is saved as it is.
            foreach (SettingsProperty p in eltatix_set.Properties)
                eltatix_set[p.Name] = eltatix_set[p.Name];
        }

        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            DATA.LoadDefSet();
            DATA.LoadFeeds();
            Application.Run(new MainView());
        }
    }
}
