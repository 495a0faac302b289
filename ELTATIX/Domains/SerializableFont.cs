namespace ELTATIX.Domains {
    using System.Drawing;

    /// <summary>
    /// The XML form of a Font: family, size, style, unit and GDI charset, as FontTextBox shows it.
    /// </summary>
    public class SerializableFont
    {
        public string family { get; set; }
        public float size { get; set; }
        public FontStyle style { get; set; }
        public GraphicsUnit unit { get; set; }
        public byte gdi_charset { get; set; }

        public SerializableFont()
        {

        }

        public SerializableFont(Font f)
        {
            family = f.FontFamily.Name;
            size = f.Size;
            style = f.Style;
            unit = f.Unit;
            gdi_charset = f.GdiCharSet;
        }

        public Font ToFont()
        {
            return new Font(family, size, style, unit, gdi_charset);
        }
    }
}
