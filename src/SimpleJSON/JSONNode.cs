/* * * * *
 * A simple JSON Library to handle JSON Classes
 * * * * */
using System.Collections.Generic;
using System.IO;
namespace SimpleJSON{
	public enum JSONBinaryTag
	{
		Array = 1
	}

	//
	// ######################### JSONNode #########################
	//
	/// <summary>
	/// Base of the nodes. A node with no children gives null on reads and ignores writes.
	/// </summary>
	public abstract class JSONNode
	{
		public virtual JSONNode this[int aIndex] { get { return null; } set { } }

		public virtual JSONNode this[string aKey] { get { return null; } set { } }

		public virtual int Count { get { return 0; } }

		public virtual void Add(string aKey, JSONNode aItem)
		{
		}

		public virtual JSONNode Remove(int aIndex)
		{
			return null;
		}

		public virtual JSONNode Remove(JSONNode aNode)
		{
			return aNode;
		}

		public virtual IEnumerable<JSONNode> Childs
		{
			get { yield break; }
		}

		public virtual string ToString(string aPrefix)
		{
			return ToString();
		}

		public virtual void Serialize(BinaryWriter aWriter)
		{
		}
	}

	//
	// ######################### JSONLazyCreator #########################
	//
	/// <summary>
	/// The placeholder that a read out of range gives. It keeps the node that made it and prints as
	/// nothing.
	/// </summary>
	public class JSONLazyCreator : JSONNode
	{
		private JSONNode m_Node;

		public JSONLazyCreator(JSONNode aNode)
		{
			m_Node = aNode;
		}

		public override string ToString()
		{
			return "";
		}
	}
}
