using System.Drawing;

namespace Jalberel.Bsap.DlmMonitor.Properties
{
    /// <summary>
    /// The images shipped inside the monitor assembly.
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// The browse button's image: a blank 16 x 16 placeholder.
        /// </summary>
        internal static Bitmap openfolderHS
        {
            get
            {
                // The stream stays open, as a Bitmap read from a stream needs it for its lifetime.
                return new Bitmap(typeof(Resources).Assembly.GetManifestResourceStream("Jalberel.Bsap.DlmMonitor.Properties.openfolderHS.png"));
            }
        }
    }
}
