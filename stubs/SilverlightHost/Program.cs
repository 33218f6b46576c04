// Stands in for the Silverlight browser plug-in: it creates NordeNo.UI.App, raises Startup, and passes on the
// user's actions, typed one a line, to the elements of the root visual. Nothing is drawn: "show" prints what a
// panel holds.
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace SilverlightHost
{
    public static class Program
    {
        public static int Main()
        {
            Application app = new NordeNo.UI.App();
            if (!Run(app, app.RaiseStartup) || !Run(app, Deployment.Current.Dispatcher.RunQueue))
                return 1;
            string line;
            // Unlike the plug-in, which takes the mouse and keyboard, each action is a line of
            // standard input such as "size canvasBoard 600 600" or "click btnGo", and after each
            // one the dispatcher queue is drained; end of input raises Exit.
            while ((line = Console.ReadLine()) != null)
            {
                string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0)
                    continue;
                object element = words.Length > 1 ? ((FrameworkElement)app.RootVisual).FindName(words[1]) : null;
                if (words.Length > 1 && element == null)
                {
                    Console.WriteLine("error: the page holds no element named " + words[1]);
                    continue;
                }
                Action action = Read(words, element);
                if (action == null)
                    Console.WriteLine("error: cannot read \"" + line.Trim() + "\"; actions: size NAME W H, click NAME, click NAME X Y, show NAME");
                else if (!Run(app, action) || !Run(app, Deployment.Current.Dispatcher.RunQueue))
                    return 1;
            }
            app.RaiseExit();
            return 0;
        }

        /// <summary>
        /// An exception from the application's code goes to Application.UnhandledException, as in the plug-in.
        /// </summary>
        private static bool Run(Application app, Action action)
        {
            try
            {
                action();
                return true;
            }
            catch (Exception exception)
            {
                if (app.RaiseUnhandledException(exception))
                    return true;
                Console.WriteLine("unhandled error: " + exception);
                return false;
            }
        }

        private static Action Read(string[] words, object element)
        {
            double[] numbers = new double[Math.Max(0, words.Length - 2)];
            for (int i = 0; i < numbers.Length; i++)
            {
                if (!double.TryParse(words[i + 2], NumberStyles.Float, CultureInfo.InvariantCulture, out numbers[i]))
                    return null;
            }
            if (words[0] == "size" && numbers.Length == 2)
                return () => ((FrameworkElement)element).SetActualSize(numbers[0], numbers[1]);
            if (words[0] == "click" && numbers.Length == 2)
                return () => ((UIElement)element).RaiseMouseLeftButtonDown(new Point(numbers[0], numbers[1]));
            if (words[0] == "click" && numbers.Length == 0 && element is Button)
                return ((Button)element).RaiseClick;
            CheckBox box = element as CheckBox;
            if (words[0] == "click" && numbers.Length == 0 && box != null)
                return () => box.IsChecked = box.IsChecked != true;
            if (words[0] == "show" && numbers.Length == 0 && element is Panel)
                return () => Show((Panel)element);
            return null;
        }

        private static void Show(Panel panel)
        {
            foreach (UIElement child in panel.Children)
            {
                Line line = child as Line;
                Shape shape = child as Shape;
                TextBlock text = child as TextBlock;
                string place = Format("{0} at {1},{2}", child.GetType().Name, child.GetValue(Canvas.LeftProperty), child.GetValue(Canvas.TopProperty));
                if (line != null)
                    place = Format("Line from {0},{1} to {2},{3} stroke {4}", line.X1, line.Y1, line.X2, line.Y2, Name(line.Stroke));
                else if (shape != null)
                    place += Format(" size {0}x{1} fill {2} stroke {3}", shape.Width, shape.Height, Name(shape.Fill), Name(shape.Stroke));
                else if (text != null)
                    place += Format(" text \"{0}\" foreground {1}", text.Text, Name(text.Foreground));
                Console.WriteLine(place + " " + child.Visibility);
            }
        }

        private static string Format(string format, params object[] values)
        {
            return string.Format(CultureInfo.InvariantCulture, format, values);
        }

        private static string Name(Brush brush)
        {
            SolidColorBrush solid = brush as SolidColorBrush;
            if (solid == null)
                return "none";
            var known = typeof(Colors).GetProperties().FirstOrDefault(p => p.GetValue(null).Equals(solid.Color));
            return known == null ? solid.Color.ToString() : known.Name;
        }
    }
}
