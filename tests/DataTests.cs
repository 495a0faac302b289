/*
 * Checks the persistence in DATA and Serializator and the text and config helpers in Controller,
 * each test inheriting ProgramFixture. The feed tests build data with Note and NewFeed, write it
 * to a file or to bytes and compare what comes back. The settings tests cover the fallback to
 * built-in defaults and a save followed by a load. The GetText tests trace the day, hour and
 * minute wording and the hm flag, and the last test edits a config file through InsertConnStr.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Xml;
using ELTATIX.Domains;
using Xunit;

namespace ELTATIX.Tests
{
    public class DataTests : ProgramFixture
    {
        /// <summary>
        /// Compares the names of all feeds, but fonts, colour and the first notification of the
        /// first feed only.
        /// </summary>
        static void AssertSameFeeds(List<Feed> expected, List<Feed> actual)
        {
            Assert.Equal(expected.Select(f => f.name), actual.Select(f => f.name));
            Assert.Equal(expected[0].font_disp, actual[0].font_disp);
            Assert.Equal(expected[0].color, actual[0].color);
            var n0 = expected[0].notifications[0];
            var n1 = actual[0].notifications[0];
            Assert.Equal(n0.text, n1.text);
            Assert.Equal(n0.deadline, n1.deadline);
            Assert.Equal(n0.font_disp, n1.font_disp);
            // Style is checked on its own, so a lost italic or underline is named in the failure.
            Assert.Equal(n0.font_disp.Style, n1.font_disp.Style);
        }

        [Fact]
        public void Feeds_with_notifications_and_fonts_survive_a_file_and_a_byte_round_trip()
        {
            var n = Note("Call", TimeSpan.FromHours(3));
            // A pixel unit and a non-default charset check that the serialized font keeps more
            // than family, size and style.
            n.font_disp = new Font(FontFamily.GenericMonospace, 9.5f, FontStyle.Italic | FontStyle.Underline, GraphicsUnit.Pixel, 204);
            var feeds = new List<Feed> { NewFeed(1, "Work", 0, n, Note("Mail", TimeSpan.FromDays(1))), NewFeed(2, "Home", 1) };

            feeds.ModelToFile("feeds.xml");
            AssertSameFeeds(feeds, Serializator.FromFileToModel<List<Feed>>("feeds.xml"));
            var back = feeds.ModelToBytes().FromBytesToModel<List<Feed>>();
            AssertSameFeeds(feeds, back);
            Assert.Equal(GraphicsUnit.Pixel, back[0].notifications[0].font_disp.Unit);
            Assert.Equal(204, back[0].notifications[0].font_disp.GdiCharSet);
        }

        [Fact]
        public void LoadDefSet_falls_back_to_the_built_in_defaults_and_writes_them()
        {
            // The fixture started in an empty folder.
            Assert.True(File.Exists("localcfg.xml"));
            Assert.Equal(10, DATA.def_f_set.period);
            // Colours are compared through ToArgb, since a named colour does not equal an unnamed
            // one read back with the same ARGB.
            Assert.Equal(Color.Aquamarine.ToArgb(), DATA.main_set.main_color_disp.ToArgb());
            Assert.Equal(18, DATA.def_n_set.time_over_font_disp.Size);
            Assert.True(DATA.def_n_set.is_ringed);

            // Truncated XML: loading must fail to parse it, restore the defaults over the changed
            // period and write them back to the file.
            File.WriteAllText("localcfg.xml", "<DefaultSettings><def_f_set>");
            DATA.def_f_set.period = 42;
            DATA.LoadDefSet();
            Assert.Equal(10, DATA.def_f_set.period);
            Assert.Equal(10, Serializator.FromFileToModel<DefaultSettings>("localcfg.xml").def_f_set.period);
        }

        [Fact]
        public void LoadDefSet_reads_back_what_SaveDefSet_wrote()
        {
            DATA.def_f_set.period = 25;
            DATA.def_n_set.time_over_color_disp = Color.Green;
            DATA.main_set.main_color_disp = Color.Navy;
            DATA.SaveDefSet();
            // Nulling these proves LoadDefSet sets new objects rather than leaving the old ones in
            // place.
            DATA.def_f_set = null;
            DATA.main_set = null;

            DATA.LoadDefSet();
            Assert.Equal(25, DATA.def_f_set.period);
            Assert.Equal(Color.Green.ToArgb(), DATA.def_n_set.time_over_color_disp.ToArgb());
            Assert.Equal(Color.Navy.ToArgb(), DATA.main_set.main_color_disp.ToArgb());
        }

        [Fact]
        public void LoadFeeds_starts_empty_without_a_file_and_reads_back_SaveFeeds()
        {
            Assert.Empty(DATA.feeds);
            // With no events file, reading gives an empty list rather than throwing.
            Assert.Empty(Serializator.FromFileToModel<List<Feed>>("events.xml"));

            DATA.SaveFeeds(new System.ComponentModel.BindingList<Feed> { NewFeed(7, "Work", 0, Note("Call", TimeSpan.FromHours(1))) });
            DATA.feeds = null;
            DATA.LoadFeeds();
            Assert.Equal("Call", DATA.feeds.Single().notifications.Single().text);
        }

        /// <summary>
        /// The extra hour keeps the count off a day boundary: 1 day and 1 hour reads "Left 1 day",
        /// 11 days uses the plural, and 2 days back reads "Passed 2 days"; counting in days clears
        /// hm.
        /// </summary>
        [Theory]
        [InlineData(2, 0, "Left 2 days")]
        [InlineData(1, 1, "Left 1 day")]
        [InlineData(11, 1, "Left 11 days")]
        [InlineData(-2, 0, "Passed 2 days")]
        public void GetText_counts_whole_days_with_the_word_form_of_the_count(int days, int hours, string text)
        {
            bool hm = true;
            Assert.Equal(text, Controller.GetText(DateTime.Now.AddDays(days).AddHours(hours), ref hm));
            Assert.False(hm);
        }

        [Fact]
        public void GetText_shows_hours_and_minutes_within_half_a_day_and_then_time_over()
        {
            bool hm = false;
            string text = Controller.GetText(DateTime.Now.AddHours(3), ref hm);
            // Whole minutes are counted down from slightly under 3 h, so the result depends on the
            // time between the two Now calls.
            Assert.Contains(text, new[] { "Left 2 hours 59 minutes", "Left 2 hours 58 minutes" });
            Assert.True(hm);
            // 60.5 minutes reads as 1 hour 0 minutes, with the half minute dropped.
            Assert.Equal("Left 1 hour 0 minutes", Controller.GetText(DateTime.Now.AddMinutes(60.5), ref hm));

            Assert.Equal("Time is over!", Controller.GetText(DateTime.Now.AddHours(-1), ref hm));
            Assert.False(hm);
            // Just under half a day ahead and ago; one of the two crosses midnight at any hour but noon.
            Assert.StartsWith("Left 11 hours", Controller.GetText(DateTime.Now.AddMinutes(719), ref hm));
            Assert.Equal("Time is over!", Controller.GetText(DateTime.Now.AddMinutes(-719), ref hm));
        }

        [Fact]
        public void InsertConnStr_replaces_the_named_value_and_saves_the_file()
        {
            File.WriteAllText("app.config",
                "<configuration><settings>" +
                "<property name=\"dialect\">sql</property>" +
                "<property name=\"connection.connection_string\">old</property>" +
                "</settings></configuration>");

            // The returned reader holds the changed document, and the file itself is rewritten
            // too.
            using (XmlReader reader = Controller.InsertConnStr("app.config", "Data Source=here"))
            {
                var doc = new XmlDocument();
                doc.Load(reader);
                Assert.Equal("Data Source=here", doc.SelectSingleNode("//property[@name='connection.connection_string']").InnerText);
                // Only the property named connection.connection_string changes; other properties
                // keep their values.
                Assert.Equal("sql", doc.SelectSingleNode("//property[@name='dialect']").InnerText);
            }
            Assert.Contains("Data Source=here", File.ReadAllText("app.config"));
        }
    }
}
