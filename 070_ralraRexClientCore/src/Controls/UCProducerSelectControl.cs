/*
 * Lets the user pick one producer from the PRODUCER plugin view in a modal dialog and returns the
 * chosen row, held as a DataRowItem, through Value.
 */
using System;
using ralraRex.CommonEx.Controls;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using System.Windows.Forms;

namespace ralraRex.Client.Core.Controls
{
    public class UCProducerSelectControl : DictionarySelectControl
    {
        public override object Value
        {
            get
            {
                return _selectedItem;
            }
        }

        /// <summary>
        /// Очищает визуальные компоненты и значения, распределенные между ними
        /// </summary>
        public override void ClearData()
        {
            _selectedItem = null;
            base.ClearData();
        }

        protected override void SelectEntity()
        {
            base.SelectEntity();

            var form = ralraRex.MetaData.Client.AppManager.GetPluginView("PRODUCER");
            // Single mode limits the dialog to one row, which matches the single DataRowItem this
            // control holds.
            form.SelectMode = ESelectMode.Single;
            form.ShowDialog();
            // Returning here means a cancelled dialog raises no ValueChanged notification.
            if (!form.SelectResult)
                return;

            if (_selectedItem == null)
                _selectedItem = new DataRowItem(form.Grid(0), form.Grid(0).SelectedRow());

            ValueChanged();
        }
    }
}
