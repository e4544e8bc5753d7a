/*
 * Defines the leaf nodes that sit inside a branch: moves with optional annotations, setup nodes
 * that place or clear stones, and point markers. Each type writes a binary record with Save, reads
 * it back with Load and writes SGF text with ExportSgf. Save begins with a type byte but Load does
 * not read one, so the caller reads that byte first, picks the class and then calls Load. Within
 * each class, Save and Load must handle the fields in the same order, or every later record is
 * misread. Setup nodes store an empty point list as null, and AddEmpties and AddStones remove a
 * point from the other lists whenever they add it to one.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

namespace Velrelin.GoGame
{
	/// <summary>
	/// Base for every node that lives in a branch; the concrete types each define their own binary
	/// layout and SGF output.
	/// </summary>
	public abstract class GoTreeLeaf : GoTreeNode
	{
		/// <summary>
		/// The branch that holds this leaf. The branch's AddLeaf and InsertLeaf set it, and CutLeaf
		/// clears it to null.
		/// </summary>
		private GoTreeBranch _parent;
		public GoTreeBranch Parent
		{
			get { return _parent; }
			set { _parent = value; }
		}

		public GoTreeLeaf(GoTreeBranch parent)
		{
			_parent = parent;
		}

		public abstract void Save(BinaryWriter writer);
		public abstract void Load(BinaryReader reader);

		public abstract void ExportSgf(StreamWriter writer);
	}

	/// <summary>
	/// A single move by one side, either a stone at a board point or another move type that has no
	/// position.
	/// </summary>
	public class GoTreeMove : GoTreeLeaf
	{
		private GoMoveType _moveType;
		public GoMoveType MoveType
		{
			get { return _moveType; }
		}
		
		private GoItemSide _moveSide;
		public GoItemSide MoveSide
		{
			get { return _moveSide; }
		}
		
		/// <summary>
		/// Starts as (-1, -1) when the constructor is given a move type instead of a position.
		/// </summary>
		private Point _position = new Point(-1, -1);
		public Point Position
		{
			get { return _position; }
		}

		private List<GoTreeAnnotation> _annotations;
		public List<GoTreeAnnotation> Annotations
		{
			get { return _annotations; }
		}

		public GoTreeMove(GoTreeBranch parent, GoItemSide moveSide, GoMoveType moveType) : base(parent)
		{
			_moveSide = moveSide;
			_moveType = moveType;
		}

		public GoTreeMove(GoTreeBranch parent, GoItemSide moveSide, Point position) : base(parent)
		{
			_moveSide = moveSide;
			_position = position;
		}

		/// <summary>
		/// Creates the list on first use, so a move with no annotations keeps a null list.
		/// </summary>
		public void AddAnnotation(GoTreeAnnotation annotation)
		{
			if (_annotations == null)
				_annotations = new List<GoTreeAnnotation>();
			_annotations.Add(annotation);
		}

		/// <summary>
		/// Sets the list back to null when it becomes empty, so Save and the other checks treat no
		/// annotations the same way throughout.
		/// </summary>
		public bool RemoveAnnotation(GoTreeAnnotation annotation)
		{
			bool returnValue = false;
			if (_annotations != null)
			{
				returnValue = _annotations.Remove(annotation);
				if (_annotations.Count == 0)
					_annotations = null;
			}
			return returnValue;
		}

		internal void ChangeAnnotatorKey(int key, int newKey)
		{
			if (_annotations != null)
			{
				foreach (GoTreeAnnotation annotation in _annotations)
				{
					annotation.ChangeAnnotatorKey(key, newKey);
				}
			}
		}

		/// <summary>
		/// Layout: the type byte, the move type and side as one byte each, X and Y as Int32, an
		/// Int32 annotation count, then each annotation's own record.
		/// </summary>
		public override void Save(BinaryWriter writer)
		{
			writer.Write(GoTree.SSR_NodeMove);

			writer.Write((byte)_moveType);
			writer.Write((byte)_moveSide);
			writer.Write(_position.X);
			writer.Write(_position.Y);
			if (_annotations == null)
			{
				// A count of 0 lets Load set the list back to null.
				writer.Write(0);
				return;
			}
			writer.Write(_annotations.Count);
			foreach (GoTreeAnnotation annotation in _annotations)
			{
				annotation.Save(writer);
			}
		}

		public override void Load(BinaryReader reader)
		{
			// Reads the fields in the same order Save writes them, starting after the type byte,
			// which the caller has already read.
			_moveType = (GoMoveType)reader.ReadByte();
			_moveSide = (GoItemSide)reader.ReadByte();
			_position.X = reader.ReadInt32();
			_position.Y = reader.ReadInt32();

			int annotationCount = reader.ReadInt32();
			if (annotationCount == 0)
			{
				_annotations = null;
				return;
			}
			_annotations = new List<GoTreeAnnotation>();
			for (int i = 0; i < annotationCount; i++)
			{
				// Created with no parent branch, because the annotation belongs to this move
				// rather than to a branch.
				GoTreeAnnotation annotation = new GoTreeAnnotation(null, SgfAnnotation.Normal, SgfEmphasize.Normal, "");
				// Skips the type byte that GoTreeAnnotation.Save is expected to write, because the
				// type here is already known.
				reader.ReadByte();
				annotation.Load(reader);
				_annotations.Add(annotation);
			}
		}

		public override void ExportSgf(StreamWriter writer)
		{
            // A surrender has no SGF move node, so nothing is written.
            if (_moveType == GoMoveType.Surrender)
                return;
			// The semicolon opens a new SGF node for this move.
			writer.Write(";");
			if (_moveSide == GoItemSide.Black)
				writer.Write("B[");
			else
				writer.Write("W[");

			// A move that is not a stone, such as a pass, is written as an empty value, B[] or
			// W[].
			if (_moveType == GoMoveType.Stone)
				writer.Write(GoTree.GetSgfCoordinates(_position));
			writer.Write("]");

			// Only the first annotation is exported.
			if (_annotations != null && _annotations.Count > 0)
				_annotations[0].ExportSgf(writer);
		}
	}

	/// <summary>
	/// A node that sets up the board directly by listing black, white and empty points, and
	/// optionally the side to play next.
	/// </summary>
	public class GoTreeSetup : GoTreeLeaf
	{
		private bool _newPosition;
		public bool NewPosition
		{
			get { return _newPosition; }
		}

		private List<Point> _empties;
		public List<Point> Empties
		{
			get { return _empties; }
		}

		private List<Point> _blacks;
		public List<Point> Blacks
		{
			get { return _blacks; }
		}
		
		private List<Point> _whites;
		public List<Point> Whites
		{
			get { return _whites; }
		}

		/// <summary>
		/// The side to play next. ExportSgf writes it as PL only when it is Black or White.
		/// </summary>
		private GoItemSide _nextSide;

		public GoItemSide NextSide
		{
			get { return _nextSide; }
			set { _nextSide = value; }
		}


		public GoTreeSetup(GoTreeBranch parent) : base(parent)
		{
		}

		public GoTreeSetup(GoTreeBranch parent, bool newPosition)
			: base(parent)
		{
			_newPosition = newPosition;
		}

		/// <summary>
		/// Expands each rectangle into all of its cells. For example, Left 2, Top 3, Width 2 and
		/// Height 1 give (2,3) and (3,3); each cell is taken out of the black and white lists and
		/// added to the empty list if it is not already there.
		/// </summary>
		public void AddEmpties(RectList positions)
		{
			if (_empties == null)
				_empties = new List<Point>();
			foreach (Rectangle rectangle in positions)
			{
				for (int cols = 0; cols < rectangle.Width; cols++)
				{
					for (int rows = 0; rows < rectangle.Height; rows++)
					{
						Point newPoint = new Point(rectangle.Left + cols, rectangle.Top + rows);
						Remove(ref _blacks, newPoint);
						Remove(ref _whites, newPoint);
						
						// The null check is always true here, because the list was created above.
						if (_empties != null && !Contains(_empties, newPoint))
							_empties.Add(newPoint);
					}
				}
			}
		}

		/// <summary>
		/// Any side other than Black is treated as White. Each cell is taken out of the empty list
		/// and the other colour's list, then added to this side's list once.
		/// </summary>
		public void AddStones(GoItemSide side, RectList positions)
		{
			List<Point> sideList;
			List<Point> otherList;
			if (side == GoItemSide.Black)
			{
				if (_blacks == null)
					_blacks = new List<Point>();
				sideList = _blacks;
				otherList = _whites;
			}
			else
			{
				if (_whites == null)
					_whites = new List<Point>();
				sideList = _whites;
				otherList = _blacks;
			}
			if (sideList == null)
				sideList = new List<Point>();
			
			
			foreach (Rectangle rectangle in positions)
			{
				for (int cols = 0; cols < rectangle.Width; cols++)
				{
					for (int rows = 0; rows < rectangle.Height; rows++)
					{
						Point newPoint = new Point(rectangle.Left + cols, rectangle.Top + rows);
						Remove(ref _empties, newPoint);
						Remove(ref otherList, newPoint);

						if (sideList != null && !Contains(sideList, newPoint))
							sideList.Add(newPoint);
					}
				}
			}
		}

		/// <summary>
		/// The ref parameter lets an emptied list become null in the field itself. When otherList
		/// is passed, only the local copy is set to null.
		/// </summary>
		private void Remove(ref List<Point> list, Point point)
		{
			if (list == null)
				return;

			// Removing from the list inside the foreach works only because the loop breaks right
			// away; carrying on would make the enumerator throw. Only the first equal point is
			// removed.
			foreach (Point listPoint in list)
			{
				if (listPoint == point)
				{
					list.Remove(listPoint);
					break;
				}
			}
			if (list.Count == 0)
				list = null;
		}

		/// <summary>
		/// A linear scan by value; a null list is treated as containing nothing.
		/// </summary>
		private bool Contains(List<Point> list, Point point)
		{
			if (list == null)
				return false;

			foreach (Point listPoint in list)
			{
				if (listPoint == point)
					return true;
			}
			return false;
		}

		/// <summary>
		/// Layout: the type byte, the NewPosition flag, the next side as one byte, then three lists
		/// in the order empties, blacks, whites. Each list is an Int32 count followed by X and Y
		/// Int32 pairs, and a null list is written as a count of 0.
		/// </summary>
		public override void Save(BinaryWriter writer)
		{
			writer.Write(GoTree.SSR_NodeSetup);

			writer.Write(_newPosition);
			writer.Write((byte)_nextSide);

			if (_empties == null)
			{
				writer.Write(0);
			}
			else
			{
				writer.Write(_empties.Count);
				foreach (Point point in _empties)
				{
					writer.Write(point.X);
					writer.Write(point.Y);
				}
			}

			if (_blacks == null)
			{
				writer.Write(0);
			}
			else
			{
				writer.Write(_blacks.Count);
				foreach (Point point in _blacks)
				{
					writer.Write(point.X);
					writer.Write(point.Y);
				}
			}

			if (_whites == null)
			{
				writer.Write(0);
				return;
			}
			writer.Write(_whites.Count);
			foreach (Point point in _whites)
			{
				writer.Write(point.X);
				writer.Write(point.Y);
			}
		}

		/// <summary>
		/// Reads the three lists back in the order Save writes them. A count of 0 restores null,
		/// which keeps the rule that an empty list is stored as null.
		/// </summary>
		public override void Load(BinaryReader reader)
		{
			_newPosition = reader.ReadBoolean();
			_nextSide = (GoItemSide)reader.ReadByte();
			// Point is a struct, so reusing it still adds a separate copy for each entry.
			Point point = new Point();
			int listCount = reader.ReadInt32();
			if (listCount == 0)
			{
				_empties = null;
			}
			else
			{
				_empties = new List<Point>(listCount);
				for (int i = 0; i < listCount; i++)
				{
					point.X = reader.ReadInt32();
					point.Y = reader.ReadInt32();
					_empties.Add(point);
				}
			}

			listCount = reader.ReadInt32();
			if (listCount == 0)
			{
				_blacks = null;
			}
			else
			{
				_blacks = new List<Point>(listCount);
				for (int i = 0; i < listCount; i++)
				{
					point.X = reader.ReadInt32();
					point.Y = reader.ReadInt32();
					_blacks.Add(point);
				}
			}

			listCount = reader.ReadInt32();
			if (listCount == 0)
			{
				_whites = null;
				return;
			}
			_whites = new List<Point>(listCount);
			for (int i = 0; i < listCount; i++)
			{
				point.X = reader.ReadInt32();
				point.Y = reader.ReadInt32();
				_whites.Add(point);
			}
		}

		/// <summary>
		/// Writes one SGF node: PL when a side is set, then AB, AW and AE entries for each point.
		/// NewPosition is not written.
		/// </summary>
		public override void ExportSgf(StreamWriter writer)
		{
			writer.Write(";");
			if (_nextSide == GoItemSide.Black)
				writer.Write("PL[B]");
			else if (_nextSide == GoItemSide.White)
				writer.Write("PL[W]");
            
			if (_blacks != null)
			{
				foreach (Point point in _blacks)
					writer.Write("AB[" + GoTree.GetSgfCoordinates(point) + "]");
			}
			if (_whites != null)
			{
				foreach (Point point in _whites)
					writer.Write("AW[" + GoTree.GetSgfCoordinates(point) + "]");
			}
			if (_empties != null)
			{
				foreach (Point point in _empties)
					writer.Write("AE[" + GoTree.GetSgfCoordinates(point) + "]");
			}
		}
	}

	/// <summary>
	/// Base for a marker at one board point. Save writes only X and Y, so each subclass writes its
	/// own type byte before calling it.
	/// </summary>
	public abstract class GoTreeMarker
	{
		private Point _position;
		public Point Position
		{
			get { return _position; }
		}

		public GoTreeMarker(Point position)
		{
			_position = position;
		}

		public virtual void Save(BinaryWriter writer)
		{
			writer.Write(_position.X);
			writer.Write(_position.Y);
		}

		public virtual void Load(BinaryReader reader)
		{
			_position.X = reader.ReadInt32();
			_position.Y = reader.ReadInt32();
		}

		public abstract void ExportSgf(StreamWriter writer);
	}

	public class GoTreePointMarker : GoTreeMarker
	{
		private SgfMarkupType _markerType;
		public SgfMarkupType MarkerType
		{
			get { return _markerType; }
		}

		public GoTreePointMarker(Point position, SgfMarkupType markerType)
			: base(position)
		{
			_markerType = markerType;
		}

		/// <summary>
		/// Record: the marker type byte, then the position from the base class, then the markup
		/// type as one byte. Load reads from the position onward.
		/// </summary>
		public override void Save(BinaryWriter writer)
		{
			writer.Write(GoTree.SSR_MarkerPoint);
			base.Save(writer);
			writer.Write((byte)_markerType);
		}

		public override void Load(BinaryReader reader)
		{
			base.Load(reader);
			_markerType = (SgfMarkupType)reader.ReadByte();
		}

		/// <summary>
		/// Every markup type has its property here: Unknown is SGF's selection (SL), and the
		/// Diamond the editor adds shares DD with Dim.
		/// </summary>
		public override void ExportSgf(StreamWriter writer)
		{
			switch (_markerType)
			{
				case SgfMarkupType.BlackTerritory:
					writer.Write("TB");
					break;
				case SgfMarkupType.Circle:
					writer.Write("CR");
					break;
				case SgfMarkupType.Cross:
					writer.Write("MA");
					break;
				case SgfMarkupType.Dim:
					writer.Write("DD");
					break;
				case SgfMarkupType.Square:
					writer.Write("SQ");
					break;
				case SgfMarkupType.Triangle:
					writer.Write("TR");
					break;
				case SgfMarkupType.Unknown:
					writer.Write("SL");
					break;
				case SgfMarkupType.WhiteTerritory:
					writer.Write("TW");
					break;
			}
			// The property name written by the switch is followed by the point's coordinates in
			// brackets, giving one SGF value such as CR[...].
			writer.Write("[" + GoTree.GetSgfCoordinates(Position) + "]");
		}
	}
}
