/*
 * Opens the tax type dictionary plugin form to pick one tax type and keeps the pick in
 * SelectedItem. The flow matches the other wrappers: the Id and text filters go to grid 0, and a
 * single matching row is taken without showing the form. Otherwise the form is shown and its
 * selected row is read. There is no group or name panel to preset here, and the display text comes
 * from the row's NAME column.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client.DictionaryControl
{
    /// <summary>
    /// Обертка для вызова справочника ставок НДС
    /// </summary>
    public class TaxTypeWrapper : IDisposable
    {
        #region Properties

        private long _idTaxType;

        private string _taxTypeName;

        private string _filterText;

        public long IdTaxType
        {
            get { return _idTaxType; }
            set { _idTaxType = value; }
        }

        public string TaxTypeName
        {
            get { return _taxTypeName; }
            set { _taxTypeName = value; }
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

        private string _pluginMnemocode = "TAX_TYPE";
        protected PluginFormView pfv;

        public TaxTypeWrapper()
        {
            pfv = AppManager.GetPluginView(_pluginMnemocode);
        }

        public bool ShowPlugin(ESelectMode eSelectMode)
        {
            if (!String.IsNullOrEmpty(_pluginMnemocode))
            {
                pfv.SelectMode = eSelectMode;
                // Zero means no preset; a nonzero IdTaxType filters grid 0 by @ID_TAX_TYPE.
                if (_idTaxType != 0)
                {
                    ArrayList af = new ArrayList();
                    af.Add(_idTaxType);
                    pfv.Grid(0).SetFilterValues("@ID_TAX_TYPE", af);
                }

                if (!String.IsNullOrEmpty(_filterText))
                {
                    // Wrapped in percent signs, so "10" is sent as "%10%".
                    pfv.Grid(0).SetParameterValue("@FILTER_TEXT", "%" + _filterText + "%");
                }

                pfv.StartPosition = FormStartPosition.CenterParent;

                pfv.Grid(0).RefreshData();
                if (pfv.Grid(0).DataSource.Rows != null)
                {
                    var rows = pfv.Grid(0).DataSource.Rows;

                    if (rows.Count == 1)
                    {
                        var row = rows[0];
                        // The text is read straight from the NAME column of the row, where the
                        // other wrappers use the grid's RowText.
                        _selectedItem = new DataRowItem(pfv.Grid(0).RowId(row), pfv.Grid(0).RowGuid(row), pfv.Grid(0).RowCode(row), (string)row["NAME"]);
                        return true;
                    }
                }

                pfv.Show(eSelectMode);
                // SelectedItem changes only when the form reports a selection and a row is
                // selected.
                if (pfv.SelectResult)
                {
                    var row = pfv.Grid(0).SelectedRow();
                    if (row != null)
                    {
                        _selectedItem = new DataRowItem(pfv.Grid(0).RowId(row), pfv.Grid(0).RowGuid(row), pfv.Grid(0).RowCode(row), (string)row["NAME"]);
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
