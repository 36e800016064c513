// Stand-in for the Silverlight runtime: data binding, navigation and browser types that SYSlog
// calls (IValueConverter, PagedCollectionView, SortDescription, NavigationEventArgs, HtmlPage).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;

namespace System.Windows.Data
{
    public interface IValueConverter
    {
        object Convert(object value, Type targetType, object parameter, CultureInfo culture);

        object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);
    }

    /// <summary>
    /// A view over a source collection that enumerates it in the order of its SortDescriptions.
    /// </summary>
    public class PagedCollectionView : IEnumerable
    {
        private readonly IEnumerable _source;

        public PagedCollectionView(IEnumerable source)
        {
            _source = source;
            SortDescriptions = new Collection<SortDescription>();
        }

        public Collection<SortDescription> SortDescriptions { get; private set; }

        public IEnumerator GetEnumerator()
        {
            IEnumerable<object> items = _source.Cast<object>();
            // The sorts are stable, so sorting by the last description first leaves the first as
            // the main key.
            foreach (SortDescription sort in SortDescriptions.Reverse())
            {
                Func<object, object> key = item => item.GetType().GetProperty(sort.PropertyName).GetValue(item);
                items = sort.Direction == ListSortDirection.Ascending ? items.OrderBy(key) : items.OrderByDescending(key);
            }
            return items.GetEnumerator();
        }
    }
}

namespace System.ComponentModel
{
    public struct SortDescription
    {
        public SortDescription(string propertyName, ListSortDirection direction)
        {
            PropertyName = propertyName;
            Direction = direction;
        }

        public string PropertyName { get; private set; }

        public ListSortDirection Direction { get; private set; }
    }
}

namespace System.Windows.Navigation
{
    public class NavigationEventArgs : EventArgs
    {
    }
}

namespace System.Windows.Browser
{
    public static class HtmlPage
    {
        public static HtmlWindow Window { get; } = new HtmlWindow();
    }

    /// <summary>
    /// The hosting page's window. Each script it is asked to evaluate is kept for the host to
    /// print.
    /// </summary>
    public class HtmlWindow
    {
        public readonly List<string> Evaluated = new List<string>();

        public object Eval(string code)
        {
            Evaluated.Add(code);
            return null;
        }
    }
}
