/*
 * Holds a sequence of game-tree nodes in which leaves come first and an optional fork of
 * alternative branches can only be the last node, and the first branch of that fork carries the
 * trunk onward. Nodes and branches keep parent links, and the containment, index and cut methods
 * climb those links from a leaf up to this branch. Navigation works on GoTreeLeafPath values.
 * GetFirst builds paths relative to a branch, while the static next and previous methods step a
 * full path that starts at the root branch. Save, Load and ExportSgf walk the same nesting
 * recursively.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Velrelin.GoGame
{
	/// <summary>
	/// Marks a position in the tree. Branchs lists branches from the outermost down to the one
	/// holding the node, and Index is the node's slot in that last branch, with -1 meaning no
	/// position. Copies of this struct share one Branchs list, so an insert through one copy shows
	/// in all of them.
	/// </summary>
	public struct GoTreeLeafPath
	{
		public List<GoTreeBranch> Branchs;
		public int Index;

		public GoTreeLeafPath(List<GoTreeBranch> branchs, int index)
		{
			Branchs = branchs;
			Index = index;
		}

		public GoTreeLeafPath(int index)
		{
			Branchs = new List<GoTreeBranch>();
			Index = index;
		}
	}

	public class GoTreeBranch : List<GoTreeNode>
	{
		private GoTreeFork _parent;
		public GoTreeFork Parent
		{
			get { return _parent; }
			set { _parent = value; }
		}

		/// <summary>
		/// Gives the branch that owns the fork holding this branch, or null when there is no parent
		/// fork.
		/// </summary>
		public GoTreeBranch ParentBranch
		{
			get
			{
				if (_parent == null)
					return null;

				return _parent.Parent;
			}
		}

		/// <summary>
		/// Gives the fork ending this branch, or null when the branch is empty or ends in a leaf.
		/// </summary>
		public GoTreeFork Fork
		{
			get
			{
				if (Count > 0 && this[Count - 1] is GoTreeFork)
					return (GoTreeFork)this[Count - 1];

				return null;
			}
		}

		internal int _branchesToClose = 1;

		public GoTreeBranch()
		{
		}

		public GoTreeBranch(GoTreeFork parent)
		{
			_parent = parent;
		}


		/// <summary>
		/// Returns false instead of appending once the branch ends in a fork, which keeps the fork
		/// as the last node.
		/// </summary>
		public bool AddLeaf(GoTreeLeaf leaf)
		{
			if (Count > 0 && this[Count - 1] is GoTreeFork)
				return false;

			Add(leaf);
			leaf.Parent = this;
			return true;
		}

		/// <summary>
		/// An index equal to Count goes through AddLeaf, so the fork-last rule is kept. An index of
		/// Count - 1 places the leaf in front of an existing fork.
		/// </summary>
		public bool InsertLeaf(int index, GoTreeLeaf leaf)
		{
			if (index < 0 || index > Count)
				return false;

			if (index == Count)
				return AddLeaf(leaf);

			Insert(index, leaf);
			leaf.Parent = this;
			return true;
		}

		/// <summary>
		/// Follows the first branch of each trailing fork down to a branch that ends in a leaf,
		/// then appends there, which extends the end of the main line.
		/// </summary>
		public void AddTrunkLeaf(GoTreeLeaf leaf)
		{
			if (!AddLeaf(leaf))
			{
				GoTreeFork fork = (GoTreeFork)this[Count - 1];
				fork[0].AddTrunkLeaf(leaf);
			}
		}

		/// <summary>
		/// Reuses the trailing fork or appends a new one, then adds a new empty branch as its last
		/// alternative. On an empty branch the new fork becomes the only node.
		/// </summary>
		public GoTreeBranch AddVariation()
		{
			GoTreeFork fork;

			if (Count == 0 || this[Count - 1] is GoTreeLeaf)
			{
				fork = new GoTreeFork(this);
				Add(fork);
			}
			else
			{
				fork = (GoTreeFork)this[Count - 1];
			}

			GoTreeBranch returnBranch = new GoTreeBranch(fork);
			fork.Add(returnBranch);

			return returnBranch;
		}

		/// <summary>
		/// Splits the branch at index. For [A, B, C, D] and index 2 the result is [A, B, F], where
		/// F holds [C, D] and a new empty branch. An index at or past a fork, or at the end, falls
		/// back to AddVariation.
		/// </summary>
		public GoTreeBranch InsertVariation(int index)
		{
			if (index < 0 || index > Count)
				return null;

			if (Count == 0 || index == Count || this[index] is GoTreeFork || (index > 0 && this[index - 1] is GoTreeFork))
				return AddVariation();
			
			GoTreeFork fork = new GoTreeFork(this);
			GoTreeBranch oldBranch = new GoTreeBranch(fork);
			fork.Add(oldBranch);
			Insert(index, fork);
			// Moves every node after the new fork into its first branch, which keeps the old line.
			// The loop steps i back after RemoveAt because removing shifts the next node down into
			// slot i.
			for (int i = index + 1; i < Count; i++)
			{
				oldBranch.Add(this[i]);
				this[i].Parent = oldBranch;
				RemoveAt(i);
				i--;
			}

			// The new, empty variation comes after the old line.
			GoTreeBranch returnBranch = new GoTreeBranch(fork);
			fork.Add(returnBranch);
			return returnBranch;
		}

		/// <summary>
		/// At each level up, adds the parent branch's Count - 1, which is the number of nodes
		/// before its trailing fork. A leaf in slot 2 of a sub-branch whose parent holds three
		/// leaves and a fork gives 2 + 3 = 5. Returns -1 if the climb runs out of parents first.
		/// </summary>
		public int GetIndex(GoTreeLeaf leaf)
		{
			GoTreeBranch currentBranch = leaf.Parent;
			int index = currentBranch.IndexOf(leaf);

			while (currentBranch != this)
			{
				GoTreeFork parentFork = currentBranch.Parent;
				if (parentFork == null)
					return -1;
				
				currentBranch = parentFork.Parent;
				index = index + currentBranch.Count - 1;
			}
			return index;
		}

		/// <summary>
		/// Walks the branches on the path in order and counts the nodes the filter matches until
		/// the leaf is reached. Each earlier branch is scanned whole, including its trailing fork.
		/// </summary>
		public int GetIndex(GoTreeLeaf leaf, IGoTreeFilter filter)
		{
			GoTreeLeafPath targetPath = GetLeafPath(leaf);
			if (targetPath.Index == -1)
				return -1;
			// GetLeafPath leaves this branch out of the list, so it is put back at the front.
			targetPath.Branchs.Insert(0, this);
			
			int index = 0;
			for (int i = 0; i < targetPath.Branchs.Count; i++)
			{
				foreach (GoTreeNode node in targetPath.Branchs[i])
				{
					if (ReferenceEquals(leaf, node))
						return index;

					if (filter.Match(node))
						index++;
				}
			}
			throw new System.ApplicationException("What am I doing here?");
		}

		/// <summary>
		/// Climbs from the leaf's branch and prepends each branch passed, without this branch
		/// itself. Index stays -1 if the leaf is not below this branch. For a leaf directly in this
		/// branch, Branchs is empty.
		/// </summary>
		public GoTreeLeafPath GetLeafPath(GoTreeLeaf leaf)
		{
			GoTreeLeafPath returnPath = new GoTreeLeafPath(-1);
			GoTreeBranch currentBranch = leaf.Parent;
			int index = currentBranch.IndexOf(leaf);

			while (currentBranch != this)
			{
				returnPath.Branchs.Insert(0, currentBranch);
				GoTreeFork parentFork = currentBranch.Parent;
				if (parentFork == null)
					return returnPath;
				
				currentBranch = parentFork.Parent;
			}

			returnPath.Index = index;
			return returnPath;
		}

		/// <summary>
		/// Treats the index as a position along the trunk and continues past a trailing fork into
		/// its first branch. With three leaves and a fork (Count 4), index 5 becomes 5 - 3 = 2
		/// inside fork[0]. Returns null past the end of the trunk.
		/// </summary>
		public GoTreeLeaf GetTrunkLeaf(int index)
		{
			if (index < 0)
				return null;

			if (index >= 0 && index < Count - 1)
				return (GoTreeLeaf)this[index];

			if (index == Count - 1 && this[index] is GoTreeLeaf)
				return (GoTreeLeaf)this[index];
			
			if (index > Count - 2)
			{
				if (Count == 0 || !(this[Count - 1] is GoTreeFork))
					return null;
				
				index = index - (Count - 1);
				GoTreeFork fork = (GoTreeFork)this[Count - 1];
				return fork[0].GetTrunkLeaf(index);
			}
			
			throw new System.ApplicationException("What am I doing here?");
		}

		/// <summary>
		/// Cuts only a branch found below this one. If the cut leaves its fork empty, the fork is
		/// also removed from its branch.
		/// </summary>
		public void CutBranch(GoTreeBranch branch)
		{
			if (ContainsBranch(branch))
			{
				GoTreeFork branchParentFork = branch.Parent;
				branch.Parent = null;

				if (branchParentFork != null)
				{
					branchParentFork.Remove(branch);
					if (branchParentFork.Count == 0)
					{
						branchParentFork.Parent.Remove(branchParentFork);
						branchParentFork.Parent = null;
					}
				}
			}
		}

		public bool CutLeaf(GoTreeLeaf leaf)
		{
			if (ContainsNode(leaf))
			{
				GoTreeBranch leafParentBranch = leaf.Parent;
				leaf.Parent = null;
				return leafParentBranch.Remove(leaf);
			}
			return false;
		}

		/// <summary>
		/// Returns true when the node's branch is this one or lies under it, found by climbing fork
		/// and branch parent links.
		/// </summary>
		public bool ContainsNode(GoTreeNode node)
		{
			GoTreeBranch branch = node.Parent;

			while (branch != this)
			{
				GoTreeFork parentFork = branch.Parent;

				if (parentFork == null)
					return false;

				branch = parentFork.Parent;
			}
			return true;
		}

		/// <summary>
		/// The first comparison is against the parent branch, so the starting branch itself is
		/// never matched.
		/// </summary>
		public bool ContainsBranch(GoTreeBranch branch)
		{
			do
			{
				GoTreeFork parentFork = branch.Parent;

				if (parentFork == null)
					return false;

				branch = parentFork.Parent;
			} while (branch != this);

			return true;
		}

		/// <summary>
		/// Removes empty branches from the trailing fork. With none left the fork is dropped. With
		/// one left its nodes move up into this branch and compacting repeats, since they may end
		/// in another fork. With more, each remaining branch is compacted.
		/// </summary>
		public void Compact()
		{
			GoTreeFork fork = Fork;
			if (fork == null)
				return;
			
			int leftBranchsCount = fork.CutEmptyBranchs();
			switch (leftBranchsCount)
			{
				case 0:
					fork.Parent = null;
					RemoveAt(Count - 1);
					break;
				case 1:
					fork.Parent = null;
					RemoveAt(Count - 1);
					foreach (GoTreeNode node in fork[0])
					{
						node.Parent = this;
						Add(node);
					}
					Compact();
					break;
				default:
					foreach (GoTreeBranch branch in fork)
						branch.Compact();
					break;
			}
		}

		/// <summary>
		/// Returns paths, relative to this branch, to the first leaf reachable from it. A branch
		/// holding only a fork yields one path per sub-branch that has a leaf, each with that
		/// sub-branch prepended. Otherwise the path points at slot 0 with no branches. Returns null
		/// when nothing is found.
		/// </summary>
		public List<GoTreeLeafPath> GetFirst()
		{
			if (Count == 0)
				return null;

			List<GoTreeLeafPath> returnList = new List<GoTreeLeafPath>(1);
			GoTreeFork fork = Fork;

			if (Count == 1 && fork != null)
			{
				foreach (GoTreeBranch branch in fork)
				{
					List<GoTreeLeafPath> subList = branch.GetFirst();
					if (subList != null)
					{
						foreach (GoTreeLeafPath subPath in subList)
							subPath.Branchs.Insert(0, branch);
						
						returnList.AddRange(subList);
					}
				}
			}
			else
			{
				GoTreeLeafPath newPath = new GoTreeLeafPath(0);
				returnList.Add(newPath);
			}

			if (returnList.Count == 0)
				return null;
			
			return returnList;

		}

		/// <summary>
		/// Scans nodes in order and returns at the first match. Reaching the fork first gathers
		/// matches from each of its sub-branches, and these go into the returned list.
		/// </summary>
		public List<GoTreeLeafPath> GetFirst(IGoTreeFilter filter)
		{
			if (Count == 0)
				return null;

			if (filter == null)
				return GetFirst();

			List<GoTreeLeafPath> returnList = new List<GoTreeLeafPath>(1);

			for (int i = 0; i < Count; i++)
			{
				if (this[i] is GoTreeFork)
				{
					foreach (GoTreeBranch branch in Fork)
					{
						List<GoTreeLeafPath> subList = branch.GetFirst(filter);
						if (subList != null)
						{
							foreach (GoTreeLeafPath subPath in subList)
								subPath.Branchs.Insert(0, branch);
							returnList.AddRange(subList);
						}
					}
				}
				
				if (filter.Match(this[i]))
				{
					GoTreeLeafPath newPath = new GoTreeLeafPath(i);
					returnList.Add(newPath);
					return returnList;
				}
			}

			if (returnList.Count == 0)
				return null;
			
			return returnList;
		}

		/// <summary>
		/// Takes a full path from the root branch and returns null at the branch's last node. At
		/// the leaf just before a trailing fork, such as Index 1 in [L0, L1, F], it returns one
		/// path per alternative, each prefixed with the whole current path. Otherwise the local
		/// copy moves forward one slot and still shares the caller's Branchs list.
		/// </summary>
		public static List<GoTreeLeafPath> GetNextLeaf(GoTreeLeafPath path)
		{
			if (path.Index < 0 || path.Branchs == null || path.Branchs.Count == 0)
				return null;
			
			GoTreeBranch branch = path.Branchs[path.Branchs.Count - 1];
			
			if (path.Index == branch.Count - 1)
				return null;
			
			GoTreeFork fork = branch.Fork;
			List<GoTreeLeafPath> returnList = new List<GoTreeLeafPath>();

			if (path.Index == branch.Count - 2 && fork != null)
			{
				foreach (GoTreeBranch subBranch in fork)
				{
					List<GoTreeLeafPath> subList = subBranch.GetFirst();
					if (subList != null)
					{
						foreach (GoTreeLeafPath subPath in subList)
						{
							subPath.Branchs.Insert(0, subBranch);
							subPath.Branchs.InsertRange(0, path.Branchs);
						}
						returnList.AddRange(subList);

					}
				}
				if (returnList.Count == 0)
					return null;
				
				return returnList;
			}
			path.Index++;
			returnList.Add(path);
			return returnList;
		}

		/// <summary>
		/// Searches for a matching leaf later in the same branch before it searches the trailing
		/// fork's branches.
		/// </summary>
		public static List<GoTreeLeafPath> GetNextLeaf(GoTreeLeafPath path, IGoTreeFilter filter)
		{
			if (filter == null)
				return GetNextLeaf(path);
			
			if (path.Index < 0 || path.Branchs == null || path.Branchs.Count == 0)
				return null;
			
			GoTreeBranch branch = path.Branchs[path.Branchs.Count - 1];
			
			if (path.Index == branch.Count - 1)
				return null;
			
			List<GoTreeLeafPath> returnList = new List<GoTreeLeafPath>();
			
			for (int i = path.Index + 1; i < branch.Count; i++)
			{
				if (branch[i] is GoTreeLeaf && filter.Match(branch[i]))
				{
					path.Index = i;
					returnList.Add(path);
					return returnList;
				}
			}
			
			GoTreeFork fork = branch.Fork;
			if (fork != null)
			{
				foreach (GoTreeBranch subBranch in fork)
				{
					List<GoTreeLeafPath> subList = subBranch.GetFirst(filter);
					if (subList != null)
					{
						foreach (GoTreeLeafPath subPath in subList)
						{
							subPath.Branchs.Insert(0, subBranch);
							subPath.Branchs.InsertRange(0, path.Branchs);
						}
						returnList.AddRange(subList);
					}
				}
				if (returnList.Count == 0)
					return null;

				return returnList;
			}
			return null;
		}

		/// <summary>
		/// Steps back one slot in the same branch. At slot 0 it drops the innermost branch and
		/// lands at Count - 2 in the branch above, the last slot before that branch's fork.
		/// Branches holding only a fork are dropped in turn. On false, branches have been removed
		/// from the path, possibly all of them.
		/// </summary>
		public static bool GetPrevLeaf(ref GoTreeLeafPath fullPath)
		{
			if (fullPath.Index > 0)
			{
				fullPath.Index--;
				return true;
			}

			if (fullPath.Index < 0)
				return false;

			if (fullPath.Index == 0)
			{
				if (fullPath.Branchs == null)
					return false;

				while (fullPath.Branchs.Count != 0)
				{
					fullPath.Branchs.RemoveAt(fullPath.Branchs.Count - 1);
					if (fullPath.Branchs.Count == 0)
						return false;

					GoTreeBranch branch = fullPath.Branchs[fullPath.Branchs.Count - 1];
					if (branch.Count > 1)
					{
						fullPath.Index = branch.Count - 2;
						return true;
					}
				}
				return false;
			}

			throw new System.ApplicationException("What am I doing here?");

		}

		/// <summary>
		/// On false, the path is left where the single steps stopped.
		/// </summary>
		public static bool GetPrevLeaf(ref GoTreeLeafPath fullPath, IGoTreeFilter filter)
		{
			if (filter == null)
				return GetPrevLeaf(ref fullPath);

			while (GetPrevLeaf(ref fullPath))
			{
				if (filter.Match(GetLeaf(fullPath)))
					return true;
			}
			return false;
		}

		/// <summary>
		/// Returns null when the path points at a fork rather than a leaf.
		/// </summary>
		public static GoTreeLeaf GetLeaf(GoTreeLeafPath fullPath)
		{
			if (fullPath.Index < 0 || fullPath.Branchs == null || fullPath.Branchs.Count == 0)
				return null;

			GoTreeBranch branch = fullPath.Branchs[fullPath.Branchs.Count - 1];
			return branch[fullPath.Index] as GoTreeLeaf;
		}

		/// <summary>
		/// Moves the first info node found to the front of the branch, then repeats in every
		/// alternative below. Any later info nodes stay in place.
		/// </summary>
		public void InfoToRoot()
		{
			if (!(this[0] is GoTreeInfo))
			{
				for (int i = 0; i < this.Count; i++)
				{
					if (this[i] is GoTreeInfo)
					{
						GoTreeInfo info = (GoTreeInfo)this[i];
						this.RemoveAt(i);
						this.Insert(0, info);
						break;
					}
				}
			}

			GoTreeFork fork = Fork;
			if (fork != null)
			{
				foreach (GoTreeBranch branch in fork)
					branch.InfoToRoot();
			}
		}

		internal void ChangeAnnotatorKey(int key, int newKey)
		{
			for (int i = 0; i < this.Count; i++)
			{
				GoTreeNode node = this[i];
				if (node is GoTreeAnnotation)
				{
					((GoTreeAnnotation)node).ChangeAnnotatorKey(key, newKey);
				}
				else if (node is GoTreeMove)
				{
					((GoTreeMove)node).ChangeAnnotatorKey(key, newKey);
				}
				else if (node is GoTreeFork)
				{
					foreach (GoTreeBranch branch in ((GoTreeFork)node))
						branch.ChangeAnnotatorKey(key, newKey);
				}
			}
		}

		/// <summary>
		/// Records each annotator id once, in first-seen order, across standalone annotations, move
		/// annotations and nested branches.
		/// </summary>
		internal List<int> GetAllAnnotators()
		{
			List<int> annotators = new List<int>();

			for (int i = 0; i < this.Count; i++)
			{
				GoTreeNode node = this[i];
				if (node is GoTreeAnnotation)
				{
					GoTreeAnnotation annotation = (GoTreeAnnotation)node;
					if (annotators.IndexOf(annotation.AnnotatorId) < 0)
						annotators.Add(annotation.AnnotatorId);
				}
				else if (node is GoTreeMove)
				{
					GoTreeMove move = (GoTreeMove)node;
					if (move.Annotations != null)
					{
						foreach (GoTreeAnnotation annotation in move.Annotations)
							if (annotators.IndexOf(annotation.AnnotatorId) < 0)
								annotators.Add(annotation.AnnotatorId);
					}
				}
				else if (node is GoTreeFork)
				{
					foreach (GoTreeBranch branch in (GoTreeFork)node)
					{
						List<int> subAnnotators = branch.GetAllAnnotators();
						foreach (int annotatorId in subAnnotators)
							if (annotators.IndexOf(annotatorId) < 0)
								annotators.Add(annotatorId);
					}
				}
			}

			return annotators;
		}

		/// <summary>
		/// Wraps the branch in begin and end markers. A fork writes no marker of its own, so its
		/// branches follow as consecutive nested blocks.
		/// </summary>
		internal void Save(BinaryWriter writer)
		{
			writer.Write(GoTree.SSR_BranchBegin);
			foreach (GoTreeNode node in this)
			{
				if (node is GoTreeLeaf)
				{
					((GoTreeLeaf)node).Save(writer);
				}
				else if (node is GoTreeFork)
				{
					GoTreeFork fork = (GoTreeFork)node;
					foreach (GoTreeBranch branch in fork)
						branch.Save(writer);
				}
			}

			writer.Write(GoTree.SSR_BranchEnd);
		}

		/// <summary>
		/// Expects the caller to have already read this branch's begin marker. Consecutive nested
		/// begin markers share one fork, which rebuilds the fork that Save flattened. An end marker
		/// returns, the end of the stream also stops the loop, and any unknown byte throws.
		/// </summary>
		internal void Load(BinaryReader reader)
		{
			GoTreeLeaf leaf = null;
			GoTreeFork fork = null;

			while (reader.PeekChar() != -1)
			{
				byte symbol = reader.ReadByte();

				switch (symbol)
				{
					case GoTree.SSR_BranchBegin:
						if (fork == null)
						{
							fork = new GoTreeFork(this);
							this.Add(fork);
						}
						GoTreeBranch branch = new GoTreeBranch(fork);
						fork.Add(branch);
						branch.Load(reader);
						break;
					case GoTree.SSR_BranchEnd:
						return;
					case GoTree.SSR_NodeMove:
						leaf = new GoTreeMove(this, GoItemSide.None, GoMoveType.Stone);
						leaf.Load(reader);
						this.AddLeaf(leaf);
						break;
					case GoTree.SSR_NodeSetup:
						leaf = new GoTreeSetup(this, false);
						leaf.Load(reader);
						this.AddLeaf(leaf);
						break;
					case GoTree.SSR_NodeInfo:
						leaf = new GoTreeInfo(this);
						leaf.Load(reader);
						this.AddLeaf(leaf);
						break;
					case GoTree.SSR_NodeAnnotation:
						leaf = new GoTreeAnnotation(this, SgfAnnotation.Normal, SgfEmphasize.Normal, "");
						leaf.Load(reader);
						this.AddLeaf(leaf);
						break;
					default:
						throw new System.ApplicationException("File Format Error");
				}
			}
		}

		/// <summary>
		/// Writes an SGF game tree: the leaves form the sequence, and each alternative in the
		/// trailing fork is nested in its own parentheses.
		/// </summary>
		internal void ExportSgf(StreamWriter writer)
		{
			writer.Write("(");

			foreach (GoTreeNode node in this)
			{
				if (node is GoTreeLeaf)
				{
					((GoTreeLeaf)node).ExportSgf(writer);
				}
				else if (node is GoTreeFork)
				{
					GoTreeFork fork = (GoTreeFork)node;
					foreach (GoTreeBranch branch in fork)
						branch.ExportSgf(writer);
				}
			}
			writer.Write(")");
		}
	}
}
