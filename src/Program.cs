/*
 * Starts a Windows Forms program through the Visual Basic application framework, as a single
 * instance with visual styles, and shows a splash screen while the main window is built. Main
 * calls StartApplication, which runs MainApplication with the command-line arguments. The
 * framework then calls OnCreateMainForm, which stores the splash in the shared static field and
 * passes it to the main form. A second launch is routed to the running instance, whose main window
 * is shown and brought forward. An exception escaping the run closes the splash if there is one,
 * and every kind except the already handled one also shows an internal-error dialog.
 */
using AlnoZa.DialogForms;
using AlnoZa.Utils;
using System;
using System.Reflection;
using System.Windows.Forms;

namespace Launcher
{
    static partial class AppBootstrap
    {
        /// <summary>
        /// Shared between OnCreateMainForm, which sets it, and StartApplication's catch blocks,
        /// which close it; it is null when no splash could be shown, because OnCreateMainForm
        /// clears it before trying.
        /// </summary>
        private static object splash; // AlnoZa.Utils.Splash

        /// <summary>
        /// Windows Forms needs the UI thread in a single-threaded apartment for dialogs, clipboard
        /// and drag-and-drop.
        /// </summary>
        [STAThread]
        static void Main()
        {
            StartApplication();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void StartApplication()
        {
            // The array from Environment.GetCommandLineArgs has the executable path as its first
            // element, and it is passed to Run unchanged.
            string[] cmdLineArguments = (string[])GetCommandLineArgs();
            MainApplication app = new MainApplication();
            // Computed before the try so the catch block can use it to look up the display name
            // and program page for the error dialog.
            string exeName = (string)GetAssemblyShortName(GetAssemblyName(GetExecutingAssembly()));
            try
            {
                // Run blocks until the application shuts down, which with the shutdown style set
                // in ConfigureApplication is when the main form closes, so exceptions from startup
                // or from the message loop arrive here.
                RunApplicationBase(app, cmdLineArguments);
            }
            catch (AlnoZa.AppFxApi.CaughtAndHandledException)
            {
                // This exception type marks an error already dealt with, so only the splash is
                // closed and no dialog is shown.
                if (splash != null)
                    CloseForm(splash);
            }
            catch (Exception ex)
            {
                // The splash is closed first so it does not stay on screen next to the modal error
                // dialog.
                if (splash != null)
                    CloseForm(splash);
                // Only the exception's message reaches the dialog, which is shown in
                // internal-error mode.
                ShowRetCodeForm form = new ShowRetCodeForm(Programs.GetHumanName(exeName), (string)GetExceptionMessage(ex), ShowRetCodeForm.Mode.InternalError);
                form.ProgramPageUrlSubstring = Programs.GetProgramPageUrlSubstring(exeName);
                SetFormIcon(form, FreeScreenVideoRecorder.Properties.Resources.FormIcon);
                // With a null owner the dialog stands alone; once it is dismissed StartApplication
                // returns and the process ends.
                form.ShowModal(null);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetCommandLineArgs()
        {
            return Environment.GetCommandLineArgs();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetExecutingAssembly()
        {
            return Assembly.GetExecutingAssembly();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetAssemblyName(object p1)
        {
            return ((Assembly)p1).GetName();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetAssemblyShortName(object p1)
        {
            return ((AssemblyName)p1).Name;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void RunApplicationBase(object p1, object p2)
        {
            ((Microsoft.VisualBasic.ApplicationServices.WindowsFormsApplicationBase)p1).Run((string[])p2);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void CloseForm(object p1)
        {
            ((Form)p1).Close();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetExceptionMessage(object p1)
        {
            return ((Exception)p1).Message;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetFormIcon(object p1, object p2)
        {
            ((Form)p1).Icon = (System.Drawing.Icon)p2;
        }

        public partial class MainApplication : Microsoft.VisualBasic.ApplicationServices.WindowsFormsApplicationBase
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public MainApplication()
            {
                // All four settings are applied in the constructor, before StartApplication calls
                // Run, because the framework reads them when Run starts.
                ConfigureApplication(this);
                SetSingleInstance(this, true);
                SetVisualStyles(this, true);
                // With single-instance mode on, a later launch does not start a second copy; its
                // arguments are sent to this instance and this handler runs.
                AddStartupNextInstanceHandler(this, new Microsoft.VisualBasic.ApplicationServices.StartupNextInstanceEventHandler(MainApplication_StartupNextInstance));
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private void MainApplication_StartupNextInstance(object sender, Microsoft.VisualBasic.ApplicationServices.StartupNextInstanceEventArgs args)
            {
                // The framework activates the main form because BringToForeground is set, and Show
                // makes the form visible again if it was hidden.
                SetBringToForeground(args, true);
                ShowControl(GetMainForm(this));
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            protected override void OnCreateMainForm()
            {
                // The executing assembly's short name is the title passed to the splash.
                string appName = (string)GetSplashAssemblyShortName(GetSplashAssemblyName(GetExecutingAssemblyForSplash()));
                // Cleared before the attempt so that a failed splash leaves null and the catch
                // blocks in StartApplication skip closing it.
                AppBootstrap.splash = null;
                try
                {
                    // The image is the embedded resource named FilesDir plus "Splash.png" in the
                    // assembly that defines CommonData. If that resource is missing, the stream is
                    // null and the Bitmap constructor throws. That failure, like any other here,
                    // is swallowed and the program starts without a splash.
                    AppBootstrap.splash = AlnoZa.Utils.Splash.ShowSplash(appName, new System.Drawing.Bitmap((System.IO.Stream)GetManifestResourceStream(GetTypeFromHandle(typeof(AlnoZa.Resources.CommonData).TypeHandle).Assembly, AlnoZa.Resources.CommonData.FilesDir + "Splash.png")));
                }
                catch
                {
                }
                // Setting MainForm is what the framework needs from this override; afterwards it
                // shows the form and runs the message loop on it.
                SetMainForm(this, new FreeScreenVideoRecorder.Main());
                // The stored splash, which may be null, goes to the main form after the form is
                // built.
                if (GetMainForm(this) != null)
                    (GetMainForm(this) as AlnoZa.AppFx.BrareniaMain).SetSplash((AlnoZa.Utils.Splash)AppBootstrap.splash);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void ConfigureApplication(object p1)
            {
                // The program ends when the main window closes, whatever other forms are open.
                ((MainApplication)p1).ShutdownStyle = Microsoft.VisualBasic.ApplicationServices.ShutdownMode.AfterMainFormCloses;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void SetSingleInstance(object p1, bool p2)
            {
                ((MainApplication)p1).IsSingleInstance = p2;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void SetVisualStyles(object p1, bool p2)
            {
                ((MainApplication)p1).EnableVisualStyles = p2;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void AddStartupNextInstanceHandler(object p1, object p2)
            {
                ((Microsoft.VisualBasic.ApplicationServices.WindowsFormsApplicationBase)p1).StartupNextInstance += (Microsoft.VisualBasic.ApplicationServices.StartupNextInstanceEventHandler)p2;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void SetBringToForeground(object p1, bool p2)
            {
                ((Microsoft.VisualBasic.ApplicationServices.StartupNextInstanceEventArgs)p1).BringToForeground = p2;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object GetMainForm(object p1)
            {
                // This stays null until OnCreateMainForm assigns the main form.
                return ((MainApplication)p1).MainForm;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void ShowControl(object p1)
            {
                ((Control)p1).Show();
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object GetExecutingAssemblyForSplash()
            {
                return Assembly.GetExecutingAssembly();
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object GetSplashAssemblyName(object p1)
            {
                return ((Assembly)p1).GetName();
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object GetSplashAssemblyShortName(object p1)
            {
                return ((AssemblyName)p1).Name;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static System.Type GetTypeFromHandle(System.RuntimeTypeHandle p1)
            {
                return Type.GetTypeFromHandle(p1);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object GetManifestResourceStream(object p1, object p2)
            {
                // GetManifestResourceStream returns null rather than throwing when no resource has
                // that exact name.
                return ((Assembly)p1).GetManifestResourceStream((string)p2);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void SetMainForm(object p1, object p2)
            {
                ((MainApplication)p1).MainForm = (Form)p2;
            }
        }
    }
}
