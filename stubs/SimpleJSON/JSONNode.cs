// Replacement for the base of the SimpleJSON library (not served), written from its callers:
// JSONClass and JSONArray in src/SimpleJSON and the game's scripts. Compiled with them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace SimpleJSON
{
	/// <summary>
	/// Only three tags here; SimpleJSON also defines tags for int, double, bool and float values.
	/// </summary>
	public enum JSONBinaryTag { Array = 1, Class = 2, Value = 3 }

	public class JSONNode
	{
		public virtual JSONNode this[int aIndex] { get { return null; } set { } }
		public virtual JSONNode this[string aKey] { get { return null; } set { } }
		public virtual string Value { get { return ""; } set { } }
		public virtual int Count { get { return 0; } }

		public virtual void Add(string aKey, JSONNode aItem) { }
		public virtual JSONNode Remove(string aKey) { return null; }
		public virtual JSONNode Remove(int aIndex) { return null; }
		public virtual JSONNode Remove(JSONNode aNode) { return aNode; }
		public virtual IEnumerable<JSONNode> Childs { get { yield break; } }
		public virtual void Serialize(BinaryWriter aWriter) { }

		public override string ToString() { return "JSONNode"; }
		public virtual string ToString(string aPrefix) { return ToString(); }

		public static implicit operator JSONNode(string s) { return new JSONData(s); }
		public static implicit operator string(JSONNode d) { return d == null ? null : d.Value; }

		/// <summary>A JSONLazyCreator, which stands for a missing entry, equals null.</summary>
		public static bool operator ==(JSONNode a, object b)
		{
			if (b == null && a is JSONLazyCreator)
				return true;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(JSONNode a, object b) { return !(a == b); }
		public override bool Equals(object obj) { return this == obj; }
		public override int GetHashCode() { return base.GetHashCode(); }

		internal static string Escape(string aText)
		{
			var result = new StringBuilder();
			foreach (char c in aText)
			{
				switch (c)
				{
					case '\\': result.Append("\\\\"); break;
					case '\"': result.Append("\\\""); break;
					case '\n': result.Append("\\n"); break;
					case '\r': result.Append("\\r"); break;
					case '\t': result.Append("\\t"); break;
					case '\b': result.Append("\\b"); break;
					case '\f': result.Append("\\f"); break;
					default: result.Append(c); break;
				}
			}
			return result.ToString();
		}

		/// <summary>Objects become JSONClass, arrays JSONArray, strings and bare tokens (numbers, true) JSONData.
		/// Empty text gives null; text that is no JSON throws.</summary>
		public static JSONNode Parse(string aJSON)
		{
			if (string.IsNullOrEmpty(aJSON) || aJSON.Trim().Length == 0)
				return null;
			int pos = 0;
			JSONNode node = ParseValue(aJSON, ref pos);
			SkipSpace(aJSON, ref pos);
			// Text left after the first value throws here, where SimpleJSON's parser does not
			// check for it.
			if (pos < aJSON.Length)
				throw new Exception("JSON Parse: unexpected '" + aJSON[pos] + "' at " + pos);
			return node;
		}

		static JSONNode ParseValue(string s, ref int pos)
		{
			SkipSpace(s, ref pos);
			if (pos >= s.Length)
				throw new Exception("JSON Parse: unexpected end");
			char c = s[pos];
			if (c == '{' || c == '[')
			{
				JSONNode container = c == '{' ? (JSONNode)new JSONClass() : new JSONArray();
				char close = c == '{' ? '}' : ']';
				pos++;
				SkipSpace(s, ref pos);
				if (pos < s.Length && s[pos] == close)
				{
					pos++;
					return container;
				}
				while (true)
				{
					string key = null;
					if (close == '}')
					{
						SkipSpace(s, ref pos);
						key = ParseString(s, ref pos);
						Expect(s, ref pos, ':');
					}
					container.Add(key, ParseValue(s, ref pos));
					SkipSpace(s, ref pos);
					if (pos < s.Length && s[pos] == ',')
						pos++;
					else
					{
						Expect(s, ref pos, close);
						return container;
					}
				}
			}
			if (c == '"')
				return new JSONData(ParseString(s, ref pos));
			int start = pos;
			while (pos < s.Length && ",:]} \t\r\n{[\"".IndexOf(s[pos]) < 0)
				pos++;
			if (pos == start)
				throw new Exception("JSON Parse: unexpected '" + c + "' at " + pos);
			return new JSONData(s.Substring(start, pos - start));
		}

		static string ParseString(string s, ref int pos)
		{
			Expect(s, ref pos, '"');
			var result = new StringBuilder();
			while (pos < s.Length && s[pos] != '"')
			{
				char c = s[pos++];
				if (c == '\\' && pos < s.Length)
				{
					c = s[pos++];
					switch (c)
					{
						case 'n': c = '\n'; break;
						case 'r': c = '\r'; break;
						case 't': c = '\t'; break;
						case 'b': c = '\b'; break;
						case 'f': c = '\f'; break;
						case 'u':
							c = (char)Convert.ToInt32(s.Substring(pos, 4), 16);
							pos += 4;
							break;
					}
				}
				result.Append(c);
			}
			Expect(s, ref pos, '"');
			return result.ToString();
		}

		static void Expect(string s, ref int pos, char c)
		{
			SkipSpace(s, ref pos);
			if (pos >= s.Length || s[pos] != c)
				throw new Exception("JSON Parse: expected '" + c + "' at " + pos);
			pos++;
		}

		static void SkipSpace(string s, ref int pos)
		{
			while (pos < s.Length && char.IsWhiteSpace(s[pos]))
				pos++;
		}
	}

	public class JSONData : JSONNode
	{
		private string m_Data;

		public JSONData(string aData) { m_Data = aData; }

		public override string Value { get { return m_Data; } set { m_Data = value; } }
		public override string ToString() { return "\"" + Escape(m_Data) + "\""; }

		public override void Serialize(BinaryWriter aWriter)
		{
			aWriter.Write((byte)JSONBinaryTag.Value);
			aWriter.Write(m_Data);
		}
	}

	/// <summary>Stands for an entry that is not there: it equals null and reads as a null string.</summary>
	public class JSONLazyCreator : JSONNode
	{
		/// <summary>
		/// Both constructors discard the parent and key, so a value written through this node
		/// reaches no parent, whereas SimpleJSON's lazy creator adds itself to its parent on
		/// assignment.
		/// </summary>
		public JSONLazyCreator(JSONNode aNode) { }
		public JSONLazyCreator(JSONNode aNode, string aKey) { }

		public override string Value { get { return null; } set { } }
		public override string ToString() { return ""; }
	}
}
