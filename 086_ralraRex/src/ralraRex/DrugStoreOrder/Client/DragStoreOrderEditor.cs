/*
 * Provides grid plug-in actions for drug store orders. Each class implements IPluginGridAction,
 * builds a DrugStoreOrderController around the grid controller on every Execute, and forwards one
 * call to it. Add, edit and copy open the editor in a mode: add passes no row, while edit and copy
 * pass the clicked row wrapped in DataRowItem. Delete, execute and un-execute work on the selected
 * rows rather than the clicked one, and skip rows whose DOC_STATE does not match: "SAVE" for
 * delete and execute, "PROC" for un-execute. Those three actions are enabled when at least one
 * selected row qualifies.
 */
using System.Data;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.DrugStoreOrder.Client
{
    /// <summary>
    /// 【柜组订单】-新增编辑
    /// </summary>
    public class DrugStoreOrderAdd : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            DrugStoreOrderController controller = new DrugStoreOrderController(gridController);
            // A new order has no source row, so null is passed with EEditMode.Add.
            controller.Edit(null, EEditMode.Add);
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Adding needs no selection, so this action is always enabled.
            return true;
        }
    }

    /// <summary>
    /// 【柜组订单】-编辑
    /// </summary>
    public class DrugStoreOrderEdit : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            DrugStoreOrderController controller = new DrugStoreOrderController(gridController);
            // The clicked row, not the grid selection, is the record opened for modification.
            controller.Edit(new DataRowItem(gridController,row), EEditMode.Modify);
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Modify needs an existing record, so the action is disabled when no row is under it.
            return (row != null);
        }
    }

    /// <summary>
    /// 【柜组订单】-复制
    /// </summary>
    public class DrugStoreOrderCopy : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            DrugStoreOrderController controller = new DrugStoreOrderController(gridController);
            // Copy takes the clicked row as its source, differing from edit only by
            // EEditMode.Copy.
            controller.Edit(new DataRowItem(gridController,row), EEditMode.Copy);
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return (row != null);
        }
    }

    /// <summary>
    /// 【柜组订单】-删除
    /// </summary>
    public class DrugStoreOrderDelete : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            // One controller instance serves the whole loop, so every qualifying row is deleted
            // through it.
            DrugStoreOrderController controller = new DrugStoreOrderController(gridController);

            // The row parameter is ignored here. Each selected row is checked again, so a
            // selection of two SAVE rows and one PROC row deletes only the two SAVE rows.
            foreach (DataRow row2 in gridController.SelectedRows())
            {
                if (IsEnabled(row2))
                {
                    controller.Delete(new DataRowItem(gridController, row2));
                }
            }
        }

        /// <summary>
        /// Per-row check: DOC_STATE must equal "SAVE" exactly, and the comparison is
        /// case-sensitive.
        /// </summary>
        private static bool IsEnabled(DataRow row)
        {
            return row != null
                && Utils.GetString(row, "DOC_STATE") == "SAVE";
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Returns true at the first qualifying selected row; an empty selection gives false.
            foreach (DataRow row2 in gridController.SelectedRows())
            {
                if (IsEnabled(row2))
                {
                    return true;
                }
            }

            return false;
        }
    }

    /// <summary>
    /// 【柜组订单】-执行
    /// </summary>
    public class DrugStoreOrderProc : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            DrugStoreOrderController controller = new DrugStoreOrderController(gridController);

            // Follows the same pattern as delete: each selected SAVE row is executed in turn, and
            // other rows are skipped.
            foreach (DataRow row2 in gridController.SelectedRows())
            {
                if (IsEnabled(row2))
                {
                    controller.Proc(new DataRowItem(gridController, row2));
                }
            }
        }

        private static bool IsEnabled(DataRow row)
        {
            // Execute requires the same SAVE state that delete requires.
            return row != null
                && Utils.GetString(row, "DOC_STATE") == "SAVE";
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            foreach (DataRow row2 in gridController.SelectedRows())
            {
                if (IsEnabled(row2))
                {
                    return true;
                }
            }

            return false;
        }
    }

    /// <summary>
    /// 【柜组订单】-反执行
    /// </summary>
    public class DrugStoreOrdeUnrProc : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            DrugStoreOrderController controller = new DrugStoreOrderController(gridController);

            foreach (DataRow row2 in gridController.SelectedRows())
            {
                if (IsEnabled(row2))
                {
                    // Un-execute reverses execute, so it accepts only rows already in PROC state.
                    controller.UnProc(new DataRowItem(gridController, row2));
                }
            }
        }

        private static bool IsEnabled(DataRow row)
        {
            return row != null
                && Utils.GetString(row, "DOC_STATE") == "PROC";
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // A single PROC row anywhere in the selection is enough to enable the action.
            foreach (DataRow row2 in gridController.SelectedRows())
            {
                if (IsEnabled(row2))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
