/*
 * TreeView subclass that builds its nodes from a data source and a Node description tree, and on
 * selection shows the chosen list property in a separate details control. Binding follows the same
 * steps as PropertyTree, but labels nodes with DisplayName, tags each with its NodeProperty, and
 * records in nodeSources the object each node came from. OnAfterSelect reads that object. When the
 * selected property holds an IList, it assigns the list to the details control's DataSource
 * property. If the description is a NodeContainer, it then binds the list's items beneath the
 * selected node, using the description returned for the first item's type.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections;
using System.Reflection;

namespace ralraRex.Controls.PropertyTree
{
	public class PropertyTreeView : System.Windows.Forms.TreeView
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		#region Fields
		private Node descriptionRoot;
		private object dataSource;
		private Control detailsView;
		private PropertyDescriptor dataSourceProp;
		/// <summary>
		/// Maps each created TreeNode to the object it was bound from; cleared only when the root
		/// is rebound.
		/// </summary>
		private Hashtable nodeSources = new Hashtable();
		#endregion 

		public PropertyTreeView()
		{
			InitializeComponent();
		}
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
			// 
			// PropertyTreeView
			// 
			components = new Container();
		} 
		#endregion

		/// <summary>
		/// Root-level overload, where the control itself is the parent.
		/// </summary>
		private void AddNode(TreeView parent, NodeProperty property)
		{
			TreeNode newTreeNode = parent.Nodes.Add(property.DisplayName);
			newTreeNode.Tag = property;
			// Reads Node.Source right after BindNode set it, so the entry holds the current item
			// rather than the last one bound.
			nodeSources[newTreeNode] = property.Mapper.Node.Source;
		}
		private void AddNode(TreeNode parent, NodeProperty property)
		{
			TreeNode newTreeNode = parent.Nodes.Add(property.DisplayName);
			newTreeNode.Tag = property;			
			nodeSources[newTreeNode] = property.Mapper.Node.Source;
		}
		private void BindNode(TreeNode treeNode, Node node, object source)
		{
			if (! source.GetType().Equals(node.Mapper.MappingType) &&
				!source.GetType().IsSubclassOf(node.Mapper.MappingType))
			{
				return;
			}

			PropertyDescriptorCollection descs = TypeDescriptor.GetProperties(source);
			// Overwritten on each bind. For a list source it holds the last item; AddNode
			// records the current object for each property node it creates.
			node.Source = source;
			if (treeNode != null)
			{
				if (node is NodeContainer)
				{
					// A container bound beneath an existing node gets an extra level labelled with
					// the object's ToString, so each list item becomes its own branch.
					treeNode = treeNode.Nodes.Add(source.ToString());							
				}
			}

			foreach(NodeProperty nodeMapping in node.Mapper.Properties)
			{
				PropertyDescriptor prop = descs[nodeMapping.Name];
				if (prop != null)
				{
					if (treeNode == null)
					{
						AddNode(this, nodeMapping);
					}
					else
					{
						AddNode(treeNode, nodeMapping);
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
							TreeNode newTreeNode = Nodes.Add(subNode.Name);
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
			BindData((TreeNode) null, dataSource);		
		}
		private void BindData(TreeNode node, object dataSource)
		{
			BindData(node, descriptionRoot, dataSource);
		}
		/// <summary>
		/// Root binds use the whole description tree; OnAfterSelect calls this with the selected
		/// node and a sub-description to expand a list in place.
		/// </summary>
		private void BindData(TreeNode node, Node descriptionRoot, object dataSource)
		{
			if (dataSource == null || descriptionRoot == null)
			{
				return;
			}

			// A node being expanded is cleared first. A bind at the root replaces the existing
			// root nodes.
			if (node != null)
			{
				node.Nodes.Clear();
			}
			else
			{
				Nodes.Clear();
				nodeSources.Clear();
			}
			// Each item is bound separately, so BindNode skips items whose type does not match the
			// description.
			if (dataSource is IEnumerable)
			{
				foreach(object item in (dataSource as IEnumerable))
				{
					BindNode(node, descriptionRoot, item);
				}
			}
			else
			{
				BindNode(node, descriptionRoot, dataSource);
			}

		}
		#region Properties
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

		public Control DetailsView
		{
			get
			{
				return detailsView;
			}
			set
			{
				detailsView = value;
				if (detailsView !=null)
				{
					// Looked up by name so any control with a DataSource property can serve; if
					// the control has none, this becomes null and selection does nothing.
					dataSourceProp = TypeDescriptor.GetProperties(detailsView)["DataSource"];
				}
			}
		}
		#endregion
		#region Events
		protected override void OnPaint(PaintEventArgs pe)
		{
			base.OnPaint(pe);
		}
		

		protected override void OnAfterSelect(TreeViewEventArgs e)
		{
			base.OnAfterSelect (e);
			if (dataSourceProp != null && detailsView != null)
			{
				// Only nodes created by AddNode carry a NodeProperty tag; other nodes fall through
				// to clearing the details view.
				NodeProperty property = e.Node.Tag as NodeProperty;
				if (property != null)
				{
					// get property source
					object propertyOwner = nodeSources.Contains(e.Node) ? nodeSources[e.Node] : property.Mapper.Node.Source;
					// Reads from the object that was bound when this tree node was created.
					PropertyDescriptor prop = TypeDescriptor.GetProperties(propertyOwner)[property.Name];
					
					// Only list-valued properties are shown; scalar properties fall through to
					// clearing the details view.
					if (typeof(IList).IsAssignableFrom(prop.PropertyType))
					{
						object value = null;
						// A getter delegate on the mapping takes precedence over the object's own
						// property value.
						if (property.SupportsValueGetter)
						{
							value = property.GetValue(propertyOwner);						
						}
						else
						{
							value = prop.GetValue(propertyOwner);
						}

						// clear previous value
						dataSourceProp.SetValue(detailsView, null);		
						// For the grid control type tested here, the main view's columns are also
						// cleared, so the next list starts without the previous columns.
						if (detailsView is DevExpress.XtraGrid.GridControl)
						{							
							((DevExpress.XtraGrid.Views.Base.ColumnView)(detailsView as DevExpress.XtraGrid.GridControl).MainView).Columns.Clear();
						}
						
						if (value != null)
						{
							dataSourceProp.SetValue(detailsView, value);		
													
							// Example: selecting a three-item list property whose description is a
							// NodeContainer looks up the description for the first item's type,
							// then replaces the selected node's children with the three items.
							if (property.Mapper.Node is NodeContainer && (value as IList).Count > 0)
							{
								Node lastNode = (property.Mapper.Node as NodeContainer).GetTypeDescription((value as IList)[0].GetType());
								if (lastNode != null)
								{
									BindData(e.Node, lastNode, value);
								}
							}
						}
						// Returns so the details view keeps the list just assigned.
						return;
					}
				}
				dataSourceProp.SetValue(detailsView, null);		
			}
		}
		#endregion 
	}
}
