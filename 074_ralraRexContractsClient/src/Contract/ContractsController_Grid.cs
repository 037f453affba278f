/*
 * Two toolbar actions that each flip a boolean grid parameter, @SHOW_DELETED or
 * @IS_SHOW_ADVANCED_METRICS. Each one relabels its own toolbar button to offer the reverse action,
 * then refreshes the grid.
 */
using System;
using System.Windows.Forms;
using System.Data;

using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.MetaData.Cache;
using ralraRex.Contracts.BusinessObjects;
using ralraRex.Contracts.Client.Contract.Validation;

namespace ralraRex.Contracts.Client.Contract {
    public class ContractGoodsShowDeleted: IPluginGridAction {
        #region IGridAction Members

        public void Execute(IGridController gridController, DataRow row) {
            // The old value is kept because it picks the label after the parameter is negated.
            var showDeleted = ralraRex.MetaData.Core.Utils.GetBool(gridController.GetParameterValue("@SHOW_DELETED"));
            gridController.SetParameterValue("@SHOW_DELETED", !showDeleted);

            var contractsGoodsToolStrip = ((GridController)gridController).GridControlPanel.ToolStrip;
            var itemName = this.GetType().FullName;

            // The button is found by matching the action type name in each item's Tag against this
            // class's full name. Only the first match is relabeled.
            foreach (ToolStripItem item in contractsGoodsToolStrip.Items) {
                if (item.Tag != null && item.Tag is MetaActionPluginGrid) {
                    var actionItemName = ((MetaActionPluginGrid)item.Tag).NetType.TypeName;
                    if (!string.IsNullOrEmpty(actionItemName) && actionItemName.Equals(itemName)) {
                        // If deleted rows were shown before, they are now hidden, so the label
                        // offers to show them, and vice versa.
                        item.Text = showDeleted ? "Показать удаленные" : "Скрыть удаленные";
                        break;
                    }
                }
            }

            // The refresh comes after the parameter change so the grid is reloaded with the new
            // value.
            gridController.RefreshData();
        }

        public bool IsEnabled(IGridController gridController, DataRow row) { return true; }

        #endregion
    }
    public class ContractsShowAdvancedMetrics : IPluginGridAction {
        #region IGridAction Members

        public void Execute(IGridController gridController, DataRow row) {
            var showAdvancedMetrics = ralraRex.MetaData.Core.Utils.GetBool(gridController.GetParameterValue("@IS_SHOW_ADVANCED_METRICS"));
            gridController.SetParameterValue("@IS_SHOW_ADVANCED_METRICS", !showAdvancedMetrics);

            var contractsToolStrip = ((GridController)gridController).GridControlPanel.ToolStrip;
            var itemName = this.GetType().FullName;

            // Same lookup as in ContractGoodsShowDeleted; buttons with a different action type
            // name are left unchanged.
            foreach (ToolStripItem item in contractsToolStrip.Items) {
                if (item.Tag != null && item.Tag is MetaActionPluginGrid) {
                    var actionItemName = ((MetaActionPluginGrid)item.Tag).NetType.TypeName;
                    if (!string.IsNullOrEmpty(actionItemName) && actionItemName.Equals(itemName)) {
                        // An old value of true means the extra metrics are now off, so the label
                        // offers to turn them on.
                        item.Text = showAdvancedMetrics ? "Включить расчет доп.показателей" : "Отключить расчет доп.показателей";
                        break;
                    }
                }
            }

            gridController.RefreshData();
        }

        public bool IsEnabled(IGridController gridController, DataRow row) { return true; }

        #endregion
    }
}
