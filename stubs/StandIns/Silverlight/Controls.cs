// Stand-in for the Silverlight runtime and toolkit: the System.Windows.Controls types that SYSlog
// derives from or calls, and those that its XAML gives a name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows.Navigation;

namespace System.Windows.Controls
{
    public class Control : FrameworkElement
    {
        public bool IsEnabled { get; set; } = true;
    }

    public class UserControl : Control
    {
    }

    public class Page : UserControl
    {
        protected virtual void OnNavigatedTo(NavigationEventArgs e)
        {
        }

        protected virtual void OnNavigatedFrom(NavigationEventArgs e)
        {
        }
    }

    /// <summary>
    /// Open windows are kept, newest last, for the host to print with their text.
    /// </summary>
    public class ChildWindow : Control
    {
        public static readonly List<ChildWindow> OpenWindows = new List<ChildWindow>();

        public void Show()
        {
            OpenWindows.Add(this);
        }

        public void Close()
        {
            OpenWindows.Remove(this);
        }
    }

    public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);

    public class SelectionChangedEventArgs : RoutedEventArgs
    {
    }

    /// <summary>
    /// SelectedItem is the first of SelectedItems; each change to the selection raises
    /// SelectionChanged.
    /// </summary>
    public class DataGrid : Control
    {
        private readonly ObservableCollection<object> _selectedItems = new ObservableCollection<object>();

        public DataGrid()
        {
            _selectedItems.CollectionChanged += (sender, e) => SelectionChanged?.Invoke(this, new SelectionChangedEventArgs());
        }

        public IList SelectedItems
        {
            get { return _selectedItems; }
        }

        public object SelectedItem
        {
            get { return _selectedItems.Count > 0 ? _selectedItems[0] : null; }
            set
            {
                _selectedItems.Clear();
                if (value != null)
                {
                    _selectedItems.Add(value);
                }
            }
        }

        public event SelectionChangedEventHandler SelectionChanged;
    }

    /// <summary>
    /// Asks for the file name on the console, as the dialog asks the user; an empty answer
    /// cancels.
    /// </summary>
    public class SaveFileDialog
    {
        private string _fileName;

        public string Filter { get; set; }

        public string DefaultExt { get; set; }

        public string DefaultFileName { get; set; }

        public bool? ShowDialog()
        {
            Console.Write("Save " + DefaultFileName + " as (" + Filter + "): ");
            _fileName = Console.ReadLine();
            return !string.IsNullOrEmpty(_fileName);
        }

        public Stream OpenFile()
        {
            return File.Create(_fileName);
        }
    }

    public class BusyIndicator : Control
    {
        public object BusyContent { get; set; }

        public bool IsBusy { get; set; }
    }

    public class NumericUpDown : Control
    {
        public double Value { get; set; }
    }

    public class Grid : FrameworkElement
    {
    }

    public class TextBlock : FrameworkElement
    {
    }

    public class Button : Control
    {
    }
}
