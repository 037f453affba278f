/*
 * Dialog for editing one movement rule. The rule has a sender mask and a recipient mask, each made
 * of a contractor, a store type and a store, plus an allow or deny grant. Each criterion pairs an
 * "any" radio button with a dictionary selector: the radio handlers enable or clear the selector,
 * and the selector handlers set the radio buttons back from whether a value is present. Picking a
 * store copies its contractor and store type into the sibling selectors, and the store picker is
 * filtered by whatever contractor and type are already chosen. Initialize loads a rule;
 * ApplyChanges builds a new record once OK closes the form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using ralraRex.CommonEx;
using ralraRex.CommonEx.Controls;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Server;
using ralraRex.Server.Core.LgotaMovings;

namespace ralraRex.Client.Core.Constants.LgotaMovings
{
    public partial class RuleEditor : Form
    {
        /// <summary>
        /// Combo items in display order. The list index doubles as the combo index: ApplyChanges
        /// reads the grant by SelectedIndex, and Initialize maps Allow to 0 and everything else to
        /// 1, so the order must stay Allow, Deny.
        /// </summary>
        private readonly List<KeyValuePair<MovingGrants, string>> _grants;

        public RuleEditor()
        {
            InitializeComponent();

            _grants = new List<KeyValuePair<MovingGrants, string>>
            {
                new KeyValuePair<MovingGrants, string>(MovingGrants.Allow, MovingGrants.Allow.GrantsToString()),
                new KeyValuePair<MovingGrants, string>(MovingGrants.Deny, MovingGrants.Deny.GrantsToString())
            };

            // Items are the pairs themselves; the designer's DisplayMember "Value" shows the grant
            // text.
            foreach (var grant in _grants)
                cmbGrants.Items.Add(grant);

            // Starts on Allow so ApplyChanges always has a valid index for a fresh rule.
            cmbGrants.SelectedIndex = 0;

            ucButtonsPanel.ButtonOkClick += ButtonOkOnClick;

            // Checking each "any" button runs its CheckedChanged handler, which disables and
            // clears the matching selector, so a new rule starts with every criterion open.
            rbAnyContractorFrom.Checked = true;
            rbAnyTypeStoreFrom.Checked = true;
            rbAnyStoreFrom.Checked = true;

            rbAnyTypeStoreTo.Checked = true;
            rbAnyContractorTo.Checked = true;
            rbAnyStoreTo.Checked = true;
        }

        /// <summary>
        /// Only the OK button is handled here; the caller reads DialogResult.OK before calling
        /// ApplyChanges.
        /// </summary>
        private void ButtonOkOnClick(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Sets only the criteria that have values; null ones keep the "any" state from the
        /// constructor. Stores are set after contractors and types, so if a store selector raises
        /// ValueChanged, its handler overwrites those two selectors with the loaded store's data.
        /// </summary>
        public void Initialize(RuleRecord record)
        {
            if (record == null)
                throw new ArgumentNullException("record");

            if (record.TargetFrom.IdContractor.HasValue)
                ContractorFromSelector.Guid = record.TargetFrom.IdContractor.Value;

            if (record.TargetFrom.IdTypeStore.HasValue)
                TypeStoreFromSelector.Guid = record.TargetFrom.IdTypeStore.Value;

            if (record.TargetFrom.IdStore.HasValue)
                StoreFromSelector.Guid = record.TargetFrom.IdStore.Value;

            if (record.TargetTo.IdContractor.HasValue)
                ContractorToSelector.Guid = record.TargetTo.IdContractor.Value;

            if (record.TargetTo.IdTypeStore.HasValue)
                TypeStoreToSelector.Guid = record.TargetTo.IdTypeStore.Value;

            if (record.TargetTo.IdStore.HasValue)
                StoreToSelector.Guid = record.TargetTo.IdStore.Value;

            // Any grant other than Allow selects the second item, Deny.
            cmbGrants.SelectedIndex = record.Grants == MovingGrants.Allow ? 0 : 1;
        }

        /// <summary>
        /// A criterion becomes a value only when its "any" button is unchecked and its selector
        /// Guid is not empty. For example, "only" checked with an empty selector still gives null,
        /// meaning any.
        /// </summary>
        public RuleRecord ApplyChanges()
        {
            StoreMask target1 = new StoreMask(!rbAnyContractorFrom.Checked && !ContractorFromSelector.Guid.Equals(Guid.Empty) ? new Guid?(ContractorFromSelector.Guid) : new Guid?(), !rbAnyTypeStoreFrom.Checked && !TypeStoreFromSelector.Guid.Equals(Guid.Empty) ? new Guid?(TypeStoreFromSelector.Guid) : new Guid?(), !rbAnyStoreFrom.Checked && !StoreFromSelector.Guid.Equals(Guid.Empty) ? new Guid?(StoreFromSelector.Guid) : new Guid?());
            StoreMask target2 = new StoreMask(!rbAnyContractorTo.Checked && !ContractorToSelector.Guid.Equals(Guid.Empty) ? new Guid?(ContractorToSelector.Guid) : new Guid?(), !rbAnyTypeStoreTo.Checked && !TypeStoreToSelector.Guid.Equals(Guid.Empty) ? new Guid?(TypeStoreToSelector.Guid) : new Guid?(), !rbAnyStoreTo.Checked && !StoreToSelector.Guid.Equals(Guid.Empty) ? new Guid?(StoreToSelector.Guid) : new Guid?());

            try
            {
                // The record is built from the two masks and the grant at the combo's selected
                // index.
                return new RuleRecord(target1, target2, _grants[cmbGrants.SelectedIndex].Key, -1);
            }
            catch (Exception e)
            {
                // The exception is written to the console and rethrown with its original stack.
                Console.WriteLine(e);
                throw;
            }
        }

        /// <summary>
        /// The sender handlers are wired to both radio buttons of their pair, so checking "only"
        /// re-enables the selector and checking "any" disables and clears it.
        /// </summary>
        private void rbAnyContractorFrom_CheckedChanged(object sender, EventArgs e)
        {
            ContractorFromSelector.Enabled = !rbAnyContractorFrom.Checked;

            if (rbAnyContractorFrom.Checked)
                ContractorFromSelector.Clear();
        }

        private void rbAnyTypeStoreFrom_CheckedChanged(object sender, EventArgs e)
        {
            TypeStoreFromSelector.Enabled = !rbAnyTypeStoreFrom.Checked;

            if (rbAnyTypeStoreFrom.Checked)
                TypeStoreFromSelector.Clear();
        }

        private void rbAnyStoreFrom_CheckedChanged(object sender, EventArgs e)
        {
            StoreFromSelector.Enabled = !rbAnyStoreFrom.Checked;

            if (rbAnyStoreFrom.Checked)
                StoreFromSelector.Clear();
        }

        private void rbAnyContractorTo_CheckedChanged(object sender, EventArgs e)
        {
            ContractorToSelector.Enabled = !rbAnyContractorTo.Checked;

            if (rbAnyContractorTo.Checked)
                ContractorToSelector.Clear();
        }

        private void rbAnyTypeStoreTo_CheckedChanged(object sender, EventArgs e)
        {
            TypeStoreToSelector.Enabled = !rbAnyTypeStoreTo.Checked;

            if (rbAnyTypeStoreTo.Checked)
                TypeStoreToSelector.Clear();
        }

        private void rbAnyStoreTo_CheckedChanged(object sender, EventArgs e)
        {
            StoreToSelector.Enabled = !rbAnyStoreTo.Checked;

            if (rbAnyStoreTo.Checked)
                StoreToSelector.Clear();
        }

        /// <summary>
        /// Keeps the radio pair in step with the selector: an empty value checks "any", and any
        /// value checks "only".
        /// </summary>
        private void ContractorFromSelector_ValueChanged(object sender, EventArgs e)
        {
            rbAnyContractorFrom.Checked = ContractorFromSelector.ValueIsEmpty;
            rbContractorFrom.Checked = !rbAnyContractorFrom.Checked;
        }

        private void TypeStoreFromSelector_ValueChanged(object sender, EventArgs e)
        {
            rbAnyTypeStoreFrom.Checked = TypeStoreFromSelector.ValueIsEmpty;
            rbTypeStoreFrom.Checked = !rbAnyTypeStoreFrom.Checked;
        }

        /// <summary>
        /// When a store is chosen, its record is loaded by Id and its contractor Id and global
        /// store type Guid are copied into the sibling selectors, so the three sender criteria
        /// describe the same store.
        /// </summary>
        private void StoreFromSelector_ValueChanged(object sender, EventArgs e)
        {
            rbAnyStoreFrom.Checked = StoreFromSelector.ValueIsEmpty;
            rbStoreFrom.Checked = !rbAnyStoreFrom.Checked;

            if (rbStoreFrom.Checked)
            {
                var store = (STORE)new STORE_BL().Load(StoreFromSelector.Id);

                ContractorFromSelector.Id = store.ID_CONTRACTOR;
                TypeStoreFromSelector.Guid = store.ID_STORE_TYPE_GLOBAL;
            }
        }

        private void ContractorToSelector_ValueChanged(object sender, EventArgs e)
        {
            rbAnyContractorTo.Checked = ContractorToSelector.ValueIsEmpty;
            rbContractorTo.Checked = !rbAnyContractorTo.Checked;
        }

        /// <summary>
        /// This handler is wired to the selector's TextChanged event, not ValueChanged.
        /// </summary>
        private void TypeStoreToSelector_TextChanged(object sender, EventArgs e)
        {
            rbAnyTypeStoreTo.Checked = TypeStoreToSelector.ValueIsEmpty;
            rbTypeStoreTo.Checked = !rbAnyTypeStoreTo.Checked;
        }

        private void StoreToSelector_ValueChanged(object sender, EventArgs e)
        {
            rbAnyStoreTo.Checked = StoreToSelector.ValueIsEmpty;
            rbStoreTo.Checked = !rbAnyStoreTo.Checked;

            if (rbStoreTo.Checked)
            {
                var store = (STORE)new STORE_BL().Load(StoreToSelector.Id);

                ContractorToSelector.Id = store.ID_CONTRACTOR;
                TypeStoreToSelector.Guid = store.ID_STORE_TYPE_GLOBAL;
            }
        }

        /// <summary>
        /// Narrows the store picker before it opens. The contractor parameter is passed only for a
        /// nonzero Id. The store type is passed as a name filter with single quotes doubled, so A'B
        /// becomes 'A''B'; a null Value.Text becomes an empty name.
        /// </summary>
        private void StoreFromSelector_BeforePluginShow(object sender, CancelEventArgs e)
        {
            if (ContractorFromSelector.Id != 0)
                StoreFromSelector.PluginForm.Grid(0).SetParameterValue("@ID_CONTRACTOR", ContractorFromSelector.Id);

            if(!string.IsNullOrEmpty(TypeStoreFromSelector.Text))
                StoreFromSelector.PluginForm.Grid(0).SetParameterValue("@ADV_FILTER", $"STORE_TYPE_NAME = '{(TypeStoreFromSelector.Value.Text ?? string.Empty).Replace("'", "''")}'");
        }

        /// <summary>
        /// Same narrowing for the recipient store picker, using the recipient contractor and store
        /// type selectors.
        /// </summary>
        private void StoreToSelector_BeforePluginShow(object sender, CancelEventArgs e)
        {
            if (ContractorToSelector.Id != 0)
                StoreToSelector.PluginForm.Grid(0).SetParameterValue("@ID_CONTRACTOR", ContractorToSelector.Id);

            if (!string.IsNullOrEmpty(TypeStoreToSelector.Text))
                StoreToSelector.PluginForm.Grid(0).SetParameterValue("@ADV_FILTER", $"STORE_TYPE_NAME = '{(TypeStoreToSelector.Value.Text ?? string.Empty).Replace("'", "''")}'");
        }
    }
}
