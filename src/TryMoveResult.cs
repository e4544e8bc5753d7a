namespace Velrelin.GoGame
{
    /// <summary>
    /// Go try move result.
    /// </summary>
    public enum TryMoveResult {Yes, No, Error, Right, Last}
}
