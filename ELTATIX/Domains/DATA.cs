/*
 * Keeps the app's settings and feed list in static fields and moves them to and from two XML files
 * through Serializator. LoadDefSet and LoadFeeds read the files. When a read fails for any reason,
 * they replace the data with defaults and write those out at once, so the next start finds a
 * readable file. SaveDefSet also syncs the per-user Windows Run entry with main_set.Autorun before
 * writing. The fields stay null until the load methods run, so call those first, before any code
 * reads a field or calls a save.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ELTATIX.Properties;
using Microsoft.Win32;
using ELTATIX;
using ELTATIX.Services;

namespace ELTATIX.Domains
{
    /// <summary>
    /// Static holder for the default settings and the message groups. Every part of the app reads
    /// these fields, and they are filled from XML files named in Program.eltatix_set.
    /// </summary>
    public class DATA
    {
        public static DefNotifiesSet def_n_set;
        public static DefFeedsSet def_f_set;
        public static MainSet main_set;
        public static List<Feed> feeds { get; set; }
        //********************************************************************

        // Default settings operations
        /************************************************************/
        public static void LoadDefSet()
        {
            try
            {
                DefaultSettings def_set = Serializator.FromFileToModel<DefaultSettings>(Program.eltatix_set.localset_name);
                def_n_set = def_set.def_n_set;
                def_f_set = def_set.def_f_set;
                main_set = def_set.main_set;
            }
            catch
            {
                // DateTime.Today has a 00:00:00 time part, so delta_hhmmss and inc_hhmmss start at
                // midnight of the current day.
                DateTime date = DateTime.Today;

                def_f_set = new DefFeedsSet();
                def_f_set.color = System.Drawing.ColorTranslator.ToWin32(System.Drawing.Color.Aqua);
                def_f_set.font = new SerializableFont(new Font("Arial",12));
                def_f_set.period = 10;

                def_n_set = new DefNotifiesSet();
                def_n_set.color = System.Drawing.ColorTranslator.ToWin32(System.Drawing.Color.Black);
                def_n_set.delta_days = 0;
                def_n_set.delta_hhmmss = date;
                def_n_set.font = new SerializableFont(new Font("Arial", 12));
                def_n_set.is_delete = false;
                def_n_set.is_ringed = true;
                def_n_set.inc_days = 0;
                def_n_set.inc_hhmmss = date;
                def_n_set.time_over_color = System.Drawing.ColorTranslator.ToWin32(System.Drawing.Color.Red);
                def_n_set.time_over_font = new SerializableFont(new Font("Arial", 18));

                main_set = new MainSet();
                main_set.main_color = System.Drawing.ColorTranslator.ToWin32(System.Drawing.Color.Aquamarine);
                // Writing the defaults through SaveDefSet also applies main_set.Autorun to the
                // registry, even on this first run.
                SaveDefSet();
            }
        }

        public static void SaveDefSet()
        {
            DefaultSettings def_set = new DefaultSettings(def_f_set,def_n_set,main_set);
            // The registry is changed before the file is written, so a failing write still leaves
            // the Run entry updated; main_set must be non-null here.
            SetAutostart(main_set.Autorun);
            def_set.ModelToFile<DefaultSettings>(Program.eltatix_set.localset_name);
        }

        /// <summary>
        /// Adds or removes a value named after the product under
        /// HKCU\Software\Microsoft\Windows\CurrentVersion\Run that holds the executable path. It
        /// returns false only when adding fails. A failed removal, such as a missing value or Run
        /// key, still returns true.
        /// </summary>
        private static bool SetAutostart(bool autostart)
        {
            using (RegistryKey key = Registry.CurrentUser)
            {
                RegistryKey regKey = key.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run", true);
                if (autostart)
                {
                    try { regKey.SetValue(Application.ProductName, Application.ExecutablePath); }
                    catch { regKey?.Close(); return false; }
                }
                else
                {
                    try { regKey.DeleteValue(Application.ProductName); }
                    catch { regKey?.Close(); return true; }
                }
                regKey.Close();
            }
            return true;
        }
        //********************************************************************

        // Events operations
        /************************************************************/
        public static void LoadFeeds()
        {
            try
            {
                feeds = Serializator.FromFileToModel<List<Feed>>(Program.eltatix_set.eventsset_name);
            }
            catch
            {
                // A missing or unreadable events file is overwritten at once with an empty list,
                // so its old contents are lost.
                feeds = new List<Feed>();
                feeds.ModelToFile(Program.eltatix_set.eventsset_name);
            }
        }

        public static void SaveFeeds(BindingList<Feed> n_feeds)
        {
            // The bound list is copied into a List<Feed>, because that is the type LoadFeeds reads
            // back. The file is then read back, so feeds holds its own objects and later edits to
            // the caller's feeds reach it only through the next save.
            feeds = n_feeds.ToList<Feed>();
            feeds.ModelToFile(Program.eltatix_set.eventsset_name);
            feeds = Serializator.FromFileToModel<List<Feed>>(Program.eltatix_set.eventsset_name);
        }
        //********************************************************************
    }
}
