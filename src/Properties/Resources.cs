using System.Drawing;

namespace FreeScreenVideoRecorder.Properties
{
    /// <summary>
    /// The program's own resources, embedded in its assembly.
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// The program's window icon.
        /// </summary>
        internal static Icon FormIcon
        {
            get { return new Icon(typeof(Resources).Assembly.GetManifestResourceStream("FreeScreenVideoRecorder.Properties.FormIcon.ico")); }
        }
    }
}
