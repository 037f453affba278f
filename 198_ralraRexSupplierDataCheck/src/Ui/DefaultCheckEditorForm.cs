/*
 * Edits one supplier data check's default action, an optional override of its final action for a
 * document, and its replication flag, then saves it. The constructor fills the combo boxes with
 * shared description objects and sets the override defaults. Initialize(code) must run next,
 * because it loads the entity that the OK handler writes back into. On Save, the selections are
 * copied into the entity, the three override fields are cleared when the override box is
 * unchecked, and the entity is saved through SupplierDataChecks_BL.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ralraRex.SupplierDataCheck.SupplierDataCheck;

namespace ralraRex.SupplierDataCheck.Ui
{
    public partial class DefaultCheckEditorForm : Form
    {
        /// <summary>
        /// All three action combo boxes share these three description objects, so a selection or
        /// removal made by reference works the same way in each list.
        /// </summary>
        private readonly SupplierDataCheckActionDescription[] _actions;
        /// <summary>
        /// Holds one description per distinct source value; lookups by Source use Single, so each
        /// value must appear exactly once.
        /// </summary>
        private readonly List<SupplierDataCheckSourceDescription> _sources; 
        /// <summary>
        /// Set only by Initialize and null before it runs.
        /// </summary>
        private SUPPLIER_DATA_CHECK _entity;

        public DefaultCheckEditorForm()
        {
            InitializeComponent();

            ucButtonsPanel.ButtonOk.Click += ButtonOkOnClick;

            // Index 0 is None, which the constructor uses as the default for both override
            // actions.
            _actions = new[]
            {
                new SupplierDataCheckActionDescription(SupplierDataCheckAction.None), 
                new SupplierDataCheckActionDescription(SupplierDataCheckAction.Lock), 
                new SupplierDataCheckActionDescription(SupplierDataCheckAction.Warn)
            };

            foreach (var action in _actions)
            {
                cmbAction.Items.Add(action);
                OverridedActionSource.Items.Add(action);
                OverridedActionTarget.Items.Add(action);
            }

            _sources = new List<SupplierDataCheckSourceDescription>();
            // Distinct keeps one entry per underlying value even if several enum names share it,
            // so the Single lookups below find exactly one match.
            foreach (SupplierDataCheckSource item in Enum.GetValues(typeof (SupplierDataCheckSource)).Cast<SupplierDataCheckSource>().Distinct())
            {
                _sources.Add(new SupplierDataCheckSourceDescription(item));
            }

            // The drop-down is ordered by display text, while _sources keeps enum order.
            foreach (var description in _sources.OrderBy(d => d.Description))
            {
                OverridedDoc.Items.Add(description);
            }

            // These defaults show while the override is off; Initialize replaces them only when
            // the stored override has all three fields set.
            OverridedDoc.SelectedItem = _sources.Single(d => d.Source == SupplierDataCheckSource.Invoice);
            OverridedActionSource.SelectedItem = _actions[0];
            OverridedActionTarget.SelectedItem = _actions[0];
        }

        private void ButtonOkOnClick(object sender, EventArgs eventArgs)
        {
            // The entity stores the description object itself, and Initialize later reads it
            // through its Action property.
            _entity._Action = (SupplierDataCheckActionDescription)cmbAction.SelectedItem;
            if (chbOverride.Checked)
            {
                _entity.OverridedDocument = ((SupplierDataCheckSourceDescription)OverridedDoc.SelectedItem).Source;
                _entity.OverridedActionSource = ((SupplierDataCheckActionDescription)OverridedActionSource.SelectedItem).Action;
                _entity.OverridedActionTarget = ((SupplierDataCheckActionDescription)OverridedActionTarget.SelectedItem).Action;
            }
            else
            {
                // All three fields are cleared together, matching Initialize, which treats the
                // override as set only when all three are non-null.
                _entity.OverridedDocument = null;
                _entity.OverridedActionSource = null;
                _entity.OverridedActionTarget = null;
            }
            _entity.FOR_REPLICATION = cbForReplication.Checked;
            // The dialog closes with OK only if Save returns without throwing.
            var bl = new SupplierDataChecks_BL();
            bl.Save(new[] { _entity });
            DialogResult = DialogResult.OK;
            Close();
        }

        public void Initialize(string code)
        {
            var bl = new SupplierDataChecks_BL();
            _entity = bl.GetById(code);

            edtName.Text = _entity.NAME;
            // Single throws if the stored action is not None, Lock or Warn.
            cmbAction.SelectedItem = _actions.Single(o => o.Action == _entity._Action.Action); 

            if (_entity.OverridedDocument != null)
            {
                if (_entity.OverridedActionSource != null)
                {
                    if (_entity.OverridedActionTarget != null)
                    {
                        // Setting Checked raises chbOverride_CheckedChanged, which enables the
                        // action combos before their selections are set.
                        chbOverride.Checked = true;
                        OverridedDoc.SelectedItem = _sources.Single(o => o.Source == _entity.OverridedDocument.Value);
                        OverridedActionSource.SelectedItem = _actions.Single(o => o.Action == _entity.OverridedActionSource.Value);
                        OverridedActionTarget.SelectedItem = _actions.Single(o => o.Action == _entity.OverridedActionTarget.Value);
                    }
                }
            }
            // Comparing with true leaves the box unchecked for any value other than true.
            cbForReplication.Checked = _entity.FOR_REPLICATION == true;

            // The two GTIN acceptance checks do not offer None; the item is found by comparing
            // Code with the upper-case enum name, for example "NONE".
            if (_entity.SupplierDataCheck == TypeSupplierDataCheck.CheckKizGTINDirectAccept || _entity.SupplierDataCheck == TypeSupplierDataCheck.CheckKizGTINBackAccept)
            {
                foreach (var item in cmbAction.Items)
                {
                    var dscr = (SupplierDataCheckActionDescription)item;
                    if (dscr.Code == SupplierDataCheckAction.None.ToString().ToUpper())
                    {
                        cmbAction.Items.Remove(dscr);
                        OverridedActionSource.Items.Remove(dscr);
                        OverridedActionTarget.Items.Remove(dscr);
                        // If an override combo had None selected, removing it leaves no selection,
                        // so the first remaining item (Lock) is chosen.
                        if (OverridedActionSource.SelectedItem == null)
                            OverridedActionSource.SelectedIndex = 0;
                        if (OverridedActionTarget.SelectedItem == null)
                            OverridedActionTarget.SelectedIndex = 0;
                        // The loop ends right after the removal rather than going on over the
                        // items it has just changed.
                        break;
                    }
                }
            }
            else if (_entity.SupplierDataCheck == TypeSupplierDataCheck.CheckKizDoubleInInvoice)
            {
                // For the duplicate-in-invoice check, Lock is removed from all three lists in the
                // same way.
                foreach (var item in cmbAction.Items)
                {
                    var dscr = (SupplierDataCheckActionDescription)item;
                    if (dscr.Code == SupplierDataCheckAction.Lock.ToString().ToUpper())
                    {
                        cmbAction.Items.Remove(dscr);
                        OverridedActionSource.Items.Remove(dscr);
                        OverridedActionTarget.Items.Remove(dscr);
                        break;
                    }
                }
            }


        }

        /// <summary>
        /// Keeps the action labels, both action combos and the replication box enabled only while
        /// the override box is checked.
        /// </summary>
        private  void chbOverride_CheckedChanged(object sender, EventArgs e)
        {
                lblActionSource.Enabled = chbOverride.Checked;
                lblActionTarget.Enabled = chbOverride.Checked;
                OverridedActionSource.Enabled = chbOverride.Checked;
                OverridedActionTarget.Enabled = chbOverride.Checked;
                cbForReplication.Enabled = chbOverride.Checked;
        }  
    }
}
