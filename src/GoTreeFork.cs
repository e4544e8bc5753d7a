/*
 * Holds the alternative branches that continue a parent branch, with a link back to it;
 * CutEmptyBranchs drops empty branches and returns how many remain.
 */
using System.Collections.Generic;

namespace Velrelin.GoGame
{
	public class GoTreeFork : List<GoTreeBranch>, GoTreeNode
	{
		private GoTreeBranch _parent;
		public GoTreeBranch Parent
		{
			get { return _parent; }
			set { _parent = value; }
		}

		public GoTreeFork(GoTreeBranch parent)
		{
			_parent = parent;
		}

		public int CutEmptyBranchs()
		{
			RemoveAll(delegate(GoTreeBranch branch)
			{
				return (branch.Count == 0);
			});
			return Count;
		}
	}
}
