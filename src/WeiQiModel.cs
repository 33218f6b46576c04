/*
 * Keeps the state of a 19 by 19 board game: a grid of stones, the ordered list of placed moves,
 * whose colour moves next and the game status. Init must run before any other call, because it
 * creates the grid and the move list. Placing a stone checks that the point is on the board and
 * empty, records the move, passes the turn to the other colour and raises BoardUpdated with the
 * single changed point, which listeners use to redraw.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace NordeNo.UI
{
    public enum Stone
    {
        Black,
        White, 
        None
    }

    public enum GameStatus
    {
        Preparing, 
        Ready,
        Started, 
        Over, 
        Aborted,
    }
    
    public class WeiQiModel
    {
        /// <summary>
        /// Sized 20 by 20 so that board coordinates 1 to 19 index it directly, with no offset.
        /// </summary>
        private Stone[,] stones; // index from 1
        private List<Position> steps; // index from 1
        public void Init()
        {
            this.stones = new Stone[20, 20];
            for (int i = 1; i <= 19; i++)
            {
                for (int j = 1; j <= 19; j++)
                {
                    this.stones[i, j] = Stone.None;
                }
            }
            this.steps = new List<Position>();

            this.NextStone = Stone.Black;
            this.GameStatus = GameStatus.Ready;
        }

        public GameStatus GameStatus { get; set; }

        public List<Position> GetSteps()
        {
        	return this.steps;
        }
   
        public Position GetStep(int step)
        {
        	// Step numbers are 1-based, so step 1 is steps[0].
        	if (step < 1 || step > steps.Count)
        		throw new Exception("step index out of range: " + step);
        	return steps[step - 1];
        }

        public int GetStepCount()
        {
        	return steps.Count;
        }
    	
    	public int GetLastStepNumberByPosition(Position pos)
    	{
    		if (this.GetStepCount() == 0)
    			return 0;
    		
    		Position step;
    		// Scans from the newest move backward, so if a point appears more than once the latest
    		// step number wins; for example, moves at (3,3) then (4,4) give 2 for (4,4).
    		for (int i = steps.Count; i >= 1 ; i--)
    		{
    			step = steps[i - 1];
    			if (step.X == pos.X && step.Y == pos.Y)
    			{
    				return i;
    			}
    		}
    		return 0; // not found, so 0 is returned
    	}

        public Stone NextStone { get; set; }

        private void FinishTurn()
        {
            // A NextStone of None is left unchanged.
            if (NextStone == Stone.Black)
                NextStone = Stone.White;
            else if (NextStone == Stone.White)
                NextStone = Stone.Black;
        }

        public Stone GetStone(int x, int y)
        {
            return this.stones[x, y];
        }

        public Stone GetStone(Position pos)
        {
            return this.GetStone(pos.X, pos.Y);
        }

        public void SetStone(Stone stone, int x, int y)
        {
            // Moves that are off the board or onto an occupied point are dropped silently: no step
            // is recorded, the turn does not pass and no event fires.
            if (!CanMove(stone, x, y))
                return;
            this.stones[x, y] = stone;
            Position step = new Position(x, y);
            steps.Add(step);
            FinishTurn();

            OnBoardUpdated(new List<Position>() {step});
        }

        public void SetStone(Stone stone, Position pos)
        {
            SetStone(stone, pos.X, pos.Y);
        }

        public void SetStone(Position pos)
        {
            // Places the colour whose turn it is.
            SetStone(NextStone, pos);
        }

        public void SetStone(int x, int y)
        {
            SetStone(NextStone, x, y);
        }

        public event EventHandler<BoardUpdateEventArgs> BoardUpdated;
        public void OnBoardUpdated(List<Position> positions)
        {
            if (BoardUpdated != null)
            {
                BoardUpdated(this, new BoardUpdateEventArgs() { ChangedPositions = positions });
            }
        }

        private bool CanMove(Stone stone, int x, int y)
        {
            if (!CheckPosition(x, y))
                return false;
            if (GetStone(x, y) != Stone.None)
                return false;
            return true;
        }

        private bool CanMove(Stone stone, Position pos)
        {
            return CanMove(stone, pos.X, pos.Y);
        }

        private bool CheckPosition(int x, int y)
        {
            if (x < 1 || x > 19)
                return false;
            if (y < 1 || y > 19)
                return false;

            return true;
        }

        private bool CheckPosition(Position pos)
        {
            return CheckPosition(pos.X, pos.Y);
        }

    }
}
