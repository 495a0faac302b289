namespace ELTATIX.Domains {
    using System;
    using System.Windows.Forms;
    using System.ComponentModel;
    using Grid.Extensions;
    using System.Xml.Serialization;
    using System.Drawing;

    /// <summary>
    /// Класс для хранения настроек по умолчанию для новостей
    /// (если указывать общие настройки на новости, то ничего указывать для каждой отдельной новости не нужно будет)
    /// </summary>
    public class DefNotifiesSet
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        public DefNotifiesSet()
        {

        }

        /// <summary>
        /// Шрифт текста новости (пригодная для сериализации)
        /// </summary>
        [Browsable(false)]
        public SerializableFont font { get; set; }

        /// <summary>
        /// Шрифт текста новости (пригодная для дисплея)
        /// </summary>
        [DisplayName("Шрифт текста события")]
        [XmlIgnore]
        public Font font_disp
        {
            // Each set makes a new SerializableFont. Only font is written to XML.
            set { font = new SerializableFont(value); }
            // font must be set before this is read, because the getter calls ToFont on it.
            get { return font.ToFont(); }
        }
        /// <summary>
        /// Цвет текста (пригодный для сериализации)
        /// </summary>
        [Browsable(false)]
        public int color { get; set; }

        /// <summary>
        /// Цвет текста (пригодный для дисплея)
        /// </summary>
        [XmlIgnore]
        [DisplayName("Цвет нового сообщения")]
        public Color color_disp
        {
            // color keeps the Win32 RGB value, so alpha is dropped. For example, Color.Green is
            // stored as 32768 (0x008000).
            set { color = ColorTranslator.ToWin32(value); }
            get { return ColorTranslator.FromWin32(color); }
        }
        /// <summary>
        /// Изначальное смещение (для отчетов)
        /// </summary>
        [DisplayName("Дата (смещение в днях)")]
        public int delta_days { get; set; }

        /// <summary>
        /// Изначальное смещение (для отчетов)
        /// </summary>
        [DisplayName("Дата (смещение в HH:mm:ss)"), DateTimeFormat(Format = DateTimePickerFormat.Time)]
        public DateTime delta_hhmmss { get; set; }

        /// <summary>
        /// Инкремент дней
        /// </summary>
        [DisplayName("Период (в днях)")]
        public int  inc_days { get; set; }

        /// <summary>
        /// Инкремент времени
        /// </summary>
        [DisplayName("Период (в HH:mm:ss)"), DateTimeFormat(Format = DateTimePickerFormat.Time)]
        public DateTime inc_hhmmss { get; set; }

        /// <summary>
        /// Признак того, что при наступлении события нужно уведомлять пользователя
        /// </summary>
        [DisplayName("Отображать оповещение по наступлению события")]
        public bool is_ringed { get; set; }

        /// <summary>
        /// Признак того, что при наступлении события оповещение должно быть удалено
        /// </summary>
        [DisplayName("Удалять сообщение по наступлению события")]
        public bool is_delete { get; set; }

        /// <summary>
        /// Шрифт наступившего новостного сообщения (пригодный для сериализации)
        /// </summary>
        [Browsable(false)]
        public SerializableFont time_over_font{ get; set; }

        /// <summary>
        /// Display pair for the font of an event that has already come. Only time_over_font is
        /// written to XML.
        /// </summary>
        [DisplayName("Шрифт наступившего события")]
        [XmlIgnore]
        public Font time_over_font_disp
        {
            set { time_over_font = new SerializableFont(value); }
            // time_over_font must be set before this is read, because the getter calls ToFont on
            // it.
            get { return time_over_font.ToFont(); }
        }
        
        /// <summary>
        /// Цвет наступившего сообщения (пригодный для сериализации)
        /// </summary>
        [Browsable(false)]
        public int time_over_color { get; set; }

        [DisplayName("Цвет наступившего события")]
        [XmlIgnore]
        public Color time_over_color_disp
        {
            // Stored as a Win32 RGB int like color, so a semi-transparent color comes back opaque.
            set { time_over_color = ColorTranslator.ToWin32(value); }
            get { return ColorTranslator.FromWin32(time_over_color); }
        }
    }
}
