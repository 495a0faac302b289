/*
 * Holds two static helpers: one rewrites the connection string in an XML configuration file and
 * reopens that file for reading, the other turns a target DateTime into a countdown phrase.
 * GetText picks each word form through GetSuffix, which maps a count to index 0, 1 or 2 of the
 * parallel word arrays.
 */
namespace ELTATIX {
    using System;
    using System.Text;
    using System.Xml;
    using System.Xml.Serialization;

    class Controller
    {
        private static string s_time_over = "Time is over!";
        /// <summary>
        /// Each word array is indexed by GetSuffix: slot 0 for counts ending in 1 except teens,
        /// slot 1 for endings 2 to 4, slot 2 for the rest.
        /// </summary>
        private static string[] lefts   = { "Left", "Left", "Left" };
        private static string[] passed  = { "Passed", "Passed", "Passed" };
        private static string[] days    = { "day", "days", "days" };
        private static string[] hours   = { "hour", "hours", "hours" };
        private static string[] minutes = { "minute", "minutes", "minutes" };

        /// <summary>
        /// Only the children of the root's first child are searched, and each of them needs a name
        /// attribute; the file is saved in place before a new reader over it is returned.
        /// </summary>
        public static XmlTextReader InsertConnStr(string xml_cfg, string connection_str)
        {
            XmlDocument xd = new XmlDocument();
            xd.XmlResolver = null;
            xd.Load(xml_cfg);
            foreach (XmlNode xn in xd.DocumentElement.ChildNodes[0].ChildNodes)
                if (xn.Attributes["name"].Value == "connection.connection_string")
                {
                    xn.ChildNodes[0].Value = connection_str;
                    break;
                }
            xd.Save(xml_cfg);
            XmlTextReader reader = new XmlTextReader(xml_cfg);
            reader.XmlResolver = null;
            return reader;
        }

        /// <summary>
        /// Worked: 21 gives 0; 11 and 14 give 2 because the tens digit is 1; 3 gives 1; 0 and 25
        /// give 2. Negative counts use their absolute value.
        /// </summary>
        private static int GetSuffix(int x)
        {
            int last_num = Math.Abs(x) % 10;
            int last_num2 = (Math.Abs(x) / 10) % 10;
            if (last_num2 != 1 && last_num == 1)
                return 0;
            if (last_num2 == 1)
                return 2;
            if (last_num == 2 || last_num == 3 || last_num == 4)  //нет, ну а что делать, если в русском языке сплошные исключения?!)
                return 1;
            return 2;
        }

        public static string GetText(DateTime dt, ref bool hm)
        {
            hm = false;
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            TimeSpan ts = dt - DateTime.Now;
            // Convert.ToInt32 rounds TotalDays to the nearest whole number, so a gap under half a
            // day gives 0 and shows hours and minutes, e.g. 5 h 30 m gives "Left 5 hours 30
            // minutes" with hm set to true.
            int dd = Convert.ToInt32(ts.TotalDays);
            if (dd == 0)
            {
                // A target that has passed, or one at exactly midnight, counts as over.
                if (dt < DateTime.Now || dt.TimeOfDay.TotalSeconds == 0)
                    sb.Append(Controller.s_time_over);
                else
                {
                    sb.Append(Controller.lefts[Controller.GetSuffix(ts.Hours)]).
                        Append(" ").
                        Append(ts.Hours).
                        Append(" ").
                        Append(Controller.hours[Controller.GetSuffix(ts.Hours)]).
                        Append(" ").
                        Append(ts.Minutes).
                        Append(" ").
                        Append(Controller.minutes[Controller.GetSuffix(ts.Minutes)]);
                    hm = true;
                }
            }
            else
            {
                if (dd > 0)
                    sb.Append(Controller.lefts[Controller.GetSuffix(dd)]);
                else
                    sb.Append(Controller.passed[Controller.GetSuffix(dd)]);
                // The sign only chooses between Left and Passed, so the printed day count is
                // always non-negative.
                dd = Math.Abs(dd);
                sb.Append(" ").
                    Append(dd).
                    Append(" ").
                    Append(Controller.days[Controller.GetSuffix(dd)]);
            }
            return sb.ToString();
        }
    }
}
