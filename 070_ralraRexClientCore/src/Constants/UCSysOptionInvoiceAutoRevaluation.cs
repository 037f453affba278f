/*
 * A settings editor that loads one system option's XML value into checkboxes, a price-mode combo,
 * multi-select lists and numeric boxes, and writes the edited state back as XML. Object2Control
 * parses SYS_OPTION.VALUE into an InvoiceAutoRevaluation object and pushes each field into its
 * control. Control2Object builds a fresh object from the controls and serializes it into VALUE.
 * Every checkbox and combo change handler calls SetControlsState, which recomputes which inputs
 * are enabled from the master checkbox, each section's checkbox and the chosen price mode.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ralraRex.BusinessObjects;
using ralraRex.CommonEx.Controls;
using ralraRex.MetaData;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Server;

namespace ralraRex.Client.Core.Constants
{
    public partial class UCSysOptionInvoiceAutoRevaluation : UserControl, ISysOptionEditor
    {
        #region Types

        /// <summary>
        /// Price basis saved under USE_PRICE; the EnumDescription texts are what the combo shows,
        /// and choosing Average swaps which numeric inputs are editable in SetControlsState.
        /// </summary>
        private enum InvoiceAutorevaluationPrice
        {
            [EnumDescription("По цене текущего прихода")] Current,
            [EnumDescription("По максимальной цене")] Max,
            [EnumDescription("По средней цене остатков")] Average
        }

        /// <summary>
        /// Settings object mapped to XML by ObjectXmlSerializer, each property to the element named
        /// in its XmlProperty attribute; stored VALUE strings depend on these names. The list
        /// properties have only getters over readonly fields, so they are filled in place with
        /// Clear and Add.
        /// </summary>
        private class InvoiceAutoRevaluation
        {
            [XmlProperty("ENABLED")]
            public bool Enabled { get; set; }

            [XmlProperty("USE_EXCLUDE_GROUP")]
            public bool UseExcludeGroup { get; set; }

            [XmlProperty("EXCLUDE_GROUP")]
            public List<DataRowItem> ExcludeGoodsGroups { get { return _excludeGoodsGroups; } }

            private readonly List<DataRowItem> _excludeGoodsGroups = new List<DataRowItem>();

            [XmlProperty("USE_STORE")]
            public bool UseStore { get; set; }

            [XmlProperty("STORE")]
            public List<DataRowItem> Stores { get { return _stores; } }

            private readonly List<DataRowItem> _stores = new List<DataRowItem>();

            [XmlProperty("USE_PRICE")]
            public InvoiceAutorevaluationPrice UsePrice { get; set; }

            [XmlProperty("USE_STABILITY_VARIATION")]
            public bool UseStabilityVariation { get; set; }

            [XmlProperty("STABILITY_VARIATION_MIN")]
            public decimal StabilityValiarionMin { get; set; }

            [XmlProperty("STABILITY_VARIATION_MAX")]
            public decimal StabilityValiarionMax { get; set; }

            [XmlProperty("USE_EXCLUDE_GOODS_CLASSIFIER")]
            public bool UseExcludeGoodsClassifier { get; set; }

            [XmlProperty("EXCLUDE_CLASSIFIER")]
            public List<DataRowItem> ExludeGoodsClassifier { get { return _exludeGoodsClassifier; } }

            private readonly List<DataRowItem> _exludeGoodsClassifier = new List<DataRowItem>();

            [XmlProperty("USE_EXCLUDE_GOODS")]
            public bool UseExcludeGoods { get; set; }

            [XmlProperty("EXCLUDE_GOODS")]
            public List<DataRowItem> ExludeGoods { get { return _exludeGoods; } }

            private readonly List<DataRowItem> _exludeGoods = new List<DataRowItem>();

            [XmlProperty("USE_GOODS_VED")]
            public bool UseGoodsVED { get; set; }

            [XmlProperty("USE_USEFUL_TIME")]
            public bool UseUsefulTime { get; set; }

            /// <summary>
            /// Kept as int although the numeric box holds a decimal, so saving goes through an
            /// explicit cast.
            /// </summary>
            [XmlProperty("USEFUL_DAY")]
            public int UsefulDay { get; set; }


            [XmlProperty("RANGE_VALUE_FIRST")]
            public decimal RangeValueFirst { get; set; }
            [XmlProperty("RANGE_VALUE_SECOND")]
            public decimal RangeValueSecond { get; set; }
        }


        #endregion

        #region ctor

        public UCSysOptionInvoiceAutoRevaluation()
        {
            InitializeComponent();
            // Has to follow InitializeComponent, since cbUsePrice is only created there; it fills
            // the combo with the enum's members.
            cbUsePrice.AddItems<InvoiceAutorevaluationPrice>();
        }

        #endregion

        #region ISysOptionEditor members

        public UserControl Control { get { return this; } }

        /// <summary>
        /// Returns null for every control state, so no combination of values is rejected here.
        /// </summary>
        public Exception ValidateValues()
        {
            return null;
        }

        public void Control2Object(SYS_OPTION item)
        {
            // A new object is built each time, so nothing from a previous load carries over; with
            // no combo selection the nullable result falls back to Current.
            var inv = new InvoiceAutoRevaluation
            {
                Enabled = chkEnabled.Checked,
                UsePrice = cbUsePrice.GetSelectedItem<InvoiceAutorevaluationPrice>() ?? InvoiceAutorevaluationPrice.Current
            };

            // The lists are copied item by item because their properties have no setter; the items
            // are saved even when the section's checkbox is off, so the selection survives being
            // switched off and on.
            inv.Stores.Clear();
            foreach (var item1 in mpsStores.Items)
                inv.Stores.Add(item1);
            inv.UseStore = chkStore.Checked;

            inv.ExcludeGoodsGroups.Clear();
            foreach (var item1 in mpsExludeGroups.Items)
                inv.ExcludeGoodsGroups.Add(item1);
            inv.UseExcludeGroup = chkGroup.Checked;

            inv.ExludeGoodsClassifier.Clear();
            foreach (var item1 in mpsExludeClassifier.Items)
                inv.ExludeGoodsClassifier.Add(item1);
            inv.UseExcludeGoodsClassifier = chkClassifier.Checked;

            inv.ExludeGoods.Clear();
            foreach (var item1 in mpsExludeGoods.Items)
                inv.ExludeGoods.Add(item1);
            inv.UseExcludeGoods = chkGoods.Checked;

            inv.UseUsefulTime = chkUsefulTime.Checked;
            // The (int) cast on a decimal truncates toward zero, and throws OverflowException for
            // values outside the int range.
            inv.UsefulDay = (int)nbUsefulDay.Value;

            inv.UseGoodsVED = chkVED.Checked;

            inv.UseStabilityVariation = chkStabVar.Checked;
            inv.StabilityValiarionMin = nbStabVarMin.Value;
            inv.StabilityValiarionMax = nbStabVarMax.Value;

            inv.RangeValueFirst = nbRangeValFirst.Value;
            inv.RangeValueSecond = nbRangeValSecond.Value;

            // The serialized document's inner XML replaces the whole previous VALUE.
            item.VALUE = ObjectXmlSerializer.ToXml(inv).InnerXml;
        }

        public void Object2Control(SYS_OPTION item)
        {
            var xmlValues = new System.Xml.XmlDocument();
            InvoiceAutoRevaluation inv;
            try
            {
                // Any failure while loading or deserializing falls to the catch, which uses
                // defaults: all flags false, empty lists, zero numbers and the enum's zero member,
                // Current.
                xmlValues.LoadXml(item.VALUE);
                inv = (InvoiceAutoRevaluation)ObjectXmlSerializer.FromXml(xmlValues, typeof(InvoiceAutoRevaluation));
            }
            catch (Exception)
            {
                inv = new InvoiceAutoRevaluation();
            }
            chkEnabled.Checked = inv.Enabled;
            // Assigning these values raises the change handlers, and each one recomputes the whole
            // enabled state, so the controls end up consistent with what was loaded.
            cbUsePrice.SelectedItem = inv.UsePrice;

            // Cleared first so that loading twice does not append a second copy of the rows.
            mpsStores.Clear();
            foreach (var item1 in inv.Stores)
                mpsStores.AddRowItem(item1);
            chkStore.Checked = inv.UseStore;

            mpsExludeGroups.Clear();
            foreach (var item1 in inv.ExcludeGoodsGroups)
                mpsExludeGroups.AddRowItem(item1);
            chkGroup.Checked = inv.UseExcludeGroup;

            mpsExludeClassifier.Clear();
            foreach (var item1 in inv.ExludeGoodsClassifier)
                mpsExludeClassifier.AddRowItem(item1);
            chkClassifier.Checked = inv.UseExcludeGoodsClassifier;

            mpsExludeGoods.Clear();
            foreach (var item1 in inv.ExludeGoods)
                mpsExludeGoods.AddRowItem(item1);
            chkGoods.Checked = inv.UseExcludeGoods;

            chkUsefulTime.Checked = inv.UseUsefulTime;
            nbUsefulDay.Value = inv.UsefulDay;
            chkVED.Checked = inv.UseGoodsVED;
            chkStabVar.Checked = inv.UseStabilityVariation;
            nbStabVarMin.Value = inv.StabilityValiarionMin;
            nbStabVarMax.Value = inv.StabilityValiarionMax;

            nbRangeValFirst.Value = inv.RangeValueFirst;
            nbRangeValSecond.Value = inv.RangeValueSecond;
        }

        #endregion

        /// <summary>
        /// This and the other change handlers below only delegate, so all enable rules live in
        /// SetControlsState.
        /// </summary>
        private void chkEnabled_CheckedChanged(object sender, EventArgs e)
        {
            SetControlsState();
        }

        /// <summary>
        /// Recomputes every enabled flag from current values rather than toggling, so the call
        /// order of handlers does not matter. A list or number box is editable only when the master
        /// checkbox and its own checkbox are both checked; for example, master on and chkStore off
        /// leaves chkStore editable but mpsStores disabled. Disabling keeps a control's value, and
        /// Control2Object still saves it.
        /// </summary>
        private void SetControlsState()
        {
            cbUsePrice.Enabled = chkEnabled.Checked;

            chkStore.Enabled = chkEnabled.Checked;
            mpsStores.Enabled = chkEnabled.Checked && chkStore.Checked;

            chkGroup.Enabled = chkEnabled.Checked;
            mpsExludeGroups.Enabled = chkEnabled.Checked && chkGroup.Checked;

            chkClassifier.Enabled = chkEnabled.Checked;
            mpsExludeClassifier.Enabled = chkEnabled.Checked && chkClassifier.Checked;

            chkGoods.Enabled = chkEnabled.Checked;
            mpsExludeGoods.Enabled = chkEnabled.Checked && chkGoods.Checked;

            chkUsefulTime.Enabled = chkEnabled.Checked;
            nbUsefulDay.Enabled = chkEnabled.Checked && chkUsefulTime.Checked;

            chkVED.Enabled = chkEnabled.Checked;

            // In Average mode the two range values are editable and the stability corridor,
            // including its checkbox, is locked whatever chkStabVar holds; any other mode does the
            // opposite. With the master checkbox off both branches disable all of these.
            if (cbUsePrice.GetSelectedItem<InvoiceAutorevaluationPrice>() == InvoiceAutorevaluationPrice.Average)
            {
                nbRangeValFirst.Enabled = chkEnabled.Checked;
                nbRangeValSecond.Enabled = chkEnabled.Checked;

                nbStabVarMax.Enabled = false;
                nbStabVarMin.Enabled = false;
                chkStabVar.Enabled = false;
            }
            else
            {
                nbRangeValFirst.Enabled = false;
                nbRangeValSecond.Enabled = false;


                nbStabVarMax.Enabled = chkEnabled.Checked && chkStabVar.Checked;
                nbStabVarMin.Enabled = chkEnabled.Checked && chkStabVar.Checked;
                chkStabVar.Enabled = chkEnabled.Checked;
            }

        }

        private void chkStabVar_CheckedChanged(object sender, EventArgs e)
        {
            SetControlsState();
        }

        private void chkUsefulTime_CheckedChanged(object sender, EventArgs e)
        {
            SetControlsState();
        }

        private void chkStore_CheckedChanged(object sender, EventArgs e)
        {
            SetControlsState();
        }

        private void chkGroup_CheckedChanged(object sender, EventArgs e)
        {
            SetControlsState();
        }

        private void chkClassifier_CheckedChanged(object sender, EventArgs e)
        {
            SetControlsState();
        }

        private void chkGoods_CheckedChanged(object sender, EventArgs e)
        {
            SetControlsState();
        }

        private void cbUsePrice_SelectedValueChanged(object sender, EventArgs e)
        {
            SetControlsState();
        }
    }
}
