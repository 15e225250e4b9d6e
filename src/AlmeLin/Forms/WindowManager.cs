using System;
using System.Runtime.InteropServices;

namespace AlmeLin.Forms
{
    /// <summary>
    /// This helper class contains methods for manipulation application window.
    /// </summary>
    public static class WindowManager
    {
        /// <summary>
        /// Native user32 call; it returns false when Windows refuses to bring the window to the
        /// foreground.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool SetForegroundWindow(IntPtr hWnd);
    }
}
