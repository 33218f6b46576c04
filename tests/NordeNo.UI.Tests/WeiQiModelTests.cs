/*
 * Tests WeiQiModel's step history after three SetStone calls, one of them onto a point already
 * taken.
 */
using System;
using Xunit;

namespace NordeNo.UI.Tests
{
    public class WeiQiModelTests
    {
        [Fact]
        public void StepQueriesFollowTheMovesInOrder()
        {
            WeiQiModel model = new WeiQiModel();
            model.Init();
            model.SetStone(4, 4);
            model.SetStone(16, 4);
            // This repeat of the first point adds no step, so the count stays 2, and after one
            // black and one white move black is next.
            model.SetStone(4, 4);

            Assert.Equal(2, model.GetStepCount());
            Assert.Equal(new Position(4, 4), model.GetStep(1));
            Assert.Equal(new Position(16, 4), model.GetStep(2));
            Assert.Throws<Exception>(() => model.GetStep(0));
            Assert.Throws<Exception>(() => model.GetStep(3));
            Assert.Equal(2, model.GetLastStepNumberByPosition(new Position(16, 4)));
            Assert.Equal(0, model.GetLastStepNumberByPosition(new Position(10, 10)));
            Assert.Equal(Stone.Black, model.NextStone);
        }
    }
}
