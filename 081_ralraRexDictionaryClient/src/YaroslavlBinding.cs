/*
 * Implements a grid action that opens a binding form for the row selected in the plugin form's
 * first grid. IsEnabled allows it on every row, and Execute builds the form from that grid's row
 * text, registers it, then shows it.
 */
using System.Data;

using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;

namespace ralraRex.Dictionary.Client
{
    public class YaroslavlBinding : Actions.ATS_Classifier.BaseAction, IPluginGridAction
    {
        public override bool IsEnabled(IGridController gridController, DataRow oDataRow)
        {
            return true;
        }

        public override void Execute(IGridController gridController, DataRow oDataRow)
        {
            var masterGrid = gridController.PluginForm.Grid(0); //Грид из которого мы вызвали загрузку
            // The text comes from grid 0's selection, not from the oDataRow argument.
            string selectedRowText = masterGrid.RowText();
            var yaroslavlBindingForm = new YaroslavlBindingForm(gridController.PluginForm, selectedRowText);
            AppManager.RegisterForm(yaroslavlBindingForm, "");
            yaroslavlBindingForm.Show();
        }
    }
}
