/*
 * Removes a named alternate data stream (App.ADSKey, which is Zone.Identifier unless /key changed
 * it) from dropped or command-line files and folders. The async Command(string[]) runs on the UI
 * thread, locks the window, and hands the list to the worker Command overload on a pool thread.
 * The worker calls ADSCommand for each entry; ADSCommand runs two PowerShell commands through
 * ExecPSProcess, one to list matching items and one to remove the stream. The CountdownEvent
 * Condition pauses the worker while the stop prompt is open. After a run, _runNo and _bStopped
 * decide whether the auto-close countdown and the return to the start prompt still apply.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows.Threading;
using System.Windows.Media;
using ControlLibrary;

#nullable enable
/// <summary>
/// RemovalTraces
/// </summary>
namespace RemovalTraces
{
    /// <summary>
    /// MainWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// List Item
        /// </summary>
        public class ListItem
        {
            /// <summary>Title</summary>
            public string Title { get; set; }
        }
        #region param
        // close time
        private const int CloseTime = 5;
        // thread control
        private readonly CountdownEvent Condition = new(1);
        // control
        private bool _bRunning = false;
        /// <summary>
        /// Set by dragging the window. It cancels the current run's auto-close countdown and its
        /// three-second return to the start prompt.
        /// </summary>
        private bool _bStopped = false;
        /// <summary>
        /// Holds the theme ChangeTheme last applied. WndProc compares against it, so a settings
        /// broadcast only rebuilds the colours when the mode really changed.
        /// </summary>
        private bool _darkmode = false;
        // number of the latest run: an earlier run's countdown and message reset stop once a new one starts
        private int _runNo = 0;
        // WindowHandle
        private nint Handle => new WindowInteropHelper(this).Handle;
        #endregion

        /// <summary>
        /// Initialize
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();

            Loaded += MainWindow_Loaded;

            // ADS file drag and drop event
            AllowDrop = true ;
            // Drops reach these handlers only while AllowDrop is true, and Command clears it for
            // the length of a run.
            DragOver += ADSFile_DragOver;
            Drop += ADSFile_Drop;
            // The label appears only when /key named a stream other than Zone.Identifier.
            if (App.ADSKey != App.ZoneId) adsKey.Content = $"Key:{App.ADSKey}";

            // window position
            SourceInitialized += (s, e) =>
            {
                // When no saved position can be applied, the window is centred on the primary
                // screen, keeping its size.
                if (!Win32API.SetWindowPosition(Properties.Settings.Default.MainWindow, this, true, false))
                {
                    Rect scr = Win32API.GetPrimaryScreen();
                    // Example: a 1920-pixel-wide screen at Left 0 and a 400-wide window give x =
                    // (1920 - 400) / 2 = 760.
                    int x = (int)(scr.Left + (scr.Width - ActualWidth) / 2);
                    int y = (int)(scr.Top + (scr.Height - ActualHeight) / 2);
                    // SWP_NOSIZE | SWP_NOZORDER | SWP_NOACTIVATE
                    Win32API.SetWindowPos(Handle, 0, x, y, 0, 0, 21u);
                }
                // hook
                HwndSource.FromHwnd(Handle).AddHook(WndProc);
            };

            // Move window by ourselves to keep position at next launch
            MouseLeftButtonDown += (s, e) =>
            {
                _bStopped = true;
                DragMove();
            };

            // progress dialog
            RingProgress(false);
            msgText.Content = Properties.Resources.M_FIRST;

            // ThemeColor
            ChangeTheme(Libs.isDarkMode());
        }

        // window size
        private void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // App.FileList holds the files gathered at startup. An empty list makes Command return
            // at once.
            Command(App.FileList.ToArray());

            // window position
            Closing += (s, ex) => {
                // While a run is active AllowDrop is false. Closing is then refused, and the stop
                // button is clicked in code to show the stop prompt instead. The position is saved
                // only when no run is active.
                if (!AllowDrop) // Running?
                {
                    ex.Cancel = true;
                    stopBtn.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
                    return;
                }
                Properties.Settings.Default.MainWindow = Win32API.GetWindowPosition(this, "");
                Properties.Settings.Default.SaveSetting();
            };
        }

        // Theme Color Change
        private void ChangeTheme(bool dark)
        {
            if (dark)
            {
                // Both branches set the same nine properties, and the whole DataContext object is
                // replaced on each theme change.
                DataContext = new
                {
                    WindowColor = Colors.White,
                    AccentColor = Colors.Yellow,
                    WindowForeground = Brushes.White,
                    WindowBackground = Brushes.Black,
                    ButtonBorder = Brushes.DarkGray,
                    ButtonBackground = new SolidColorBrush(Color.FromRgb(0x2e, 0x2e, 0x2e)),
                    LabelForeground = Brushes.Yellow,
                    ListBackground = new SolidColorBrush(Color.FromRgb(0x40, 0x40, 0x40)),
                    ListForeground = Brushes.Yellow,
                };
            }
            else
            {
                DataContext = new
                {
                    WindowColor = Colors.Black,
                    AccentColor = Colors.Black,
                    WindowForeground = Brushes.Black,
                    WindowBackground = Brushes.White,
                    ButtonBorder = Brushes.Gray,
                    ButtonBackground = Brushes.LightGray,
                    LabelForeground = Brushes.Black,
                    ListBackground = new SolidColorBrush(Color.FromArgb(0x40, 0, 0xf4, 0xf4)),
                    ListForeground = new SolidColorBrush(Color.FromRgb(0, 0x84, 0x84)),
                };
            }
            // ColorTheme is switched as well. _darkmode is updated last, so WndProc compares
            // against the mode now in force.
            ColorTheme.BaseTheme(dark);
            ColorTheme.ScrollTheme(dark);
            _darkmode = dark;
        }


        // WindowHook
        private nint WndProc(nint hwnd, int msg, nint wParam, nint lParam, ref bool handled)
        {
            Win32API.SystemMenu(null, msg, wParam, ref handled);

            // Windows Mode Changed (WM_SETTINGCHANGE)
            if (0x001A == msg)
            {
                // For WM_SETTINGCHANGE, lParam points to a string naming the changed area.
                // "ImmersiveColorSet" is the one Windows sends for a light/dark switch.
                if ("ImmersiveColorSet" == Marshal.PtrToStringAuto(lParam))
                {
                    bool tm = Libs.isDarkMode();
                    if (tm != _darkmode) ChangeTheme(tm);
                }
                // Every WM_SETTINGCHANGE message is marked handled, not only the colour ones.
                handled = true;
            }
            return 0;
        }

        // Key Event
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Restart
            if (e.Key == Key.Return && !_bRunning)
            {
                // Return goes back to the start prompt. Back shows the last result list again, but
                // only when a run has filled it. Both keys are ignored during a run.
                msgText.Content = Properties.Resources.M_FIRST;
                msgText.Visibility = Visibility.Visible;
                msgList.Visibility = Visibility.Hidden;
                e.Handled = true;
                return;
            }
            if (e.Key == Key.Back && !_bRunning && 0 < msgList.Items.Count)
            {
                msgText.Visibility = Visibility.Hidden;
                msgList.Visibility = Visibility.Visible;
                e.Handled = true;
                return;
            }

            // SendTo
            if (Key.F3 == e.Key)
            {
                // Ctrl+F3 passes true as the del flag to App.SendToFile; plain F3 passes false.
                App.SendToFile(Keyboard.Modifiers == ModifierKeys.Control, this);
                e.Handled = true;
                return;
            }
            // About Dialog
            if (Key.V == e.Key)
            {
                App.AboutDlg(Handle);
                e.Handled = true;
                return;
            }
            base.OnKeyDown(e);
        }

        // Close Button
        private void Close_Button(object sender, RoutedEventArgs e)
        {
            Close();
        }

        // Drop
        private void ADSFile_Drop(object sender, DragEventArgs e)
        {
            // Running
            if (_bRunning)
            {
                return;
            }

            // Only file-drop data starts a run; any other dropped data is ignored.
            if (e.Data.GetData(DataFormats.FileDrop) is not string[] sFiles)
            {
                return;
            }
            // Make files array
            Command(sFiles);
        }

        // Drag Over
        private void ADSFile_DragOver(object sender, DragEventArgs e)
        {
            // Only file lists show the copy cursor.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effects = DragDropEffects.Copy;
            }
            else
            {
                e.Effects = DragDropEffects.None;
            }
            e.Handled = true;
        }

        // Delete
        private async void Command(string[] vFiles)
        {
            // An empty list starts no run, so no flag changes and no timer starts.
            if (vFiles.Length == 0)
            {
                return;
            }

            // display mode
            msgText.Visibility = Visibility.Visible;
            msgList.Visibility = Visibility.Hidden;

            // These lines lock the window for the run. AllowDrop off refuses drops and makes
            // Closing trigger the stop prompt. _bRunning blocks Return, Back and drops. _bStopped
            // is cleared so this run's countdown can proceed, and runNo identifies the run for the
            // later timers.
            AllowDrop = false;
            _bRunning = true;
            _bStopped = false;
            int runNo = ++_runNo;
            RingProgress(true);

            // Items Clear
            msgList.Items.Clear();

            // thread control
            var clt = new CancellationTokenSource();
            Progress<string> progress = new(OnProgressChanged);
            // Condition starts at count 1, which blocks. Signal takes it to 0 so the worker's Wait
            // passes. The Reset after the run restores 1, which this Signal needs on the next run,
            // since Signal on a count of 0 throws.
            Condition.Signal();

            // stop
            RoutedEventHandler stopClick = (s, e) =>
            {
                RingProgress(false);
                // Reset makes the worker block at its next Condition.Wait while the question is
                // open. Signal afterwards lets it continue, and a Yes answer makes it stop after
                // the entry it is on.
                Condition.Reset();
                Thread.Sleep(1);

                MessageBoxResult res = MsgBox.Show(this, Properties.Resources.M_STOP, Properties.Resources.M_TITLE, MessageBoxButton.YesNo, MessageBoxImage.Question);
                if (MessageBoxResult.Yes == res) clt.Cancel();

                RingProgress(true);
                Condition.Signal();
            };
            // The handler is attached for each run and detached after the await, so a click only
            // reaches the run in progress.
            stopBtn.Click += stopClick;

            // Asynchronous Task
            bool rc = false;
            // rc carries the worker's result back once the pool thread finishes. False means the
            // run was stopped or an entry failed, and the worker has already written its own
            // message.
            await Task.Run(() => { rc = Command(vFiles, progress, clt.Token); });

            // End
            stopBtn.Click -= stopClick;
            RingProgress(false);
            _bRunning = false;
            AllowDrop = true;
            Condition.Reset();

            // display message
            if (rc)
            {
                // On success, a non-empty list (file names plus the summary line) replaces the
                // text; otherwise the no-file message is shown.
                if (0 < msgList.Items.Count)
                {
                    msgText.Visibility = Visibility.Hidden;
                    msgList.Visibility = Visibility.Visible;
                }
                else
                {
                    msgText.Content = Properties.Resources.E_NOFILE;
                }
            }

            // auto close
            int count = CloseTime;
            DispatcherTimer downTimer = new(DispatcherPriority.Normal)
            {
                Interval = new TimeSpan(0, 0, 0, 0, 1000)
            };
            downTimer.Tick += (s, e) =>
            {
                // A window drag or a newer run stops the countdown and clears its label.
                if (_bStopped || runNo != _runNo)
                {
                    downTimer.Stop();
                    closeTime.Content = string.Empty;
                    return;
                }
                if (0 < count)
                {
                    // With CloseTime 5, the ticks show 5, 4, 3, 2 and 1. The sixth tick, about six
                    // seconds after the start, shuts the application down.
                    closeTime.Content = string.Format(Properties.Resources.M_CLOSETIME, count--);
                    return;
                }
                Application.Current.Shutdown();
            };
            // The countdown runs only when /end was given at startup.
            if (App.AppClose)
            {
                downTimer.Start();
            }

            // clear message
            await Dispatcher.InvokeAsync(async () =>
            {
                // Three seconds after the run, the screen returns to the start prompt unless the
                // user has touched the window or started another run.
                await Task.Delay(3000);
                if (_bStopped || runNo != _runNo) return;

                msgText.Content = Properties.Resources.M_FIRST;
                msgText.Visibility = Visibility.Visible;
                msgList.Visibility = Visibility.Hidden;
            });
        }

        // calculation processing
        private bool Command(string[] vFiles, IProgress<string> prg, CancellationToken clt)
        {
            // Runs on a pool thread, so every UI access goes through Dispatcher.Invoke and
            // progress goes through prg.
            int count = 0;
            int error = 0;
            int total = vFiles.Length;

            // Each file or folder
            foreach (string f in vFiles)
            {
                // A failing entry is counted but does not stop the loop.
                if (!ADSCommand(f, out string _, out string _, App.ADSKey))
                {
                    ++error;
                }

                // progress
                prg.Report($"{f}\n{++count}/{total}");
                // A report looks like "C:\a.txt\n3/10". Wait blocks here while the stop prompt
                // holds Condition reset. The cancel check comes next, so a Yes stops the run after
                // the current entry and shows M_STOPEND followed by "3/10".
                Condition.Wait();
                if (clt.IsCancellationRequested)
                {
                    Dispatcher.Invoke(() => { msgText.Content = Properties.Resources.M_STOPEND + $"{count}/{total}"; });
                    return false;
                }
            }
            // Any failed entry turns the whole run into a failure showing the error count, even
            // when other entries were cleaned.
            if (0 < error)
            {
                Dispatcher.Invoke(() => { msgText.Content = error + " " + Properties.Resources.E_ADSFILE; });
                return false;
            }

            // The summary line is added only when names were listed. Its count is read before the
            // Add, so three names give {0} = 3 and the summary becomes the fourth item.
            if (0 < Dispatcher.Invoke(() => msgList.Items.Count))
            {
                Dispatcher.Invoke(() =>
                {
                    msgList.Items.Add(new ListItem { Title = string.Format(Properties.Resources.M_COUNT, msgList.Items.Count, App.ADSKey) });
                    int ix = msgList.Items.Count - 1;
                    object it = msgList.Items.GetItemAt(ix);
                    msgList.SelectedIndex = ix;
                    msgList.ScrollIntoView(it);
                });
            }
            return true;
        }

        // message
        private void OnProgressChanged(string msg)
        {
            // Runs on the UI thread, through the Progress<string> that Command created there.
            msgText.Content = msg;
        }

        // Ring Display Mode
        private void RingProgress(bool disp)
        {
            // The ring and the stop button are always shown and hidden together.
            Loading.Visibility = disp ? Visibility.Visible : Visibility.Hidden;
            stopBtn.Visibility = disp ? Visibility.Visible : Visibility.Hidden;
        }

        // single-quoted PowerShell literal
        private static string PSQuote(string s)
        {
            // Wraps s in single quotes and doubles each quote character, so PowerShell reads the
            // text literally. PowerShell also treats the typographic quotes U+2018 to U+201B as
            // single quotes, so these are doubled too. Example: it's becomes 'it''s'.
            StringBuilder sb = new("'");
            foreach (char c in s)
            {
                if (c == '\'' || c == '\u2018' || c == '\u2019' || c == '\u201A' || c == '\u201B') sb.Append(c);
                sb.Append(c);
            }
            return sb.Append('\'').ToString();
        }

        // Run Command
        private bool ADSCommand(string file, out string stdOut, out string stdErr, string key)
        {
            // With /sub, -Recurse makes both commands walk the whole tree. Without it,
            // Get-ChildItem covers a file itself or a folder's direct children.
            string rec = App.Recurse ? "-Recurse" : string.Empty;
            string qFile = PSQuote(file);
            string qKey = PSQuote(key);

            // Add File
            string command = $"(gci {rec} -LiteralPath {qFile} |?{{$_ | gi -Stream {qKey} -ErrorAction Ignore}}).fullname";
            // The first command prints the full name of each item that has the stream. Get-Item
            // -Stream with -ErrorAction Ignore returns nothing when the stream is absent, which
            // filters that item out.
            if (!ExecPSProcess(command, out stdOut, out stdErr))
            {
                return false;
            }

            // Remove ADS
            if (0 < stdOut.Length)
            {
                // Output lines are split on CRLF, and each name is listed in the UI before any
                // removal starts.
                foreach (string fullName in stdOut.Split(["\r\n"], StringSplitOptions.RemoveEmptyEntries))
                {
                    Dispatcher.Invoke(() =>
                    {
                        msgList.Items.Add(new ListItem { Title = Path.GetFileName(fullName) ?? "" });
                        int ix = msgList.Items.Count - 1;
                        object it = msgList.Items.GetItemAt(ix);
                        msgList.SelectedIndex = ix;
                        msgList.ScrollIntoView(it);
                    });
                }
                // Repeats the same selection and removes the stream from each match. stdOut and
                // stdErr are overwritten with this second run's output.
                command = $"Get-ChildItem {rec} -LiteralPath {qFile} |?{{$_ | Get-Item -Stream {qKey} -ErrorAction Ignore}}|Remove-Item -Stream {qKey}";
                if (!ExecPSProcess(command, out stdOut, out stdErr))
                {
                    return false;
                }
            }
            // No output means nothing matched, which counts as success without a second PowerShell
            // run.
            return true;
        }

        /// <summary>
        /// PowerShell start
        /// </summary>
        /// <param name="args">arguments</param>
        /// <param name="stdOut">standard output</param>
        /// <param name="stdErr">error output</param>
        /// <returns>status</returns>
        public bool ExecPSProcess(string args, out string stdOut, out string stdErr)
        {
            stdOut = string.Empty;
            // exitCode stays -1 if starting or reading the process throws, so the call then fails
            // with the exception message in stdErr.
            int exitCode = -1;
            try
            {
                using Process process = new();
                process.StartInfo.FileName = "powershell.exe";
                process.StartInfo.Arguments = args;
                process.StartInfo.CreateNoWindow = true;
                process.StartInfo.UseShellExecute = false;
                process.StartInfo.RedirectStandardOutput = true;
                process.StartInfo.RedirectStandardError = true;

                process.Start();
                // stderr is read alongside stdout, so a full stderr pipe can't block the child.
                Task<string> errRead = process.StandardError.ReadToEndAsync();
                stdOut = process.StandardOutput.ReadToEnd();
                stdErr = errRead.Result;
                process.WaitForExit();
                exitCode = process.ExitCode;
                process.Close();
            }
            catch (Exception ex)
            {
                stdErr = ex.Message;
            }

            // Unknown Error
            if (exitCode != 0 && stdErr.Length == 0)
            {
                // A nonzero exit with no stderr text gets "Code:<n>", so stdErr is never empty on
                // failure.
                stdErr = $"Code:{exitCode}";
            }

            // Success needs both a zero exit code and empty stderr. Any stderr text, even with
            // exit code 0, makes the caller count the entry as an error.
            return exitCode == 0 && stdErr.Length == 0;
        }
    }
}
