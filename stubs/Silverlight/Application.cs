// Stands in for Silverlight's System.Windows.Application, with LoadComponent, which builds the element
// tree of a XAML file onto its component. Nothing is drawn.
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Controls;
using System.Xml.Linq;

namespace System.Windows
{
    public class Application
    {
        private static readonly XNamespace XamlNamespace = "http://schemas.microsoft.com/winfx/2006/xaml";

        public Application()
        {
            Current = this;
        }

        public static Application Current { get; private set; }

        public UIElement RootVisual { get; set; }

        public event EventHandler<StartupEventArgs> Startup;
        public event EventHandler Exit;
        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        /// <summary>
        /// The plug-in's part: the application starts.
        /// </summary>
        public void RaiseStartup()
        {
            if (Startup != null)
                Startup(this, new StartupEventArgs());
        }

        /// <summary>
        /// The plug-in's part: the page is left.
        /// </summary>
        public void RaiseExit()
        {
            if (Exit != null)
                Exit(this, EventArgs.Empty);
        }

        /// <summary>
        /// The plug-in's part: the application's code threw. Returns whether the application handled it.
        /// </summary>
        public bool RaiseUnhandledException(Exception exception)
        {
            ApplicationUnhandledExceptionEventArgs args = new ApplicationUnhandledExceptionEventArgs(exception);
            if (UnhandledException != null)
                UnhandledException(this, args);
            return args.Handled;
        }

        /// <summary>
        /// Reads the XAML that the build step embedded under its file name, as in "/Assembly;component/File.xaml".
        /// </summary>
        public static void LoadComponent(object component, Uri resourceLocator)
        {
            string path = resourceLocator.OriginalString;
            string name = path.Substring(path.IndexOf(";component/") + ";component/".Length);
            using (var stream = component.GetType().Assembly.GetManifestResourceStream(name))
            {
                Load(component, XDocument.Load(stream).Root);
            }
        }

        /// <summary>
        /// Markup that only lays out or styles (Margin, Background, Grid.Column, property elements such as
        /// Grid.ColumnDefinitions) has nothing here to hold it and is passed over, since nothing is drawn.
        /// </summary>
        private static void Load(object target, XElement element)
        {
            foreach (XAttribute attribute in element.Attributes())
            {
                string name = attribute.Name == XamlNamespace + "Name" ? "Name"
                    : attribute.Name.Namespace == XNamespace.None ? attribute.Name.LocalName : null;
                PropertyInfo property = name == null ? null : target.GetType().GetProperty(name);
                if (property == null || property.GetSetMethod() == null)
                    continue;
                Type type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                property.SetValue(target, type.IsEnum ? Enum.Parse(type, attribute.Value)
                    : Convert.ChangeType(attribute.Value, type, CultureInfo.InvariantCulture));
            }
            foreach (XElement child in element.Elements().Where(e => !e.Name.LocalName.Contains('.')))
            {
                Type type = typeof(UIElement).Assembly.GetTypes().FirstOrDefault(t => t.Name == child.Name.LocalName);
                if (type == null)
                    throw new NotSupportedException("The stand-in has no element " + child.Name.LocalName);
                UIElement item = (UIElement)Activator.CreateInstance(type);
                Load(item, child);
                if (target is Panel)
                    ((Panel)target).Children.Add(item);
                else if (target is UserControl)
                    ((UserControl)target).Content = item;
                else
                    ((ContentControl)target).Content = item;
            }
        }
    }
}
