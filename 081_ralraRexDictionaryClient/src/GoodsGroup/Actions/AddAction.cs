/*
 * Opens the goods group dialog for the group selected in the group tree, in the mode given to the
 * constructor, and refreshes the tree afterwards. Execute finds the group panel and re-checks
 * IsEnabled. It then uses the mode to decide whether the dialog edits the selected group or
 * creates a child under it. After an OK result the tree is reloaded and the saved group is
 * selected. AddAction, CopyAction and EditAction differ only in the mode they pass to the base
 * constructor.
 */
using ralraRex.Dictionary.Client.Actions.Goods;
using ralraRex.Interfaces;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Client.Component;
using ralraRex.MetaData.Core;
using System.Data;
using EEditMode = ralraRex.Interfaces.EEditMode;

namespace ralraRex.Dictionary.Client.GoodsGroup.Actions
{
    /// <summary>
    /// Обобщенный класс для добавления/редактирования/копирования группы товаров
    /// </summary>
    [SuppressMessage("ReSharper", "ExplicitCallerInfoArgument")]
    class EditFormAction : IPluginGridAction
    {
        /// <summary>
        /// Fixed for the lifetime of the action. It drives both the id/parent split in Execute and
        /// the permission chosen in IsEnabled.
        /// </summary>
        private readonly EEditMode mode;

        /// <summary>
        /// Сконструировать действие
        /// </summary>
        /// <param name="editMode"></param>
        public EditFormAction(EEditMode editMode)
        {
            mode = editMode;
        }

        /// <summary>
        /// Выполнить действие
        /// </summary>
        /// <param name="grid">Контроллер гридов</param>
        /// <param name="row">Текущая строка</param>
        public void Execute(IGridController grid, DataRow row)
        {
            var goodsGroup = Global.FindGoodsGroupPanel(grid);
            if (goodsGroup == null) return;

            // Checked again here because Execute can be reached from tree events without the menu
            // state being consulted.
            if (!IsEnabled(grid, row)) return;

            using (var groupEditForm = new GoodsGroupForm())
            {
                // For Insert the dialog gets no group id and the selected group becomes the
                // parent; otherwise it edits the selected group with no parent. Example: with
                // group 15 selected, Insert passes (0, 15) and Update or Copy passes (15, 0).
                long groupId = mode == EEditMode.Insert ? 0 : goodsGroup.CatalogId;
                long parentId = mode == EEditMode.Insert ? goodsGroup.CatalogId : 0;

                // Catalog id 0 is the general group. It may be a parent for new groups but is
                // never opened for editing.
                if (groupId == 0 && mode != EEditMode.Insert)
                {
                    MessageBox.Show(@"Нельзя редактировать ""Общую группу"" !", @"Ошибка",
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }

                groupEditForm.InitForm(groupId, parentId, mode);
                groupEditForm.ShowDialog(grid.PluginForm as IWin32Window);
                if (groupEditForm.DialogResult == DialogResult.OK)
                {
                    if (goodsGroup == null) return;
                    // The full reload must come first so that the node for the new or edited group
                    // exists. Only then can it be selected by the saved item's ID_GOODS_GROUP.
                    goodsGroup.RefreshDataFull();

                    (goodsGroup.Control as ContractorGroupTreeControl).SelectedNodeById(groupEditForm.EditItem.ID_GOODS_GROUP);
                }
            }

        }

        /// <summary>
        /// Проверка доступности действия
        /// </summary>
        /// <param name="grid">Контроллер гридов</param>
        /// <param name="row">Текущая строка</param>
        /// <returns></returns>
        public bool IsEnabled(IGridController grid, DataRow row)
        {
            var goodsGroup = Global.FindGoodsGroupPanel(grid);
            if (goodsGroup == null) return false;
            // A catalog id of -1 disables every mode before any permission is checked.
            if (goodsGroup.CatalogId == -1) return false;

            switch (mode)
            {
                case EEditMode.Insert:
                    // Insert needs only the add permission, so it stays available on the general
                    // group (id 0).
                    return SecurityContextEx.Context.TryPermission(grid.PluginForm.MetaPlugin.Id, string.Empty, "442cc9d3-e2fd-4540-b85b-6124827fe5ba");
                case EEditMode.Update:
                case EEditMode.Copy:
                    // Update and Copy share one permission and are refused on the general group.
                    return goodsGroup.CatalogId != 0 && SecurityContextEx.Context.TryPermission(grid.PluginForm.MetaPlugin.Id, string.Empty, "1b4c3d62-263a-4acc-88ef-af216812d50b");
                case EEditMode.Delete:
                    return true;
                default:
                    // Any mode outside the four handled ones throws instead of reporting the
                    // action as disabled.
                    throw new Exception($"Метод IsEnabled() не определён для режима {mode}!");
            }

        }
    }

    /// <summary>
    /// Класс для добавления группы товаров
    /// </summary>
    class AddAction : EditFormAction
    {
        /// <summary>
        /// Сконструировать действие
        /// </summary>
        public AddAction() : base(EEditMode.Insert)
        { }
    }
}
