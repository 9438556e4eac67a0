#nullable enable
/// <summary>
/// Replacement for the maker's ControlLibrary, which can't be had. This part is a plain
/// stand-in: the maker's ColorTheme hooks Windows' native theme library for dark scroll bars and
/// menus, which no served package does, so these calls change nothing.
/// </summary>
namespace ControlLibrary
{
    /// <summary>
    /// ColorTheme stand-in
    /// </summary>
    public static class ColorTheme
    {
        /// <summary>Hook (stand-in: does nothing)</summary>
        public static void DllHook(bool menu, bool scroll) { }

        /// <summary>Unhook (stand-in: does nothing)</summary>
        public static void DllFree() { }

        /// <summary>Base theme (stand-in: does nothing)</summary>
        public static void BaseTheme(bool dark) { }

        /// <summary>Scroll bar theme (stand-in: does nothing)</summary>
        public static void ScrollTheme(bool dark) { }
    }
}
