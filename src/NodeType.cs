/*
 * Names the three leaf kinds an edit context menu event carries.
 */
namespace Velrelin.GoGame
{
	public enum NodeType {Comment, Setup, Info}
}
