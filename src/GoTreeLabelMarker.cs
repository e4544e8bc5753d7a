/*
 * A marker that places a text label at one board point. Save writes the label tag, then the base
 * position data, then the text. Load reads the position data and the text after the caller has
 * consumed the tag, and ExportSgf writes an LB property.
 */
using System.Drawing;
using System.IO;

namespace Velrelin.GoGame
{
	public class GoTreeLabelMarker : GoTreeMarker
	{
		#region fields
		string _text;
		#endregion // fields

		#region properties
		public string Text { get { return _text; } }
		#endregion // properties

		#region constructors
		public GoTreeLabelMarker(Point position, string text) : base(position)
		{
			_text = text;
		}
		#endregion // constructors

		#region file save/restore
		public override void Save(BinaryWriter writer)
		{
			writer.Write(GoTree.SSR_MarkerLabel);
			base.Save(writer);
			// A null text is stored as "". After Load the text is therefore never null.
			if (null != _text)
			{
				writer.Write(_text);
			}
			else
			{
				writer.Write("");
			}
		}

		public override void Load(BinaryReader reader)
		{
			base.Load(reader);
			_text = reader.ReadString();
		}
		#endregion // file save/restore

		#region SGF
		public override void ExportSgf(System.IO.StreamWriter writer)
		{
			// A null text writes nothing, but an empty text still writes an LB entry with nothing
			// after the colon.
			if (null != _text)
			{
				writer.Write("LB[" + GoTree.GetSgfCoordinates(Position) + ":" + GoTree.GetSgfString(_text) + "]");
			}
		}
		#endregion // SGF
	}
}
