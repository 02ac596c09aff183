/*
 * Constructing the window sets its title, the executing assembly's name split into words, and its
 * icon from embedded resources.
 */
using AlnoZa.Utils;
using System.Reflection;

namespace FreeScreenVideoRecorder
{
    /// <summary>
    /// The program's main window.
    /// </summary>
    public class Main : AlnoZa.AppFx.BrareniaMain
    {
        public Main()
        {
            Text = Programs.GetHumanName(Assembly.GetExecutingAssembly().GetName().Name);
            Icon = Properties.Resources.FormIcon;
        }
    }
}
