/*
 * Grid actions for the delivery-time dictionary, each of which creates an
 * InternetOrderDeliveryTimeController over the grid and delegates to it. DATE_DELETED decides what
 * is allowed: copy and delete need live rows (DateTime.MinValue), and restore needs deleted ones.
 * Delete and Restore act on every selected row rather than the row argument. They skip rows in the
 * wrong state and are enabled when at least one selected row qualifies. The row style paints
 * deleted rows red.
 */
using System;
using System.Data;
using System.Drawing;
using ralraRex.MetaData.Core;

namespace ralraRex.InternetOrder.InternetOrderDeliveryTime.Client
{
    public class InternetOrderDeliveryTimeAdd : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(IGridController gridController, DataRow row)
        {
            var controller = new InternetOrderDeliveryTimeController(gridController);
            // In Add mode the controller ignores the null item and asks the server layer for
            // Guid.Empty with no copy.
            var item = (BusinessObjects.InternetOrderDeliveryTime)controller.Load(null, EEditMode.Add);
            // The new entry's NAME is pre-filled from the filter component's text. The plugin form
            // must be a PluginFormView containing an InternetOrderDeliveryTimeFilterComponent.
            item.NAME = ((InternetOrderDeliveryTimeFilterComponent)((MetaData.Client.PluginFormView)gridController.PluginForm).FindControl(typeof(InternetOrderDeliveryTimeFilterComponent))).FilterName; 
            MetaData.Client.DataRowItem newItem;
            controller.ObjectEditDialog(item, EEditMode.Add, out newItem);
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return true;
        }

        #endregion
    }

    public class InternetOrderDeliveryTimeEdit : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(IGridController gridController, DataRow row)
        {
            var controller = new InternetOrderDeliveryTimeController(gridController);
            controller.EditDialog(new MetaData.Client.DataRowItem(gridController, row), EEditMode.ReadWrite);
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Edit is allowed on any focused row, including deleted ones, whereas Copy is not.
            return row != null;
        }

        #endregion
    }

    public class InternetOrderDeliveryTimeCopy : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(IGridController gridController, DataRow row)
        {
            var controller = new InternetOrderDeliveryTimeController(gridController);
            controller.EditDialog(new MetaData.Client.DataRowItem(gridController, row), EEditMode.Copy);
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Only live rows can be copied.
            return row != null && Utils.GetDate(row, "DATE_DELETED") == DateTime.MinValue;
        }

        #endregion
    }

    public class InternetOrderDeliveryTimeDelete : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(IGridController gridController, DataRow row)
        {
            var controller = new InternetOrderDeliveryTimeController(gridController);
            // Rows that are already deleted are skipped silently, so a mixed selection deletes
            // only its live rows.
            foreach (var selectedRow in gridController.SelectedRows())
            {
                if (!IsEnabled(selectedRow))
                    continue;
                controller.Delete(new MetaData.Client.DataRowItem(gridController, selectedRow));
            }
        }

        /// <summary>
        /// This private overload checks one row and is used both by Execute and by the public
        /// IsEnabled.
        /// </summary>
        private bool IsEnabled(DataRow row)
        {
            return row != null && Utils.GetDate(row, "DATE_DELETED") == DateTime.MinValue ;
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // The action is enabled when any selected row is live. For example, with one deleted
            // and one live row selected, it is enabled and Execute then deletes only the live one.
            foreach (var selectedRow in gridController.SelectedRows()) if (IsEnabled(selectedRow)) return true;
            return false;
        }

        #endregion
    }

    public class InternetOrderDeliveryTimeRestore : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(IGridController gridController, DataRow row)
        {
            var controller = new InternetOrderDeliveryTimeController(gridController);
            foreach (var selectedRow in gridController.SelectedRows())
            {
                if (!IsEnabled(selectedRow))
                    continue;
                controller.Restore(new MetaData.Client.DataRowItem(gridController, selectedRow));
            }
        }

        private bool IsEnabled(DataRow row)
        {
            // Only rows with a deletion date can be restored.
            return row != null && Utils.GetDate(row, "DATE_DELETED") != DateTime.MinValue;
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            foreach (var selectedRow in gridController.SelectedRows()) if (IsEnabled(selectedRow)) return true;
            return false;
        }

        #endregion
    }

    public class InternetOrderDeliveryTimeDeletedRowStyle : IRowStyle
    {
        #region IRowStyle Members

        public void SetRowStyle(DataRow row, RowStyleEvent rowStyle)
        {
            // Rows that are not deleted keep the grid's default style, because nothing is set for
            // them.
            bool isDeleted = Utils.GetDate(row, "DATE_DELETED") != DateTime.MinValue;

            if (isDeleted)
            {
                rowStyle.ForeColor = Color.Red;
                rowStyle.SelectedBackColor = Color.Red;
                rowStyle.SelectedCellForeColor = Color.Red;
            }
        }

        #endregion
    }
}
