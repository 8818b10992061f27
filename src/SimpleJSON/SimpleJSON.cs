/*
 * JSONClass stores a JSON object as a string-keyed dictionary of child nodes. Children can be
 * read, replaced or removed by key, by position or by node reference. The object can be written as
 * compact text, as indented text under a prefix, or as binary. Reading a missing key returns a
 * JSONLazyCreator bound to this object and that key, not null. JSON.Parse only forwards to
 * JSONNode.Parse.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace SimpleJSON {
	public class JSONClass : JSONNode, IEnumerable {
		private Dictionary<string, JSONNode> m_Dict = new Dictionary<string, JSONNode>();

		public JSONClass() {
		}

		public override JSONNode this[string aKey]
		{
			get {
				if (m_Dict.ContainsKey (aKey)) {
					return m_Dict [aKey];
				} else {
					// A read of a missing key adds nothing to the dictionary; it only hands back a
					// lazy creator tied to this object and the key.
					return new JSONLazyCreator (this, aKey);
				}
			}
			set {
				if ( m_Dict.ContainsKey(aKey))
					m_Dict[aKey] = value;
				else
					m_Dict.Add(aKey, value);
			}
		}

		public override JSONNode this[int aIndex] { 
			get { 
				if (aIndex < 0 || aIndex >= m_Dict.Count)
					return null;
				// Positions follow the dictionary's enumeration order. An out-of-range read
				// returns null, and an out-of-range write is ignored.
				return m_Dict.ElementAt(aIndex).Value;
			}
			set {
				if (aIndex < 0 || aIndex >= m_Dict.Count)
					return;
				string key = m_Dict.ElementAt(aIndex).Key;
				m_Dict[key] = value;
			}
		}
		public override int Count
		{
			get { return m_Dict.Count; }
		}
		
		public override void Add(string aKey, JSONNode aItem)
		{
			if (!string.IsNullOrEmpty(aKey))
			{
				if (m_Dict.ContainsKey(aKey))
					m_Dict[aKey] = aItem;
				else
					m_Dict.Add(aKey, aItem);
			}
			else
				m_Dict.Add(Guid.NewGuid().ToString(), aItem);
		}

		public override JSONNode Remove(string aKey)
		{
			if (!m_Dict.ContainsKey(aKey))
				return null;
			JSONNode tmp = m_Dict[aKey];
			m_Dict.Remove(aKey);
			return tmp;	
		}

		public override JSONNode Remove(int aIndex)
		{
			if (aIndex < 0 || aIndex >= m_Dict.Count)
				return null;

			var item = m_Dict.ElementAt(aIndex);
			m_Dict.Remove(item.Key);
			return item.Value;
		}
		
		public override JSONNode Remove(JSONNode aNode)
		{
			try
			{
				// Only the first matching entry is removed. When none matches, First throws and
				// the catch returns null.
				var item = m_Dict.Where(k => k.Value == aNode).First();
				m_Dict.Remove(item.Key);
				return aNode;
			}
			catch
			{
				return null;	
			}
		}

        public override IEnumerable<JSONNode> Childs
		{
			get
			{
				foreach(KeyValuePair<string, JSONNode> N in m_Dict)
					yield return N.Value;
			}
		}
		public IEnumerator GetEnumerator()
		{
			foreach(KeyValuePair<string, JSONNode> N in m_Dict)
				yield return N;
		}
				
		public override string ToString()
		{
			string tmp = "{";
			foreach (KeyValuePair<string, JSONNode> N in m_Dict)
			{
				// tmp starts as "{" with length 1 and grows past 2 after the first pair, so ", "
				// goes only between pairs: {"a":1, "b":2}.
				if (tmp.Length > 2)
					tmp += ", ";
				tmp += "\"" + Escape( N.Key ) + "\":" + N.Value.ToString();
			}
			tmp += "}";
			return tmp;
		}
		
		public override string ToString(string aPrefix)
		{
			string tmp = "{ ";
			foreach (KeyValuePair<string, JSONNode> N in m_Dict)
			{
				// With the "{ " start of length 2, the threshold is 3.
				if (tmp.Length > 3)
					tmp += ", ";
				tmp += "\n" + aPrefix + "   ";
				tmp += "\"" + Escape( N.Key ) + "\" : " + N.Value.ToString(aPrefix + "   ");
			}
			tmp += "\n" + aPrefix + "}";
			return tmp;
		}
		
		public override void Serialize (System.IO.BinaryWriter aWriter)
		{
			// The layout is a tag byte, an int32 count, then each key as a length-prefixed string
			// followed by the child's own serialization.
			aWriter.Write((byte)JSONBinaryTag.Class);
			aWriter.Write( m_Dict.Count );
			foreach(string K in m_Dict.Keys)
			{
				aWriter.Write(K);
				m_Dict[K].Serialize(aWriter);
			}
		}
	}

    public static class JSON
    {
        public static JSONNode Parse(string aJSON)
        {
            return JSONNode.Parse(aJSON);
        }
    }
}
