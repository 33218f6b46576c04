/*
 * Carries the board points a model change touched to its listeners.
 */
using System;
using System.Collections.Generic;

namespace NordeNo.UI
{
    public class BoardUpdateEventArgs : EventArgs
    {
        public List<Position> ChangedPositions { get; set; }
    }
}
