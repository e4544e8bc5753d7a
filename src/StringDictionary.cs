/*
 * A dictionary from int keys to string values that adds no members.
 */
using System.Collections.Generic;

namespace Velrelin.GoGame
{
	public class StringDictionary : Dictionary<int, string>
	{
		public StringDictionary() : base()
		{
		}
	}
}
