using System.IO;
using System.Reflection;

#nullable enable
/// <summary>
/// Replacement for the maker's ControlLibrary, which can't be had: only the members that
/// RemovalTraces calls, written from those callers.
/// </summary>
namespace ControlLibrary
{
    /// <summary>
    /// AssemblyData
    /// </summary>
    public static class AssemblyData
    {
        /// <summary>
        /// location when it isn't empty, else the folder of the assembly's file
        /// </summary>
        public static string GetFilePath(Assembly assembly, string location)
        {
            return (location.Length != 0) ? location : Path.GetDirectoryName(assembly.Location) ?? string.Empty;
        }
    }
}
