namespace ELTATIX.Domains {
    using System.Windows.Forms;
    using System.ComponentModel;
    using System.Xml.Serialization;
    using System.Drawing;

    /// <summary>
    /// Класс для хранения настроек по умолчанию для категорий новостей
    /// </summary>
    public class DefFeedsSet
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        public DefFeedsSet()
        {

        }

        /// <summary>
        /// Шрифт текста кнопки категории (пригодная для дисплея)
        /// </summary>
        [Browsable(false)]
        public SerializableFont font { get; set; }

        [DisplayName("Шрифт текста кнопки категории")]
        [XmlIgnore]
        public Font font_disp
        {
            // Only font goes to XML. This pair is for display.
            set { font = new SerializableFont(value); }
            // font must be set before this is read, because the getter calls ToFont on it.
            get { return font.ToFont(); }
        }
        /// <summary>
        /// Цвет кнопки категории (в хвосте для удобства сериализации)
        /// </summary>
        [Browsable(false)]
        public int color;

        /// <summary>
        /// Цвет кнопки категории (пригодный для дисплея)
        /// </summary>
        [DisplayName("Цвет кнопки категории")]
        [XmlIgnore]
        public Color color_disp
        {
            // color holds a Win32 RGB value without alpha. For example, Color.Red is stored as 255
            // and read back as opaque red.
            set { color = ColorTranslator.ToWin32(value); }
            get { return ColorTranslator.FromWin32(color); }
        }
        /// <summary>
        /// Период обновления новостей
        /// </summary>
        [DisplayName("Период обновления")]
        public int period { get; set; }
    }
}
