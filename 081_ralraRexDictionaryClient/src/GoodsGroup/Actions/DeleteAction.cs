/*
 * Deletes the goods group selected in the tree after a yes/no confirmation, then reloads the tree
 * and selects the deleted group's former parent. The confirmation wording depends on whether the
 * node has children. IsEnabled requires the delete permission, a selected group other than the
 * general one, and a group the server still returns.
 */
using ralraRex.Dictionary.Client.Actions.Goods;
using ralraRex.Dictionary.Server;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Client.Component;
using ralraRex.MetaData.Core;
using System.Data;
using System.Windows.Forms;

namespace ralraRex.Dictionary.Client.GoodsGroup.Actions
{
    /// <summary>
    /// Класс для удаления группы товаров
    /// </summary>
    class DeleteAction : IPluginGridAction
    {
        /// <summary>
        /// Выполнить действие
        /// </summary>
        /// <param name="grid">Контроллер гридов</param>
        /// <param name="row">Текущая строка</param>
        public void Execute(IGridController grid, DataRow row)
        {
            var goodsGroup = Global.FindGoodsGroupPanel(grid);
            // Besides the IsEnabled checks, a selected tree node is required here, because its Tag
            // supplies the parent id.
            if (goodsGroup == null || goodsGroup.TreeView.SelectedNode == null || goodsGroup.CatalogId == 0) return;
            if (!IsEnabled(grid, row)) return;
            // The parent id is read before deleting, because the node no longer exists after the
            // reload.
            long parentId = ((CatalogItem)goodsGroup.TreeView.SelectedNode.Tag).ParentId;

            // Only the visible child count chooses the prompt. The same Delete call follows in
            // both cases.
            var childNodeCount = goodsGroup.TreeView.SelectedNode.Nodes.Count;
            if (childNodeCount == 0)
            {
                if (Logger.Ask(@"Вы действительно хотите удалить текущую группу товаров?") != DialogResult.Yes)
                {
                    return;
                }
            }
            else
            {

                if (Logger.Ask(@"Вы действительно хотите удалить текущую группу товаров включая все дочерние группы товаров?") != DialogResult.Yes)
                {
                    return;
                }

            }

            var bl = new GOODS_GROUP_BL();
            bl.Delete(goodsGroup.CatalogId);
            // The tree is rebuilt before the parent is selected, so the selection lands on a node
            // of the fresh tree.
            goodsGroup.RefreshDataFull();
            (goodsGroup.Control as ContractorGroupTreeControl).SelectedNodeById(parentId);
        }

        /// <summary>
        /// Проверка доступности действия
        /// </summary>
        /// <param name="grid">Контроллер гридов</param>
        /// <param name="row">Текущая строка</param>
        /// <returns></returns>
        public bool IsEnabled(IGridController grid, DataRow row)
        {
            // The permission is checked first, so the server load below runs only for users
            // allowed to delete.
            bool ret = SecurityContextEx.Context.TryPermission(grid.PluginForm.MetaPlugin.Id, string.Empty, "0f4c42c1-b212-4b65-b5c3-f4e11efdbc1b");

            if (!ret) return false;

            var goodsGroup = Global.FindGoodsGroupPanel(grid);
            if (goodsGroup == null || goodsGroup.CatalogId == 0) return false;

            var bl = new GOODS_GROUP_BL();
            // A group the server no longer returns disables the action, even if its node is still
            // shown in the tree.
            return (bl.Load(goodsGroup.CatalogId) != null);

        }
    }
}
