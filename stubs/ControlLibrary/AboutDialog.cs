using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Interop;

#nullable enable
/// <summary>
/// Replacement for the maker's ControlLibrary, which can't be had: only the members that
/// RemovalTraces calls, written from those callers.
/// </summary>
namespace ControlLibrary
{
    /// <summary>
    /// AboutDialog
    /// </summary>
    public class AboutDialog : Window
    {
        /// <summary>
        /// Initialize
        /// </summary>
        public AboutDialog(VersionInfo info)
        {
            Title = info.Title;
            SizeToContent = SizeToContent.WidthAndHeight;
            ResizeMode = ResizeMode.NoResize;
            ShowInTaskbar = false;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;

            Hyperlink link = new(new Run(info.VectorUrl)) { NavigateUri = new Uri(info.VectorUrl) };
            link.RequestNavigate += (s, e) => Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri) { UseShellExecute = true });
            Button ok = new() { Content = "OK", IsDefault = true, IsCancel = true, MinWidth = 75, Margin = new Thickness(0, 12, 0, 0), HorizontalAlignment = HorizontalAlignment.Right };
            ok.Click += (s, e) => Close();

            StackPanel panel = new() { Margin = new Thickness(12) };
            panel.Children.Add(new Image { Source = info.IconImage, Width = 32, Height = 32, HorizontalAlignment = HorizontalAlignment.Left });
            panel.Children.Add(new TextBlock { Text = info.Title, FontWeight = FontWeights.Bold, Margin = new Thickness(0, 8, 0, 0) });
            panel.Children.Add(new TextBlock { Text = info.Copyright });
            panel.Children.Add(new TextBlock(link));
            panel.Children.Add(ok);
            Content = panel;
        }

        /// <summary>
        /// Modal over parent, or over the owner handle when parent is null
        /// </summary>
        public void Show3(IntPtr owner, Window? parent)
        {
            if (parent != null)
            {
                Owner = parent;
            }
            else
            {
                new WindowInteropHelper(this).Owner = owner;
            }
            ShowDialog();
        }
    }
}
