/*
 * Plain value types for board points: GoPosChangeOp reports one point whose side or move number
 * changed, and SideNum holds a point's stone side and move number.
 */
namespace Velrelin.GoGame
{
    public struct GoPosChangeOp
    {
        public System.Drawing.Point Position;
        public GoItemSide Side;
        public int Number;

        public GoPosChangeOp(System.Drawing.Point position, GoItemSide side, int number)
        {
            Position = position;
            Side = side;
            Number = number;
        }
    }

    public struct SideNum
    {
        public GoItemSide Side;
        public int Number;

        public SideNum(GoItemSide side, int number)
        {
            Side = side;
            Number = number;
        }
    }
}
