using System.Globalization;
using System.Threading;

#nullable enable
/// <summary>
/// Replacement for the maker's ControlLibrary, which can't be had: only the members that
/// RemovalTraces calls, written from those callers.
/// </summary>
namespace ControlLibrary
{
    /// <summary>
    /// Lang
    /// </summary>
    public static class Lang
    {
        /// <summary>
        /// The culture of that name, or the current UI culture when name is empty; it becomes the
        /// thread's CurrentUICulture
        /// </summary>
        public static CultureInfo SetCultureInfo(string name)
        {
            CultureInfo culture = (name.Length != 0) ? CultureInfo.GetCultureInfo(name) : CultureInfo.CurrentUICulture;
            Thread.CurrentThread.CurrentUICulture = culture;
            return culture;
        }
    }
}
