using System.Windows.Forms;

namespace Velrelin.GoGame
{
    /// <summary>
    /// Board size values
    /// </summary>
    public enum BoardSize
    {
        /// <summary>
        /// Values are the number of lines per side, so a cast to int gives the grid dimension.
        /// </summary>
        Nine = 9,
        Thirteen = 13,
        Nineteen = 19,
        Size9 = Nine,
        Size13 = Thirteen,
        Size19 = Nineteen
    }

    /// <summary>
    /// Define the type of a GoItem...
    /// </summary>
    public enum GoItemType
    {
        /// <summary>
        /// Order matters: the value indexes the stone opacity table.
        /// </summary>
        Real,
        Variant,
        Shadow
    }

    /// <summary>
    /// Stone side color, or None for no side
    /// </summary>
    public enum GoItemSide
    {
        /// <summary>
        /// Order matters: the value indexes the side and marker color tables.
        /// </summary>
        None,
        Black,
        White,
        Empty = None
    }
}
