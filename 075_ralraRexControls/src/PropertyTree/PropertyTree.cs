/*
 * UserControl that fills itself with a TreeView and builds the tree's nodes from a data source and
 * a description tree of Node objects. Setting either DataSource or DataDescription rebinds at
 * once, and nothing is built until both are non-null. BindData clears the tree, then passes each
 * item of an enumerable source, or the single object, to BindNode. BindNode adds one tree node for
 * each mapped property the object has and recurses into each sub-description whose mapped type the
 * object matches.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.Controls.PropertyTree
{
	public class PropertyTree : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.TreeView treeView;
		
		#region Fields

		private object dataSource;
		private Node descriptionRoot;

		#endregion

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public PropertyTree()
		{
			InitializeComponent();
		}

		/// <summary>
		/// With treeNode null, entries go to the root of the tree. Each matching sub-description
		/// gets its own tree node named after it, and the same source object is bound beneath that
		/// node. Example: an object of the mapped type whose mapping lists Name and Items gets two
		/// nodes, labelled Name and Items.
		/// </summary>
		private void BindNode(TreeNode treeNode, Node node, object source)
		{
			// Objects whose type is neither the mapped type nor a subclass of it produce nothing.
			if (! source.GetType().Equals(node.Mapper.MappingType) &&
				!source.GetType().IsSubclassOf(node.Mapper.MappingType))
			{
				return;
			}

			PropertyDescriptorCollection descs = TypeDescriptor.GetProperties(source);
			// With an enumerable source, each item overwrites this, so the last item remains.
			node.Source = source;

			foreach(NodeProperty nodeMapping in node.Mapper.Properties)
			{
				// Names the object does not expose are skipped, so a mapping may list properties
				// that only some subclasses have.
				PropertyDescriptor prop = descs[nodeMapping.Name];
				if (prop != null)
				{
					if (treeNode == null)
					{
						// Labels use the property name, not DisplayName.
						treeView.Nodes.Add(nodeMapping.Name);
					}
					else
					{
						treeNode.Nodes.Add(nodeMapping.Name);
					}
								
				}

			}
			
			if (node is NodeContainer)
			{
				foreach(Node subNode in (node as NodeContainer).Nodes)
				{
					if (source.GetType().Equals(subNode.Mapper.MappingType) ||
						source.GetType().IsSubclassOf(subNode.Mapper.MappingType))
					{
						if (treeNode == null)
						{
							TreeNode newTreeNode = treeView.Nodes.Add(subNode.Name);
							BindNode(newTreeNode, subNode, source);
						}
						else
						{
							TreeNode newTreeNode = treeNode.Nodes.Add(subNode.Name);
							BindNode(newTreeNode, subNode, source);
						}
					}
				}
			}
		}

		private void BindData()
		{
			if (dataSource == null || descriptionRoot == null)
			{
				return;
			}
			
			treeView.Nodes.Clear();
			// A string is IEnumerable too, so a string source is walked one character at a time.
			if (dataSource is IEnumerable)
			{
				foreach(object item in (dataSource as IEnumerable))
				{
					BindNode(null, descriptionRoot, item);
				}
			}
			else
			{
				BindNode(null, descriptionRoot, dataSource);
			}
		}

		#region Properties

		public object DataSource
		{
			get
			{
				return dataSource;
			}
			set
			{
				dataSource = value;
				BindData();
			}
		}

		public Node DataDescription
		{
			get
			{
				return descriptionRoot;
			}
			set
			{
				descriptionRoot = value;
				BindData();
			}
		}
		#endregion
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				} 
			} 
			base.Dispose(disposing); 
		} 
		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() 
		{ 
			this.treeView = new System.Windows.Forms.TreeView();
			this.SuspendLayout();
			// 
			// treeView
			// 
			this.treeView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.treeView.ImageIndex = -1;
			this.treeView.Location = new System.Drawing.Point(0, 0);
			this.treeView.Name = "treeView";
			this.treeView.SelectedImageIndex = -1;
			this.treeView.Size = new System.Drawing.Size(224, 280);
			this.treeView.TabIndex = 0;
			// 
			// PropertyTree
			// 
			this.Controls.Add(this.treeView);
			this.Name = "PropertyTree";
			this.Size = new System.Drawing.Size(224, 280);
			this.ResumeLayout(false);

		} 
		#endregion 
	}
}
