/*
 * A bare modal dialog with OK and Cancel in its bottom-right corner. b_ok and b_cancel are public,
 * so callers can add controls and resize the form around them. Either button stores its
 * DialogResult and closes the form, and ShowDialog returns that result.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace ELTATIX.Services
{
     class QueryForm: System.Windows.Forms.Form
    {
        public Button b_ok,b_cancel;
        public QueryForm(string caption)
        {
            
            Text = caption;
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            Size = new Size(10, 10);
            StartPosition = FormStartPosition.CenterParent;

            b_cancel = new Button();
            b_cancel.Text = "Cancel";
            b_cancel.Parent = this;
            b_cancel.AutoSize = true;
            // Positions are computed against the tiny starting client area; the bottom-right
            // anchor keeps the 5-pixel gaps to those edges when the caller enlarges the form.
            b_cancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            b_cancel.Click += b_cancel_Click;
            b_cancel.Left = ClientRectangle.Width - b_cancel.Width - 5;
            b_cancel.Top = ClientRectangle.Height - b_cancel.Height - 5;

            
            b_ok = new Button();
            b_ok.Text = "OK";
            b_ok.Parent = this;
            b_ok.AutoSize = true;
            b_ok.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            b_ok.Click += b_ok_Click;
            

            b_ok.Left = b_cancel.Left - b_ok.Width - 5;
            b_ok.Top = b_cancel.Top;

            // Lets Enter trigger OK and Escape trigger Cancel.
            AcceptButton = b_ok;
            CancelButton = b_cancel;
        }

        private void b_ok_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void b_cancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // QueryForm
            // 
            this.ClientSize = new System.Drawing.Size(292, 273);
            this.Name = "QueryForm";
            this.ResumeLayout(false);

        }
    }
}
