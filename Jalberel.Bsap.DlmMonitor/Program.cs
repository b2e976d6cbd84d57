using System;
using System.Windows.Forms;

namespace Jalberel.Bsap.DlmMonitor {
    internal static class Program {
        /// <summary>
        /// The main entry point of the DLM Monitor.
        /// </summary>
        [STAThread]
        private static void Main() {
            // Mono draws ListView groups only with visual styles on.
            Application.EnableVisualStyles();
            Application.Run(new DlmMonitor());
        }
    }
}
