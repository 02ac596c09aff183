/*
 * Start-up tests run the program's MainApplication, a subclass of it, or a bare Main on an STA
 * thread from Sta.Run. Each test arms a polling timer before its message loop starts. Once the
 * main window is shown, the timer records what it sees into captured locals and closes the window,
 * so the blocking Run call returns. The assertions then check those locals on the test thread.
 */
using AlnoZa.Utils;
using Launcher;
using Microsoft.VisualBasic.ApplicationServices;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace FreeScreenVideoRecorder.Tests
{
    public class StartTests
    {
        private static readonly string ExeName = typeof(Main).Assembly.GetName().Name;

        [Fact]
        public void StartShowsTitledMainWindowClosesSplashAndEndsWithIt()
        {
            Form shown = null;
            bool splashOpen = true;
            Sta.Run(() =>
            {
                Sta.Poll(() =>
                {
                    // Only a visible Main ends the polling; until one appears, the tick returns
                    // false and the timer keeps running.
                    shown = Application.OpenForms.OfType<Main>().FirstOrDefault(form => form.Visible);
                    if (shown == null)
                        return false;
                    splashOpen = Application.OpenForms.OfType<Splash>().Any();
                    shown.Close();
                    return true;
                });
                // Returns only once the main window has closed.
                new AppBootstrap.MainApplication().Run(new string[0]);
            });
            Assert.IsType<Main>(shown);
            Assert.Equal(Programs.GetHumanName(ExeName), shown.Text);
            Assert.False(splashOpen);
        }

        /// <summary>
        /// Hides its main window once shown, then takes a second instance's arrival.
        /// </summary>
        private class HiddenMainApplication : AppBootstrap.MainApplication
        {
            /// <summary>
            /// Written on the STA thread and read only after Sta.Run has joined it.
            /// </summary>
            public bool ShownAgain;

            protected override void OnCreateMainForm()
            {
                base.OnCreateMainForm();
                // Arming the poll from Shown makes the hide and the second-instance call happen
                // only after the window has first appeared.
                MainForm.Shown += (sender, e) => Sta.Poll(() =>
                {
                    MainForm.Hide();
                    // Passes a second instance's start-up with arguments "x" and "y" to the
                    // running application; the test expects this to make the hidden window visible
                    // again.
                    OnStartupNextInstance(new StartupNextInstanceEventArgs(new ReadOnlyCollection<string>(new[] { "x", "y" }), true));
                    ShownAgain = MainForm.Visible;
                    MainForm.Close();
                    return true;
                });
            }
        }

        [Fact]
        public void SecondInstanceShowsHiddenMainWindowAgain()
        {
            HiddenMainApplication app = null;
            Sta.Run(() =>
            {
                app = new HiddenMainApplication();
                app.Run(new string[0]);
            });
            Assert.True(app.ShownAgain);
        }

        [Fact]
        public void MainWindowWithoutSplashShowsAndCloses()
        {
            bool shown = false;
            Sta.Run(() =>
            {
                Main main = new Main();
                // A null splash drives OnShown through the path where there is no splash to close.
                main.SetSplash(null);
                main.Shown += (sender, e) => Sta.Poll(() =>
                {
                    shown = true;
                    main.Close();
                    return true;
                });
                // Application.Run returns once the poll closes the window, so Sta.Run's thread
                // ends.
                Application.Run(main);
            });
            Assert.True(shown);
        }
    }
}
