using System;
using System.IO;
using System.Windows;
using System.Reflection;
using System.Collections.Generic;
using System.Windows.Media.Imaging;
using ControlLibrary;

#nullable enable
/// <summary>
/// App
/// </summary>
namespace RemovalTraces
{
    /// <summary>
    /// App
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// My Title
        /// </summary>
        public const string AppName = "RemovalTraces";
        /// <summary>
        /// sendto arguments
        /// </summary>
        public const string ArgsURL = "removal-traces:";
        /// <summary>
        /// Zone Id
        /// </summary>
        public const string ZoneId = "Zone.Identifier";

        /// <summary>
        /// Work Path
        /// </summary>
        public static string WorkPath { get; private set; } = string.Empty;

        /// <summary>
        /// ADS Key
        /// </summary>
        public static string ADSKey { get; private set; } = ZoneId;
        /// <summary>
        /// App store
        /// </summary>
        public static bool StoreApp { get; private set; } = false;
        /// <summary>
        /// subdir
        /// </summary>
        public static bool Recurse { get; private set; } = false;
        /// <summary>
        /// program end
        /// </summary>
        public static bool AppClose { get; private set; } = false;
        /// <summary>
        /// FileList
        /// </summary>
        public static List<string> FileList { get; private set; } = new List<string>();
        /// <summary>
        /// AssemblyInfo
        /// </summary>
        public static VersionInfo VerInfo { get; private set; } = new VersionInfo(Assembly.GetExecutingAssembly());
        /// <summary>
        /// Module Icon
        /// </summary>
        public static string ModuleIcon => Path.Combine(WorkPath, $"{AppName}.ico");

        /// <summary>
        /// On Startup
        /// </summary>
        /// <param name="e"></param>
        protected override void OnStartup(StartupEventArgs e)
        {
            // Startup order matters. Resources.Culture is set before LoadSetting, because
            // LoadSetting may call SendToFile, and SendToFile reads Culture.LCID.
            base.OnStartup(e);

            // work directory
            StoreApp = Libs.GetStoreLocal( Environment.GetCommandLineArgs()[0], "YOUR_STORE_PACKAGE_ID", out string launchLocation);
            WorkPath = AssemblyData.GetFilePath(Assembly.GetExecutingAssembly(), launchLocation);

            // pretreatment
            string lang = string.Empty;
            bool key = false;
            string argsFile;
            // "/key" arms the key check, and the next argument is what lands in ADSKey.
            foreach (string f in Libs.ArgumentSplit(e.Args, ArgsURL, out argsFile))
            {
                // Runs for the argument that follows "/key": it only names the stream, so it
                // skips the switch.
                if (key)
                {
                    key = false;
                    ADSKey = f;
                    continue;
                }

                switch (f.ToLower())
                {
                    case "/ja": lang = "ja-JP"; continue;
                    case "/en": lang = "en-US"; continue;
                    case "/key": key = true; continue;
                    case "/sub": Recurse = true; break;
                    case "/end":
                        AppClose = true;
                        break;
                    default:
                        FileList.Add(f);
                        break;
                }
            }

            // argsFile holds '*'-separated paths from the protocol launch. It is split only when a
            // '*' appears after the first character, and empty pieces between separators are
            // dropped.
            if (0 < argsFile.IndexOf('*'))
            {
                foreach (string f in argsFile.Split(['*'], StringSplitOptions.RemoveEmptyEntries))
                {
                    FileList.Add(f);
                }
            }

            // Language
            RemovalTraces.Properties.Resources.Culture = Lang.SetCultureInfo(lang);

            // Module Icon
            if (StoreApp)
            {
                // Only the store build copies the icon out to WorkPath. ModuleIcon then points at
                // that copy for the shortcut and protocol data.
                Libs.CopyModuleIcon(ModuleIcon, "pack://application:,,,/Resource/RemovalTraces.ico", false);
            }

            // ColorTheme
            ColorTheme.DllHook(false, true);

            // setting
            RemovalTraces.Properties.Settings.Default.LoadSetting();

            // Start
            new MainWindow() { Topmost = true }.Show();
        }

        /// <summary>
        /// On Exit
        /// </summary>
        /// <param name="e"></param>
        protected override void OnExit(ExitEventArgs e)
        {
            ColorTheme.DllFree();
            base.OnExit(e);
        }

        /// <summary>
        /// Create Sendto
        /// </summary>
        /// <param name="del">mode flag</param>
        /// <param name="win">Toplevel</param>
        public static void SendToFile(bool del, Window? win = null)
        {
            // japan compares against LCID 1041, the Japanese locale. This requires
            // Resources.Culture to be set already, which OnStartup does before anything can reach
            // here.
            Libs.ShortData s = new()
            {
                appName = RemovalTraces.Properties.Resources.M_TITLE,
                linkFile = $"{RemovalTraces.Properties.Resources.M_TITLE}.lnk",
                batchFile = Path.Combine(WorkPath,$"{AppName}.cmd"),
                description = RemovalTraces.Properties.Resources.M_SENDTO,
                argment = "/end",
                japan = RemovalTraces.Properties.Resources.Culture.LCID == 1041,
                iconNo = 0
            };

            Libs.StoreData? w = null;
            // The protocol details are sent only for the store build. Otherwise w stays null and
            // only the shortcut data is passed.
            if (StoreApp)
            {
                w = new()
                {
                    protocol = ArgsURL,
                    moduleIcon = ModuleIcon,
                    files = "%PRM%",
                    cmd = Libs.SendToCmd
                };
            }

			// File Create
            Libs.SendToFile(s, w, del, win);
        }

        /// <summary>
        /// About Dialog
        /// </summary>
        /// <param name="hwnd">Base Window</param>
        public static void AboutDlg(IntPtr hwnd)
        {
            // The link shown in the About dialog depends on which build is running.
            string vecUri = (StoreApp) ? "https://blog.example/article/RemovalTraces.html" : 
                                         "https://download.example/soft/RemovalTraces.html";
            VerInfo.Title = RemovalTraces.Properties.Resources.M_TITLE + " Version " + VerInfo.VersionStr;
            VerInfo.VectorUrl = vecUri;
            VerInfo.Copyright = "Copyright 2022-2025.";
            VerInfo.IconImage = new BitmapImage(new Uri("pack://application:,,,/Resource/RemovalTraces.ico"));

            new AboutDialog(VerInfo).Show3(hwnd, null);
        }

    }
}
