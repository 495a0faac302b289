/*
 * A clickable bordered label shows a font as text and lets the user pick a new one in a
 * FontDialog. The dialog's Font is the only store of the current font: the CurrentFont setter
 * writes it, refreshes the label and raises CurrentFontChanged. Clicking the label or the control
 * runs the dialog and feeds its choice back through that setter.
 */
namespace ELTATIX.Services {
    using System;
    using System.Windows.Forms;
    using System.Drawing;
    using System.Drawing.Design;

    public class FontTextBox : UserControl
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        public FontTextBox()
        {
            InitializeComponent();
            // Shows the dialog's default font before any value is set.
            this.SetFont(fd.Font);
        }

        private void InitializeComponent()
        {
            this.lb = new System.Windows.Forms.Label();
            this.fd = new System.Windows.Forms.FontDialog();
            this.SuspendLayout();
            // 
            // lb
            // 
            this.lb.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lb.Location = new System.Drawing.Point(0, 0);
            this.lb.Name = "lb";
            this.lb.Size = new System.Drawing.Size(98, 22);
            this.lb.TabIndex = 0;
            this.lb.Text = "label1";
            this.lb.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lb.Click += new System.EventHandler(this.lb_Click);
            this.BackColor = SystemColors.ButtonHighlight;
            this.BorderStyle = BorderStyle.FixedSingle;
            this.Controls.Add(this.lb);
            this.Cursor = Cursors.Hand;
            this.MaximumSize = new System.Drawing.Size(500, 30);
            this.MinimumSize = new System.Drawing.Size(100, 22);
            this.Name = "FontTextBox";
            this.Size = new System.Drawing.Size(98, 22);
            this.Click += new System.EventHandler(this.lb_Click);
            this.ResumeLayout(false);

        }
        #region Поля / Свойства

        private FontDialog fd;
        private Label lb;

        /// <summary>
        /// Raised when CurrentFont is set, so that a binding writes the font back.
        /// </summary>
        public event EventHandler CurrentFontChanged;

        /// <summary>
        /// Текущий шрифт
        /// </summary>
        public Font CurrentFont
        {
            set 
            {
                fd.Font = value;
                SetFont(value);
                if (CurrentFontChanged != null)
                    CurrentFontChanged(this, EventArgs.Empty);
            }
            get
            {
                return fd.Font;
            }
        }
        #endregion


        #region Методы
        /// <summary>
        /// Метод установки шрифта
        /// </summary>
        /// <param name="f"></param>
        private void SetFont(Font f)
        { 
            lb.Text = Font2String(f);
        }
        private void lb_Click(object sender, EventArgs e)
        {
            if (fd.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                return;
            CurrentFont = fd.Font;
        }
        /// <summary>
        /// Сериализация шрифта
        /// </summary>
        /// <param name="f"></param>
        /// <returns></returns>
        private string Font2String(Font f)
        {  
            // Example text: "Arial, 12, 1, 3, 204", giving family, size, style and unit as
            // integers, then the GDI character set; the size uses the current culture's decimal
            // separator.
            return f.FontFamily.Name + ", " + f.Size.ToString() + ", " + Convert.ToInt32(f.Style).ToString() + ", " + Convert.ToInt32(f.Unit).ToString() + ", " + f.GdiCharSet.ToString();
        }
        #endregion
    }
}
