/*
 * Connects a model to a new view, makes that view the application's root visual, then resets the
 * model. Board clicks reach the model only once the game status is Started, and the "Start"
 * command is what sets that status.
 */
namespace NordeNo.UI
{
    public class WeiQiController
    {
        private WeiQiView _view;
        private WeiQiModel _model;

        public WeiQiController(WeiQiModel model)
        {
            _model = model;
            _view = new WeiQiView(this, model);
            _view.CreateView();
            System.Windows.Application.Current.RootVisual = _view;

            model.Init();
        }

        public void ClickOnBoard(Position pos)
        {
            if(_model.GameStatus != GameStatus.Started)
                return;

           _model.SetStone(pos);
        }

        public void DealCommand(string command)
        {
            if (command == "Start")
            {
               _model.GameStatus = GameStatus.Started;
            }
        }
    }
}
