/*
 * Grid actions for round-scale pricing records. One opens the pricing-condition plugin view scoped
 * to the current row, one deletes through a shared wrapper, and three open the round-scale form in
 * add, modify or copy mode through a common manager. The manager chooses the row id, shows the
 * form modally and refreshes the calling grid only when the dialog returns OK.
 */
using System.Windows.Forms;

namespace ralraRex.Pricing.Client
{
    public class RoundScaleConditionsList : MetaData.Core.IPluginGridAction
    {
        public void Execute(MetaData.Core.IGridController gridController, System.Data.DataRow row)
        {
            long rowid = gridController.RowId();

            var PluginFormView = MetaData.Client.AppManager.GetPluginView("PRICING_CONDITION");

            PluginFormView.Grid().SetParameterValue("@param_type", "PRICING_ROUND_SCALE");
            // These two parameters scope the condition view to this round-scale record, using the
            // same type key that the delete action passes to its wrapper.
            PluginFormView.Grid().SetParameterValue("@param_id", rowid);

            ((MetaData.Client.GridController)PluginFormView.Grid()).dataLoaded += (c) =>
                                                  {
                                                      // Reselects the originating row whenever the
                                                      // condition grid finishes loading. A new handler
                                                      // capturing rowid is attached on every Execute call.
                                                      PluginFormView.Grid().SelectRowById(rowid);
                                                  };

            PluginFormView.ShowDialog();
        }

        public bool IsEnabled(MetaData.Core.IGridController gridController, System.Data.DataRow row)
        {
            // Disabled when no row is selected, because the condition view is keyed by the current
            // row id.
            return (row != null);
        }

    }
    public class RoundScaleDeleteItem : MetaData.Core.IPluginGridAction
    {

        public void Execute(MetaData.Core.IGridController gridController, System.Data.DataRow row)
        {
            // All deletion work is left to the shared wrapper. Since IsEnabled always returns
            // true, this action is offered even when no row is selected.
            PricingDeleteItemActionWrapper.Delete(gridController, "PRICING_ROUND_SCALE");
        }

        public bool IsEnabled(MetaData.Core.IGridController gridController, System.Data.DataRow row)
        {
            return true;
        }

    }

    public class RoundScaleAddForm : MetaData.Core.IPluginGridAction
    {
        public void Execute(MetaData.Core.IGridController gridController, System.Data.DataRow row)
        {
            RoundScaleEditFormManager.Edit(gridController, MetaData.Core.EEditMode.Adding);
        }
        public bool IsEnabled(MetaData.Core.IGridController gridController, System.Data.DataRow row)
        {
            return true;
        }
    }
    public class RoundScaleEditForm : MetaData.Core.IPluginGridAction
    {
        public void Execute(MetaData.Core.IGridController gridController, System.Data.DataRow row)
        {
            RoundScaleEditFormManager.Edit(gridController, MetaData.Core.EEditMode.Modification);
        }
        public bool IsEnabled(MetaData.Core.IGridController gridController, System.Data.DataRow row)
        {
            return true;
        }
    }
    public class RoundScaleCopyForm : MetaData.Core.IPluginGridAction
    {

        public void Execute(MetaData.Core.IGridController gridController, System.Data.DataRow row)
        {
            RoundScaleEditFormManager.Edit(gridController, MetaData.Core.EEditMode.Copy);
        
        }

        public bool IsEnabled(MetaData.Core.IGridController gridController, System.Data.DataRow row)
        {
            return true;
        }
        
    }

    public class RoundScaleEditFormManager
    {
        public static void Edit(MetaData.Core.IGridController gridController, MetaData.Core.EEditMode editMode)
        {
            long rowId;
            // Modification and Copy take the row id from the calling controller, while Adding
            // takes it from the grid of the controller's plugin form.
            if (editMode == MetaData.Core.EEditMode.Modification || editMode == MetaData.Core.EEditMode.Copy)
            {
                rowId = gridController.RowId();

            }
            else
            {
                rowId = gridController.PluginForm.Grid().RowId();
            }
                        
            var form = new RoundScaleForm();
            form.Initialize(rowId,editMode);
            form.ShowInTaskbar = false;
            DialogResult dr = form.ShowDialog();
            // The grid is refreshed only on OK, so a cancelled dialog leaves the loaded data
            // unchanged.
            if (dr == DialogResult.OK)
            {
                gridController.RefreshData();
            }

        }
       
    }
}
