/*
 * Typed list of Node objects built on CollectionBase, with an index accessor and Add.
 */
using System.Collections;

namespace ralraRex.Controls.PropertyTree
{
	public class NodeCollection : CollectionBase
	{
		public Node this[int index] 
		{ 
			get
			{
				return List[index] as Node;
			}
			set
			{
				List[index] = value;
			}
		}
		public int Add(Node node)
		{
			return List.Add(node);
		}
	}
}
