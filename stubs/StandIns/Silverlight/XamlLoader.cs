// Stand-in for the Silverlight runtime's XAML loading behind Application.LoadComponent. It reads the
// component's embedded XAML and creates each element that has an x:Name, registering it for the
// component's FindName, and each resource that has an x:Key, into the component's Resources. It
// evaluates no bindings, sets no properties, wires no events and draws nothing.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Controls;
using System.Xml.Linq;

namespace System.Windows
{
    internal static class XamlLoader
    {
        private const string Presentation = "http://schemas.microsoft.com/winfx/2006/xaml/presentation";
        private static readonly XNamespace Xaml = "http://schemas.microsoft.com/winfx/2006/xaml";

        /// <summary>
        /// resourceLocator has the form /Assembly;component/Path, Path being the XAML file's
        /// path in the assembly's project.
        /// </summary>
        public static void Load(object component, Uri resourceLocator)
        {
            string[] parts = resourceLocator.OriginalString.TrimStart('/').Split(new[] { ";component/" }, 2, StringSplitOptions.None);
            Assembly assembly = Assembly.Load(parts[0]);
            string resource = assembly.GetManifestResourceNames().Single(n => n.Replace('\\', '/') == parts[1]);
            XElement root;
            using (Stream stream = assembly.GetManifestResourceStream(resource))
            {
                root = XElement.Load(stream);
            }
            ResourceDictionary resources = component is Application
                ? ((Application)component).Resources
                : ((FrameworkElement)component).Resources;
            foreach (XElement element in root.Descendants())
            {
                string name = (string)element.Attribute(Xaml + "Name");
                string key = (string)element.Attribute(Xaml + "Key");
                if (name == null && key == null)
                {
                    continue;
                }
                object created = Activator.CreateInstance(Resolve(element.Name, assembly));
                if (name != null)
                {
                    ((FrameworkElement)component).RegisterName(name, created);
                }
                if (key != null)
                {
                    resources[key] = created;
                }
            }
        }

        /// <summary>
        /// The presentation namespace stands for System.Windows.Controls; a clr-namespace for its
        /// namespace, looked up in the component's assembly and in these stand-ins, whatever
        /// assembly it names.
        /// </summary>
        private static Type Resolve(XName elementName, Assembly componentAssembly)
        {
            string clrNamespace = elementName.NamespaceName == Presentation
                ? "System.Windows.Controls"
                : elementName.NamespaceName.Substring("clr-namespace:".Length).Split(';')[0];
            string typeName = clrNamespace + "." + elementName.LocalName;
            Type type = componentAssembly.GetType(typeName) ?? typeof(Control).Assembly.GetType(typeName);
            if (type == null)
            {
                throw new InvalidOperationException("Unknown XAML element " + elementName);
            }
            return type;
        }
    }
}
