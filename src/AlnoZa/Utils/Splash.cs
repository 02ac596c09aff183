using System.Drawing;
using System.Windows.Forms;

namespace AlnoZa.Utils
{
    /// <summary>
    /// A borderless, centred window that shows the splash picture with the program's name on it
    /// while the main window loads.
    /// </summary>
    public class Splash : Form
    {
        /// <summary>
        /// Shows a splash of the picture labelled with appName, without blocking, and returns it.
        /// </summary>
        public static Splash ShowSplash(string appName, Bitmap picture)
        {
            Splash splash = new Splash();
            splash.Text = appName;
            splash.BackgroundImage = picture;
            splash.ClientSize = picture.Size;
            splash.Show();
            // The message loop has not started yet, so nothing else would paint it now.
            splash.Refresh();
            return splash;
        }

        private Splash()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            Font = new Font(Font.FontFamily, 20);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle, Color.Black, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }
    }
}
