using System.Windows;

#nullable enable
/// <summary>
/// Replacement for the maker's ControlLibrary, which can't be had: only the members that
/// RemovalTraces calls, written from those callers.
/// </summary>
namespace ControlLibrary
{
    /// <summary>
    /// MsgBox
    /// </summary>
    public static class MsgBox
    {
        /// <summary>
        /// Message box over owner
        /// </summary>
        public static MessageBoxResult Show(Window owner, string text, string caption, MessageBoxButton button, MessageBoxImage icon)
        {
            return MessageBox.Show(owner, text, caption, button, icon);
        }
    }
}
