/*
 * Static helpers shared by the plan grid actions. They tell a base plan grid from a contractor one
 * by whether an ID_CONTRACTOR column is present, read the contractor and goods group from the
 * filter and panel controls on the plugin form, and open an AssortmentPlanController editor. The
 * four-argument Execute gets goods and contractor ids from dialogs for a new entry, or from the
 * row for an edit. It then chooses the controller's arguments by base or contractor grid and by
 * group or single mode, and calls Edit. Several goods chosen for a base plan are saved in bulk and
 * no editor opens.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ralraRex.AssortmentPlan.BusinessObjects;
using ralraRex.AssortmentPlan.Client;
using ralraRex.AssortmentPlan.Server;
using ralraRex.Dictionary.Client;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Client.Component;
using ralraRex.MetaData.Core;

namespace ralraRex.AssortmentPlan.Client.Actions
{
    /// <summary>
    /// Менеджер ассортиментного плана
    /// </summary>
    public class AssortmentPlanManager
    {
        /// <summary>
        /// Получить текущего контрагента
        /// </summary>
        /// <param name="gridController">Контроллер грида</param>
        /// <returns></returns>
        public static long GetContractor(IGridController gridController)
        {
            // Returns 0 when the form has no AssortmentPlanFilter; callers treat 0 as meaning no
            // contractor is chosen.
            object control = ((PluginFormView)gridController.PluginForm).FindControl(typeof(AssortmentPlanFilter));

            if (control != null)
            {
                return ((AssortmentPlanFilter)control).IdContractor;
            }

            return 0;
        }


        /// <summary>
        /// Исполнить
        /// </summary>
        /// <param name="gridController">Контроллер грида</param>
        /// <param name="row">Строка данных</param>
        /// <param name="editMode">Режим редактирования</param>
        /// <param name="idGoods">ИД товара</param>
        /// <param name="idContractor">ИД контрагента</param>
        public static void Execute(IGridController gridController, DataRow row, EEditMode editMode, long idGoods, long idContractor)
        {
            AssortmentPlanController controller = new AssortmentPlanController(idGoods, idContractor, gridController);
            // With a null row an empty item is built instead, so a null row never reaches the
            // row-based DataRowItem constructor.
            DataRowItem item = row != null ? new DataRowItem(gridController, row) : new DataRowItem();

            controller.Edit(item, editMode);
        }

        /// <summary>
        /// Исполнить
        /// </summary>
        /// <param name="gridController">Контроллер грида</param>
        /// <param name="row">Строка данных</param>
        /// <param name="editMode">Режим редактирования</param>
        /// <param name="isByGroup">Флаг группа\не группа товаров</param>
        public static void Execute(IGridController gridController, DataRow row, EEditMode editMode, bool isByGroup)
        {
            long idGoods = 0;
            long idContractor = 0;
            long idGoodsGroup = 0;
            // Decided once from the grid's columns; the row argument plays no part in it.
            bool isBase = IsBaseAssortmentPlan(gridController, row);

            if (editMode == EEditMode.New)
            {
                if (!isBase)
                {
                    // For a contractor plan the new entry is picked from the base plan list in
                    // single mode; the chosen row's id is used as the goods id, and cancelling
                    // ends Execute.
                    using (PluginFormView view = AppManager.GetPluginView("BASE_ASSORTMENT_PLAN"))
                    {
                        view.SelectMode = ESelectMode.Single;
                        view.ShowDialog();

                        if (!view.SelectResult)
                        {
                            return;
                        }

                        idGoods = view.Grid(0).RowId();
                    }
                }
                else
                {
                    // On a base grid the goods come from the goods selection dialog; any result
                    // other than OK, or a null plugin behind it, ends Execute.
                    using (GoodsSelectWrapper wrapper = new GoodsSelectWrapper())
                    {
                        if (((BaseWrapper)wrapper).Show() != EChooseResult.OK)
                        {
                            return;
                        }

                        PluginFormView plugin = wrapper.Plugin;

                        if (plugin == null)
                        {
                            return;
                        }

                        List<DataRow> selectedRows = plugin.Grid(0).SelectedRows();
                        List<long> goodsIds = new List<long>();

                        foreach (DataRow selectedRow in selectedRows)
                        {
                            goodsIds.Add(MetaData.Core.Utils.GetLong(selectedRow, "ID_GOODS"));
                        }

                        // Exactly one selected goods opens the editor with the wrapper's IdGoods;
                        // zero or several take the bulk branch, where zero saves nothing but still
                        // passes an empty list to SetGoods and refreshes.
                        if (goodsIds.Count == 1)
                        {
                            idGoods = wrapper.IdGoods;
                        }
                        else
                        {
                            BASE_ASSORTMENT_PLAN_BL bl = new BASE_ASSORTMENT_PLAN_BL();

                            foreach (long id in goodsIds)
                            {
                                // Each plan is loaded by goods id and saved back; goods with no
                                // plan row get a new plan holding only the goods id.
                                BASE_ASSORTMENT_PLAN plan = bl.Load(id) ?? new BASE_ASSORTMENT_PLAN { ID_GOODS = id };
                                bl.Save(plan);
                            }

                            // The BAPFilter, if present, is pointed at the goods just saved, and
                            // the method returns without opening an editor.
                            BAPFilter filter = gridController.PluginForm.ComponentList.Find(comp => comp is BAPFilter) as BAPFilter;

                            if (filter != null)
                            {
                                filter.SetGoods(goodsIds);
                            }

                            gridController.RefreshData();
                            return;
                        }
                    }
                }
                    
                // The contractor is read from the filter only after the plan has been picked; a
                // missing filter or a zero contractor ends Execute without opening the editor.
                if (!isBase)
                {
                    object control = ((PluginFormView)gridController.PluginForm).FindControl(typeof(AssortmentPlanFilter));                  

                    if (control == null)
                    {
                        return;
                    }

                    idContractor = ((AssortmentPlanFilter)control).IdContractor;                    

                    if (idContractor == 0)
                    {
                        return;
                    }
                }
            }
            else if (editMode == EEditMode.Edit)
            {
                // In edit mode the ids come from the row's ID_GOODS and ID_CONTRACTOR columns and
                // the group from the panel; a mode other than New or Edit leaves all three ids at
                // 0.
                idGoods = MetaData.Core.Utils.GetLong(row, "ID_GOODS");
                idContractor = MetaData.Core.Utils.GetLong(row, "ID_CONTRACTOR");
                idGoodsGroup = GetCurrentGoodsGroup(gridController);
            }

            // базовый или не базовый
            AssortmentPlanController controller;
            // The controller takes contractor id, group flag and group id: a base grid passes
            // contractor 0, and single mode passes group 0. For example, a group edit on a
            // contractor grid with group 12 and contractor 5 builds (5, true, 12).
            if (!isByGroup)
            {
                if (isBase)
                {
                    controller = new AssortmentPlanController(0, false, 0, gridController);
                }
                else
                {
                    controller = new AssortmentPlanController(idContractor, false, 0, gridController);
                }
            }
            else if (isBase)
            {
                controller = new AssortmentPlanController(0, true, idGoodsGroup, gridController);
            }
            else
            {
                controller = new AssortmentPlanController(idContractor, true, idGoodsGroup, gridController);
            }

            // An edit wraps the existing row; a new entry gets an item built only from the goods
            // id, with an empty Guid and empty texts.
            if (editMode == EEditMode.Edit)
            {
                controller.Edit(new DataRowItem(gridController, row), editMode);
                return;
            }

            DataRowItem item = new DataRowItem(idGoods, Guid.Empty, string.Empty, string.Empty);
            controller.Edit(item, editMode);
        }
        
        /// <summary>
        /// Проверить, базовый ли АП
        /// </summary>
        /// <param name="gridController">Контроллер грида</param>
        /// <param name="row">Строка-источник выделенной строки грида</param>
        /// <returns>true - базовый, false - нет</returns>
        public static bool IsBaseAssortmentPlan(IGridController gridController, DataRow row)
        {
            // Example: a grid whose data source has an ID_CONTRACTOR column returns false, and one
            // without it returns true.
            return !gridController.DataSource.Columns.Contains("ID_CONTRACTOR");
        }

        /// <summary>
        /// Получить текущую группу
        /// </summary>
        /// <param name="gridController">Контроллер грида</param>
        /// <returns></returns>
        public static long GetCurrentGoodsGroup(IGridController gridController)
        {
            // Returns 0 when the form has no GoodsGroupPanel, otherwise the panel's CatalogId.
            GoodsGroupPanel panel = ((PluginFormView)gridController.PluginForm).FindControl(typeof(GoodsGroupPanel)) as GoodsGroupPanel;

            if (panel == null)
            {
                return 0;
            }

            return panel.CatalogId;
        }
    }
}
