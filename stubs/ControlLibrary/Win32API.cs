using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows;

#nullable enable
/// <summary>
/// Replacement for the maker's ControlLibrary, which can't be had: only the members that
/// RemovalTraces calls, written from those callers.
/// </summary>
namespace ControlLibrary
{
    /// <summary>
    /// Win32API
    /// </summary>
    public static class Win32API
    {
        /// <summary>
        /// user32 SetWindowPos
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool SetWindowPos(nint hWnd, nint insertAfter, int x, int y, int cx, int cy, uint flags);

        /// <summary>
        /// "left,top,width,height" of the window, or fallback while it is minimized
        /// </summary>
        public static string GetWindowPosition(Window window, string fallback)
        {
            if (window.WindowState == WindowState.Minimized)
            {
                return fallback;
            }
            return string.Create(CultureInfo.InvariantCulture, $"{window.Left},{window.Top},{window.ActualWidth},{window.ActualHeight}");
        }

        /// <summary>
        /// Applies a saved position; false, changing nothing, when it is empty, malformed or off
        /// the virtual screen
        /// </summary>
        public static bool SetWindowPosition(string saved, Window window, bool location, bool size)
        {
            string[] parts = saved.Split(',');
            double[] v = new double[4];
            if (parts.Length != v.Length)
            {
                return false;
            }
            for (int i = 0; i < v.Length; i++)
            {
                if (!double.TryParse(parts[i], NumberStyles.Float, CultureInfo.InvariantCulture, out v[i]))
                {
                    return false;
                }
            }
            Rect screen = new(SystemParameters.VirtualScreenLeft, SystemParameters.VirtualScreenTop,
                              SystemParameters.VirtualScreenWidth, SystemParameters.VirtualScreenHeight);
            if (!screen.Contains(v[0], v[1]))
            {
                return false;
            }
            if (location)
            {
                window.Left = v[0];
                window.Top = v[1];
            }
            if (size)
            {
                window.Width = v[2];
                window.Height = v[3];
            }
            return true;
        }

        /// <summary>
        /// The primary screen's work area
        /// </summary>
        public static Rect GetPrimaryScreen()
        {
            return SystemParameters.WorkArea;
        }

        /// <summary>
        /// WM_SYSCOMMAND with SC_KEYMENU is handled, so Alt and F10 open no system menu
        /// </summary>
        public static void SystemMenu(Window? window, int msg, nint wParam, ref bool handled)
        {
            if (msg == 0x0112 && (wParam & 0xFFF0) == 0xF100)
            {
                handled = true;
            }
        }
    }
}
