/*
 * Keeps the commentary attached to one node of a game tree: a grade with its emphasis, a free-text
 * comment, an annotator id and a list of board markers. Every marker goes through AddMarker,
 * whether it is added singly or expanded from rectangles and label lists by the AddPointMarkers,
 * AddLabelMarkers and AddLineMarkers helpers. Save writes the node tag and then the fields, and
 * Load reads the same fields back in the same order. Load does not read the tag, so the caller
 * must consume it before choosing this class. ExportSgf turns the grade, the comment and the
 * markers into SGF properties of the current node.
 */
using System;
using System.Collections.Generic;

using System.Drawing;
using System.IO;

namespace Velrelin.GoGame
{
	public class GoTreeAnnotation : GoTreeLeaf
	{
		#region fields
		SgfAnnotation _grade;
		SgfEmphasize _emphasize;

		string _comment;

		/// <summary>
		/// Stays null until the first AddMarker. Save writes a null list as a count of zero, and
		/// Load turns a count of zero back into null.
		/// </summary>
		List<GoTreeMarker> _markers;

		int _annotatorId;
		#endregion // fields

		#region properties
		public SgfAnnotation Grade { get { return _grade; } set { _grade = value; } }
		public SgfEmphasize Emphasize { get { return _emphasize; } set { _emphasize = value; } }
		public string Comment { get { return _comment; } set { _comment = value; } }
		public int AnnotatorId { get { return _annotatorId; } set { _annotatorId = value; } }
		public List<GoTreeMarker> Markers { get { return _markers; } }
		#endregion // properties

		#region constructors
		public GoTreeAnnotation(GoTreeBranch parent, SgfAnnotation grade, SgfEmphasize emphasize, string comment, int annotatorId) : base(parent)
		{
			_grade = grade;
			_emphasize = emphasize;
			_comment = comment;
			_annotatorId = annotatorId;
		}

        /// <summary>
        /// Leaves the annotator id at its default of 0.
        /// </summary>
        public GoTreeAnnotation(GoTreeBranch parent, SgfAnnotation grade, SgfEmphasize emphasize, string comment) : base(parent)
		{
			_grade = grade;
			_emphasize = emphasize;
			_comment = comment;
		}

		#endregion // constructors

		#region methods
		public void AddMarker(GoTreeMarker marker)
		{
			if (null == _markers)
			{
				_markers = new List<GoTreeMarker>();
			}
			_markers.Add(marker);
		}

		/// <summary>
		/// Every cell covered by each rectangle becomes its own point marker. For example, a
		/// rectangle at (3,4) with width 2 and height 1 adds markers at (3,4) and (4,4). A
		/// rectangle with zero width or height adds nothing.
		/// </summary>
		public void AddPointMarkers(SgfMarkupType markerType, RectList positions)
		{
			foreach(Rectangle rect in positions)
			{
				for (int x=0; x<rect.Width; x++)
				{
					for (int y=0; y<rect.Height; y++)
					{
						this.AddMarker(new GoTreePointMarker(new Point(rect.Left + x, rect.Top + y), markerType));
					}
				}
			}
		}

        public void AddLabelMarkers(SgfLabelList labelList)
        {
            foreach(SgfLabel label in labelList)
            {
                this.AddMarker(new GoTreeLabelMarker(label.Position, label.Text));
            }
        }

        /// <summary>
        /// Unlike AddPointMarkers, each rectangle becomes a single marker: its location is the
        /// start of the line and its size is the offset to the end.
        /// </summary>
        public void AddLineMarkers(SgfLineType lineType, RectList positions)
        {
            foreach (Rectangle rect in positions)
            {
                this.AddMarker(new GoTreeLineMarker(rect, lineType));
            }
        }

		/// <summary>
		/// Remaps annotator ids. Only an annotation whose id equals key is changed; any other
		/// annotation keeps its id.
		/// </summary>
		internal void ChangeAnnotatorKey(int key, int newKey)
		{
			if (_annotatorId == key)
			{
				_annotatorId = newKey;
			}
		}
		#endregion // methods

		#region file save/restore
		public override void Save(BinaryWriter writer)
		{
			writer.Write(GoTree.SSR_NodeAnnotation);
			writer.Write((byte)_grade);
			writer.Write((byte)_emphasize);
			// A null comment is written as an empty string so that Load's ReadString always finds
			// a value. As a result, a null comment comes back as "".
			if (null != _comment)
			{
				writer.Write(_comment);
			}
			else
			{
				writer.Write("");
			}
			writer.Write(_annotatorId);

			// Save the markers count
			if (null != _markers)
			{
				// The count goes before the markers so that Load knows how many to read. Each
				// marker's Save writes its own type tag first.
				writer.Write(_markers.Count);
				foreach(GoTreeMarker marker in _markers)
				{
					marker.Save(writer);
				}
			}
			else
			{
				writer.Write(0);
			}
		}

		/// <summary>
		/// The fields must be read in exactly the order Save writes them after the node tag.
		/// Changing one method without the other misaligns every value that follows.
		/// </summary>
		public override void Load(BinaryReader reader)
		{
			_grade = (SgfAnnotation)reader.ReadByte();
			_emphasize = (SgfEmphasize)reader.ReadByte();
			_comment = reader.ReadString();
			_annotatorId = reader.ReadInt32();

			// Load the markers
			int markersCount = reader.ReadInt32();
			// A count of zero is restored as a null list, which matches the state of an annotation
			// that never had a marker.
			if (0 == markersCount)
			{
				_markers = null;
			}
			else
			{
				_markers = new List<GoTreeMarker>();
				for (int index = 0; index < markersCount; index++)
				{
					// The type tag that each marker's Save writes first selects the concrete
					// class. The placeholder position, text and type passed to the constructors
					// are then replaced by marker.Load. An unknown tag throws, and any markers
					// already read stay in the list.
					byte markerType = reader.ReadByte();
					GoTreeMarker marker;
					switch (markerType)
					{
						case GoTree.SSR_MarkerLabel:
							marker = new GoTreeLabelMarker(new Point(), "");
							break;
						case GoTree.SSR_MarkerLine:
							marker = new GoTreeLineMarker(new Rectangle(), SgfLineType.Line);
							break;
						case GoTree.SSR_MarkerPoint:
							marker = new GoTreePointMarker(new Point(), SgfMarkupType.Unknown);
							break;
						default:
							throw new System.ApplicationException("Unknown marker");
					}
					marker.Load(reader);
					this.AddMarker(marker);
				}
			}
		}
		#endregion // file save/restore

		#region SGF
		public override void ExportSgf(StreamWriter writer)
		{
			// Write the annotation grade
			if (_grade != SgfAnnotation.None)
			{
				// Each graded case writes a two-letter property with the value 1 for Simple
				// emphasis and 2 for any other emphasis. For example, Good with a non-Simple
				// emphasis writes TE[2]. Doubtful and Interesting write an empty value, and a
				// grade with no case here writes nothing.
				switch(_grade)
				{
					case SgfAnnotation.Bad:
						writer.Write("BM");
						if (SgfEmphasize.Simple == _emphasize)
						{
							writer.Write("[1]");
						}
						else
						{
							writer.Write("[2]");
						}
						break;
					case SgfAnnotation.Doubtful:
						writer.Write("DO[]");
						break;
					case SgfAnnotation.Even:
						writer.Write("DM");
						if (SgfEmphasize.Simple == _emphasize)
						{
							writer.Write("[1]");
						}
						else
						{
							writer.Write("[2]");
						}
						break;
					case SgfAnnotation.Good:
						writer.Write("TE");
						if (SgfEmphasize.Simple == _emphasize)
						{
							writer.Write("[1]");
						}
						else
						{
							writer.Write("[2]");
						}
						break;
					case SgfAnnotation.GoodForBlack:
						writer.Write("GB");
						if (SgfEmphasize.Simple == _emphasize)
						{
							writer.Write("[1]");
						}
						else
						{
							writer.Write("[2]");
						}
						break;
					case SgfAnnotation.GoodForWhite:
						writer.Write("GW");
						if (SgfEmphasize.Simple == _emphasize)
						{
							writer.Write("[1]");
						}
						else
						{
							writer.Write("[2]");
						}
						break;
					case SgfAnnotation.Hotspot:
						writer.Write("HO");
						if (SgfEmphasize.Simple == _emphasize)
						{
							writer.Write("[1]");
						}
						else
						{
							writer.Write("[2]");
						}
						break;
					case SgfAnnotation.Interesting:
						writer.Write("IT[]");
						break;
					case SgfAnnotation.Unclear:
						writer.Write("UC");
						if (SgfEmphasize.Simple == _emphasize)
						{
							writer.Write("[1]");
						}
						else
						{
							writer.Write("[2]");
						}
						break;
				}
			}

			// Write the comment
			if (null != _comment && "" != _comment)
			{
				// A null comment and an empty comment are both left out. Any other comment is
				// passed through GoTree.GetSgfString before it is wrapped in C[...].
				writer.Write("C[" + GoTree.GetSgfString(_comment) + "]");
			}

			// Write the Markers
			if (null != _markers)
			{
				// The markers are written in the order they were added.
				foreach(GoTreeMarker marker in _markers)
				{
					marker.ExportSgf(writer);
				}
			}
		}
		#endregion // SGF
	}
}
