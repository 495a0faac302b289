namespace ELTATIX.Services {
    using System;
    using System.Windows.Forms;
    using System.Drawing;

    public class ColorTextBox : UserControl
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        public ColorTextBox()
        {
            InitializeComponent();
            // Until CurrentColor is set, the label shows the dialog's default colour.
            this.SetColor(cd.Color);
        }

        private void InitializeComponent()
        {
            this.lb = new System.Windows.Forms.Label();
            this.cd = new System.Windows.Forms.ColorDialog();
            this.SuspendLayout();
            // 
            // lb
            // 
            this.lb.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lb.Location = new System.Drawing.Point(0, 0);
            this.lb.Name = "lb";
            this.lb.Size = new System.Drawing.Size(98, 22);
            this.lb.TabIndex = 0;
            this.lb.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lb.Click += new System.EventHandler(this.lb_Click);
            this.cd.FullOpen = true;
            this.BorderStyle = BorderStyle.FixedSingle;
            this.Controls.Add(this.lb);
            this.Cursor = Cursors.Hand;
            this.MaximumSize = new System.Drawing.Size(500, 30);
            this.MinimumSize = new System.Drawing.Size(100, 22);
            this.Name = "ColorTextBox";
            this.Size = new System.Drawing.Size(98, 22);
            this.Click += new System.EventHandler(this.lb_Click);
            this.ResumeLayout(false);

        }
        #region Поля / Свойства

        private ColorDialog cd;
        private Label lb;

        /// <summary>
        /// Raised when CurrentColor is set, so that a binding writes the colour back.
        /// </summary>
        public event EventHandler CurrentColorChanged;

        /// <summary>
        /// Текущий цвет
        /// </summary>
        public Color CurrentColor
        {
            set 
            {
                cd.Color = value;
                SetColor(value);
                if (CurrentColorChanged != null)
                    CurrentColorChanged(this, EventArgs.Empty);
            }
            get
            {
                return cd.Color;
            }
        }
        #endregion


        #region Методы
        /// <summary>
        /// Метод установки цвета
        /// </summary>
        /// <param name="c"></param>
        private void SetColor(Color c)
        { 
            // The label is painted in the colour and names it, in the inverted colour so the
            // name stays readable.
            lb.BackColor = c;
            lb.ForeColor = Color.FromArgb(c.R ^ 255, c.G ^ 255, c.B ^ 255);
            lb.Text = c.Name;
        }
        private void lb_Click(object sender, EventArgs e)
        {
            // Both the label and the control use this handler. Cancel keeps the current colour.
            if (cd.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                return;
            CurrentColor = cd.Color;
        }
        #endregion
    }
}
