/*
 * Drives App through the stub elements: xUnit makes a fresh instance per test, whose constructor
 * raises Startup and looks up the canvas, and the tests then size the canvas, click btnGo, set the
 * checkboxes and raise mouse-down events at canvas points. The assertions read back what the view
 * put on the canvas: Lines for the grid, Ellipses for star points and stones, TextBlocks for axis
 * and step labels, placed by Canvas.Left and Top. With a 600-pixel canvas the grid spacing is 30,
 * so point n sits at 30 * n.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using Xunit;

// Application.Current is shared, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace NordeNo.UI.Tests
{
    /// <summary>
    /// The jobs, through App as the plug-in starts it, acting on the view's own controls.
    /// </summary>
    public class WeiQiViewTests
    {
        private readonly App app = new App();
        private readonly FrameworkElement root;
        private readonly Canvas canvas;

        public WeiQiViewTests()
        {
            app.RaiseStartup();
            root = (FrameworkElement)app.RootVisual;
            canvas = (Canvas)root.FindName("canvasBoard");
        }

        private T Find<T>(string name)
        {
            return (T)root.FindName(name);
        }

        /// <summary>
        /// Gives a spacing of 30, then presses Go, after which clicks place stones.
        /// </summary>
        private void StartGame()
        {
            canvas.SetActualSize(600, 600);
            Find<Button>("btnGo").RaiseClick();
        }

        private void Click(double x, double y)
        {
            canvas.RaiseMouseLeftButtonDown(new Point(x, y));
        }

        private Ellipse[] Stones()
        {
            // Stones are 0.8 of a cell; star points a quarter.
            return canvas.Children.OfType<Ellipse>().Where(e => e.Width > canvas.ActualWidth / 40).ToArray();
        }

        private TextBlock[] Labels(Func<string, bool> text)
        {
            return canvas.Children.OfType<TextBlock>().Where(t => text(t.Text)).ToArray();
        }

        private static Point Centre(FrameworkElement element)
        {
            // Canvas.Left and Top hold the top-left corner, so half the size is added; the casts
            // need both values stored as boxed doubles.
            return new Point((double)element.GetValue(Canvas.LeftProperty) + element.Width / 2, (double)element.GetValue(Canvas.TopProperty) + element.Height / 2);
        }

        private static Color ColorOf(Brush brush)
        {
            return ((SolidColorBrush)brush).Color;
        }

        [Fact]
        public void StartShowsTheViewWithTheGameNotStarted()
        {
            Assert.IsType<WeiQiView>(app.RootVisual);
            Assert.True(Find<CheckBox>("chkShowAxisLabels").IsChecked);
            Assert.False(Find<CheckBox>("chkShowNumberLabels").IsChecked);
            canvas.SetActualSize(600, 600);
            Click(120, 120);
            Assert.Empty(Stones());
        }

        [Fact]
        public void TheBoardIsDrawnAtTheCanvasSize()
        {
            // Taller than wide, yet the spacing is 30, a twentieth of the 600-pixel width, so the
            // 19 lines each way run from 30 to 570.
            canvas.SetActualSize(600, 800);

            Line[] lines = canvas.Children.OfType<Line>().ToArray();
            Assert.Equal(38, lines.Length);
            for (int i = 1; i <= 19; i++)
            {
                Assert.Contains(lines, l => l.X1 == 30 && l.X2 == 570 && l.Y1 == 30 * i && l.Y2 == 30 * i);
                Assert.Contains(lines, l => l.Y1 == 30 && l.Y2 == 570 && l.X1 == 30 * i && l.X2 == 30 * i);
            }
            var stars = from x in new[] { 120, 300, 480 } from y in new[] { 120, 300, 480 } select new Point(x, y);
            // Sequences are compared in order, so the nine star points, points 4, 10 and 16, must
            // be the only Ellipses and be added column by column: x 120 with y 120, 300, 480, then
            // x 300, and so on.
            Assert.Equal(stars, canvas.Children.OfType<Ellipse>().Select(Centre));
            string[] axis = Enumerable.Range(1, 19).Select(n => n.ToString()).Concat(Enumerable.Range('A', 19).Select(c => ((char)c).ToString())).ToArray();
            Assert.Equal(axis, canvas.Children.OfType<TextBlock>().Select(t => t.Text));
        }

        [Fact]
        public void AfterGoClicksPlaceAlternateStonesOnFreePoints()
        {
            StartGame();
            Click(120, 120);
            // 155,118 lies nearest point 150,120, so white takes it; the repeat of 120,120 hits a
            // taken point, and 5,300 and 300,590 lie beyond the 30 to 570 grid, so none of these
            // adds a stone.
            Click(155, 118);
            Click(120, 120);
            Click(5, 300);
            Click(300, 590);

            Ellipse[] stones = Stones();
            Assert.Equal(2, stones.Length);
            Assert.Equal(new Point(120, 120), Centre(stones[0]));
            Assert.Equal(Colors.Black, ColorOf(stones[0].Fill));
            Assert.Equal(new Point(150, 120), Centre(stones[1]));
            Assert.Equal(Colors.White, ColorOf(stones[1].Fill));
            // Last skips the axis labels "1" and "2", which come before the step labels.
            TextBlock one = Labels(t => t == "1").Last();
            TextBlock two = Labels(t => t == "2").Last();
            // Each step number contrasts with its stone: white on the black first stone, black on
            // the white second.
            Assert.Equal(Colors.White, ColorOf(one.Foreground));
            Assert.Equal(120.0, one.GetValue(Canvas.LeftProperty));
            Assert.Equal(Colors.Black, ColorOf(two.Foreground));
            Assert.Equal(150.0, two.GetValue(Canvas.LeftProperty));

            Click(180, 120);
            Assert.Equal(Colors.Black, ColorOf(Stones()[2].Fill));
        }

        [Fact]
        public void CheckboxesHideAndShowTheirLabels()
        {
            StartGame();
            Click(120, 120);
            CheckBox axisLabels = Find<CheckBox>("chkShowAxisLabels");
            CheckBox stepNumbers = Find<CheckBox>("chkShowNumberLabels");
            // The first 38 TextBlocks are the axis labels; the last is the step number of the only
            // stone played so far.
            TextBlock[] axis = canvas.Children.OfType<TextBlock>().Take(38).ToArray();
            TextBlock first = canvas.Children.OfType<TextBlock>().Last();

            axisLabels.IsChecked = false;
            Assert.All(axis, l => Assert.Equal(Visibility.Collapsed, l.Visibility));
            axisLabels.IsChecked = true;
            Assert.All(axis, l => Assert.Equal(Visibility.Visible, l.Visibility));

            // Step numbers start hidden, as chkShowNumberLabels starts unchecked; checking it
            // shows existing labels and later ones.
            Assert.Equal(Visibility.Collapsed, first.Visibility);
            stepNumbers.IsChecked = true;
            Assert.Equal(Visibility.Visible, first.Visibility);
            Click(150, 120);
            Assert.Equal(Visibility.Visible, canvas.Children.OfType<TextBlock>().Last().Visibility);
            stepNumbers.IsChecked = false;
            Assert.All(canvas.Children.OfType<TextBlock>().Skip(38), l => Assert.Equal(Visibility.Collapsed, l.Visibility));
        }

        [Fact]
        public void AResizeKeepsTheGameOnTheBoard()
        {
            StartGame();
            Click(120, 120);
            Click(150, 120);
            Find<CheckBox>("chkShowAxisLabels").IsChecked = false;

            // Halving the canvas halves the spacing to 15, so point 4 moves to 60 and point 5 to
            // 75.
            canvas.SetActualSize(300, 300);

            Assert.Equal(new[] { new Point(60, 60), new Point(75, 60) }, Stones().Select(Centre));
            Assert.Equal(new[] { 60.0, 75.0 }, new[] { "1", "2" }.Select(n => (double)Labels(t => t == n).Last().GetValue(Canvas.LeftProperty)));
            // Still 40 TextBlocks, so the redraw adds no labels twice, and the axis labels keep
            // the hidden state set before the resize.
            Assert.Equal(38 + 2, canvas.Children.OfType<TextBlock>().Count());
            Assert.All(canvas.Children.OfType<TextBlock>().Take(38), l => Assert.Equal(Visibility.Collapsed, l.Visibility));
        }

        [Fact]
        public void AnUnhandledErrorIsReportedToThePage()
        {
            StringWriter page = new StringWriter();
            TextWriter console = Console.Out;
            Console.SetOut(page);
            try
            {
                // The error counts as handled, but nothing is written until the dispatcher queue
                // runs.
                Assert.True(app.RaiseUnhandledException(new InvalidOperationException("a \"bad\" move")));
                Assert.Equal("", page.ToString());
                Deployment.Current.Dispatcher.RunQueue();
            }
            finally
            {
                // Restored in finally so a failed assertion does not leave later output going to
                // the StringWriter.
                Console.SetOut(console);
            }
            // The message's double quotes come out as single quotes inside the script's
            // double-quoted string.
            Assert.StartsWith("throw new Error(\"Unhandled Error in Silverlight 2 Application a 'bad' move\");", page.ToString());
        }
    }
}
