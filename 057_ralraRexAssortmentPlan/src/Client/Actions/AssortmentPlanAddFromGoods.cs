/*
 * Grid action that starts a new contractor plan entry for the goods given by the grid's @ID_GOODS
 * parameter, once the user has picked the contractor.
 */
using System;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;
using System.Data;
using ralraRex.Controls;
using ralraRex.MetaData.Client.Component;

namespace ralraRex.AssortmentPlan.Client.Actions
{
    public class AssortmentPlanAddFromGoods : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(IGridController gridController, DataRow row)
        {
            long idContractor;
            object goodsId = gridController.GetParameterValue("@ID_GOODS");

            // A missing or zero goods id stops the action before any dialog appears.
            if (goodsId == null)
            {
                return;
            }

            long idGoods = Convert.ToInt64(goodsId);

            if (idGoods == 0)
            {
                return;
            }

            // выбор контрагента
            using (PluginFormView view = AppManager.GetPluginView("CONTRACTOR"))
            {
                // The CONTRACTOR view opens for a single pick; cancelling returns without changes,
                // and the view is disposed before the editor opens.
                view.SelectMode = ESelectMode.Single;
                view.ShowDialog();

                if (!view.SelectResult)
                {
                    return;
                }

                idContractor = view.Grid(0).RowId();
            }

            // Only a positive row id reaches the editor.
            if (idContractor > 0)
            {
                AssortmentPlanManager.Execute(gridController, row, EEditMode.New, idGoods, idContractor);
            }
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return true;
        }

        #endregion
    }
}
