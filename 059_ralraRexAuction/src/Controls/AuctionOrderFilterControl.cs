/*
 * Builds the auction order filter bar: a date period and two dictionary pickers, one for the
 * supplier and one for the substance. Their values are packed into an AuctionOrderFilter, which
 * GetValues hands to the data source as XML. Editing the period or either picker asks the host
 * plugin form to refresh. The values are saved to the registry under keys prefixed with the
 * filter's Name. They are read back in the constructor and written when the host form closes while
 * SaveSettingsOnClose is true.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ralraRex.CommonEx.Controls;
using ralraRex.MetaData.Controls;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;

namespace ralraRex.Auction.Controls
{
    public class AuctionOrderFilterControl : UserControl, IDataSourceFilterValues, IPluginComponent
    {
        private IPluginForm _pluginForm;
        private MetaComponent _metaComponent;
        private IContainer components;
        private Label label3;
        private UCSmartPeriod ucPeriod;
        private Label label2;
        private MetaPluginDictionarySelectControl editSupplier;
        private MetaPluginDictionarySelectControl editSubstance;
        private Label ralraRexLabel6;
        public bool SaveSettingsOnClose { get; set; }

        public AuctionOrderFilterControl()
        {
            InitializeComponent();
            SaveSettingsOnClose = true;
            // LoadSettings must follow InitializeComponent because it writes into the child
            // controls. Loading can fire ValueChanged, but RefreshPlugin ignores it because no
            // host form is linked yet.
            LoadSettings();
        }

        void PluginClosed(object sender, EventArgs e)
        {
            if (SaveSettingsOnClose)
            {
                SaveSettings();
            }
        }

        public void RefreshData()
        {
        }

        public void Initialize(IPluginForm pluginForm, MetaComponent metaComponent)
        {
            // A null host leaves _pluginForm null and subscribes to nothing. A non-null host that
            // is not a PluginFormView makes this cast throw InvalidCastException.
            _pluginForm = (PluginFormView)pluginForm;
            _metaComponent = metaComponent;
            if (_pluginForm is PluginFormView)
                (_pluginForm as PluginFormView).Closed += PluginClosed;

            ucPeriod.CheckMinDate(pluginForm.MetaPlugin.Mnemocode);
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
            get { return _metaComponent; }
        }

        public bool UseMinDate
        {
            get { return true; }
        }

        public AuctionOrderFilter Filter
        {
            get
            {
                // Each read builds a fresh filter from the controls, so changing the returned
                // object does not change the controls.
                return new AuctionOrderFilter(
                    ucPeriod.DateFrom,
                    ucPeriod.DateTo,
                    editSupplier.Id,
                    editSubstance.Id);
            }
            set
            {
                ucPeriod.DateFrom = value.DATE_FROM;
                ucPeriod.DateTo = value.DATE_TO;
                editSupplier.Id = value.ID_SUPPLIER;
                editSubstance.Id = value.ID_SUBSTANCE;
            }
        }

        public AuctionOrderLockedFilters LockedFilters
        {
            get
            {
                // A disabled picker counts as locked. For example, if only the supplier picker is
                // disabled, the result is Supplier; setting None enables both pickers.
                AuctionOrderLockedFilters result = AuctionOrderLockedFilters.None;
                if (!editSupplier.Enabled) result |= AuctionOrderLockedFilters.Supplier;
                if (!editSubstance.Enabled) result |= AuctionOrderLockedFilters.Substance;
                return result;
            }
            set
            {
                editSupplier.Enabled = !value.HasFlag(AuctionOrderLockedFilters.Supplier);
                editSubstance.Enabled = !value.HasFlag(AuctionOrderLockedFilters.Substance);
            }
        }

        public ArrayList GetValues(MetaFilter metaFilter)
        {
            // The list always holds one item, the XML of the current filter; metaFilter is not
            // read.
            return new ArrayList() { Filter.ToXML() };
        }

        public void RefreshPlugin()
        {
            // Skips the refresh before Initialize has linked a host form.
            if (_pluginForm == null)
                return;

            (_pluginForm as PluginFormView).RefreshForm(false);
        }

        private void OnTextKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Enter)
            {
                // Suppressing the key press keeps Enter from going on as a KeyPress after the
                // refresh has been requested.
                e.SuppressKeyPress = true;
                RefreshPlugin();
            }
        }

        private void OnFilterChanged(object sender, EventArgs e)
        {
            RefreshPlugin();
        }

        private void SaveSettings()
        {
            // SaveSettings and LoadSettings must build the same prefix, or saved values will not
            // be found.
            string prefix = Filter.Name + "_";

            Utils.RegistrySave(prefix + "editPeriod.DateFrom", ucPeriod.DateFrom.ToString());
            Utils.RegistrySave(prefix + "editPeriod.DateTo", ucPeriod.DateTo.ToString());
            Utils.RegistrySave(prefix + "editSupplier.Id", editSupplier.Id.ToString());
            Utils.RegistrySave(prefix + "editSubstance.Id", editSubstance.Id.ToString());
        }

        private void LoadSettings()
        {
            string prefix = Filter.Name + "_";

            // The dates round-trip through ToString and DateTime.Parse under the current culture.
            // With no stored value, the default is the current time. A stored string that does not
            // parse throws FormatException.
            ucPeriod.DateFrom = DateTime.Parse(Utils.RegistryLoad(prefix + "editPeriod.DateFrom", DateTime.Now.ToString()));
            ucPeriod.DateTo = DateTime.Parse(Utils.RegistryLoad(prefix + "editPeriod.DateTo", DateTime.Now.ToString()));
            // With no stored id, both pickers get 0.
            editSupplier.Id = long.Parse(Utils.RegistryLoad(prefix + "editSupplier.Id", "0"));
            editSubstance.Id = long.Parse(Utils.RegistryLoad(prefix + "editSubstance.Id", "0"));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// ValueChanged on the period and on both pickers is wired to OnFilterChanged, so each edit
        /// triggers a refresh right away.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            label3 = new Label();
            ucPeriod = new UCSmartPeriod();
            label2 = new Label();
            editSupplier = new MetaPluginDictionarySelectControl();
            editSubstance = new MetaPluginDictionarySelectControl();
            ralraRexLabel6 = new Label();
            SuspendLayout();
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new Point(4, 6);
            label3.Name = "label3";
            label3.Size = new Size(48, 13);
            label3.TabIndex = 2;
            label3.Text = "Период:";
            // 
            // ucPeriod
            // 
            ucPeriod.Location = new Point(52, 3);
            ucPeriod.Name = "ucPeriod";
            ucPeriod.Size = new Size(230, 21);
            ucPeriod.TabIndex = 3;
            ucPeriod.ValueChanged += OnFilterChanged;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new Point(290, 6);
            label2.Name = "label2";
            label2.Size = new Size(68, 13);
            label2.TabIndex = 54;
            label2.Text = "Поставщик:";
            label2.TextAlign = ContentAlignment.TopRight;
            // 
            // editSupplier
            // 
            editSupplier.ClearTextOnValidatingIfValueIsEmpty = true;
            editSupplier.ELikeTextOption = default(ELikeTextOption);
            editSupplier.FocusAfterSelectEntity = true;
            editSupplier.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Italic);
            editSupplier.Location = new Point(356, 3);
            editSupplier.Margin = new Padding(4);
            editSupplier.Name = "editSupplier";
            editSupplier.PluginMnemocode = "CONTRACTOR";
            editSupplier.SelectNextControlAfterSelectEntity = false;
            editSupplier.Size = new Size(181, 20);
            editSupplier.TabIndex = 55;
            editSupplier.UseEnterToOpenPlugin = true;
            editSupplier.UseSpaceToOpenPlugin = true;
            editSupplier.ValueChanged += OnFilterChanged;
            // 
            // editSubstance
            // 
            editSubstance.BackColor = SystemColors.Window;
            editSubstance.ClearTextOnValidatingIfValueIsEmpty = true;
            editSubstance.ELikeTextOption = default(ELikeTextOption);
            editSubstance.FocusAfterSelectEntity = true;
            editSubstance.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Italic);
            editSubstance.Location = new Point(585, 3);
            editSubstance.Name = "editSubstance";
            editSubstance.PluginMnemocode = "SUBSTANCE";
            editSubstance.ReadOnly = true;
            editSubstance.SelectNextControlAfterSelectEntity = false;
            editSubstance.Size = new Size(204, 20);
            editSubstance.TabIndex = 59;
            editSubstance.UseEnterToOpenPlugin = true;
            editSubstance.UseSpaceToOpenPlugin = true;
            editSubstance.ValueChanged += OnFilterChanged;
            // 
            // ralraRexLabel6
            // 
            ralraRexLabel6.AutoSize = true;
            ralraRexLabel6.Location = new Point(544, 6);
            ralraRexLabel6.Name = "ralraRexLabel6";
            ralraRexLabel6.Size = new Size(35, 13);
            ralraRexLabel6.TabIndex = 60;
            ralraRexLabel6.Text = "МНН:";
            ralraRexLabel6.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // AuctionOrderFilterControl
            // 
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(ralraRexLabel6);
            Controls.Add(editSubstance);
            Controls.Add(editSupplier);
            Controls.Add(label2);
            Controls.Add(label3);
            Controls.Add(ucPeriod);
            Name = "AuctionOrderFilterControl";
            Size = new Size(794, 28);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
