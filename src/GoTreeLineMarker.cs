/*
 * A line or arrow marker stored as a start point, which is the base Position, plus a Size offset
 * to the end point. Save writes the line tag, the base position data, the line type as a byte, and
 * then the width and height. Load reads these back in the same order after the caller has consumed
 * the tag.
 */
using System.Drawing;
using System.IO;

namespace Velrelin.GoGame
{
	public class GoTreeLineMarker : GoTreeMarker
	{
		#region fields
		SgfLineType _lineType;
		Size _size;
		#endregion // fields

		#region properties
		public SgfLineType LineType { get { return _lineType; } }
		public Size Size { get {return _size; } }
		#endregion // properties

		#region constructors
		public GoTreeLineMarker(Rectangle rect, SgfLineType lineType) : base(rect.Location)
		{
			_size = rect.Size;
			_lineType = lineType;
		}
		#endregion // constructors

		#region file save/restore
		public override void Save(BinaryWriter writer)
		{
			writer.Write(GoTree.SSR_MarkerLine);
			base.Save(writer);
			writer.Write((byte)_lineType);
			writer.Write(_size.Width);
			writer.Write(_size.Height);
		}

		public override void Load(BinaryReader reader)
		{
			base.Load(reader);
			_lineType = (SgfLineType)reader.ReadByte();
			_size.Width = reader.ReadInt32();
			_size.Height = reader.ReadInt32();
		}
		#endregion // file save/restore

		#region SGF
		public override void ExportSgf(System.IO.StreamWriter writer)
		{
			// Only Arrow exports as AR. Every other line type exports as LN.
			if (SgfLineType.Arrow == _lineType)
			{
				writer.Write("AR[");
			}
			else
			{
				writer.Write("LN[");
			}
			// The end point is the start plus the size. For example, a start of (2,3) with a size
			// of (4,1) gives an end of (6,4).
			Point endPoint = new Point(Position.X + _size.Width, Position.Y + _size.Height);
			writer.Write(GoTree.GetSgfCoordinates(Position) + ":" + GoTree.GetSgfCoordinates(endPoint) + "]");
		}
		#endregion // SGF
	}
}
