/*
 * Describes one timed message as it is shown and edited in a grid and stored in XML. Font and
 * colour are stored in serializable forms and reach the grid through XmlIgnore wrappers that
 * convert on every get and set. Only properties with DisplayName become grid columns, so the ids
 * and the raw font and colour stay hidden.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Xml.Serialization;
using Grid.Extensions;
using System.Windows.Forms;

namespace ELTATIX.Domains
{
    public class Notification
    {
        public int id_feed { get; set; }
        public int id_notification { get; set; }
        public int id_global { get; set; }
        //******************************
        [DisplayName("Сообщение")]
        public string text { get; set; }

        [Browsable(false)]
        public SerializableFont font { get; set; }
        
        [XmlIgnore]
        [DisplayName("Шрифт")]
        public Font font_disp
        {
            get { return font.ToFont(); }
            set { font = new SerializableFont(value); }
        }

        [Browsable(false)]
        public int color { get; set; }

        [DisplayName("Цвет")]
        [XmlIgnore]
        public System.Drawing.Color color_disp
        {
            // Win32 colours hold only red, green and blue, e.g. Color.Red becomes 255 (0x0000FF);
            // any alpha is lost, and FromWin32 returns an opaque colour.
            get { return ColorTranslator.FromWin32(color); }
            set { color = ColorTranslator.ToWin32(value); }
        }

        [DisplayName("Время")]
        [DateTimeFormat(Format = DateTimePickerFormat.Custom, CustomFormat = "dd.MM.yyyy HH:mm")]
        public DateTime deadline { get; set; }

        /// <summary>
        /// Gives the grid's numeric column a range of -100 to 100; int columns without this
        /// attribute get 0 to 100.
        /// </summary>
        [NumericFormat(MinValue = -100, MaxValue = 100)]
        [DisplayName("Период по дням ")]
        public int increment_days { get; set; }

        [DateTimeFormat(Format = DateTimePickerFormat.Time)]
         [DisplayName("Период по HH:mm")]
        public DateTime increment_hhmmss { get; set; }

        [DisplayName("Оповещать")]
        public Boolean ringed { get; set; }

        [DisplayName("Удалять")]
        public Boolean delete_happen { get; set; }
        public Notification() { }

        /// <summary>
        /// Copies every field except id_notification and id_global, which keep 0 in the new object.
        /// </summary>
        public Notification(Notification n_notif)
        {
            this.text = n_notif.text;
            this.id_feed = n_notif.id_feed;
            this.font = n_notif.font;
            this.color = n_notif.color;
            this.deadline = n_notif.deadline;
            this.increment_days = n_notif.increment_days;
            this.increment_hhmmss = n_notif.increment_hhmmss;
            this.ringed = n_notif.ringed;
            this.delete_happen = n_notif.delete_happen;
        }
    }
}
