using System.Drawing;

namespace Velrelin.GoGame
{
    /// <summary>
    /// Interface to declare a method that validates board positions
    /// </summary>
    public interface IGoRequestPositionValidator
    {
        /// <summary>
        /// Checks whether a position requested by a GoItem on the board
        /// is allowed.
        /// </summary>
        bool IsPositionValid(GoItem sender, GoBoard board, Point position);
    }
}
