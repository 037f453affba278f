/*
 * Lets the user pick one price list from the PRICE_LIST plugin view in a modal dialog. The list is
 * narrowed to IdContractor when the view holds a PriceListPluginComponent. The chosen grid row is
 * kept as a DataRowItem and returned by Value.
 */
using System;
using ralraRex.CommonEx.Controls;
using ralraRex.MetaData.Client;
using

ralraRex.MetaData.Core;

namespace ralraRex.Client.Core.Controls
{
    public class UCPriceListSelectControl : DictionarySelectControl
    {
        public override object Value
        {
            get
            {
                return _selectedItem;
            }
        }

        public override void ClearData()
        {
            _selectedItem = null;
            base.ClearData();
        }

        long idContractor;
        public long IdContractor
        {
            get
            {
                return idContractor;
            }
            set
            {
                idContractor = value;
            }
        }

        protected override void SelectEntity()
        {
            base.SelectEntity();

            var form = ralraRex.MetaData.Client.AppManager.GetPluginView("PRICE_LIST");
            // The cast throws if the found control is of another type, while a null result skips
            // the contractor filter.
            var filter = (PriceListPluginComponent)form.FindControl(typeof(PriceListPluginComponent));
            if (filter != null)
            {
                filter.IdContractor = IdContractor;
            }
            form.SelectMode = ESelectMode.Single;
            form.ShowDialog();
            // After a cancelled dialog the current item is kept and ValueChanged is not raised.
            if (!form.SelectResult)
                return;

            if (_selectedItem == null)
                _selectedItem = new DataRowItem(form.Grid(0), form.Grid(0).SelectedRow());

            ValueChanged();
        }
    }
}
