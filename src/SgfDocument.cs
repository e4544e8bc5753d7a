/*
 * Turns the text of an SGF game record into a flat sequence of elements that a caller pulls one at
 * a time. SgfReader loads the whole file into a string. Each Read call skips whitespace at a
 * shared cursor and returns a branch start, a branch end, a node start or a property, or null once
 * input runs out. ReadProperty collects an uppercase id and its bracketed values, then maps known
 * ids to typed property objects, turning coordinates into points or rectangles through GetPoint.
 * Board size and charset are reader state set by SZ and CA, so they affect only coordinates and
 * text read after them. Malformed input raises SgfException, while bad numbers surface as the
 * FormatException from Int32.Parse.
 */
using System;
using System.IO;
using System.Text;
using System.Drawing;
using System.Collections.Generic;

namespace Velrelin.GoGame
{
	/// <summary>
	/// Raised for the structural and value errors the reader checks itself. Non-numeric values in
	/// MN, DM, V, FF, SZ and similar come out of Int32.Parse as FormatException instead, so a
	/// caller that wants every parse failure must catch both.
	/// </summary>
	public class SgfException : System.ApplicationException
	{
		public SgfException(string message) : base(message){}
	}

	// reader
	public class SgfReader
	{
		/// <summary>
		/// Whole file text. Because the file is read as iso-8859-1, each char carries one byte of
		/// the file, and text properties later re-decode those bytes with the CA charset.
		/// </summary>
		private string _buf;
		/// <summary>
		/// Read cursor into _buf. It only moves forward, so elements come out in file order and
		/// none can be read twice.
		/// </summary>
		private int _pos;
		/// <summary>
		/// Bounds every coordinate in GetPoint and decides whether "tt" is a pass. It stays 19
		/// until an SZ property is read, so SZ must come before any coordinate beyond 's'.
		/// </summary>
		private int _boardSize = 19;
		/// <summary>
		/// Passed to every text property built after it. A CA property replaces it, but text
		/// already returned keeps the decoding it got. The constructor always reads the file with
		/// this default, since no CA has been seen yet.
		/// </summary>
		private string _charset = "iso-8859-1"; // default

		public SgfReader(string fileName)
		{
			// Reading everything up front turns later parsing into plain string indexing; the
			// stream is closed before any element is produced.
			StreamReader sr = new StreamReader(fileName, Encoding.GetEncoding(_charset));
			this._buf = sr.ReadToEnd();
			sr.Close();
		}

        /// <summary>
		/// Read element
		/// </summary>
		/// <returns>next element</returns>
		public SgfElement Read()
		{
			// skip white spaces
			SkipWhiteSpace();

			// end of stream
			if (Eof())
				return null;

			// eval
			switch (_buf[_pos])
			{
				// The three structural tokens are single characters consumed here. They carry no
				// property, so Property is null on these elements.
				case '(' :
					_pos++;
					return new SgfElement(SgfElementType.StartBranch);
				case ')' :
					_pos++;
					return new SgfElement(SgfElementType.EndBranch);
				case ';' :
					_pos++;
					return new SgfElement(SgfElementType.StartNode);
				default :
					// Anything else is taken as a property id. If input ends right after the id
					// letters, this returns null just like end of input, and a non-letter
					// character throws.
					return this.ReadProperty();
			}
		}

		public bool Eof()
		{
			// Stays false when only trailing whitespace is left, even though Read will then return
			// null, so a null from Read is the surer end signal.
			return (_pos >= _buf.Length);
		}

        /// <summary>
        /// For "PB[x]" the id is "PB" and the values are ["x"]. A lowercase letter or other
        /// character at the cursor leaves the id empty and throws "Unknown element".
        /// </summary>
        private SgfElement ReadProperty()
        {
            // id
            string id = "";
            // The id stops at the first non-uppercase character, including whitespace. So "P B[x]"
            // reads id "P", finds 'B' where a '[' is needed, and fails with "Property value
            // expected".
            while (!Eof() && _buf[_pos] >= 'A' && _buf[_pos] <= 'Z')
                id += this._buf[_pos++]; // full id

            // if eof a property value is expected
            if (Eof())
                return null;

            // empty id
            if (id == "")
                throw new SgfException("Unknown element"); // unknown element

            // read values
            List<string> values = this.ReadPropertyValues();

            // property value expected
            if (values == null)
                throw new SgfException("Property value expected");

            // side
            SgfSide side = SgfSide.Black;
            int number;
            Point point;        
            // Each known id checks its own value count before building its typed property. Ids not
            // listed fall through to SgfUnknownProperty with their raw values.
            switch (id)
            {
                // move
                case "B" :
                case "W" :
                    side = id == "B" ? SgfSide.Black : SgfSide.White;
                    int valuesCount = values.Count;
                    // Exactly one value is allowed; a move with several values throws.
                    switch (valuesCount)
                    {
                        case 1 :
                            // An empty value is always a pass, and "tt" is one only while the
                            // board is at most 19. With SZ[21] read earlier, B[tt] becomes a move
                            // at (19,19).
                            if (values[0] == "" || (values[0] == "tt" && _boardSize <= 19))
                                return new SgfElement(new SgfPassProperty(side));
                            else
                            {
                                // GetPoint throws for a value that is not two letters or that
                                // falls outside the board.
                                point = GetPoint(values[0]);
                                return new SgfElement(new SgfMoveProperty(side, point));
                            }
                        default :
                            throw new SgfException("Property value error");
                    }
                // move number
                case "MN" :
                    if (values.Count != 1)
                        throw new SgfException("Property value error");
                    number = Int32.Parse(values[0]);
                    return new SgfElement(new SgfMoveNumberProperty(number));
                // addition
                case "AB" :
                case "AW" :
                    side = id == "AB" ? SgfSide.Black : SgfSide.White;
                    if (values.Count == 0)
                        throw new SgfException("Property value error");
                    // Each value may be one point or a corner pair; GetPositionList turns "aa:cc"
                    // into a single 3x3 rectangle.
                    return new SgfElement(new SgfAddProperty(side, GetPositionList(values)));
                // removal
                case "AE" :
                    if (values.Count == 0)
                        throw new SgfException("Property value error");
                    return new SgfElement(new SgfEmptyProperty(GetPositionList(values)));
                // next to play
                case "PL" :
                    if (values.Count == 0)
                        throw new SgfException("Property value error");                    
                    // Only the first value is examined and any further values are ignored. Both
                    // the letter and the digit forms are accepted.
                    switch(values[0])
                    {
                        case "B" :
                        case "1" :
                            side = SgfSide.Black;
                            break;
                        case "W" :
                        case "2" :
                            side = SgfSide.White;
                            break;
                        default :
                            throw new SgfException("Property value error");
                    }
                    return new SgfElement(new SgfNextSideProperty(side));
                // comment
                case "C" :                   
                    if (values.Count != 1)
                        throw new SgfException("Property value error");
                    // The comment keeps hard line breaks (FormatAsText) and is decoded with the
                    // charset current at this point.
                    return new SgfElement(new SgfCommentProperty(values[0], this._charset));
                // even
                case "DM" :
                    if (values.Count != 1)
                        throw new SgfException("Property value error");
                    // The number is cast straight to SgfEmphasize: "1" gives Simple and "2" gives
                    // Emphasized.
                    return new SgfElement(new SgfNodeAnnotationProperty(SgfAnnotation.Even,
                        (SgfEmphasize)Int32.Parse(values[0])));
                // good for black
                case "GB" :
                    if (values.Count != 1)
                        throw new SgfException("Property value error");
                    return new SgfElement(new SgfNodeAnnotationProperty(SgfAnnotation.GoodForBlack,
                        (SgfEmphasize)Int32.Parse(values[0])));                    
                // good for white
                case "GW" :
                    if (values.Count != 1)
                        throw new SgfException("Property value error");
                    return new SgfElement(new SgfNodeAnnotationProperty(SgfAnnotation.GoodForWhite,
                        (SgfEmphasize)Int32.Parse(values[0])));
                // hot spot
                case "HO" :
                    if (values.Count != 1)
                        throw new SgfException("Property value error");
                    return new SgfElement(new SgfNodeAnnotationProperty(SgfAnnotation.Hotspot,
                        (SgfEmphasize)Int32.Parse(values[0])));
                // node name
                case "N" :
                    if (values.Count != 1)
                        throw new SgfException("Property value error");
                    return new SgfElement(new SgfNodeNameProperty(values[0], this._charset));
                // value
                case "V" :
                    if (values.Count != 1)
                        throw new SgfException("Property value error");                        
                    // V[-5] yields White with score 5 and V[3] yields Black with 3. V[0] counts as
                    // White, because the constructor tests for a positive value. A value with a
                    // decimal point fails Int32.Parse.
                    return new SgfElement(new SgfEstimatedScoreProperty(Int32.Parse(values[0])));
                // unclear
                case "UC" :
                    if (values.Count != 1)
                        throw new SgfException("Property value error");
                    return new SgfElement(new SgfNodeAnnotationProperty(SgfAnnotation.Unclear,
                        (SgfEmphasize)Int32.Parse(values[0])));
                // bad Move
                case "BM" :
                    if (values.Count != 1)
                        throw new SgfException("Property value error");
                    return new SgfElement(new SgfMoveAnnotationProperty(SgfAnnotation.Bad,
                        (SgfEmphasize)Int32.Parse(values[0])));
                // doubtful
                case "DO" :
                    // DO and IT accept whatever values were read without checking them, and always
                    // get the default Simple emphasis.
                    return new SgfElement(new SgfMoveAnnotationProperty(SgfAnnotation.Doubtful));
                // interesting
                case "IT" :
                    return new SgfElement(new SgfMoveAnnotationProperty(SgfAnnotation.Interesting));
                // tesuji
                case "TE" :
                    if (values.Count != 1)
                        throw new SgfException("Property value error");
                    return new SgfElement(new SgfMoveAnnotationProperty(SgfAnnotation.Good,
                        (SgfEmphasize)Int32.Parse(values[0])));
                // Arrow
                case "AR" :
                    if (values.Count == 0)
                        throw new SgfException("Property value error");
                    // Lines and arrows use GetLinePositionList, whose rectangles store a start
                    // point and an offset to the end point rather than an inclusive area as markup
                    // does.
                    return new SgfElement(new SgfLineProperty(SgfLineType.Arrow, GetLinePositionList(values)));
                // circle
                case "CR" :
                    if (values.Count == 0)
                        throw new SgfException("Property value error");
                    return new SgfElement(new SgfMarkupProperty(SgfMarkupType.Circle, GetPositionList(values)));
                // dim
                case "DD" :
                    if (values.Count == 0)
                        throw new SgfException("Property value error");
                    return new SgfElement(new SgfMarkupProperty(SgfMarkupType.Dim, GetPositionList(values)));
                // label
                case "LB" :
                    if (values.Count == 0)
                        throw new SgfException("Property value error");
                    // Each label value needs a point, a colon and the text; GetLabelList splits
                    // them.
                    return new SgfElement(new SgfLabelProperty(GetLabelList(values)));
                // line
                case "LN" :
                    if (values.Count == 0)
                        throw new SgfException("Property value error");
                    return new SgfElement(new SgfLineProperty(SgfLineType.Line, GetLinePositionList(values)));
                // cross
                case "MA" :
                    if (values.Count == 0)
                        throw new SgfException("Property value error");
                    return new SgfElement(new SgfMarkupProperty(SgfMarkupType.Cross, GetPositionList(values)));
                // Unknown
                case "SL" :
                    if (values.Count == 0)
                        throw new SgfException("Property value error");
                    return new SgfElement(new SgfMarkupProperty(SgfMarkupType.Unknown, GetPositionList(values)));
                // square
                case "SQ" :
                    if (values.Count == 0)
                        throw new SgfException("Property value error");
                    return new SgfElement(new SgfMarkupProperty(SgfMarkupType.Square, GetPositionList(values)));
                // triangle
                case "TR" :
                    if (values.Count == 0)
                        throw new SgfException("Property value error");
                    return new SgfElement(new SgfMarkupProperty(SgfMarkupType.Triangle, GetPositionList(values)));
                // Unknown
                case "AP" :
                    // AP is kept unparsed with its raw values, the same as the default branch.
                    return new SgfElement(new SgfUnknownProperty(id, values));
                // charset
                case "CA" :
                    if (values.Count != 1)
                        throw new SgfException("Property value error");
                    // Text read from here on is decoded with this name. Encoding.GetEncoding runs
                    // only when a text property is built, so an unknown name fails at the next
                    // text or label property, not here.
                    this._charset = values[0];
                    return new SgfElement(new SgfCharSetProperty(_charset));
                // fileformat
                case "FF" :
                    int version;
                    if (values.Count != 1)
                        throw new SgfException("Property value error");
                    version = Int32.Parse(values[0]);
                    // The version is parsed but not checked against any range.
                    return new SgfElement(new SgfFileFormatProperty(version));
                // gametype
                case "GM" :
                    // Only game type 1 is accepted. Any other value, or more than one value, stops
                    // the read with "Not supported game".
                    if (values.Count != 1 || values[0] != "1")
                        throw new SgfException("Not supported game");
                    return new SgfElement(new SgfGameTypeProperty());
                // Unknown
                case "ST" :
                    return new SgfElement(new SgfUnknownProperty(id, values));
                // boardsize
                case "SZ" :
                    if (values.Count != 1)
                        throw new SgfException("Property value error");                             
                    // Replaces the bound for all later coordinates and for the "tt" pass rule.
                    // Only a single integer works; a form such as "19:13" fails in Int32.Parse.
                    this._boardSize = Int32.Parse(values[0]);
                    return new SgfElement(new SgfBoardSizeProperty(_boardSize));
                // annotator
                case "AN" :
                    if (values.Count != 1)
                        throw new SgfException("Property value error");
                    return new SgfElement(new SgfTextInfoProperty(SgfInfoType.Annotator, values[0], this._charset, true));
                // blackplayerrank
                case "BR" :
                    if (values.Count != 1)
                        throw new SgfException("Property value error");
                    return new SgfElement(new SgfTextInfoProperty(SgfInfoType.BlackPlayerRank, values[0], this._charset, true));
                // blackteam
                case "BT" :
                    if (values.Count != 1)
                        throw new SgfException("Property value error");
                    return new SgfElement(new SgfTextInfoProperty(SgfInfoType.BlackTeam, values[0], this._charset, true));
                // copyright
                case "CP" :
                    if (values.Count != 1)
                        throw new SgfException("Property value error");
                    return new SgfElement(new SgfTextInfoProperty(SgfInfoType.CopyrightInfo, values[0], this._charset, true));
                // date
                case "DT" :
                    if (values.Count != 1)
                        throw new SgfException("Property value error");
                    return new SgfElement(new SgfTextInfoProperty(SgfInfoType.Date, values[0], this._charset, true));
                // event
                case "EV" :
                    if (values.Count != 1)
                        throw new SgfException("Property value error");
                    return new SgfElement(new SgfTextInfoProperty(SgfInfoType.Event, values[0], this._charset, true));
                // gamename
                case "GN" :
                    if (values.Count != 1)
                        throw new SgfException("Property value error");
                    return new SgfElement(new SgfTextInfoProperty(SgfInfoType.GameName, values[0], this._charset, true));
                // gamecomment
                case "GC" :
                    if (values.Count != 1)
                        throw new SgfException("Property value error");
                    // GC is the one info property built as multi-line text. The other info
                    // properties here pass true, so their line breaks collapse to spaces.
                    return new SgfElement(new SgfTextInfoProperty(SgfInfoType.GameComment, values[0], this._charset, false));
                // openingcomment
                case "ON" :
                    if (values.Count != 1)
                        throw new SgfException("Property value error");
                    return new SgfElement(new SgfTextInfoProperty(SgfInfoType.Opening, values[0], this._charset, true));
                // overtime
                case "OT" :
                    if (values.Count != 1)
                        throw new SgfException("Property value error");
                    return new SgfElement(new SgfTextInfoProperty(SgfInfoType.OvertimeMethod, values[0], this._charset, true));
                // blackplayerid
                case "PB" :
                    if (values.Count != 1)
                        throw new SgfException("Property value error");
                    return new SgfElement(new SgfTextInfoProperty(SgfInfoType.BlackPlayerName, values[0], this._charset, true));
                // place
                case "PC" :
                    if (values.Count != 1)
                        throw new SgfException("Property value error");
                    return new SgfElement(new SgfTextInfoProperty(SgfInfoType.Place, values[0], this._charset, true));
                // whiteplayerid
                case "PW" :
                    if (values.Count != 1)
                        throw new SgfException("Property value error");
                    return new SgfElement(new SgfTextInfoProperty(SgfInfoType.WhitePlayerName, values[0], this._charset, true));
                // result
                case "RE" :
                    if (values.Count != 1)
                        throw new SgfException("Property value error");
                    return new SgfElement(new SgfTextInfoProperty(SgfInfoType.Result, values[0], this._charset, true));
                // round
                case "RO" :
                    if (values.Count != 1)
                        throw new SgfException("Property value error");
                    return new SgfElement(new SgfTextInfoProperty(SgfInfoType.Round, values[0], this._charset, true));
                // rules
                case "RU" :
                    if (values.Count != 1)
                        throw new SgfException("Property value error");
                    return new SgfElement(new SgfTextInfoProperty(SgfInfoType.Rules, values[0], this._charset, true));
                // source
                case "SO" :
                    if (values.Count != 1)
                        throw new SgfException("Property value error");
                    return new SgfElement(new SgfTextInfoProperty(SgfInfoType.Source, values[0], this._charset, true));                
                // timelimit
                case "TM" :
                    if (values.Count != 1)
                        throw new SgfException("Property value error");
                    return new SgfElement(new SgfTextInfoProperty(SgfInfoType.TimeLimit, values[0], this._charset, true));
                // user
                case "US" :
                    if (values.Count != 1)
                        throw new SgfException("Property value error");
                    return new SgfElement(new SgfTextInfoProperty(SgfInfoType.User, values[0], this._charset, true));
                // whiteplayerrank
                case "WR" :
                    if (values.Count != 1)
                        throw new SgfException("Property value error");
                    return new SgfElement(new SgfTextInfoProperty(SgfInfoType.WhitePlayerRank, values[0], this._charset, true));
                // whiteteam
                case "WT" :
                    if (values.Count != 1)
                        throw new SgfException("Property value error");
                    return new SgfElement(new SgfTextInfoProperty(SgfInfoType.WhiteTeam, values[0], this._charset, true));
                // handicap
                case "HA" :
                    if (values.Count != 1)
                        throw new SgfException("Property value error");
                    // HA and KM are stored as text, not numbers, so a value like "6.5" passes
                    // through unchanged.
                    return new SgfElement(new SgfTextInfoProperty(SgfInfoType.Handicap, values[0], this._charset, true));
                // komi
                case "KM" :
                    if (values.Count != 1)
                        throw new SgfException("Property value error");
                    return new SgfElement(new SgfTextInfoProperty(SgfInfoType.Komi, values[0], this._charset, true));
                // blackterritory
                case "TB" :
                    if (values.Count == 0)
                        throw new SgfException("Property value error");
                    // TB and TW reuse markup with compressed point lists, so a territory block can
                    // be given as one corner pair.
                    return new SgfElement(new SgfMarkupProperty(SgfMarkupType.BlackTerritory, GetPositionList(values)));
                // whiteterritory
                case "TW" :
                    if (values.Count == 0)
                        throw new SgfException("Property value error");
                    return new SgfElement(new SgfMarkupProperty(SgfMarkupType.WhiteTerritory, GetPositionList(values)));
                // Unknown
                default :
                    // Unrecognised ids are kept with their values still holding backslash escapes,
                    // so nothing read is dropped.
                    return new SgfElement(new SgfUnknownProperty(id, values));
            }
        }

        /// <summary>
        /// For "dd:A" the point part "dd" becomes (3,3) and "A" is formatted as simple text. Only
        /// the first colon splits, so "dd:1:2" gives the text "1:2", and a value without a colon
        /// throws.
        /// </summary>
        private SgfLabelList GetLabelList(List<string> values)
        {
            SgfLabelList labels = new SgfLabelList();
            int i;
            string point;
            string text;
            
            foreach (string value in values)
            {
                i = value.IndexOf(':');
                if (i == -1)
                    throw new SgfException("Property value error");
                // Trimming on both sides of the colon lets spaces sit around it, as in "dd : A".
                point = value.Substring(0, i).TrimEnd();
                text = value.Substring(i+1, value.Length - i - 1).TrimStart();
                Point p = GetPoint(point);
                labels.Add(new SgfLabel(text, this._charset, p));
            }
            return labels;
        }

        /// <summary>
        /// Builds inclusive areas. "cd" becomes a 1x1 rectangle at (2,3), and "aa:cc" runs from
        /// (0,0) to (2,2), giving size (3,3) and covering nine points.
        /// </summary>
        private RectList GetPositionList(List<string> values)
        {
            RectList points = new RectList();
            int i;
            string p1, p2;
            Point r1, r2;
            Size s;

            foreach (string value in values)
            {
                i = value.IndexOf(':');
                if (i == -1)
                    points.Add(new Rectangle(GetPoint(value), new Size(1, 1)));  // single point
                else
                {
                    p1 = value.Substring(0, i).TrimEnd();
                    p2 = value.Substring(i + 1, value.Length - i - 1).TrimStart();
                    r1 = GetPoint(p1);
                    r2 = GetPoint(p2);
                    // The +1 makes both corners part of the area. If the second corner lies left
                    // of or above the first, the width or height comes out zero or negative.
                    s = new Size(r2.X - r1.X + 1, r2.Y - r1.Y + 1);
                    points.Add(new Rectangle(r1, s)); // multipoint
                }
            }
            return points;
        }

        /// <summary>
        /// Unlike GetPositionList, Size here is the distance from the start point to the end point.
        /// "aa:cb" gives location (0,0) and size (2,1), and the end point is Location plus Size. A
        /// value without a colon still gets size (1,1).
        /// </summary>
        private RectList GetLinePositionList(List<string> values)
        {
            RectList points = new RectList();
            int i;
            string p1, p2;
            Point r1, r2;
            Size s;

            foreach (string value in values)
            {
                i = value.IndexOf(':');
                if (i == -1)
                    points.Add(new Rectangle(GetPoint(value), new Size(1, 1))); // single stone
                else
                {
                    p1 = value.Substring(0, i).TrimEnd();
                    p2 = value.Substring(i + 1, value.Length - i - 1).TrimStart();
                    r1 = GetPoint(p1);
                    r2 = GetPoint(p2);
                    // Negative sizes are kept so a line can run up or left: "cc:aa" gives location
                    // (2,2) and size (-2,-2).
                    s = new Size(r2.X - r1.X, r2.Y - r1.Y);
                    points.Add(new Rectangle(r1, s)); // multistone
                }
            }
            return points;
        }

        private Point GetPoint(string p)
        {
            // Coordinates are exactly two letters. Empty values never reach here for moves, but an
            // empty markup value throws here.
            if (p.Length != 2)
                throw new SgfException("Property value error");
            
            // upper case
            p = p.ToUpper();
            int x, y;
            // Subtracting 'A' maps A..Z to 0..25. Characters before 'A', such as digits, give
            // negative indexes and are rejected below.
            x = p[0] - 'A';
            y = p[1] - 'A';

            // With the default size 19, letters up to "s" (18) pass, and "t" gives 19 and throws.
            if (x < 0 || x >= _boardSize || y < 0 || y >= _boardSize)
				throw new SgfException("Property value error");

            return new Point(x, y);
        }

        private void SkipWhiteSpace()
        {
            // Used before each token, between an id and its first '[', just inside each opening
            // bracket and between values, so line breaks may fall anywhere among them.
            while (!Eof() && char.IsWhiteSpace(_buf[_pos]))
                _pos++;
        }

        // Read property values
        // returns null if no property value
        private List<string> ReadPropertyValues()
        {
            // skip white spaces
            SkipWhiteSpace();

            // read values
            List<string> values = new List<string>();
            // Each value runs to the first ']' that no backslash escapes. Leading
            // whitespace inside the brackets is dropped, while escapes are left for the text
            // formatter. If no bracket closes, the loop stops at end of input and that value is
            // lost.
            while (!Eof() && _buf[_pos] == '[')
            {
                // skip value start
                _pos++;

                // skip white spaces
                SkipWhiteSpace();

                // read value
                int start = _pos;
                while (!Eof())
                {
                    // A backslash escapes the character after it, so "\\]" closes the value
                    // with a backslash in it while "\]" does not close it.
                    if (_buf[_pos] == '\\')
                        _pos++;
                    else if (_buf[_pos] == ']')
                    {
                        // Trailing whitespace before the bracket stays in the value, so "[ ab ]"
                        // yields "ab ".
                        values.Add(_buf.Substring(start, _pos - start));
                        _pos++;
                        break;
                    }
                    // This runs in both branches that do not close the value, so after a backslash
                    // the cursor moves two characters and the escaped one is never tested for ']'.
                    _pos++;
                }

                // skip white spaces
                SkipWhiteSpace();
            }

            // no values
            if (values.Count == 0)
                return null;

            // Non-null only when at least one bracket closed. ReadProperty turns a null into
            // "Property value expected", which also covers a '[' that never closes.
            return values;
        }

	}

	// writer
	public class SgfWriter
	{
        public SgfWriter()
		{
		}
	}
}
