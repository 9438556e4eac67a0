using System.ComponentModel;
using System.Windows.Controls;

#nullable enable
/// <summary>
/// Replacement for the maker's ControlLibrary, which can't be had: only the members that
/// RemovalTraces calls, written from those callers.
/// </summary>
namespace ControlLibrary
{
    /// <summary>
    /// ViewModelBase
    /// </summary>
    public class ViewModelBase : INotifyPropertyChanged
    {
        /// <summary>Property Changed</summary>
        public event PropertyChangedEventHandler? PropertyChanged;
    }

    /// <summary>
    /// UserListBox
    /// </summary>
    public class UserListBox : ListBox
    {
    }
}
