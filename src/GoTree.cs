/*
 * Holds a Go game record as a tree of branches, each a list of leaves that can end in a fork of
 * alternative branches, together with a cursor path, an optional leaf filter, a numbered table of
 * annotator names and the board size. Records enter through ImportSgf, which turns a stream of SGF
 * elements into leaves, or Load, which reads the tree's own binary format, and leave through
 * ExportSgf or Save. Both import and Load rebuild the root and the annotator table and then move
 * the cursor to the first leaf. Navigation and the editing methods address leaves through a
 * GoTreeLeafPath whose branch list starts at the root.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.IO;


namespace Velrelin.GoGame
{
	public class GoTree
	{
		private GoTreeBranch       _root;
		/// <summary>
		/// Index -1 means there is no current leaf; the Filter setter and ToFirst both test and set
		/// it.
		/// </summary>
		private GoTreeLeafPath     _currentPath = new GoTreeLeafPath(-1);
		/// <summary>
		/// Null means no filtering: the Filter setter only tests leaves against a non-null filter.
		/// </summary>
		private IGoTreeFilter      _filter;

		/// <summary>
		/// Key 0 is reserved for "Unknown" and is re-added whenever the table is rebuilt;
		/// annotation leaves refer to annotators by key.
		/// </summary>
		private StringDictionary   _annotators = new StringDictionary();

		private int _boardSize = 19;
		
		public const string SSR_ID = "SSR1";
		/// <summary>
		/// Byte tags for record kinds in the binary stream; Load requires SSR_BranchBegin right
		/// after the annotator table.
		/// </summary>
		public const byte SSR_BranchBegin = 0x00;
		public const byte SSR_BranchEnd   = 0x01;
		public const byte SSR_NodeMove = 0x02;
		public const byte SSR_NodeSetup = 0x03;
		public const byte SSR_NodeInfo = 0x04;
		public const byte SSR_NodeAnnotation = 0x05;
		public const byte SSR_MarkerPoint = 0x06;
		public const byte SSR_MarkerLabel = 0x07;
		public const byte SSR_MarkerLine = 0x08;

		public int BoardSize
		{
			get { return _boardSize; }
		}

		public GoTree()
		{
			_root = new GoTreeBranch();
			_annotators.Add(0, "Unknown");
		}
		
		/// <summary>
		/// Does not chain to this(), but the field initialisers still create the annotator table
		/// that ImportSgf clears, and ImportSgf creates the root.
		/// </summary>
		public GoTree(SgfReader reader)
		{
			this.ImportSgf(reader);
		}

		/// <summary>
		/// Chains to the default constructor so the root and the "Unknown" annotator exist before
		/// the size is set.
		/// </summary>
		public GoTree(int boardSize): this()
		{
			_boardSize = boardSize;
		}
		
		public GoTreeBranch Root
		{
			get { return _root; }
		}
		
		public GoTreeLeaf CurrentLeaf
		{
			get { return GoTreeBranch.GetLeaf(_currentPath); }
		}
		
		public GoTreeLeafPath CurrentLeafPath
		{
			get { return _currentPath; }
			set { _currentPath = value; }
		}

		public IGoTreeFilter Filter
		{
			get { return _filter; }
			// Setting a filter may leave the cursor on a leaf it rejects, so the cursor moves to
			// the nearest matching leaf, backwards first, then forwards; with no match at all it
			// becomes -1.
			set 
			{ 
				_filter = value;
				
				// With no current leaf, ToFirst finds the first leaf that passes the new filter.
				if (_currentPath.Index == -1)
				{
					this.ToFirst();
					return;
				}

				GoTreeLeaf leaf = GoTreeBranch.GetLeaf(_currentPath);

				if (_filter != null && !_filter.Match(leaf))
				{
					if (!this.ToPrev() && !this.ToNext()) _currentPath.Index = -1;
				}
			}
		}
		
		public StringDictionary Annotators
		{
			get { return _annotators; }
		}
		
		public void Save(string fileName)
		{
			BinaryWriter writer = new BinaryWriter(File.Open(fileName, FileMode.Create));

			try
			{
				writer.Write(SSR_ID);

				writer.Write(_boardSize);

				// Key 0 is not written, so the count excludes it; Load puts it back itself.
				writer.Write(_annotators.Count - 1);
				
				foreach (KeyValuePair<int, string> keyPair in _annotators)
				{
					if (keyPair.Key == 0) continue;
					
					writer.Write(keyPair.Key);
					
					// A null name is written as an empty string so that every entry is an int
					// followed by a length-prefixed string, matching Load's ReadInt32/ReadString
					// pairs.
					if (keyPair.Value != null)
					{
						writer.Write(keyPair.Value);
					}
					else
					{
						writer.Write("");
					}
				}
				
				_root.Save(writer);
			}
			finally
			{
				writer.Close();
			}
		}
		
		public void Load(string fileName)
		{
			BinaryReader reader = new BinaryReader(File.Open(fileName, FileMode.Open));

			try
			{
				string id = reader.ReadString();
			
				if (id != SSR_ID)
				{
					throw new ApplicationException("Unknown File Format");
				}
				
				_boardSize = reader.ReadInt32();
				
				// The table is replaced outright, so annotator keys from the file are used as they
				// stand.
				_annotators = new StringDictionary();
				_annotators.Add(0, "Unknown");

				int annotatorCount = reader.ReadInt32();
				
				for (int i = 0; i < annotatorCount; i++)
				{
					int key = reader.ReadInt32();
					string val = reader.ReadString();
					
					_annotators.Add(key, val);
				}

				// This tag byte is read here, and GoTreeBranch.Load gets the stream from the byte
				// after it.
				if (reader.ReadByte() != SSR_BranchBegin)
				{
					throw new ApplicationException("Branch Begin Expected");
				}
				
				_root = new GoTreeBranch();
				_root.Load(reader);

				// The old position refers to the discarded tree, so it starts again from the first
				// leaf, as after ImportSgf.
				this.ToFirst();
			}
			finally
			{
				reader.Close();
			}
		}

		public void ExportSgf(string fileName)
		{
			StreamWriter writer = new StreamWriter(fileName);
			
			try
			{
				// "(;" opens the game tree and its first node, which receives the format, game
				// type, application, encoding and board size properties; the root branch follows
				// and the closing ")" ends the tree.
				writer.Write("(;");
				writer.Write("FF[4]");
				writer.Write("GM[1]");
				writer.Write("AP[SSR]");
				writer.Write("CA[UTF-8]");
				
				writer.WriteLine("SZ[" + _boardSize.ToString() + "]");

				_root.ExportSgf(writer);
				
				writer.WriteLine(")");
			}
			finally
			{
				writer.Close();
			}
		}
		
		public void ImportSgf(string fileName)
		{
			SgfReader reader = new SgfReader(fileName);
			ImportSgf(reader);
		}
		
		public void ImportSgf(SgfReader reader)
		{
			_root = new GoTreeBranch();

			// Annotator keys are handed out as the table's Count, so clearing to just key 0 keeps
			// them contiguous: the first annotator read gets key 1, the next key 2.
			_annotators.Clear();
			_annotators.Add(0, "Unknown");
			
			GoTreeBranch branch = _root;

			SgfElement element;
			
			// move is not reset on StartNode or StartBranch, so a move annotation property applies
			// to the most recently read move; info, setup and annotation are per node and reset on
			// both.
			GoTreeMove move = null;
			GoTreeInfo info = null;
			GoTreeSetup setup = null;
			GoTreeAnnotation annotation = null;
			
			while ((element = reader.Read()) != null)
			{
				switch (element.ElementType)
				{
					case SgfElementType.StartBranch:
						info = null;
						setup = null;
						annotation = null;
						
						// Each SGF "(" descends into a new variation under the current branch.
						branch = branch.AddVariation();
						break;					
					case SgfElementType.EndBranch:
						// The count is read once from the branch closed by ")", which may be a
						// leading variation inserted by AddSgfProperty; e.g. a count of 2 climbs
						// two parents. Climbing past the root means the input has an unmatched
						// ")".
						for (int i = branch._branchesToClose; i > 0; i--)
						{
							branch = branch.ParentBranch;
							if (branch == null)
							{
								throw new SgfException("Unexpected End of Branch");
							}
						}
						break;
					case SgfElementType.StartNode:
						info = null;
						setup = null;
						annotation = null;
						
						break;
					case SgfElementType.Property:
						this.AddSgfProperty(ref branch, element.Property, 
							ref move, ref info, ref setup, ref annotation);
						
						break;
				}
			}
			
			// Once all elements are read, the tree is compacted, game info is moved to the root
			// and the cursor goes to the first leaf.
			_root.Compact();
			this.InfoToRoot();
			
			this.ToFirst();
		}
		
		private void InfoToRoot()
		{
			_root.InfoToRoot();
		}
		
		/// <summary>
		/// branch is passed by ref because a property arriving after a fork redirects the rest of
		/// the node into a new branch, and the per-node leaves are passed by ref so later
		/// properties of the same node extend them instead of adding new leaves.
		/// </summary>
		private void AddSgfProperty(ref GoTreeBranch branch, SgfProperty property, 
			ref GoTreeMove move, ref GoTreeInfo info, ref GoTreeSetup setup,
			ref GoTreeAnnotation annotation)
		{
			if (branch.Fork != null)
			{
				// A property arriving after the branch already has a fork starts a new leading
				// variation; _branchesToClose counts how many such extra branches a later BranchEnd
				// must climb out of.
				int branchesToClose = branch._branchesToClose + 1;

				branch = branch.InsertVariation(0);

				branch._branchesToClose = branchesToClose;
			}
		
			if (property is SgfMoveProperty)
			{
				SgfMoveProperty prop = (SgfMoveProperty)property;
				move = new GoTreeMove(branch, 
					this.GetItemSide(prop.Side), prop.Position);
				
				branch.AddLeaf(move);
			}
			else if (property is SgfPassProperty)
			{
				SgfPassProperty prop = (SgfPassProperty)property;
				move = new GoTreeMove(branch, 
					this.GetItemSide(prop.Side), GoMoveType.Pass);
				
				branch.AddLeaf(move);
			}
			else if (property is SgfAddProperty)
			{
				SgfAddProperty prop = (SgfAddProperty)property;
				
				// AB/AW, AE and PL properties of one node share a single setup leaf, created by
				// whichever arrives first.
				if (setup == null)
				{
					setup = new GoTreeSetup(branch);
					branch.AddLeaf(setup);
				}
				
				setup.AddStones(this.GetItemSide(prop.Side), prop.Positions);
			}
			else if (property is SgfEmptyProperty)
			{
				SgfEmptyProperty prop = (SgfEmptyProperty)property;
				
				if (setup == null)
				{
					setup = new GoTreeSetup(branch);
					branch.AddLeaf(setup);
				}
				
				setup.AddEmpties(prop.Positions);
			}
			else if (property is SgfNextSideProperty)
			{
				SgfNextSideProperty prop = (SgfNextSideProperty)property;
					
				if (setup == null)
				{
					setup = new GoTreeSetup(branch);
					branch.AddLeaf(setup);
				}
				
				setup.NextSide = this.GetItemSide(prop.Side);
			}
			else if (property is SgfBoardSizeProperty)
			{
				SgfBoardSizeProperty prop = (SgfBoardSizeProperty)property;
				// Only the tree's board size changes; no leaf is added.
				_boardSize = prop.BoardSize;
			}
			else if (property is SgfMoveAnnotationProperty)
			{
				// A move annotation arriving before any move has been read is dropped.
				if (move == null) return;

				SgfMoveAnnotationProperty prop = (SgfMoveAnnotationProperty)property;

				// Count - 1 is the key of the annotator added last, or 0 ("Unknown") if none has
				// been read; e.g. after one annotator property Count is 2 and the key is 1.
				GoTreeAnnotation ann = new GoTreeAnnotation(null, 
					prop.Annotation, 
					prop.Emphasize, 
					"", _annotators.Count - 1);

				move.AddAnnotation(ann);
			}
			else if (property is SgfNodeAnnotationProperty)
			{
				SgfNodeAnnotationProperty prop = (SgfNodeAnnotationProperty)property;

				// The leaf is created here only when the node has none yet; when a comment or
				// markup property already created it, this property's value is not applied to it.
				if (annotation == null)
				{
					annotation = new GoTreeAnnotation(branch,
						prop.Annotation,
						prop.Emphasize,
						"", _annotators.Count - 1);
						
					branch.AddLeaf(annotation);
				}
			}
			else if (property is SgfCommentProperty)
			{
				SgfCommentProperty prop = (SgfCommentProperty)property;

				if (annotation == null)
				{
					annotation = new GoTreeAnnotation(branch,
						SgfAnnotation.None,
						SgfEmphasize.Normal,
						prop.Text, _annotators.Count - 1);
						
					branch.AddLeaf(annotation);
				}
				else
				{
					// Comments within one node are joined by a newline: "a" then "b" gives "a\nb";
					// the first one is stored without a leading newline.
					if ((annotation.Comment != null) && 
						(annotation.Comment != ""))
					{
						annotation.Comment += "\n";
					}

					annotation.Comment += prop.Text;
				}
			}
			else if (property is SgfMarkupProperty)
			{
				SgfMarkupProperty prop = (SgfMarkupProperty)property;

				if (annotation == null)
				{
					annotation = new GoTreeAnnotation(branch,
						SgfAnnotation.None,
						SgfEmphasize.Normal,
						"", _annotators.Count - 1);
						
					branch.AddLeaf(annotation);
				}

				annotation.AddPointMarkers(prop.MarkupType, prop.Positions);
			}
			else if (property is SgfLineProperty)
			{
				SgfLineProperty prop = (SgfLineProperty)property;

				if (annotation == null)
				{
					annotation = new GoTreeAnnotation(branch,
						SgfAnnotation.None,
						SgfEmphasize.Normal,
						"", _annotators.Count - 1);
						
					branch.AddLeaf(annotation);
				}

				annotation.AddLineMarkers(prop.LineType, prop.Positions);
			}
			else if (property is SgfLabelProperty)
			{
				SgfLabelProperty prop = (SgfLabelProperty)property;

				if (annotation == null)
				{
					annotation = new GoTreeAnnotation(branch,
						SgfAnnotation.None,
						SgfEmphasize.Normal,
						"", _annotators.Count - 1);
						
					branch.AddLeaf(annotation);
				}

				annotation.AddLabelMarkers(prop.Labels);
			}
			else if (property is SgfTextInfoProperty)
			{
				// The info leaf is created even when the property is the annotator name, which is
				// stored in the annotator table rather than on the leaf.
				if (info == null)
				{
					info = new GoTreeInfo(branch);
					branch.AddLeaf(info);
				}
				
				SgfTextInfoProperty prop = (SgfTextInfoProperty)property;
				
				switch (prop.InfoType)
				{
					case SgfInfoType.Annotator:
						// Keys stay contiguous during import, so Count is the next unused key.
						_annotators.Add(_annotators.Count, prop.Text);
						break;
					case SgfInfoType.BlackPlayerName:
						info.Black.Name = prop.Text;
						break;
					case SgfInfoType.BlackPlayerRank:
						info.Black.Rank = prop.Text;
						break;
					case SgfInfoType.BlackTeam:
						info.Black.TeamName = prop.Text;
						break;
					case SgfInfoType.CopyrightInfo:
						info.Copyright = prop.Text;
						break;
					case SgfInfoType.Date:
						info.Date = prop.Text;
						break;
					case SgfInfoType.Event:
						info.Event = prop.Text;
						break;
					case SgfInfoType.GameComment:
						info.Comment = prop.Text;
						break;
					case SgfInfoType.GameName:
						info.Name = prop.Text;
						break;
					case SgfInfoType.Handicap:
						info.Handicap = prop.Text;
						break;
					case SgfInfoType.Komi:
						info.Komi = prop.Text;
						break;
					case SgfInfoType.Opening:
						info.Opening = prop.Text;
						break;
					case SgfInfoType.OvertimeMethod:
						info.OvertimeMethod = prop.Text;
						break;
					case SgfInfoType.Place:
						info.Place = prop.Text;
						break;
					case SgfInfoType.Result:
						info.Result = prop.Text;
						break;
					case SgfInfoType.Round:
						info.Round = prop.Text;
						break;
					case SgfInfoType.Rules:
						info.Rules = prop.Text;
						break;
					case SgfInfoType.Source:
						info.Source = prop.Text;
						break;
					case SgfInfoType.TimeLimit:
						info.TimeLimit = prop.Text;
						break;
					case SgfInfoType.User:
						info.User = prop.Text;
						break;
					case SgfInfoType.WhitePlayerName:
						info.White.Name = prop.Text;
						break;
					case SgfInfoType.WhitePlayerRank:
						info.White.Rank = prop.Text;
						break;
					case SgfInfoType.WhiteTeam:
						info.White.TeamName = prop.Text;
						break;
				}
			}
		}
		
		private GoItemSide GetItemSide(SgfSide side)
		{
			// Any side that is not White maps to Black.
			return side == SgfSide.White ? GoItemSide.White : GoItemSide.Black;
		}
		
		public bool ToPrev()
		{
			// GetPrevLeaf updates the cursor path in place and reports whether it found an earlier
			// matching leaf.
			return GoTreeBranch.GetPrevLeaf(ref _currentPath, _filter);
		}
		
		public bool ToNext()
		{
			return this.ToNext(0);
		}
		
		/// <summary>
		/// branchNumber picks among the candidate next leaves, 0 being the main line; an
		/// out-of-range number or no candidates leaves the cursor unchanged and returns false.
		/// </summary>
		public bool ToNext(int branchNumber)
		{
			List<GoTreeLeafPath> pathList = 
				GoTreeBranch.GetNextLeaf(_currentPath, _filter);
			
			if ((branchNumber < 0) || (pathList == null) || 
				(branchNumber >= pathList.Count))
			{
				return false;
			}

			_currentPath = pathList[branchNumber];
			return true;
		}
		
		/// <summary>
		/// Returns the same candidate list as ToNext without moving the cursor.
		/// </summary>
		public List<GoTreeLeafPath> GetNext()
		{
			return GoTreeBranch.GetNextLeaf(_currentPath, _filter);
		}
		
		public List<GoTreeLeafPath> ToFirst()
		{
			// Paths from GetFirst do not include the root, so the root is prepended to the chosen
			// path here.
			List<GoTreeLeafPath> result = _root.GetFirst(_filter);

			if ((result == null) || (result.Count == 0) || 
				(result[0].Index == -1))
			{
				_currentPath.Index = -1;
			}
			else
			{
				// With no branch list the first leaf lies in the root itself; the existing cursor
				// object is reused with a fresh list and only its index copied.
				if (result[0].Branchs == null)
				{
					_currentPath.Branchs = 
						new List<GoTreeBranch>();
					_currentPath.Index = result[0].Index;
				}
				else
				{
					// In this case the cursor becomes the returned path object itself, so
					// result[0] also receives the root inserted below.
					_currentPath = result[0];
				}
				
				_currentPath.Branchs.Insert(0, _root);
			}

			return result;
		}
		
		public void ToLast()
		{
		}
		
		public void DeleteLeaf(GoTreeLeafPath path)
		{
			GoTreeBranch branch;
			
			// A path with no branches addresses a leaf in the root; otherwise the last branch in
			// the path holds the leaf.
			if (path.Branchs == null || path.Branchs.Count == 0)
			{
				branch = _root;
			}
			else
			{
				branch = path.Branchs[path.Branchs.Count - 1];
			}
			

			branch.CutLeaf(GoTreeBranch.GetLeaf(path));
			
			// An emptied branch is left to Compact to tidy the tree.
			if (branch.Count == 0)
			{
				_root.Compact();
			}
		}
		
		public void DeleteBranchFromLeaf(GoTreeLeafPath path)
		{
			GoTreeBranch branch;
			
			if (path.Branchs == null || path.Branchs.Count == 0)
			{
				branch = _root;
			}
			else
			{
				branch = path.Branchs[path.Branchs.Count - 1];
			}
			
			// Removes everything from the path's leaf to the end of its branch, e.g. Count 10 and
			// Index 4 removes items 4 to 9, including a fork that AddVariation appended after the
			// leaves.
			branch.RemoveRange(path.Index, branch.Count - path.Index);
			
			if (branch.Count == 0)
			{
				_root.Compact();
			}
		}
		
		/// <summary>
		/// Moving the branch to position 0 of its parent fork makes it the line that ToNext()
		/// follows by default; a branch without a parent fork is left as is.
		/// </summary>
		public void MakeBranchMain(GoTreeLeafPath path)
		{
			if (path.Branchs == null)
			{
				return;
			}
			
			GoTreeBranch branch = path.Branchs[path.Branchs.Count - 1];

			GoTreeFork fork = branch.Parent;

			if (fork == null)
			{
				return;
			}

			fork.Remove(branch);
			fork.Insert(0, branch);
		}

		public void AddLeafBefore(GoTreeLeafPath path, GoTreeLeaf leaf)
		{
			GoTreeBranch branch;

			if (path.Branchs == null || path.Branchs.Count == 0)
			{
				branch = _root;
			}
			else
			{
				branch = path.Branchs[path.Branchs.Count - 1];
			}

			branch.InsertLeaf(path.Index, leaf);
		}
		
		public void AddLeafAfter(GoTreeLeafPath path, GoTreeLeaf leaf)
		{
			GoTreeBranch branch;

			if (path.Branchs == null || path.Branchs.Count == 0)
			{
				branch = _root;
			}
			else
			{
				branch = path.Branchs[path.Branchs.Count - 1];
			}

			// Index + 1 places the new leaf right after the addressed one in the same branch.
			branch.InsertLeaf(path.Index + 1, leaf);
		}
		
		public GoTreeLeafPath AddVariation(GoTreeLeafPath path, GoTreeLeaf leaf)
		{
			GoTreeBranch branch;

			if (path.Branchs == null || path.Branchs.Count == 0)
			{
				branch = _root;
			}
			else
			{
				branch = path.Branchs[path.Branchs.Count - 1];
			}

			GoTreeBranch newBranch = new GoTreeBranch();
			newBranch.AddLeaf(leaf);
			
			GoTreeFork fork;
			
			// At index 0 the new leaf becomes an alternative to the whole branch, so it joins the
			// branch's parent fork; the root has no parent, so a new root is built whose single
			// fork holds the old root first and the new branch second.
			if (path.Index == 0)
			{
				fork = branch.Parent;

				if (fork != null)
				{
					fork.Add(newBranch);
					newBranch.Parent = fork;
				}
				else
				{
					GoTreeBranch newRootBranch = new GoTreeBranch();
					fork = new GoTreeFork(newRootBranch);
					newRootBranch.Add(fork);
					
					fork.Add(_root);
					_root.Parent = fork;
					
					fork.Add(newBranch);
					newBranch.Parent = fork;
					
					_root = newRootBranch;
				}
			}
			else
			{
				// Otherwise the branch is split: e.g. [a,b,c,d] at Index 2 becomes [a,b,fork], the
				// fork holding [c,d] first and the new branch second, so the existing line stays
				// the main one.
				fork = new GoTreeFork(branch);
				GoTreeBranch oldBranch = new GoTreeBranch(fork);
				oldBranch.AddRange(branch.GetRange(path.Index, 
					branch.Count - path.Index));
				branch.RemoveRange(path.Index, branch.Count - path.Index);
				
				branch.Add(fork);
				
				fork.Add(oldBranch);
				oldBranch.Parent = fork;
				
				fork.Add(newBranch);
				newBranch.Parent = fork;
			}
			
			// The returned path addresses the new leaf, with the root prepended in the same way
			// ToFirst does.
			path = newBranch.GetLeafPath(leaf);
			path.Branchs.Insert(0, _root);
			return path;
		}

		public void DeleteAnnotator(int key)
		{
			// Key 0 can never be deleted; leaves that used a deleted key are pointed at 0
			// ("Unknown").
			if ((key > 0) && _annotators.Remove(key))
			{
				_root.ChangeAnnotatorKey(key, 0);
			}
		}
		
		public void DeleteAllUnusedAnnotators()
		{
			List<int> allToDelete = new List<int>();
			
			List<int> usedKeys = _root.GetAllAnnotators();
			
			// Keys are collected first and removed after, because the dictionary can't change
			// while being enumerated. Key 0 always stays, as Save relies on it.
			foreach (int key in _annotators.Keys)
			{
				if ((key > 0) && (usedKeys.IndexOf(key) < 0))
				{
					allToDelete.Add(key);
				}
			}
			
			foreach (int key in allToDelete)
			{
				_annotators.Remove(key);
			}
		}
		
		public static string GetSgfCoordinates(Point position)
		{
			// Adding 97, the code of 'a', maps 0-based coordinates to SGF letters: (3, 15) gives
			// "dp".
			char x = (char)(position.X + 97);
			char y = (char)(position.Y + 97);
			return x.ToString() + y.ToString();
		}
		
		/// <summary>
		/// Escapes text for an SGF property value: ']' and '\' get a leading backslash and NUL
		/// characters are dropped, so a]b\ becomes a\]b\\.
		/// </summary>
		public static string GetSgfString(string st)
		{
			StringBuilder sb = new StringBuilder();
			
			for (int i = 0; i < st.Length; i++)
			{
				char ch = st[i];
				
				switch (ch)
				{
					case '\x00':	// NULL
						continue;
					case ']':		// closing square bracket
						sb.Append("\\]");
						continue;
					case '\x5C':	// Backslash
						sb.Append("\\\\");
						continue;
					default:
						sb.Append(ch);
						continue;
				}
			}

			return sb.ToString();
		}
	}
	
	public interface IGoTreeFilter
	{
		/// <summary>
		/// The Filter setter passes leaves here; a false result makes navigation skip the leaf.
		/// </summary>
		bool Match(GoTreeNode node);
	}
	
	/// <summary>
	/// Normal and Resign are aliases, equal to Stone and Surrender.
	/// </summary>
	public enum GoMoveType { Stone, Pass, Surrender, Normal = Stone, Resign = Surrender }

	public interface GoTreeNode
	{
		/// <summary>
		/// Typed as the owning branch, which is how navigation and editing find a node's container.
		/// </summary>
		GoTreeBranch Parent { get; set; }
	}
}
