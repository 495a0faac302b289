/*
 * Wraps MessageBox so callers show an error with one call: text, caption, an OK button and the
 * error icon.
 */
namespace ELTATIX.Services {
    using System.Windows.Forms;

    public static class Raise
    {
        /// <summary>
        /// Shows an error box.
        /// </summary>
        public static void Error(string text, string caption)
        {
            MessageBox.Show(text, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
