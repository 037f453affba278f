/*
 * Opens the producer dictionary plugin form to pick one producer, following the same flow as the
 * contractor and tax type wrappers. Preset filters go into grid 0 and the grid is refreshed. A
 * single matching row is taken without showing the form; otherwise the form is shown and its
 * selected row becomes SelectedItem. The plugin view is obtained in the constructor and released
 * by Dispose.
 */
using System;
using System.Collections.Generic;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.MetaData.Client.Component;
using ralraRex.MetaData.Server;
using ralraRex.CommonEx.Controls;
using System.Windows.Forms;
using System.Collections;

namespace ralraRex.Dictionary.Client.DictionaryControl
{
    public class ProducerWrapper : IDisposable
    {
        #region Properties

        private long _idProducer;

        private string _producerName;

        private string _filterText;

        public long IdProducer
        {
            get { return _idProducer; }
            set { _idProducer = value; }
        }

        public string ProducerName
        {
            get { return _producerName; }
            set { _producerName = value; }
        }

        public string FilterText
        {
            get { return _filterText; }
            set { _filterText = value; }
        }
        #endregion

        protected DataRowItem _selectedItem;

        public DataRowItem SelectedItem
        {
            get { return _selectedItem; }
        }

        private string _pluginMnemocode = "PRODUCER";
        protected PluginFormView pfv;

        public ProducerWrapper()
        {
            pfv = AppManager.GetPluginView(_pluginMnemocode);
        }

        public bool ShowPlugin(ESelectMode eSelectMode)
        {
            if (!String.IsNullOrEmpty(_pluginMnemocode))
            {
                pfv.SelectMode = eSelectMode;
                // A nonzero IdProducer restricts grid 0 to that producer via @ID_PRODUCER; zero
                // applies no Id filter.
                if (_idProducer != 0)
                {
                    ArrayList af = new ArrayList();
                    af.Add(_idProducer);
                    pfv.Grid(0).SetFilterValues("@ID_PRODUCER", af);
                }
                
                if (!String.IsNullOrEmpty(_filterText))
                {
                    // Unlike the contractor and tax type wrappers, the filter text is passed as
                    // is, without surrounding percent signs.
                    pfv.Grid(0).SetParameterValue("@FILTER_TEXT", _filterText);
                }

                pfv.StartPosition = FormStartPosition.CenterParent;

                pfv.Grid(0).RefreshData();
                if (pfv.Grid(0).DataSource.Rows != null)
                {
                    var rows = pfv.Grid(0).DataSource.Rows;

                    // Exactly one row ends the call with true and that row as SelectedItem; the
                    // form is not opened in that case.
                    if (rows.Count == 1)
                    {
                        var row = rows[0];
                        _selectedItem = new DataRowItem(pfv.Grid(0).RowId(row), pfv.Grid(0).RowGuid(row), pfv.Grid(0).RowCode(row), pfv.Grid(0).RowText(row));
                        return true;
                    }
                }

                // Передаем фильтр в ProducerPluginPanel
                var componentPanel =
                    pfv.FindControl(typeof(ProducerPluginPanel)) as ProducerPluginPanel;

                if (componentPanel != null)
                {
                    // FilterText is also handed to the producer panel's Filter before showing, so
                    // the form opens with the same text; if the panel is not found this step is
                    // skipped.
                    componentPanel.Filter = _filterText;
                }

                pfv.Show(eSelectMode);
                // If the form reports no selection, SelectedItem keeps its previous value.
                if (pfv.SelectResult)
                {
                    var row = pfv.Grid(0).SelectedRow();
                    if (row != null)
                    {
                        _selectedItem = new DataRowItem(pfv.Grid(0).RowId(row), pfv.Grid(0).RowGuid(row), pfv.Grid(0).RowCode(row), pfv.Grid(0).RowText(row));
                    }
                }
            }
            return pfv.SelectResult;
        }

        public void Dispose()
        {
            pfv.Dispose();
        }
    }
}
