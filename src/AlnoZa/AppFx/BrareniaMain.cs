using AlnoZa.Utils;
using System;
using System.Windows.Forms;

namespace AlnoZa.AppFx
{
    /// <summary>
    /// The base of a program's main window: it closes the start-up splash once it shows.
    /// </summary>
    public class BrareniaMain : Form
    {
        private Splash splash;

        /// <summary>
        /// Keeps the splash to close when the window is first shown; null when there is none.
        /// </summary>
        public void SetSplash(Splash splash)
        {
            this.splash = splash;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            if (splash != null)
                splash.Close();
            splash = null;
        }
    }
}
