/*
 * Opens the contractor dictionary plugin form to pick one contractor and keeps the result in
 * SelectedItem. Callers set the Id, group, name, filter text and contract fields, call ShowPlugin,
 * then read SelectedItem. Dispose releases the plugin view taken in the constructor, so one
 * instance serves one pick, typically inside a using block. ShowPlugin first pushes the filters
 * into grid 0 and refreshes it. If exactly one row matches, that row is taken without showing the
 * form; otherwise the group and name filter are preset and the form is shown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Client.Component;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client.DictionaryControl
{
    /// <summary>
    /// Обертка для вызова справочника контрагентов
    /// </summary>
    public class ContractorWrapper : IDisposable
    {
        #region Properties

        private long _idContractorGroup;

        private long _idContractor;

        private string _contractorName;

        private string _filterText;

        public long IdContractorGroup
        {
            get { return _idContractorGroup; }
            set { _idContractorGroup = value; }
        }

        public long IdContractor
        {
            get { return _idContractor; }
            set { _idContractor = value; }
        }

        public string ContractorName
        {
            get { return _contractorName; }
            set { _contractorName = value; }
        }

        public string FilterText
        {
            get { return _filterText; }
            set { _filterText = value; }
        }

        public string ContractType { get; set; }

        public DateTime ContractDate { get; set; }
        #endregion

        protected DataRowItem _selectedItem;

        public DataRowItem SelectedItem
        {
            get { return _selectedItem; }
        }

        private string _pluginMnemocode = "CONTRACTOR";
        protected PluginFormView pfv;

        public ContractorWrapper()
        {
            // The view is fetched once here and reused by ShowPlugin; the wrapper owns it and
            // disposes it in Dispose.
            pfv = AppManager.GetPluginView(_pluginMnemocode);
        }

        public bool ShowPlugin(ESelectMode eSelectMode)
        {
            if (!String.IsNullOrEmpty(_pluginMnemocode))
            {
                pfv.SelectMode = eSelectMode;
                // Zero means no contractor is preset; a nonzero Id narrows grid 0 to that one
                // contractor through the @ID_CONTRACTOR filter.
                if (_idContractor != 0)
                {
                    ArrayList af = new ArrayList();
                    af.Add(_idContractor);
                    pfv.Grid(0).SetFilterValues("@ID_CONTRACTOR", af);
                }

                if (!String.IsNullOrEmpty(_filterText))
                {
                    // The text is wrapped in percent signs, so "abc" is sent as "%abc%".
                    pfv.Grid(0).SetParameterValue("@FILTER_TEXT", "%" + _filterText + "%");
                }

                // ContractDate is sent only together with a non-blank ContractType; on its own it
                // is never passed to the grid.
                if (!String.IsNullOrWhiteSpace(ContractType))
                {
                    pfv.Grid(0).SetParameterValue("@ContractType", ContractType);
                    pfv.Grid(0).SetParameterValue("@ContractDate", ContractDate);
                }

                pfv.StartPosition = FormStartPosition.CenterParent;

                pfv.Grid(0).RefreshData();
                if (pfv.Grid(0).DataSource.Rows != null)
                {
                    var rows = pfv.Grid(0).DataSource.Rows;

                    // With exactly one matching row the pick is made silently and true is returned
                    // without showing the form; zero or several rows fall through to the
                    // interactive path.
                    if (rows.Count == 1)
                    {
                        var row = rows[0];
                        _selectedItem = new DataRowItem(pfv.Grid(0).RowId(row), pfv.Grid(0).RowGuid(row), pfv.Grid(0).RowCode(row), pfv.Grid(0).RowText(row));
                        return true;
                    }
                }

                // Передаем фильтр в ContractorGroupPanel
                var contractorGroupPanel =
                    pfv.FindControl(typeof(ContractorGroupPanel)) as ContractorGroupPanel;

                if (contractorGroupPanel != null && _idContractorGroup != 0)
                {
                    // Only the direct children of the first root node are searched; if no node's
                    // CatalogItem Id matches, the tree selection is left as it is.
                    foreach (TreeNode node in contractorGroupPanel.TreeView.Nodes[0].Nodes)
                    {
                        var tag = node.Tag as CatalogItem;
                        if (tag != null && tag.Id == _idContractorGroup)
                        {
                            contractorGroupPanel.TreeView.SelectedNode = node;
                            break;
                        }
                    }
                }

                var cfc = pfv.FindControl(typeof(ralraRex.Dictionary.Client.Contractor.ContactorFilterComponent)) as ralraRex.Dictionary.Client.Contractor.ContactorFilterComponent;
                if (cfc != null)
                {
                    // The contractor name, not FilterText, is what reaches the form's filter
                    // component.
                    cfc.Filter = _contractorName;
                }

                pfv.Show(eSelectMode);
                // SelectedItem is replaced only when the form reports a selection and a row is
                // selected; otherwise the previous value stays.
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
