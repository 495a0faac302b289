namespace ELTATIX.Domains {
    using System.Windows.Forms;
    using System.ComponentModel;
    using Grid.Extensions;
    using System.Xml.Serialization;
    using System.Drawing;

    /// <summary>
    /// Класс для хранения пользовательских настроек
    /// </summary>
    public class MainSet
    {
        /// <summary>
        /// Цвет основного окна (в хвосте для удобства сериализации)
        /// </summary>
        [Browsable(false)]
        public int main_color { get; set; }

        /// <summary>
        /// Цвет основного окна (пригодный для дисплея)
        /// </summary>
        [XmlIgnore]
        [DisplayName("Цвет основного окна")]
        public Color main_color_disp
        {
            // Only main_color is serialized, as a Win32 RGB int. Alpha is lost, so Color.White is
            // saved as 16777215 and reads back as opaque white.
            set { main_color = ColorTranslator.ToWin32(value); }
            get { return ColorTranslator.FromWin32(main_color); }
        }

        /// <summary>
        /// Признак того, что пользователь разрешает автозагрузку
        /// </summary>
        [DisplayName("Автозапуск")]
        public bool Autorun { get; set; }

        /// <summary>
        /// Конструктор
        /// </summary>
        public MainSet()
        {
        
        }

    }
}
