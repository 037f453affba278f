/*
 * Helpers shared by the goods group actions. FindGoodsGroupPanel returns the first GoodsGroupPanel
 * in the grid's plugin form component list, or null when there is no grid, no form or no such
 * panel. IsChild tells whether target lies anywhere below source, searching depth-first. IsParent
 * tells whether target is an ancestor of source, walking up the Parent links. Both return false
 * for null arguments or the same node.
 */
using System.Windows.Forms;
using ralraRex.MetaData.Client.Component;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client.Actions.Goods
{
	/// <summary>
	/// Вспомогательные методы для действий с группами товаров
	/// </summary>
	internal class Global
	{
		public static GoodsGroupPanel FindGoodsGroupPanel(IGridController grid)
		{
			if (grid == null || grid.PluginForm == null)
			{
				return null;
			}
			foreach (IPluginComponent component in grid.PluginForm.ComponentList)
			{
				GoodsGroupPanel panel = component as GoodsGroupPanel;
				if (panel != null)
				{
					return panel;
				}
			}
			return null;
		}

		public static bool IsChild(TreeNode source, TreeNode target)
		{
			if (source == null || target == null)
			{
				return false;
			}
			if (source == target)
			{
				return false;
			}
			foreach (TreeNode node in source.Nodes)
			{
				if (node == target)
				{
					return true;
				}
				if (IsChild(node, target))
				{
					return true;
				}
			}
			return false;
		}

		public static bool IsParent(TreeNode source, TreeNode target)
		{
			if (source == null || target == null)
			{
				return false;
			}
			if (source == target)
			{
				return false;
			}
			for (TreeNode node = source.Parent; node != null; node = node.Parent)
			{
				if (node == target)
				{
					return true;
				}
			}
			return false;
		}
	}
}
