// Stand-in for the Silverlight runtime: the System.Windows element base types, dependency
// properties and MessageBox, with the members that SYSlog and its XAML use.
using System;
using System.Collections.Generic;
using System.Windows.Threading;

namespace System.Windows
{
    public class DependencyObject
    {
        private readonly Dictionary<DependencyProperty, object> _values = new Dictionary<DependencyProperty, object>();

        public Dispatcher Dispatcher
        {
            get { return Deployment.Current.Dispatcher; }
        }

        public object GetValue(DependencyProperty dp)
        {
            object value;
            // An unset property gives null here whatever its type, unlike Silverlight, which gives
            // the default value from its metadata.
            return _values.TryGetValue(dp, out value) ? value : null;
        }

        public void SetValue(DependencyProperty dp, object value)
        {
            bool changed = !Equals(GetValue(dp), value);
            _values[dp] = value;
            if (changed && dp.Metadata != null)
            {
                // The callback gets empty arguments here; Silverlight's carry the property and its
                // old and new values.
                dp.Metadata.PropertyChangedCallback(this, new DependencyPropertyChangedEventArgs());
            }
        }
    }

    public class DependencyProperty
    {
        internal PropertyMetadata Metadata { get; private set; }

        public static DependencyProperty Register(string name, Type propertyType, Type ownerType, PropertyMetadata typeMetadata)
        {
            return new DependencyProperty { Metadata = typeMetadata };
        }
    }

    public delegate void PropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e);

    public class PropertyMetadata
    {
        public PropertyMetadata(PropertyChangedCallback propertyChangedCallback)
        {
            PropertyChangedCallback = propertyChangedCallback;
        }

        internal PropertyChangedCallback PropertyChangedCallback { get; private set; }
    }

    public class DependencyPropertyChangedEventArgs : EventArgs
    {
    }

    public enum Visibility
    {
        Visible,
        Collapsed
    }

    public class UIElement : DependencyObject
    {
        public Visibility Visibility { get; set; }
    }

    /// <summary>
    /// Holds its XAML's named elements (FindName) and keyed resources, as LoadComponent registers
    /// them.
    /// </summary>
    public class FrameworkElement : UIElement
    {
        private readonly Dictionary<string, object> _names = new Dictionary<string, object>();

        public FrameworkElement()
        {
            Resources = new ResourceDictionary();
        }

        public ResourceDictionary Resources { get; private set; }

        public object FindName(string name)
        {
            object element;
            return _names.TryGetValue(name, out element) ? element : null;
        }

        internal void RegisterName(string name, object element)
        {
            _names[name] = element;
        }
    }

    public class ResourceDictionary : Dictionary<object, object>
    {
    }

    public class RoutedEventArgs : EventArgs
    {
    }

    public class RoutedPropertyChangedEventArgs<T> : RoutedEventArgs
    {
    }

    /// <summary>
    /// Keeps each text shown, for the host to print as the box the user would see and dismiss.
    /// </summary>
    public static class MessageBox
    {
        public static readonly List<string> Shown = new List<string>();

        /// <summary>
        /// Returns at once with no result, unlike Silverlight's, which waits for the user to
        /// dismiss the box.
        /// </summary>
        public static void Show(string messageBoxText)
        {
            Shown.Add(messageBoxText);
        }
    }
}
