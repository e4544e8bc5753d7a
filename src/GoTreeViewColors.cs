/*
 * Holds the background and text color pairs that tree view node constructors read. The main
 * variation node takes the pink pair and the variations node the yellow pair. Vertical nodes
 * choose a pair by move side or by leaf kind. Colors are structs copied at construction, so
 * changing a field later does not recolor nodes that already exist.
 */
using System.Drawing;


namespace Velrelin.GoGame
{
    /// <summary>
    /// Go tree view colors.
    /// </summary>
	public static class GoTreeViewColors
	{
        public static Color BlackMoveBackColor = Color.Black;
        public static Color BlackMoveForeColor = Color.White;
        public static Color WhiteMoveBackColor = Color.White;
        public static Color WhiteMoveForeColor = Color.Black;

        public static Color AnnotationBackColor = Color.LightGreen;
        public static Color AnnotationForeColor = Color.Black;

        public static Color SetupBackColor = Color.LightSkyBlue;
        public static Color SetupForeColor = Color.Black;

        public static Color InfoBackColor = Color.LightSeaGreen;
        public static Color InfoForeColor = Color.Black;

        public static Color VariationsBackColor = Color.Yellow;
        public static Color VariationsForeColor = Color.Black;

        public static Color MainVariationBackColor = Color.Pink;
        public static Color MainVariationForeColor = Color.Black;
	}
}
