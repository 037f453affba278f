/*
 * Describes a tree node: a name, an arbitrary source object, a NodeMapper, and a per-Type lookup
 * of description nodes; NodeContainer adds a collection of child nodes.
 */
using System;
using System.Collections;

namespace ralraRex.Controls.PropertyTree
{
	public class Node
	{
		public Node()
		{
			this.mapper = new NodeMapper(this, typeof(object));
			this.name = string.Empty;
			this.typeDescriptionMap = new Hashtable();
		}

		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				this.name = value;
			}
		}
		public object Source
		{
			get
			{
				return source;
			}
			set
			{
				this.source = value;
			}
		}

		public NodeMapper Mapper
		{
			get
			{
				return this.mapper;
			}
			set
			{
				this.mapper = value;
			}
		}

		public void AddTypeDescription(System.Type type, Node descr)
		{
			// Hashtable.Add throws on a null type or on a type already registered, so each type
			// holds at most one description.
			this.typeDescriptionMap.Add(type, descr);
		}

		public Node GetTypeDescription(System.Type type)
		{
			// Yields null when no description was added for the type.
			return this.typeDescriptionMap[type] as Node;
		}
		private NodeMapper mapper;
		private string name;
		private object source;
		private Hashtable typeDescriptionMap;
	}

	public class NodeContainer : Node
	{
		public NodeContainer() : base()
		{
			this.nodes = new NodeCollection();
		}

		public NodeCollection Nodes
		{
			get
			{
				return this.nodes;
			}
		}
		private NodeCollection nodes;
	}



}
