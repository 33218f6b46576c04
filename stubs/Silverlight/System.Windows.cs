// Stands in for Silverlight's System.Windows, with .Threading, .Input and .Browser: the element tree is kept in memory and nothing is drawn.
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace System.Windows
{
    public class DependencyProperty
    {
        internal object DefaultValue { get; set; }
    }

    public class DependencyObject
    {
        private readonly Dictionary<DependencyProperty, object> values = new Dictionary<DependencyProperty, object>();

        public void SetValue(DependencyProperty property, object value)
        {
            values[property] = value;
        }

        public object GetValue(DependencyProperty property)
        {
            object value;
            return values.TryGetValue(property, out value) ? value : property.DefaultValue;
        }
    }

    public enum Visibility
    {
        Visible,
        Collapsed
    }

    public struct Point
    {
        public Point(double x, double y) : this()
        {
            X = x;
            Y = y;
        }

        public double X { get; set; }
        public double Y { get; set; }
    }

    public class RoutedEventArgs : EventArgs
    {
    }

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public class SizeChangedEventArgs : RoutedEventArgs
    {
    }

    public delegate void SizeChangedEventHandler(object sender, SizeChangedEventArgs e);

    public class UIElement : DependencyObject
    {
        public Visibility Visibility { get; set; }

        public event MouseButtonEventHandler MouseLeftButtonDown;

        /// <summary>
        /// The plug-in's part: the user pressed the left button at this point, relative to the element.
        /// </summary>
        public void RaiseMouseLeftButtonDown(Point position)
        {
            if (MouseLeftButtonDown != null)
                MouseLeftButtonDown(this, new MouseButtonEventArgs(position));
        }
    }

    public class FrameworkElement : UIElement
    {
        public FrameworkElement()
        {
            Width = Height = double.NaN;
        }

        public string Name { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
        public double ActualWidth { get; private set; }
        public double ActualHeight { get; private set; }

        public event SizeChangedEventHandler SizeChanged;

        /// <summary>
        /// The plug-in's part: layout gives the element a new size.
        /// </summary>
        public void SetActualSize(double width, double height)
        {
            if (width == ActualWidth && height == ActualHeight)
                return;
            ActualWidth = width;
            ActualHeight = height;
            if (SizeChanged != null)
                SizeChanged(this, new SizeChangedEventArgs());
        }

        /// <summary>
        /// Searches this element and the elements below it for the one with that x:Name.
        /// </summary>
        public object FindName(string name)
        {
            if (Name == name)
                return this;
            IEnumerable<UIElement> children = this is Panel ? ((Panel)this).Children
                : this is UserControl ? new[] { ((UserControl)this).Content } : new UIElement[0];
            return children.OfType<FrameworkElement>().Select(child => child.FindName(name)).FirstOrDefault(found => found != null);
        }
    }

    public struct FontWeight
    {
        internal int Weight;
    }

    public static class FontWeights
    {
        public static FontWeight Thin { get; } = new FontWeight { Weight = 100 };
    }

    public class StartupEventArgs : EventArgs
    {
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public ApplicationUnhandledExceptionEventArgs(Exception exception)
        {
            ExceptionObject = exception;
        }

        public Exception ExceptionObject { get; private set; }
        public bool Handled { get; set; }
    }

    public class Deployment
    {
        public static Deployment Current { get; } = new Deployment();
        public Dispatcher Dispatcher { get; } = new Dispatcher();
    }
}

namespace System.Windows.Threading
{
    public class Dispatcher
    {
        private readonly Queue<Action> queue = new Queue<Action>();

        public void BeginInvoke(Action action)
        {
            queue.Enqueue(action);
        }

        /// <summary>
        /// The plug-in's part: runs what was queued, in order, and what that queues in turn.
        /// </summary>
        public void RunQueue()
        {
            while (queue.Count > 0)
                queue.Dequeue()();
        }
    }
}

namespace System.Windows.Input
{
    public class MouseButtonEventArgs : RoutedEventArgs
    {
        private readonly Point position;

        internal MouseButtonEventArgs(Point position)
        {
            this.position = position;
        }

        /// <summary>
        /// Nothing is laid out, so the point stays relative to the element that raised the event.
        /// </summary>
        public Point GetPosition(UIElement relativeTo)
        {
            return position;
        }
    }

    public delegate void MouseButtonEventHandler(object sender, MouseButtonEventArgs e);
}

namespace System.Windows.Browser
{
    public static class HtmlPage
    {
        public static HtmlWindow Window { get; } = new HtmlWindow();
    }

    public class HtmlWindow
    {
        /// <summary>
        /// There is no page: the script goes to standard output, where the page would run it.
        /// </summary>
        public object Eval(string code)
        {
            Console.WriteLine(code);
            return null;
        }
    }
}
