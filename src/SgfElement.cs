using System;
using System.Collections.Generic;
using System.Text;

namespace Velrelin.GoGame
{
	/// <summary>
	/// Type of element
	/// </summary>
	public enum SgfElementType
	{
		/// <summary>
		/// Branch start ("(")
		/// </summary>
		StartBranch = 0,
		/// <summary>
		/// Branch end (")")
		/// </summary>
		EndBranch = 1,
		/// <summary>
		/// Node start (";")
		/// </summary>
		StartNode = 2,
		/// <summary>
		/// Property (SgfProperty)
		/// </summary>
		Property = 3
	}

	/// <summary>
	/// Sgf element (Branch start, Branch end, Node start, Property)
	/// </summary>
	public class SgfElement
	{
		/// <summary>
		/// Set only for the Property kind; for branch and node markers it stays null.
		/// </summary>
		public readonly SgfElementType ElementType;
        public readonly SgfProperty Property;

        public SgfElement(SgfElementType elementType)
        {
            this.ElementType = elementType;
            this.Property = null;
        }
        public SgfElement(SgfProperty property)
        {
            this.ElementType = SgfElementType.Property;
            this.Property = property;
        }
	}

	/// <summary>
	/// Side of player
	/// </summary>
	public enum SgfSide
	{
		/// <summary>
		/// Black
		/// </summary>
		Black = 0,
		/// <summary>
		/// White
		/// </summary>
		White = 1
	}

	/// <summary>
	/// Simple annotations (Even, Good for black, Good for white, Interesting, Hotspot, Bad, Good, Doubtful, Unclear)
	/// </summary>
	public enum SgfAnnotation
	{
		None = 0,
		Even = 1,
		GoodForBlack = 2,
		GoodForWhite = 3,
		Intersting = 4,
		Hotspot = 5,
		Bad = 6,
		Good = 7,
		Doubtful = 8,
		Unclear = 9,
		Normal = None,
		Interesting = Intersting
	}

	/// <summary>
	/// Emphasize level (Simple, Emphasized)
	/// </summary>
	public enum SgfEmphasize
	{
		/// <summary>
		/// Simple
		/// </summary>
		Simple = 1,
		/// <summary>
		/// Emphasized
		/// </summary>
		Emphasized = 2,
		Normal = Simple
	};

	/// <summary>
	/// Line type (Line, Arrow)
	/// </summary>
	public enum SgfLineType
	{
		/// <summary>
		/// Line
		/// </summary>
		Line = 0,
		/// <summary>
		/// Arrow
		/// </summary>
		Arrow = 1
	};

	/// <summary>
	/// Markup type (Unknown, Circle, Cross, Square, Triangle, Dim, BlackTerritory, WhiteTerritory)
	/// </summary>
	public enum SgfMarkupType
	{
		Unknown = 0,
		Circle,
		Cross,
		Square,
		Triangle,
		Dim,
		BlackTerritory,
		WhiteTerritory,
		Diamond = Dim
	}

	/// <summary>
	/// Info type for SgfInfoProperty (Annotator, BlackPlayerName, BlackPlayerRank, BlackTeam, CopyrightInfo, Date, 
	/// Event, GameName, GameComment, Handicap, Komi , Opening, OvertimeMethod, Place, Result, Round, Rules, Source,
	/// TimeLimit, User, WhitePlayerName, WhitePlayerRank, WhiteTeam)
	/// </summary>
	public enum SgfInfoType
	{
		/// <summary>
		/// Annotator
		/// </summary>
		Annotator = 0,
		/// <summary>
		/// BlackPlayerName
		/// </summary>
		BlackPlayerName,
		/// <summary>
		/// BlackPlayerRank
		/// </summary>
		BlackPlayerRank,
		/// <summary>
		/// BlackTeam
		/// </summary>
		BlackTeam,
		/// <summary>
		/// CopyrightInfo
		/// </summary>
		CopyrightInfo,
		/// <summary>
		/// Date
		/// </summary>
		Date,
		/// <summary>
		/// Event
		/// </summary>
		Event,
		/// <summary>
		/// GameName
		/// </summary>
		GameName,
		/// <summary>
		/// GameComment
		/// </summary>
		GameComment,
		/// <summary>
		/// Handicap
		/// </summary>
		Handicap,
		/// <summary>
		/// Komi
		/// </summary>
		Komi,
		/// <summary>
		/// Opening
		/// </summary>
		Opening,
		/// <summary>
		/// OvertimeMethod
		/// </summary>
		OvertimeMethod,
		/// <summary>
		/// Place
		/// </summary>
		Place,
		/// <summary>
		/// Result
		/// </summary>
		Result,
		/// <summary>
		/// Round
		/// </summary>
		Round,
		/// <summary>
		/// Rules
		/// </summary>
		Rules,
		/// <summary>
		/// Source
		/// </summary>
		Source,
		/// <summary>
		/// TimeLimit
		/// </summary>
		TimeLimit,
		/// <summary>
		/// User
		/// </summary>
		User,
		/// <summary>
		/// WhitePlayerName
		/// </summary>
		WhitePlayerName,
		/// <summary>
		/// WhitePlayerRank
		/// </summary>
		WhitePlayerRank,
		/// <summary>
		/// WhiteTeam
		/// </summary>
		WhiteTeam
	}

	/// <summary>
	/// SGF property base class
	/// </summary>
	public abstract class SgfProperty
	{
        /// <summary>
        /// Base for every typed property the reader yields; callers tell them apart by runtime
        /// type.
        /// </summary>
        protected SgfProperty()
		{
		}
    }

	/// <summary>
	/// A move
	/// </summary>
	public class SgfMoveProperty : SgfProperty
	{
		public readonly SgfSide Side;
		public readonly System.Drawing.Point Position;

        public SgfMoveProperty(SgfSide side, System.Drawing.Point position)
        {
            this.Side = side;
            this.Position = position;
        }
	}

	/// <summary>
	/// A pass
	/// </summary>
	public class SgfPassProperty : SgfProperty
	{
		public readonly SgfSide Side;

		public SgfPassProperty(SgfSide side)
		{
			this.Side = side;
		}
	}

	/// <summary>
	/// Move number
	/// </summary>
	public class SgfMoveNumberProperty : SgfProperty
	{
		public readonly int Number;

		public SgfMoveNumberProperty(int number)
		{
            this.Number = number;
        }
	}

	/// <summary>
	/// Each entry is a point or a rectangular block of points. A single point has size 1x1.
	/// </summary>
	public class RectList : List<System.Drawing.Rectangle>{};

	/// <summary>
	/// Stone addition
	/// </summary>
	public class SgfAddProperty : SgfProperty
	{
		public readonly SgfSide Side;
		/// <summary>
		/// The initializer is overwritten by the constructor, so Positions is whatever the caller
		/// passed, including null.
		/// </summary>
		public readonly RectList Positions = new RectList();

		public SgfAddProperty(SgfSide side, RectList positions)
		{
			this.Side = side;
			this.Positions = positions;
		}
	}

	/// <summary>
	/// Stone removal
	/// </summary>
	public class SgfEmptyProperty : SgfProperty
	{
		public readonly RectList Positions = new RectList();

		public SgfEmptyProperty(RectList positions)
		{
			this.Positions = positions;
		}
	}

	/// <summary>
	/// Next side
	/// </summary>
	public class SgfNextSideProperty : SgfProperty
	{
		public readonly SgfSide Side;

		public SgfNextSideProperty(SgfSide side)
		{
            this.Side = side;
        }
	}

	/// <summary>
	/// Shared base for node and move annotations. The one-argument constructor takes Simple as the
	/// emphasis level.
	/// </summary>
	public abstract class SgfSimpleAnnotationProperty : SgfProperty
	{
		public readonly SgfAnnotation Annotation;
		public readonly SgfEmphasize Emphasize;

		public SgfSimpleAnnotationProperty(SgfAnnotation annotation)
		{
			this.Annotation = annotation;
			this.Emphasize = SgfEmphasize.Simple;
		}

		public SgfSimpleAnnotationProperty(SgfAnnotation annotation, SgfEmphasize emphasize)
		{
			this.Annotation = annotation;
			this.Emphasize = emphasize;
		}
	}

	/// <summary>
	/// Text node annotation
	/// </summary>
	public class SgfNodeAnnotationProperty : SgfSimpleAnnotationProperty
	{
		public SgfNodeAnnotationProperty(SgfAnnotation annotation) :
			base(annotation){}
		public SgfNodeAnnotationProperty(SgfAnnotation annotation, SgfEmphasize emphasize) :
			base(annotation, emphasize){}
	}

	/// <summary>
	/// Estimated score
	/// </summary>
	public class SgfEstimatedScoreProperty : SgfProperty
	{
		public readonly SgfSide Side;
		public readonly int Score;

		public SgfEstimatedScoreProperty(SgfSide side, int score)
		{
			this.Side = side;
			this.Score = score;
		}

		/// <summary>
		/// Takes a signed score. Positive means Black leads; zero or negative gives White. The sign
		/// is dropped after that, so -3 becomes White with a Score of 3.
		/// </summary>
		public SgfEstimatedScoreProperty(int score)
		{
			if(score > 0)
				this.Side = SgfSide.Black;
			else
				this.Side = SgfSide.White;

			this.Score = Math.Abs(score);
		}
	}

	public abstract class SgfTextProperty : SgfProperty
	{
		public readonly string Text;

		public SgfTextProperty(string text)
		{
			this.Text = text;
		}

		/// <summary>
		/// Normalizes escaped text. A backslash keeps the next char literally, and a backslash
		/// before a line break removes the break (a soft break). Other whitespace turns into one
		/// space each. With hardBreak, CR, LF, CRLF and LFCR each turn into a single '\n'. For
		/// example, "a\\\nb" gives "ab".
		/// </summary>
		private static string Format(string text, bool hardBreak)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < text.Length; i++)
			{
				char c = text[i];
				// if hard break then keep "\n" (also recognise "\r")
				if (hardBreak && (c == '\n' || c == '\r'))
				{
					sb.Append('\n');
					// Consumes the second half of a two-char line ending so it does not produce a
					// second newline.
					if (i + 1 < text.Length && ((c == '\n' && text[i + 1] == '\r') ||
						(c == '\r' && text[i + 1] == '\n')))
						i++;
				}
				// whitespace
				else if (char.IsWhiteSpace(c))
					sb.Append(' ');
				// ignore soft break
				else if (c == '\\')
				{
					i++;
					// A trailing lone backslash is dropped.
					if (i == text.Length)
						break;
					c = text[i];
					if (c == '\n' || c == '\r')
					{
						// A soft break may be a two-char pair too. Both chars are skipped so none
						// of the pair leaks through as a space.
						if (i + 1 < text.Length && ((c == '\n' && text[i + 1] == '\r') ||
							(c == '\r' && text[i + 1] == '\n')))
							i++;
					}
					else if (char.IsWhiteSpace(text[i]))
						sb.Append(' ');
					else
						sb.Append(text[i]);
				}
				else
					sb.Append(c);
			}
			return sb.ToString();
		}

        /// <summary>
        /// Parse "Text" from a "text" string in a specific charset
        /// </summary>
        /// <param name="text">A "text" string in hard breaks format "\\n"</param>
        /// <param name="charset">SGF file charset</param>
        /// <returns>Parsed text</returns>
        public static string FormatAsText(string text, string charset)
		{
			text = Decoding(text, charset);
			return Format(text, true);
		}

		/// <summary>
		/// Parse "Simple text" from a "text" string
		/// </summary>
		/// <param name="text">Text in hard breaks format "\\n"</param>
		/// <param name="charset">SGF file charset</param>
		/// <returns>Parsed simple text</returns>
		public static string FormatAsSimpleText(string text, string charset)
		{
            text = Decoding(text, charset);
            return Format(text, false);
		}

		/// <summary>
		/// Re-decodes the text in the file charset. The reader loads the file as ISO-8859-1, so
		/// each char holds exactly one original byte. Decoding those bytes recovers multi-byte text
		/// such as UTF-8. Encoding.GetEncoding throws for an unknown charset name.
		/// </summary>
		private static string Decoding(string text, string charset)
		{
			Encoding enc = Encoding.GetEncoding(charset);
			Decoder dec = enc.GetDecoder();
			byte[] arr = GetByteArray(text);
			// The decoded form never has more chars than there are bytes, so arr.Length is enough
			// room.
			char[] cs = new char[arr.Length];
			int bytesUsed, charsUsed;
			bool completed;
			dec.Convert(arr, 0, arr.Length, cs, 0, cs.Length, true, out bytesUsed, out charsUsed, out completed);
			return new string(cs, 0, charsUsed);
		}

		private static byte[] GetByteArray(string text)
		{
			byte[] arr = new byte[text.Length];
			for (int i = 0; i < text.Length; i++)
				arr[i] = (byte)(text[i] & 0xFF);
			return arr;
		}
	}

	/// <summary>
	/// Comment
	/// </summary>
	public class SgfCommentProperty : SgfTextProperty
	{
		public SgfCommentProperty(string text, string charset) :
			base(SgfTextProperty.FormatAsText(text, charset))
		{
		}
	}

	/// <summary>
	/// Node name
	/// </summary>
	public class SgfNodeNameProperty : SgfTextProperty
	{
		public SgfNodeNameProperty(string text, string charset) :
			base(SgfTextProperty.FormatAsSimpleText(text, charset))
		{
		}
	}

	/// <summary>
	/// Text move annotation
	/// </summary>
	public class SgfMoveAnnotationProperty : SgfSimpleAnnotationProperty
	{
		public SgfMoveAnnotationProperty(SgfAnnotation annotation) :
			base(annotation){}
		public SgfMoveAnnotationProperty(SgfAnnotation annotation, SgfEmphasize emphasize) :
			base(annotation, emphasize){}
	}

	/// <summary>
	/// Line
	/// </summary>
	public class SgfLineProperty : SgfProperty
	{
		public readonly SgfLineType LineType;
		public readonly RectList Positions = null;

		public SgfLineProperty(SgfLineType lineType, RectList positions)
		{
			this.LineType = lineType;
			this.Positions = positions;
		}
	}

	/// <summary>
	/// Markup
	/// </summary>
	public class SgfMarkupProperty : SgfProperty
	{
		public readonly SgfMarkupType MarkupType;
		public readonly RectList Positions = null;

		public SgfMarkupProperty(SgfMarkupType markupType, RectList positions)
		{
			this.MarkupType = markupType;
			this.Positions = positions;
		}
	}

	/// <summary>
	/// Label at point
	/// </summary>
	public class SgfLabel : SgfTextProperty
	{
		public readonly System.Drawing.Point Position;

		public SgfLabel(string text, string charset, System.Drawing.Point position) :
			base(SgfTextProperty.FormatAsSimpleText(text, charset))
		{
			this.Position = position;
		}
	}

	public class SgfLabelList : List<SgfLabel>{};

	/// <summary>
	/// Label
	/// </summary>
	public class SgfLabelProperty : SgfProperty
	{
		public readonly SgfLabelList Labels = null;

		public SgfLabelProperty(SgfLabelList labels)
		{
			this.Labels = labels;
		}
	}

    /// <summary>
    /// Unknown property
    /// </summary>
    public class SgfUnknownProperty : SgfProperty
    {
        public readonly string Id;
        public readonly List<string> Values = null;

        public SgfUnknownProperty(string id, List<string> values)
        {
            this.Id = id;
            this.Values = values;
        }
    }

	/// <summary>
	/// SGF File Format
	/// </summary>
	public class SgfFileFormatProperty : SgfProperty
	{
		public readonly int Version;

        public SgfFileFormatProperty(int version)
        {
            this.Version = version;
        }
	}

	/// <summary>
	/// Game type
	/// </summary>
	public class SgfGameTypeProperty : SgfProperty
	{
        public SgfGameTypeProperty()
		{
		}
	}

	/// <summary>
	/// Board size
	/// </summary>
	public class SgfBoardSizeProperty : SgfProperty
	{
		public readonly int BoardSize;

        public SgfBoardSizeProperty(int boardSize)
        {
            this.BoardSize = boardSize;
        }
	}

	/// <summary>
	/// Charset
	/// </summary>
	public class SgfCharSetProperty : SgfProperty
	{
		public readonly string CharSet;

        public SgfCharSetProperty(string charSet)
        {
            this.CharSet = charSet;
        }
	}

	/// <summary>
	/// Text game info (SimpleText, Text)
	/// </summary>
	public class SgfTextInfoProperty : SgfTextProperty
	{
		public readonly SgfInfoType InfoType;
        
        public SgfTextInfoProperty(SgfInfoType infoType, string text, string charset, bool simpleText) :
			base(simpleText ?
			SgfTextProperty.FormatAsSimpleText(text, charset) : SgfTextProperty.FormatAsText(text, charset))
		{
            this.InfoType = infoType;
        }
	}
}
