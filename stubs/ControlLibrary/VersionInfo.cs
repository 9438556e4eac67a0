using System;
using System.Reflection;
using System.Windows.Media;

#nullable enable
/// <summary>
/// Replacement for the maker's ControlLibrary, which can't be had: only the members that
/// RemovalTraces calls, written from those callers.
/// </summary>
namespace ControlLibrary
{
    /// <summary>
    /// VersionInfo
    /// </summary>
    public class VersionInfo
    {
        /// <summary>Title</summary>
        public string Title { get; set; } = string.Empty;
        /// <summary>Vector URL</summary>
        public string VectorUrl { get; set; } = string.Empty;
        /// <summary>Copyright</summary>
        public string Copyright { get; set; } = string.Empty;
        /// <summary>Icon Image</summary>
        public ImageSource? IconImage { get; set; }
        /// <summary>"major.minor.build"</summary>
        public string VersionStr { get; }
        /// <summary>major*10+minor</summary>
        public int VersionNum { get; }

        /// <summary>
        /// Initialize
        /// </summary>
        public VersionInfo(Assembly assembly)
        {
            Version ver = assembly.GetName().Version ?? new();
            VersionStr = $"{ver.Major}.{ver.Minor}.{ver.Build}";
            VersionNum = ver.Major * 10 + ver.Minor;
        }
    }
}
