using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using Microsoft.Win32;

#nullable enable
/// <summary>
/// Replacement for the maker's ControlLibrary, which can't be had: only the members that
/// RemovalTraces calls, written from those callers.
/// </summary>
namespace ControlLibrary
{
    /// <summary>
    /// Libs
    /// </summary>
    public static class Libs
    {
        /// <summary>
        /// Send To shortcut data
        /// </summary>
        public class ShortData
        {
            public string appName = string.Empty;
            public string linkFile = string.Empty;
            public string batchFile = string.Empty;
            public string description = string.Empty;
            public string argment = string.Empty;
            public bool japan = false;
            public int iconNo = 0;
        }

        /// <summary>
        /// Store build data: the shortcut starts batchFile, which launches protocol + files
        /// </summary>
        public class StoreData
        {
            public string protocol = string.Empty;
            public string moduleIcon = string.Empty;
            public string files = string.Empty;
            public string cmd = string.Empty;
        }

        /// <summary>
        /// Batch text: {0} is the protocol, {1} the files. Each argument is appended to PRM with a
        /// trailing '*'.
        /// </summary>
        public static string SendToCmd =>
            "@echo off\r\n" +
            "set PRM=\r\n" +
            ":loop\r\n" +
            "if \"%~1\"==\"\" goto run\r\n" +
            "set \"PRM=%PRM%%~1*\"\r\n" +
            "shift\r\n" +
            "goto loop\r\n" +
            ":run\r\n" +
            "start \"\" \"{0}{1}\"\r\n";

        /// <summary>
        /// Store package check: an installed package runs from a WindowsApps folder
        /// </summary>
        public static bool GetStoreLocal(string exePath, string packageId, out string localPath)
        {
            if (exePath.Split(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar)
                       .Any(d => d.Equals("WindowsApps", StringComparison.OrdinalIgnoreCase)))
            {
                localPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                                         "Packages", packageId, "LocalState");
                return true;
            }
            localPath = string.Empty;
            return false;
        }

        /// <summary>
        /// Arguments in order, less the protocol launch one, whose rest becomes argsFile
        /// </summary>
        public static List<string> ArgumentSplit(string[] args, string protocol, out string argsFile)
        {
            argsFile = string.Empty;
            List<string> list = new();
            foreach (string a in args)
            {
                if (a.StartsWith(protocol, StringComparison.OrdinalIgnoreCase))
                {
                    argsFile = a[protocol.Length..];
                }
                else
                {
                    list.Add(a);
                }
            }
            return list;
        }

        /// <summary>
        /// Writes the resource at packUri to path; an existing file stays unless overwrite
        /// </summary>
        public static void CopyModuleIcon(string path, string packUri, bool overwrite)
        {
            if (File.Exists(path) && !overwrite)
            {
                return;
            }
            using Stream src = Application.GetResourceStream(new Uri(packUri)).Stream;
            using FileStream dst = File.Create(path);
            src.CopyTo(dst);
        }

        /// <summary>
        /// Windows apps dark mode
        /// </summary>
        public static bool isDarkMode()
        {
            using RegistryKey? key = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Themes\Personalize");
            return key?.GetValue("AppsUseLightTheme") is int light && light == 0;
        }

        /// <summary>
        /// text converted to T, or fallback when it can't be
        /// </summary>
        public static T CheckValue<T>(string text, T fallback)
        {
            try
            {
                return (T)Convert.ChangeType(text, typeof(T), CultureInfo.InvariantCulture);
            }
            catch (Exception e) when (e is FormatException or InvalidCastException or OverflowException)
            {
                return fallback;
            }
        }

        /// <summary>
        /// Send To shortcut: del writes it anew, else it is written when absent and removed when there
        /// </summary>
        public static void SendToFile(ShortData s, StoreData? w, bool del, Window? owner)
        {
            string link = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.SendTo), s.linkFile);
            bool create = del || !File.Exists(link);
            File.Delete(link);
            if (del)
            {
                File.Delete(s.batchFile);
            }

            if (create)
            {
                string target = Environment.ProcessPath ?? string.Empty;
                string arguments = s.argment;
                string icon = $"{target},{s.iconNo}";
                if (w != null)
                {
                    File.WriteAllText(s.batchFile, string.Format(w.cmd, w.protocol, w.files));
                    target = s.batchFile;
                    arguments = string.Empty;
                    icon = $"{w.moduleIcon},0";
                }

                // Windows Script Host shell object
                dynamic shell = Activator.CreateInstance(Type.GetTypeFromProgID("WScript.Shell", true)!)!;
                dynamic shortcut = shell.CreateShortcut(link);
                shortcut.TargetPath = target;
                shortcut.Arguments = arguments;
                shortcut.Description = s.description;
                shortcut.IconLocation = icon;
                shortcut.Save();
            }

            if (owner != null)
            {
                string text = create ? (s.japan ? $"{s.appName} を「送る」に登録しました" : $"{s.appName} was added to Send To")
                                     : (s.japan ? $"{s.appName} を「送る」から削除しました" : $"{s.appName} was removed from Send To");
                MessageBox.Show(owner, text, s.appName, MessageBoxButton.OK, MessageBoxImage.Information);
            }
        }
    }
}
