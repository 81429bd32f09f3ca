// Stand-in for the Silverlight 1.1 runtime: System.Windows.Interop, the browser area that hosts the page.
using System;

namespace System.Windows.Interop
{
    public static class BrowserHost
    {
        public static double ActualWidth { get; private set; }
        public static double ActualHeight { get; private set; }

        public static event EventHandler Resize;

        /// <summary>
        /// Host side: the browser area becomes width x height.
        /// </summary>
        public static void SetSize(double width, double height)
        {
            ActualWidth = width;
            ActualHeight = height;
            if (Resize != null)
            {
                Resize(null, EventArgs.Empty);
            }
        }
    }
}
