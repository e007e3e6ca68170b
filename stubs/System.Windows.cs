// Stand-in for the phone's System.Windows assemblies: only what src/ and its XAML use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Data;
using System.Windows.Markup;
using System.Xml.Linq;

namespace System.Windows
{
    public enum Visibility { Visible, Collapsed }

    public class RoutedEventArgs : EventArgs { }

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public class ApplicationUnhandledExceptionEventArgs : EventArgs { }

    public class ResourceDictionary : Dictionary<object, object> { }

    public class Settings
    {
        public bool EnableFrameRateCounter { get; set; }
    }

    public class SilverlightHost
    {
        public Settings Settings { get; } = new Settings();
    }

    public class Application
    {
        public Application()
        {
            Current = this;
        }

        public static Application Current { get; private set; }
        public UIElement RootVisual { get; set; }
        public SilverlightHost Host { get; } = new SilverlightHost();
        public ResourceDictionary Resources { get; } = new ResourceDictionary();
        public IList ApplicationLifetimeObjects { get; } = new List<object>();
#pragma warning disable CS0067 // Nothing here raises it: an unhandled exception ends the run.
        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;
#pragma warning restore CS0067

        /// <summary>
        /// Reads the XAML that the uri names from the component's assembly and applies it to the component.
        /// </summary>
        public static void LoadComponent(object component, Uri resourceLocator)
        {
            XamlLoader.Apply(component, XamlLoader.Read(component.GetType().Assembly, resourceLocator), component);
        }
    }

    public class UIElement
    {
        public Visibility Visibility { get; set; }
    }

    public class FrameworkElement : UIElement
    {
        private object SelfDataContext = null;
        internal FrameworkElement Parent = null;
        internal readonly List<FrameworkElement> Kids = new List<FrameworkElement>();
        internal readonly List<Binding> Bindings = new List<Binding>();
        internal readonly Dictionary<string, object> Names = new Dictionary<string, object>();

        public ResourceDictionary Resources { get; } = new ResourceDictionary();
        public event RoutedEventHandler Loaded;

        /// <summary>
        /// Inherited from the parent unless set here; setting it re-reads every binding below.
        /// </summary>
        public object DataContext
        {
            get
            {
                return SelfDataContext ?? Parent?.DataContext;
            }
            set
            {
                SelfDataContext = value;
                Refresh();
            }
        }

        public object FindName(string name)
        {
            object found;
            return Names.TryGetValue(name, out found) ? found : null;
        }

        internal void Refresh()
        {
            foreach (Binding binding in Bindings)
                binding.Attach(DataContext);
            foreach (FrameworkElement kid in Kids.Where(kid => kid.SelfDataContext == null))
                kid.Refresh();
        }

        /// <summary>
        /// Only the page gets Loaded here, raised by the frame each time it is shown; on the phone
        /// every element in the tree raises its own Loaded.
        /// </summary>
        internal void RaiseLoaded()
        {
            Loaded?.Invoke(this, new RoutedEventArgs());
        }
    }

    /// <summary>
    /// Keeps its XAML; LoadContent builds it anew each time.
    /// </summary>
    public class DataTemplate
    {
        internal XElement Xaml;

        public FrameworkElement LoadContent()
        {
            return (FrameworkElement)XamlLoader.Create(Xaml, null);
        }
    }
}

namespace System.Windows.Controls
{
    public enum SelectionMode { Single, Multiple, Extended }

    [ContentProperty("Content")]
    public class ContentControl : FrameworkElement
    {
        public object Content { get; set; }
    }

    public class Button : ContentControl
    {
        public event RoutedEventHandler Click;

        /// <summary>
        /// Raises Click as a tap does.
        /// </summary>
        public void Tap()
        {
            Click?.Invoke(this, new RoutedEventArgs());
        }
    }

    [ContentProperty("Children")]
    public class Panel : FrameworkElement
    {
        public IList Children { get; } = new List<object>();
    }

    public class Grid : Panel { }

    public class StackPanel : Panel { }

    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; }
    }

    public class ListBox : FrameworkElement
    {
        private IEnumerable SelfItemsSource = null;
        private readonly List<object> SelfSelectedItems = new List<object>();

        /// <summary>
        /// Only stored: the list builds no items from it, whereas the phone's ListBox makes one
        /// item container per entry.
        /// </summary>
        public DataTemplate ItemTemplate { get; set; }
        public SelectionMode SelectionMode { get; set; }

        /// <summary>
        /// A tap adds an entry to it or removes it.
        /// </summary>
        public IList SelectedItems
        {
            get
            {
                return SelfSelectedItems;
            }
        }

        public IEnumerable ItemsSource
        {
            get
            {
                return SelfItemsSource;
            }
            set
            {
                if (SelfItemsSource is INotifyCollectionChanged old)
                    old.CollectionChanged -= Source_CollectionChanged;
                SelfItemsSource = value;
                if (value is INotifyCollectionChanged changing)
                    changing.CollectionChanged += Source_CollectionChanged;
            }
        }

        // An entry that leaves the source leaves the selection too.
        void Source_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            SelfSelectedItems.RemoveAll(item => !SelfItemsSource.Cast<object>().Contains(item));
        }

        /// <summary>
        /// SelectionMode is consulted neither here nor in SelectedItems, so several entries can be
        /// selected in Single mode too. On the phone, SelectAll throws in Single mode.
        /// </summary>
        public void SelectAll()
        {
            foreach (object item in SelfItemsSource)
            {
                if (!SelfSelectedItems.Contains(item))
                    SelfSelectedItems.Add(item);
            }
        }
    }
}

namespace System.Windows.Data
{
    public interface IValueConverter
    {
        object Convert(object value, Type targetType, object parameter, CultureInfo culture);
        object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);
    }

    /// <summary>
    /// {Binding Path}: the element's property takes the DataContext's property, through the
    /// converter, whenever the DataContext is set or raises PropertyChanged for the path.
    /// </summary>
    public class Binding
    {
        private object SelfSource = null;
        internal FrameworkElement Element;
        internal PropertyInfo Target;

        public string Path { get; set; }
        public IValueConverter Converter { get; set; }

        internal void Attach(object source)
        {
            if (SelfSource is INotifyPropertyChanged old)
                old.PropertyChanged -= Source_PropertyChanged;
            SelfSource = source;
            if (source is INotifyPropertyChanged changing)
                changing.PropertyChanged += Source_PropertyChanged;
            Update();
        }

        void Source_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == Path)
                Update();
        }

        void Update()
        {
            if (SelfSource == null)
                return;
            // Only a one-level property path works here, and a path naming no property throws. On
            // the phone, dotted paths are followed, and a failed binding leaves the target
            // unchanged without throwing.
            object value = SelfSource.GetType().GetProperty(Path).GetValue(SelfSource);
            if (Converter != null)
                value = Converter.Convert(value, Target.PropertyType, null, CultureInfo.CurrentCulture);
            Target.SetValue(Element, value);
        }
    }
}

namespace System.Windows.Navigation
{
    public class NavigationEventArgs : EventArgs { }

    public class NavigationFailedEventArgs : EventArgs { }
}
