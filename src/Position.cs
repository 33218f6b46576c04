/*
 * Holds the column and row of one board point as two public fields.
 */
namespace NordeNo.UI
{
    public struct Position
    {
        public Position(int x, int y)
        {
            X = x;
            Y = y;
        }

        public int X;
        public int Y;
    }
}
