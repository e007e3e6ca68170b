// Stand-in for the phone's XAML reader: builds the elements that src/'s XAML names. What only
// lays out or styles (Margin, Style, Font…, Grid.Row, RowDefinitions, theme resources) is passed over.
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Windows.Data;
using System.Xml.Linq;

namespace System.Windows.Markup
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ContentPropertyAttribute : Attribute
    {
        public ContentPropertyAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    internal static class XamlLoader
    {
        internal static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";
        const string Presentation = "http://schemas.microsoft.com/winfx/2006/xaml/presentation";

        /// <summary>
        /// "/Assembly;component/Path" reads from that assembly, "/Path" from the one given; null when there is none.
        /// </summary>
        internal static XElement Read(Assembly assembly, Uri uri)
        {
            string path = uri.OriginalString.TrimStart('/');
            int component = path.IndexOf(";component/");
            if (component >= 0)
            {
                assembly = Assembly.Load(path.Substring(0, component));
                path = path.Substring(component + ";component/".Length);
            }
            using (System.IO.Stream stream = assembly.GetManifestResourceStream(path))
                return stream == null ? null : XElement.Load(stream);
        }

        /// <summary>
        /// Creates the element's object; a template keeps its XAML instead of building it.
        /// </summary>
        internal static object Create(XElement element, object root)
        {
            string space = element.Name.NamespaceName;
            string[] spaces = space == Presentation
                ? new[] { "System.Windows.Controls", "System.Windows" }
                : new[] { space.Split(';')[0].Substring("clr-namespace:".Length) };
            Type type = spaces.SelectMany(name => AppDomain.CurrentDomain.GetAssemblies()
                .Select(assembly => assembly.GetType(name + "." + element.Name.LocalName)))
                .First(found => found != null);
            object created = Activator.CreateInstance(type);
            if (created is DataTemplate template)
                template.Xaml = element.Elements().First();
            else
                Apply(created, element, root ?? created);
            return created;
        }

        /// <summary>
        /// Sets the element's attributes on the target, then fills its property elements and content.
        /// </summary>
        internal static void Apply(object target, XElement element, object root)
        {
            foreach (XAttribute attribute in element.Attributes())
                SetAttribute(target, attribute, root);
            foreach (XElement child in element.Elements())
            {
                string name = child.Name.LocalName;
                if (name.Contains('.'))
                {
                    PropertyInfo property = target.GetType().GetProperty(name.Substring(name.IndexOf('.') + 1));
                    if (property != null)
                        foreach (XElement item in child.Elements())
                            Add(target, property, item, root);
                }
                else
                {
                    string content = target.GetType().GetCustomAttribute<ContentPropertyAttribute>(true).Name;
                    Add(target, target.GetType().GetProperty(content), child, root);
                }
            }
        }

        // Into a dictionary under x:Key, into a list, or as the property's value.
        static void Add(object owner, PropertyInfo property, XElement element, object root)
        {
            object value = Create(element, root);
            object current = property.GetValue(owner);
            if (current is IDictionary dictionary)
                dictionary[element.Attribute(X + "Key").Value] = value;
            else if (current is IList list)
                list.Add(value);
            else
                property.SetValue(owner, value);
            if (owner is FrameworkElement parent && value is FrameworkElement kid)
            {
                kid.Parent = parent;
                parent.Kids.Add(kid);
            }
        }

        static void SetAttribute(object target, XAttribute attribute, object root)
        {
            string name = attribute.Name.LocalName, value = attribute.Value;
            if (attribute.Name == X + "Name" && root is FrameworkElement scope)
                scope.Names[value] = target;
            if (attribute.Name.Namespace != XNamespace.None)
                return;
            EventInfo handler = target.GetType().GetEvent(name);
            if (handler != null)
            {
                MethodInfo method = root.GetType().GetMethod(value, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                handler.AddEventHandler(target, Delegate.CreateDelegate(handler.EventHandlerType, root, method));
                return;
            }
            PropertyInfo property = target.GetType().GetProperty(name);
            // An attribute naming no property of the target is passed over here, whereas the
            // phone's XAML reader fails with a parse error.
            if (property == null)
                return;
            // Only enum, bool, Uri and string-typed properties take a plain value here. Any other
            // type, such as a number or a Thickness, is left unset, whereas the phone's reader
            // converts the text.
            Type type = property.PropertyType;
            if (value.StartsWith("{Binding "))
            {
                // {Binding Path} or {Binding Path, Converter={StaticResource Key}}
                string[] parts = value.Substring(9, value.Length - 10).Split(',');
                // Only the path and a Converter are read; Mode, ConverterParameter and the like
                // are dropped. {Binding} with no path never reaches here and is ignored, unlike
                // the phone, where it binds to the DataContext itself.
                Binding binding = new Binding { Path = parts[0].Trim(), Element = (FrameworkElement)target, Target = property };
                foreach (string part in parts.Skip(1).Where(part => part.Trim().StartsWith("Converter=")))
                    binding.Converter = (IValueConverter)Resource(root, part.Split(' ', '}').Last(word => word != ""));
                binding.Element.Bindings.Add(binding);
            }
            else if (value.StartsWith("{"))
                return;
            else if (type.IsEnum)
                property.SetValue(target, Enum.Parse(type, value));
            else if (type == typeof(bool))
                property.SetValue(target, bool.Parse(value));
            else if (type == typeof(Uri))
                property.SetValue(target, new Uri(value, UriKind.RelativeOrAbsolute));
            else if (type.IsAssignableFrom(typeof(string)))
                property.SetValue(target, value);
        }

        // The root's resources first, then the application's.
        static object Resource(object root, string key)
        {
            object found;
            if (root is FrameworkElement scope && scope.Resources.TryGetValue(key, out found))
                return found;
            return Application.Current.Resources[key];
        }
    }
}
