/*
 * Stores the game-level information for a tree as plain strings: the players, the event, the
 * rules, the timing, the result and the source details. GoTreePlayer groups the name, rank and
 * team for each side, and GoTreeInfo holds one player instance for Black and one for White. Save
 * writes the node tag followed by 22 strings in a fixed order, and Load reads the same 22 strings
 * back in that order without reading the tag. ExportSgf starts a new SGF node and writes one
 * property for each field that is not null.
 */
using System;
using System.IO;

namespace Velrelin.GoGame
{
	/// <summary>
	/// Any of the three fields may be null. An instance made with the parameterless constructor has
	/// all three null.
	/// </summary>
	public class GoTreePlayer
	{
		#region fields
		string _name;
		string _rank;
		string _teamName;
		#endregion // fields

		#region properties
		public string Name { get { return _name; } set { _name = value; } }
		public string Rank { get { return _rank; } set { _rank = value; } }
		public string TeamName { get { return _teamName; } set { _teamName = value; } }
		#endregion // properties

		#region constructors
		public GoTreePlayer()
		{
		}

		public GoTreePlayer(string name, string rank, string teamName)
		{
			_name = name;
			_rank = rank;
			_teamName = teamName;
		}
		#endregion // constructors
	}

	/// <summary>
	/// Declares no members. The game result is held as a string in GoTreeInfo.
	/// </summary>
	public class GoGameResult
	{
	}

	/// <summary>
	/// Declares no members. The game date is held as a string in GoTreeInfo.
	/// </summary>
	public class GoGameDate
	{
	}

	public class GoTreeInfo : GoTreeLeaf
	{
		#region fields
		string _name;
		
		string _date;
		string _place;
		string _event;
		string _round;

		string _rules;
		string _timeLimit;
		string _overtimeMethod;
		string _opening;
		string _result;

		string _source;
		string _copyright;
		string _user;
		string _comment;
		string _handicap;

		string _komi;
		#endregion // fields

		#region properties
		public string Name { get { return _name; } set { _name = value; } }
		public string Date { get { return _date; } set { _date = value; } }
		public string Place { get { return _place; } set { _place = value; } }
		public string Event { get { return _event; } set { _event = value; } }
		public string Round { get { return _round; } set { _round = value; } }
		public string Rules { get { return _rules; } set { _rules = value; } }
		public string TimeLimit { get { return _timeLimit; } set { _timeLimit = value; } }
		public string OvertimeMethod { get { return _overtimeMethod; } set { _overtimeMethod = value; } }
		public string Opening { get { return _opening; } set { _opening = value; } }
		public string Result { get { return _result; } set { _result = value; } }
		public GoTreePlayer Black { get { return _black; } set { _black = value; } }
		public GoTreePlayer White { get { return _white; } set { _white = value; } }
		public string Source { get { return _source; } set { _source = value; } }
		public string Copyright { get { return _copyright; } set { _copyright = value; } }
		public string User { get { return _user; } set { _user = value; } }
		public string Comment { get { return _comment; } set { _comment = value; } }
		public string Handicap { get { return _handicap; } set { _handicap = value; } }
		public string Komi { get { return _komi; } set { _komi = value; } }
		#endregion // properties

		#region constructors
		/// <summary>
		/// Both players are created up front because Save, Load and ExportSgf read _black and
		/// _white without null checks. The Black and White setters therefore need a non-null
		/// player.
		/// </summary>
		GoTreePlayer _black = new GoTreePlayer();
		GoTreePlayer _white = new GoTreePlayer();

		public GoTreeInfo(GoTreeBranch parent) : base(parent)
		{
		}
		#endregion // constructors


		#region file save/restore
		/// <summary>
		/// The string order here is the file format. Load must read in exactly this sequence, so a
		/// new field has to be added at the same position in both methods.
		/// </summary>
		public override void Save(BinaryWriter writer)
		{
			writer.Write(GoTree.SSR_NodeInfo);
			WriteString(writer, _black.Name);
			WriteString(writer, _black.Rank);
			WriteString(writer, _black.TeamName);
			WriteString(writer, _comment);
			WriteString(writer, _copyright);
			WriteString(writer, _date);
			WriteString(writer, _event);
			WriteString(writer, _handicap);
			WriteString(writer, _komi);
			WriteString(writer, _name);
			WriteString(writer, _opening);
			WriteString(writer, _overtimeMethod);
			WriteString(writer, _place);
			WriteString(writer, _result);
			WriteString(writer, _round);
			WriteString(writer, _rules);
			WriteString(writer, _source);
			WriteString(writer, _timeLimit);
			WriteString(writer, _user);
			WriteString(writer, _white.Name);
			WriteString(writer, _white.Rank);
			WriteString(writer, _white.TeamName);
		}

		/// <summary>
		/// Writes a null field as "". A field that was null therefore comes back as an empty string
		/// after Load, and ExportSgf then writes it as an empty property such as PB[] instead of
		/// leaving it out.
		/// </summary>
		void WriteString(BinaryWriter writer, string st)
		{
			if (null == st)
			{
				writer.Write("");
			}
			else
			{
				writer.Write(st);
			}
		}

		/// <summary>
		/// The node tag must already have been consumed. Each ReadString mirrors the WriteString at
		/// the same position in Save.
		/// </summary>
		public override void Load(BinaryReader reader)
		{
			_black.Name = reader.ReadString();
			_black.Rank = reader.ReadString();
			_black.TeamName = reader.ReadString();
			_comment = reader.ReadString();
			_copyright = reader.ReadString();
			_date = reader.ReadString();
			_event = reader.ReadString();
			_handicap = reader.ReadString();
			_komi = reader.ReadString();
			_name = reader.ReadString();
			_opening = reader.ReadString();
			_overtimeMethod = reader.ReadString();
			_place = reader.ReadString();
			_result = reader.ReadString();
			_round = reader.ReadString();
			_rules = reader.ReadString();
			_source = reader.ReadString();
			_timeLimit = reader.ReadString();
			_user = reader.ReadString();
			_white.Name = reader.ReadString();
			_white.Rank = reader.ReadString();
			_white.TeamName = reader.ReadString();
		}
		#endregion // file save/restore

		#region SGF
		/// <summary>
		/// The leading ";" opens a separate SGF node for these properties, whereas GoTreeAnnotation
		/// writes into whatever node is current.
		/// </summary>
		public override void ExportSgf(StreamWriter writer)
		{
			writer.Write(";");
			WriteStringSgf(writer, "PB", _black.Name);
			WriteStringSgf(writer, "BR", _black.Rank);
			WriteStringSgf(writer, "BT", _black.TeamName);
			WriteStringSgf(writer, "GC", _comment);
			WriteStringSgf(writer, "CP", _copyright);
			WriteStringSgf(writer, "DT", _date);
			WriteStringSgf(writer, "EV", _event);
			WriteStringSgf(writer, "HA", _handicap);
			WriteStringSgf(writer, "KM", _komi);
			WriteStringSgf(writer, "GN", _name);
			WriteStringSgf(writer, "ON", _opening);
			WriteStringSgf(writer, "OT", _overtimeMethod);
			WriteStringSgf(writer, "PC", _place);
			WriteStringSgf(writer, "RE", _result);
			WriteStringSgf(writer, "RO", _round);
			WriteStringSgf(writer, "RU", _rules);
			WriteStringSgf(writer, "SO", _source);
			WriteStringSgf(writer, "TM", _timeLimit);
			WriteStringSgf(writer, "US", _user);
			WriteStringSgf(writer, "PW", _white.Name);
			WriteStringSgf(writer, "WR", _white.Rank);
			WriteStringSgf(writer, "WT", _white.TeamName);
		}

		/// <summary>
		/// Only null is skipped, so an empty string still writes something like KM[]. The value is
		/// passed through GoTree.GetSgfString before it is wrapped in brackets.
		/// </summary>
		void WriteStringSgf(StreamWriter writer, string field, string value)
		{
			if (null != value)
			{
				writer.Write(field + "[" + GoTree.GetSgfString(value) + "]");
			}
		}
		#endregion // SGF
	}
}
