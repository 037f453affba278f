/*
 * Filter panel for a plugin form: the user picks a supplier and types a price list name, and the
 * panel turns those two inputs into a filter string for the form's data source. Initialize stores
 * the host form. The supplier-change and key handlers call back into that form to refresh it or
 * move focus to its first grid. The host reads GetValues to get the current filter.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;


namespace ralraRex.Client.Core.Controls
{
    public partial class PriceListPluginComponent : UserControl, IPluginComponent, IDataSourceFilterValues
    {
        public PriceListPluginComponent()
        {
            InitializeComponent();
        }

        //Наименование
        public String PriceListName
        {
            set {tePriceListName.Text = value; }
            get { return tePriceListName.Text; }
        }

        //выбор поставщика
        public ralraRex.Dictionary.Client.DictionaryControl.ucContractorSelect contractorSelectControl
        {
            get { return contractorSelect; }
        }


        //ID поставщика
        public Int64 IdContractor
        {
            set { this.contractorSelect.IdContractor = value; }
            get { return this.contractorSelect.IdContractor; }
        }

        #region IPluginComponent Members

        /// <summary>
        /// Empty body, so a refresh request has no effect on this panel.
        /// </summary>
        public void RefreshData()
        {
        }

        private MetaComponent metaComponent;
        private IPluginForm pluginForm;

        /// <summary>
        /// Must run before any handler fires, because the supplier and key handlers call pluginForm
        /// without a null check.
        /// </summary>
        public void Initialize(IPluginForm pluginForm, MetaComponent metaComponent)
        {
            this.metaComponent = metaComponent;
            this.pluginForm = pluginForm;
        }

        public void EditParameters(MetaComponent metaComponent)
        {
        }

        public Control Control
        {
            get { return this; }
        }

        public MetaComponent MetaComponent
        {
            get { return metaComponent; }
        }
        #endregion
        /// <summary>
        /// Any supplier change refreshes the host form at once, so results follow the selection
        /// without pressing Enter.
        /// </summary>
        private void contractorSelect_OnValueChanged(object sender, EventArgs e)
        {
            pluginForm.RefreshForm();
        }

        #region IDataSourceFilterValues Members

        /// <summary>
        /// Builds at most one string and joins each set condition with AND. Supplier id 0 plus an
        /// empty name gives an empty list. Example: supplier 5 and name O'Neil give "
        /// PRICE_LIST.ID_CONTRACTOR=5  AND PRICE_LIST_NAME LIKE 'O''Neil%' ".
        /// </summary>
        public ArrayList GetValues(MetaFilter metaFilter)
        {
            ArrayList arrayList = new ArrayList();
            string filterString = string.Empty;
            string filterFormat = " {0} ";
            string conditionFormat = " AND {0} ";

            if (contractorSelect.IdContractor != 0)
            {
                // The first condition uses the plain format and later ones are prefixed with AND;
                // the next Format fills the {0} placeholder.
                filterString += string.IsNullOrEmpty(filterString) ? filterFormat : conditionFormat;
                filterString = string.Format(filterString, string.Format("PRICE_LIST.ID_CONTRACTOR={0}", contractorSelect.IdContractor));
            }

            if (!string.IsNullOrEmpty(tePriceListName.Text))
            {
                filterString += string.IsNullOrEmpty(filterString) ? filterFormat : conditionFormat;
                // Quotes in the name are doubled so they stay inside the SQL literal, and the
                // trailing % matches names that start with the typed text.
                filterString = string.Format(filterString, string.Format("PRICE_LIST_NAME LIKE '{0}%'", tePriceListName.Text.Replace("'", "''")));
            }

            if (!string.IsNullOrEmpty(filterString))
            {
                arrayList.Add(filterString);
            }

            return arrayList;
        }

        #endregion

        private void tePriceListName_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter is marked handled so the text box does not process it further, then the form
            // is refreshed with the new name.
            if (e.KeyData == Keys.Return)
            {
                e.Handled = true;
                pluginForm.RefreshForm();
            }

            // Down arrow hands focus to the host's grid 0 so the user can move from the filter
            // into the results.
            if (e.KeyData == Keys.Down)
            {
                pluginForm.Grid(0).Activate();
            }
        }

        /// <summary>
        /// Same Down-arrow behaviour as the name box, for the supplier selector.
        /// </summary>
        private void contractorSelect_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Down)
            {
                pluginForm.Grid(0).Activate();
            }
        }

        public bool UseMinDate
        {
            get { return false; }
        }
    }
}
