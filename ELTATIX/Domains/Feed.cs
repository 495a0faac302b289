namespace ELTATIX.Domains {
    using System.Windows.Forms;
    using System.Drawing;
    using System.Xml.Serialization;
    using System.ComponentModel;

    /// <summary>
    /// Класс предназначен для хранения категории новостей
    /// </summary>
    public class Feed
    {
        /// <summary>
        /// Идентификатор категории
        /// </summary>
        public int id_feed { get; set; }

        /// <summary>
        /// Идентификатор - индикатор того, что это новая категория
        /// </summary>
        public int id_global { get; set; }

        /// <summary>
        /// Имя категории
        /// </summary>
        [DisplayName("Категория")]
        public string name { get; set; }

        /// <summary>
        /// Шрифт категории (пригодный для сериализации)
        /// </summary>
        [Browsable(false)]
        public SerializableFont font { get; set; }

        /// <summary>
        /// Шрифт категории (пригодный для дисплея)
        /// </summary>
        [XmlIgnore]
        [DisplayName("Шрифт категории")]
        public Font font_disp
        {
            // Each set builds a new SerializableFont. Only font goes to XML.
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
        [DisplayName("Цвет фона кнопки категории")]
        public Color color_disp
        {
            // color keeps the Win32 RGB value without alpha. For example, Color.Blue is stored as
            // 16711680 (0xFF0000).
            set { color = ColorTranslator.ToWin32(value); }
            get { return ColorTranslator.FromWin32(color); }
        }

        /// <summary>
        /// Положение кнопки на панели кнопок
        /// </summary>
        public int position { get; set; }

        /// <summary>
        /// Список новостей
        /// </summary>
        public BindingList<Notification> notifications;
    }
}
