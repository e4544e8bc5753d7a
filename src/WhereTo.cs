/*
 * Placements an edit context menu event gives for the added leaf.
 */
namespace Velrelin.GoGame
{
	public enum WhereTo {Before, After, Variation}
}
