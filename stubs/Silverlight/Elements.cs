// Stands in for Silverlight's System.Windows.Controls, .Shapes and .Media: the element tree is kept in memory and nothing is drawn.
using System.Collections.Generic;
using System.Windows.Media;

namespace System.Windows.Controls
{
    /// <summary>
    /// Only the Click event is raised on a Button here; in Silverlight a click on a CheckBox also
    /// raises Click.
    /// </summary>
    public class ContentControl : FrameworkElement
    {
        public object Content { get; set; }
    }

    public class UserControl : FrameworkElement
    {
        public UIElement Content { get; set; }
    }

    public class Button : ContentControl
    {
        public event RoutedEventHandler Click;

        /// <summary>
        /// The plug-in's part: the user clicked the button.
        /// </summary>
        public void RaiseClick()
        {
            if (Click != null)
                Click(this, new RoutedEventArgs());
        }
    }

    public class CheckBox : ContentControl
    {
        private bool? isChecked = false;

        public event RoutedEventHandler Checked;
        public event RoutedEventHandler Unchecked;

        public bool? IsChecked
        {
            get { return isChecked; }
            set
            {
                if (value == isChecked)
                    return;
                isChecked = value;
                // A null value raises no event here, unlike Silverlight, whose ToggleButton raises
                // Indeterminate.
                RoutedEventHandler handler = value == true ? Checked : value == false ? Unchecked : null;
                if (handler != null)
                    handler(this, new RoutedEventArgs());
            }
        }
    }

    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; }
        public double FontSize { get; set; }
        public FontWeight FontWeight { get; set; }
        public Brush Foreground { get; set; }
    }

    public class Panel : FrameworkElement
    {
        public List<UIElement> Children { get; } = new List<UIElement>();
    }

    public class Canvas : Panel
    {
        public static readonly DependencyProperty LeftProperty = new DependencyProperty { DefaultValue = 0.0 };
        public static readonly DependencyProperty TopProperty = new DependencyProperty { DefaultValue = 0.0 };
    }

    public class Grid : Panel
    {
    }

    public class StackPanel : Panel
    {
    }
}

namespace System.Windows.Shapes
{
    public class Shape : FrameworkElement
    {
        public Brush Fill { get; set; }
        public Brush Stroke { get; set; }
        /// <summary>
        /// Defaults to 0 in this stub, while Silverlight's Shape defaults StrokeThickness to 1.
        /// </summary>
        public double StrokeThickness { get; set; }
    }

    public class Line : Shape
    {
        public double X1 { get; set; }
        public double Y1 { get; set; }
        public double X2 { get; set; }
        public double Y2 { get; set; }
    }

    public class Ellipse : Shape
    {
    }
}

namespace System.Windows.Media
{
    public abstract class Brush
    {
    }

    public class SolidColorBrush : Brush
    {
        public SolidColorBrush(Color color)
        {
            Color = color;
        }

        public Color Color { get; set; }
    }

    public struct Color
    {
        public byte A { get; set; }
        public byte R { get; set; }
        public byte G { get; set; }
        public byte B { get; set; }

        public static Color FromArgb(byte a, byte r, byte g, byte b)
        {
            return new Color { A = a, R = r, G = g, B = b };
        }

        public override string ToString()
        {
            return string.Format("#{0:X2}{1:X2}{2:X2}{3:X2}", A, R, G, B);
        }
    }

    /// <summary>
    /// Only Black and White exist here, unlike Silverlight's Colors with its many named colours, so
    /// Program.Name prints any other colour as hex.
    /// </summary>
    public static class Colors
    {
        public static Color Black { get; } = Color.FromArgb(255, 0, 0, 0);
        public static Color White { get; } = Color.FromArgb(255, 255, 255, 255);
    }
}
