/*
 * Filter panel for price-list goods codes. A contractor selector, a price-list selector and a
 * producer selector, plus goods code and goods name boxes, feed GetValues, which turns the filled
 * fields into one SQL-style condition string for the host plugin form. Initialize stores that
 * plugin form. The event handlers call its RefreshForm when a selector changes, when a text box is
 * validated or when Enter is pressed, so the form re-reads the filter. Pressing Down in any of
 * these fields activates the plugin's grid at index 0.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ralraRex.CommonEx;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Client.Core.Controls
{
    /// <summary>
    /// Компонент 
    /// </summary>
    public partial class PriceListGoodsCodePluginComponent : System.Windows.Forms.UserControl, IPluginComponent, IDataSourceFilterValues
    {
        /// <summary>
        /// Set by Initialize. Every handler below dereferences it, so Initialize must run before
        /// the user can edit the fields.
        /// </summary>
        private IPluginForm plugin;
        private MetaComponent metaComponent;

        public ralraRex.Dictionary.Client.DictionaryControl.ucContractorSelect ContractorSelect
        {
            get { return this.contractorSelect; }
        }

        public UCPriceListSelectControl PriceListSelect
        {
            get { return this.priceListSelect; }
        }

        /// <summary>
        /// Only the contractor selector is toggled; the price-list and producer selectors stay
        /// enabled.
        /// </summary>
        public bool ContractorEnabled
        {
            get { return this.ContractorSelect.Enabled; }
            set { this.ContractorSelect.Enabled = value; }
        }

        public string GoodsCode
        {
            get { return this.teGoodsCode.Text; }
            set { this.teGoodsCode.Text = value; }
        }

        public string GoodsName
        {
            get { return this.teGoodsName.Text; }
            set { this.teGoodsName.Text = value; }
        }

        public UCProducerSelectControl ProducerSelect
        {
            get { return this.producerSelect; }
        }

        public PriceListGoodsCodePluginComponent()
        {
            InitializeComponent();            
        }

        #region IPluginComponent implementation

        public void RefreshData()
        {
        }
        public void Initialize(IPluginForm pluginForm, ralraRex.MetaData.Core.MetaComponent metaComponent)
        {
            this.plugin = pluginForm;
            this.metaComponent = metaComponent;
        }
        public void EditParameters(MetaComponent metaComponent)
        {
        }
        public System.Windows.Forms.Control Control
        {
            get { return this; }
        }
        public MetaComponent MetaComponent
        {
            get { return this.metaComponent; }
        }
        #endregion

        #region IDataSourceFilterValues Members
        /// <summary>
        /// Each filled field adds one condition: the first is wrapped as " {0} " and later ones as
        /// " AND {0} ". The whole text is returned as a single element, or the list is empty when
        /// nothing is set. Example: contractor 5 and code A'B give " ID_CONTRACTOR=5  AND
        /// GOODS_CODE LIKE 'A''B%' ". The metaFilter argument is not read.
        /// </summary>
        public ArrayList GetValues(MetaFilter metaFilter)
        {
            ArrayList result = new ArrayList();
            string filter = string.Empty;
            string firstFormatExpression = " {0} ";
            string nextFormatExpression = " AND {0} ";
            // An id of 0 means no contractor is chosen, so no condition is added.
            if (this.contractorSelect.IdContractor != 0)
            {
                filter += String.IsNullOrEmpty(filter) ? firstFormatExpression : nextFormatExpression;
                filter = String.Format(filter, String.Format("ID_CONTRACTOR={0}", contractorSelect.IdContractor));
            }

            if (this.priceListSelect.SelectedItem != null && this.priceListSelect.SelectedItem.Id != 0)
            {
                filter += String.IsNullOrEmpty(filter) ? firstFormatExpression : nextFormatExpression;
                filter = String.Format(filter, String.Format("ID_PRICE_LIST={0}", priceListSelect.SelectedItem.Id));
            }

            // Text fields match by prefix, because the typed text is followed by the % wildcard.
            if (!string.IsNullOrEmpty(this.teGoodsCode.Text))
            {
                filter += String.IsNullOrEmpty(filter) ? firstFormatExpression : nextFormatExpression;
                filter = String.Format(filter, String.Format("GOODS_CODE LIKE '{0}%'", EscapeLiteral(this.teGoodsCode.Text)));
            }

            if (!string.IsNullOrEmpty(this.teGoodsName.Text))
            {
                filter += String.Format(String.IsNullOrEmpty(filter) ? firstFormatExpression : nextFormatExpression, String.Format("GOODS_NAME LIKE '{0}%'", EscapeLiteral(this.teGoodsName.Text)));
            }

            // The producer is matched by the trimmed display text of the selected item, not by its
            // id.
            if (this.producerSelect.SelectedItem != null && !String.IsNullOrEmpty(this.producerSelect.SelectedItem.Text))
            {
                filter += String.Format(String.IsNullOrEmpty(filter) ? firstFormatExpression : nextFormatExpression, String.Format("PRODUCER_NAME LIKE '{0}%'", EscapeLiteral(this.producerSelect.SelectedItem.Text.Trim())));

            }
            if (!string.IsNullOrEmpty(filter))
                result.Add(filter);

            return result;
        }

        /// <summary>
        /// Doubling each single quote keeps the value inside the quoted literal; for example,
        /// O'Neil becomes O''Neil.
        /// </summary>
        private static string EscapeLiteral(string value)
        {
            return value.Replace("'", "''");
        }
        #endregion

        /// <summary>
        /// Shared by all three selectors. The contractor id is pushed into the price-list selector
        /// so its choices follow the current contractor, and then the form is refreshed with the
        /// new filter.
        /// </summary>
        private void contractorSelect_OnValueChanged(object sender, EventArgs e)
        {
            priceListSelect.IdContractor = contractorSelect.IdContractor;
            this.plugin.RefreshForm();
        }

        /// <summary>
        /// Shared by the goods code and goods name boxes.
        /// </summary>
        private void teGoodsCode_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyData == System.Windows.Forms.Keys.Enter)
            {
                // Marking Enter as handled stops the text box from processing the key further
                // before the refresh.
                e.Handled = true;
                this.plugin.RefreshForm();
            }
            // Переход в грид
            if (e.KeyData == System.Windows.Forms.Keys.Down)
            {
                this.plugin.Grid(0).Activate();
            }
        }

        /// <summary>
        /// Also wired to the goods name box, so moving focus out of either box after validation
        /// refreshes the form.
        /// </summary>
        private void teGoodsCode_Validated(object sender, EventArgs e)
        {
            this.plugin.RefreshForm();
        }

        private void contractorSelect_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Переход в грид
            if (e.KeyData == System.Windows.Forms.Keys.Down)
            {
                this.plugin.Grid(0).Activate();
            }
        }


        /// <summary>
        /// Always false for this component.
        /// </summary>
        public bool UseMinDate
        {
            get { return false; }
        }
    }
}
