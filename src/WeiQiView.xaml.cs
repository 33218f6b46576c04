/*
 * Draws the board on a canvas and turns left-clicks into board points for the controller.
 * CreateView must be called before the view is shown, because it loads the layout and hooks up the
 * canvas, button and checkbox events. Whenever the canvas is resized, the whole board is rebuilt
 * from the new canvas size, and the model's moves are replayed through the same handler that
 * answers the model's BoardUpdated event. Drawn stones and step-number labels are tracked per
 * point in two dictionaries, so a point's old shapes can be removed before new ones are added.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Windows.Media;
using System.Windows.Input;
using System.Collections.Generic;
using System.Linq;
using System;

namespace NordeNo.UI
{
    public partial class WeiQiView : UserControl
    {
        private WeiQiController _controller = null;
        private WeiQiModel _model = null;
        private readonly Brush brush_White = new SolidColorBrush(Colors.White);
        private readonly Brush brush_Black = new SolidColorBrush(Colors.Black);


        /// <summary>
        /// Filled on each rebuild, then shown or hidden together by the axis-label checkbox.
        /// </summary>
        private readonly List<TextBlock> yAxisLabels = new List<TextBlock>(20);
        private readonly List<TextBlock> xAxisLabels = new List<TextBlock>(20);

        /// <summary>
        /// All sizes are in canvas units and are recomputed on each resize; board point n sits at n
        /// * cellSize on both axes.
        /// </summary>
        private double boardSize;
        private double cellSize;
        private double starSize;
        private double stoneSize;
        private double stepLabelFontSize = 10;

        /// <summary>
        /// Shape currently drawn for each occupied point, so that a redraw can remove it first.
        /// </summary>
        private Dictionary<Position, UIElement> _stones = new Dictionary<Position, UIElement>();
        /// <summary>
        /// Step-number label currently drawn for each point, removed before a new one is added.
        /// </summary>
        private Dictionary<Position, UIElement> numbers = new Dictionary<Position, UIElement>();

        public WeiQiView(WeiQiController controller, WeiQiModel model)
        {
            _controller = controller;
            _model = model;
            _model.BoardUpdated += new EventHandler<BoardUpdateEventArgs>(_model_BoardUpdated);
        }

        public void CreateView()
        {
            InitializeComponent();
            // Handlers are attached only after InitializeComponent, because the named controls
            // exist only once the layout is loaded.
            this.canvasBoard.MouseLeftButtonDown += new MouseButtonEventHandler(canvasBoard_MouseLeftButtonDown);
            this.canvasBoard.SizeChanged += new SizeChangedEventHandler(canvasBoard_SizeChanged);
            btnGo.Click += new RoutedEventHandler(btnGo_Click);
            chkShowAxisLabels.Checked += new RoutedEventHandler(chkShowAxisLabels_Checked);
            chkShowAxisLabels.Unchecked += new RoutedEventHandler(chkShowAxisLabels_Checked);
            chkShowNumberLabels.Checked += new RoutedEventHandler(chkShowNumberLabels_Checked);
            chkShowNumberLabels.Unchecked += new RoutedEventHandler(chkShowNumberLabels_Checked);
        }
     
        private void SetStone(Position pos, Stone stone)
        {
            // Replaces whatever is drawn at a point: the old shape leaves both the canvas and the
            // dictionary, and a new one is added only for Black or White, so None just clears the
            // point.
            UIElement element;
            if (_stones.ContainsKey(pos))
            {
                element = _stones[pos];
                this._stones.Remove(pos);
                this.canvasBoard.Children.Remove(element);
            }

            element = null;
            if (stone == Stone.Black)
            {
                element = BuildBlackStone(pos);
            }
            else if (stone == Stone.White)
            {
                element = BuildWhiteStone(pos);
            }

            if (element != null)
            {
                this.canvasBoard.Children.Add(element);
                this._stones.Add(pos, element);
            }
        }

        private UIElement BuildBlackStone(Position pos)
        {
            return BuildCircle(this.stoneSize, pos.X * this.cellSize, pos.Y * this.cellSize, brush_Black, brush_Black);
        }

        private UIElement BuildWhiteStone(Position pos)
        {
            // A black outline around the white fill.
            return BuildCircle(this.stoneSize, pos.X * this.cellSize, pos.Y * this.cellSize, brush_Black, brush_White);
        }

        private UIElement BuildStepNumberLabel(int step, Position pos)
        {
            // Besides building a label, this removes any earlier label at the point and adds the
            // new one to the canvas. It returns null and draws nothing when the point is empty.
            // The text colour contrasts with the stone, and visibility follows the number checkbox
            // at the moment of creation.
            UIElement element;
            if (numbers.ContainsKey(pos))
            {
                element = numbers[pos];
                this.numbers.Remove(pos);
                this.canvasBoard.Children.Remove(element);
            }

            Stone stone = _model.GetStone(pos);
            if (stone == Stone.None)
                return null;

            Brush foreground = stone == Stone.Black ? brush_White : brush_Black;

            TextBlock label = BuildLabel(step.ToString(), foreground, this.stepLabelFontSize, pos.X * this.cellSize, pos.Y * this.cellSize);
            label.Visibility = NumbersVisible ? Visibility.Visible : Visibility.Collapsed;
            this.numbers.Add(pos, label);
            return label;
        }

        void ShowSteps(bool show)
        {
            foreach(UIElement element in this.numbers.Values)
            {
                element.Visibility = show ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        void _model_BoardUpdated(object sender, BoardUpdateEventArgs e)
        {
            Stone stone;
            int stepNumber;

            // Each changed point gets its stone redrawn and is labelled with the latest step
            // played there.
            foreach (Position pos in e.ChangedPositions)
            {
                stone = _model.GetStone(pos);
                SetStone(pos, stone);
                
                stepNumber = _model.GetLastStepNumberByPosition(pos);
                BuildStepNumberLabel(stepNumber, pos);
            }

        }

        private void canvasBoard_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // The board is built again at the new size, with its labels following their checkboxes
            // and every stone of the game redrawn with its step number.
            this.canvasBoard.Children.Clear();
            // The canvas Clear already removed the old labels, so the lists are emptied before
            // CreateBoardElements fills them again.
            xAxisLabels.Clear();
            yAxisLabels.Clear();
            CreateBoardElements();
            // Null arguments are acceptable here because the handler reads only the checkbox.
            chkShowAxisLabels_Checked(sender, null);
            // Replaying every recorded step redraws all stones at the new scale.
            _model_BoardUpdated(sender, new BoardUpdateEventArgs() { ChangedPositions = _model.GetSteps() });
        }

        void canvasBoard_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Point point = e.GetPosition(this.canvasBoard);
            // Rounds the click to the nearest grid point; with cellSize 20, a click at (47, 31)
            // gives 2.35 and 1.55, both rounding to 2. Points outside 1 to 19 are then rejected by
            // the model.
            int x = (int)Math.Round(point.X / cellSize);
            int y = (int)Math.Round(point.Y / cellSize);
            _controller.ClickOnBoard(new Position(x, y));
        }

        void btnGo_Click(object sender, RoutedEventArgs e)
        {
            _controller.DealCommand("Start");
        }

        void chkShowAxisLabels_Checked(object sender, RoutedEventArgs e)
        {
            // IsChecked is nullable, and an indeterminate state counts as unchecked.
            bool visible = this.chkShowAxisLabels.IsChecked.HasValue && this.chkShowAxisLabels.IsChecked.Value;
            foreach(var label in xAxisLabels.Union(yAxisLabels))
            {
                label.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        void chkShowNumberLabels_Checked(object sender, RoutedEventArgs e)
        {
            ShowSteps(NumbersVisible);
        }

        bool NumbersVisible
        {
            get
            {
                return this.chkShowNumberLabels.IsChecked.HasValue && this.chkShowNumberLabels.IsChecked.Value;
            }
        }

        private void CreateBoardElements()
        {
            CalculateSizes();
            BuildGridLines();
            BuildStarPointMarks();
            BuildXAxisLabels();
            BuildYAxisLabels();
        }

        private void CalculateSizes()
        {
            boardSize = Math.Min(this.canvasBoard.ActualHeight, this.canvasBoard.ActualWidth);
            cellSize =  boardSize / 20;
            starSize = cellSize / 4;
            stoneSize = cellSize * 0.8;
        }

        private void BuildGridLines()
        {
            for (int i = 1; i <= 19; i++)
            {
                // Each pass draws horizontal line i and vertical line i, both running from point 1
                // to point 19.
                BuildLine(cellSize, cellSize * i, cellSize * 19, cellSize * i);
                BuildLine(cellSize * i, cellSize, cellSize * i, cellSize * 19);
            }
        }

        private void BuildStarPointMarks()
        {
            // x and y each take 4, 10 and 16, which marks nine points.
            for (int x = 4; x <= 16; x = x + 6)
            {
                for (int y = 4; y <= 16; y = y + 6)
                {
                    Ellipse point = BuildCircle(starSize, x * cellSize, y * cellSize, brush_Black, brush_Black);
                    this.canvasBoard.Children.Add(point);
                }
            }
        }

        private void BuildXAxisLabels()
        {
            for (int x = 1; x <= 19; x++)
            {
                TextBlock label = BuildLabel(x.ToString(), brush_Black, 11, x * cellSize, cellSize / 2);
                xAxisLabels.Add(label);
            }
        }

        private void BuildYAxisLabels()
        {
            char y = 'A';
            TextBlock label;
            for (int j = 1; j <= 19; j++)
            {
                // Rows are lettered from A by incrementing the char, so row 19 gets S.
                label = BuildLabel(y++.ToString(), brush_Black, 11, cellSize /2, j * cellSize);
                yAxisLabels.Add(label);
            }
        }

        private Line BuildLine(double x1, double y1, double x2, double y2)
        {
            Line line =  new Line()
            {
                X1 = x1,
                X2 = x2,
                Y1 = y1,
                Y2 = y2,
                Stroke = brush_Black,
                StrokeThickness = 1,
            };
            canvasBoard.Children.Add(line);
            return line;
        }

        private Ellipse BuildCircle(double diameter, double centerX, double centerY, Brush stroke, Brush fill)
        {
            Ellipse circle = new Ellipse()
            {
                Stroke = stroke,
                Fill = fill,
            };
            circle.Width = circle.Height = diameter;
            // Centres the circle on the given point by shifting its top-left corner back by half
            // the diameter.
            circle.SetValue(Canvas.LeftProperty, centerX - diameter / 2);
            circle.SetValue(Canvas.TopProperty, centerY - diameter / 2);
            return circle;
        }

        private TextBlock BuildLabel(string text, Brush foreground, double fontSize, double centerX, double centerY)
        {
            TextBlock label = new TextBlock()
            {
                FontSize = fontSize,
                FontWeight = FontWeights.Thin,
                Text = text,
                Foreground = foreground,
            };
            label.SetValue(Canvas.LeftProperty, centerX - label.ActualWidth / 2);
            label.SetValue(Canvas.TopProperty, centerY - label.ActualHeight / 2);
            this.canvasBoard.Children.Add(label);
            return label;
        }
    }
}
