/* * * * *
 * A simple JSON Library to handle JSON Classes
 * * * * */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
namespace SimpleJSON{
	//
	// ######################### JSONArray #########################
	//
	public class JSONArray : JSONNode, IEnumerable
	{
		private List<JSONNode> m_List = new List<JSONNode>();
		
		public JSONArray()
		{
		}
		
		/// <summary>
		/// Out-of-range reads return a JSONLazyCreator bound to this array instead of throwing.
		/// Out-of-range writes, including negative indices, append. So arr[-1] = x adds x to the
		/// end.
		/// </summary>
		public override JSONNode this[int aIndex]
		{
			get
			{
				if (aIndex<0 || aIndex >= m_List.Count)
					return new JSONLazyCreator(this);
				return m_List[aIndex];
			}
			set
			{
				if (aIndex<0 || aIndex >= m_List.Count)
					m_List.Add(value);
				else
					m_List[aIndex] = value;
			}
		}
		
		/// <summary>
		/// String keys are ignored: every read yields a lazy creator and every write appends.
		/// </summary>
		public override JSONNode this[string aKey]
		{
			get{ return new JSONLazyCreator(this); }
			set{ m_List.Add(value); }
		}
		
		public override int Count
		{
			get { return m_List.Count; }
		}
		
		/// <summary>
		/// The key is discarded, and the item is always appended.
		/// </summary>
		public override void Add(string aKey, JSONNode aItem)
		{
			m_List.Add(aItem);
		}
		
		public override JSONNode Remove(int aIndex)
		{
			if (aIndex<0 || aIndex >= m_List.Count)
				return null;
			JSONNode tmp = m_List[aIndex];
			m_List.RemoveAt(aIndex);
			return tmp;
		}
		
		/// <summary>
		/// Returns its argument whether or not the node was present.
		/// </summary>
		public override JSONNode Remove(JSONNode aNode)
		{
			m_List.Remove(aNode);
			return aNode;
		}
		
		public override IEnumerable<JSONNode> Childs
		{
			get
			{
				foreach(JSONNode N in m_List)
					yield return N;
			}
		}
		
		public IEnumerator GetEnumerator()
		{
			foreach(JSONNode N in m_List)
				yield return N;
		}
		
		public override string ToString()
		{
			string tmp = "[ ";
			foreach (JSONNode N in m_List)
			{
				// "[ " is two characters long, so a separator is written only after the first
				// element. For example, [1,2] prints as "[ 1, 2 ]".
				if (tmp.Length > 2)
					tmp += ", ";
				tmp += N.ToString();
			}
			tmp += " ]";
			return tmp;
		}
		
		public override string ToString(string aPrefix)
		{
			string tmp = "[ ";
			foreach (JSONNode N in m_List)
			{
				if (tmp.Length > 3)
					tmp += ", ";
				tmp += "\n" + aPrefix + "   ";
				tmp += N.ToString(aPrefix+"   ");
			}
			tmp += "\n" + aPrefix + "]";
			return tmp;
		}
		/// <summary>
		/// Writes the array tag byte, then the element count as a four-byte int, then each child
		/// recursively in list order.
		/// </summary>
		public override void Serialize (System.IO.BinaryWriter aWriter)
		{
			aWriter.Write((byte)JSONBinaryTag.Array);
			aWriter.Write(m_List.Count);
			for(int i = 0; i < m_List.Count; i++)
			{
				m_List[i].Serialize(aWriter);
			}
		}
	}
}
