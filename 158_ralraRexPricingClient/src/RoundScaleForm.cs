/*
 * Edits one rounding-scale record in a modal dialog. Initialize creates or loads a
 * PRICING_ROUND_SCALE through the business-logic object, and Object2Control puts it into the
 * controls. Every control change copies the values back with Control2Object, and the save button
 * inserts or updates the record. The record, the edit mode and the business-logic object are
 * fields set by Initialize, so Initialize must run before the form is shown. Whenever code sets
 * the scaling checkbox or the method and precision combos, it first detaches the handler of the
 * control being set, so the handlers do not trigger one another.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using ralraRex.Pricing.BusinessObjects;
using ralraRex.Pricing.Server;
using ralraRex.MetaData.Core;
using ralraRex.CommonEx.Controls;
using ralraRex.Common;
using ralraRex.Common.Params;

namespace ralraRex.Pricing.Client
{
    public partial class RoundScaleForm : Form
    {
        /// <summary>
        /// The record being edited. It is created or fetched in Initialize and then rewritten in
        /// place by Control2Object after each control change.
        /// </summary>
        private PRICING_ROUND_SCALE editItem;
        private EEditMode editMode;
        /// <summary>
        /// Fetched from BLProvider in Initialize and used to load by id, insert or update.
        /// </summary>
        private PRICING_ROUND_SCALE_BL bl;

        /// <summary>
        /// The combo handlers are wired in InitializeComponent and call Control2Object, which
        /// writes to editItem; detaching them while filling keeps them from running before
        /// Initialize has created editItem.
        /// </summary>
        public RoundScaleForm() {
            InitializeComponent();

            cbMethod.SelectedIndexChanged -= new EventHandler(cbMethod_SelectedIndexChanged);
            cbMethod.Items.Clear();
            // The enum holds synonyms (Up, Math, Down), so each value is listed once.
            Array roundMethods = Enum.GetValues(typeof(ERoundMethod)).Cast<ERoundMethod>().Distinct().ToArray();
            foreach (ERoundMethod roundMethod in roundMethods) {
                cbMethod.Items.Add(new ERoundMethodDescription(roundMethod));
            }
            if (cbMethod.Items.Count > 0) {
                cbMethod.SelectedItem = new ERoundMethodDescription(ERoundMethodDescription.Default);
            }
            cbMethod.SelectedIndexChanged += new EventHandler(cbMethod_SelectedIndexChanged);

            cbPrec.SelectedIndexChanged -= new EventHandler(cbPrec_SelectedIndexChanged);
            cbPrec.Items.Clear();
            // Reuses the roundMethods variable, this time for the precision values.
            roundMethods = Enum.GetValues(typeof(ERoundPrecision)).Cast<ERoundPrecision>().Distinct().ToArray();
            foreach (ERoundPrecision roundPrec in roundMethods) {
                cbPrec.Items.Add(new ERoundPrecisionDescription(roundPrec));
            }
            if (cbPrec.Items.Count > 0) {
                cbPrec.SelectedItem = new ERoundPrecisionDescription(ERoundPrecisionDescription.Default);
            }
            cbPrec.SelectedIndexChanged += new EventHandler(cbPrec_SelectedIndexChanged);
        }

        /// <summary>
        /// In Insert mode rowId is the id of the owning round schema; in every other mode it is the
        /// id of the scale row to load.
        /// </summary>
        public void Initialize(long rowId, EEditMode editMode)
        {
            this.DialogResult = DialogResult.None;
            this.editMode = editMode;

            bl = (PRICING_ROUND_SCALE_BL)ralraRex.Common.BLProvider.Instance.GetBL(typeof(PRICING_ROUND_SCALE_BL));

            switch (editMode)
            {
                case EEditMode.Insert:
                    editItem = new PRICING_ROUND_SCALE();
                    editItem.ID_PRICING_ROUND_SCHEMA = rowId;
                    editItem.CODE_PRICING_ROUND_METHOD = ERoundMethodDescription.ToCode(ERoundMethodDescription.Default);
                    editItem.CODE_PRICING_ROUND_PRECISION = ERoundPrecisionDescription.ToCode(ERoundPrecisionDescription.Default);
                    // New scales start with priority 1 and the "И" condition method, which
                    // Object2Control shows as rbAnd.
                    editItem.PRIORITY = 1;
                    editItem.CONDITION_METHOD = "И";
                    break;

                default:
                    editItem = (PRICING_ROUND_SCALE)bl.GetObject(new ParamSet("ID_PRICING_ROUND_SCALE", rowId));
                    break;
            }

            // Clearing the id and giving a new global GUID makes Save insert the copy as a new
            // row, leaving the source row as it was.
            if (editMode == EEditMode.Copy) {
                editItem.ID_PRICING_ROUND_SCALE = 0;
                editItem.ID_PRICING_ROUND_SCALE_GLOBAL = System.Guid.NewGuid();
            }

            Object2Control();

        }

        /// <summary>
        /// If a stored code fails TryParse, its combo keeps its current selection, the
        /// constructor's default. Any CONDITION_METHOD other than "ИЛИ", including null, selects
        /// rbAnd.
        /// </summary>
        private void Object2Control()
        {
            this.nbPriority.Value = editItem.PRIORITY;
            this.ucRoundSchema.Id = editItem.ID_PRICING_ROUND_SCHEMA;

            ERoundMethod roundMethod;
            if (ERoundMethodDescription.TryParse(editItem.CODE_PRICING_ROUND_METHOD, out roundMethod)) {
                cbMethod.SelectedIndexChanged -= new EventHandler(cbMethod_SelectedIndexChanged);
                cbMethod.SelectedItem = new ERoundMethodDescription(roundMethod);
                cbMethod.SelectedIndexChanged += new EventHandler(cbMethod_SelectedIndexChanged);
            }
            
            ERoundPrecision roundPrecision;
            if (ERoundPrecisionDescription.TryParse(editItem.CODE_PRICING_ROUND_PRECISION, out roundPrecision)) {
                cbPrec.SelectedIndexChanged -= new EventHandler(cbPrec_SelectedIndexChanged);
                cbPrec.SelectedItem = new ERoundPrecisionDescription(roundPrecision);
                cbPrec.SelectedIndexChanged += new EventHandler(cbPrec_SelectedIndexChanged);
            }

            chkRoundScaling.CheckedChanged -= new EventHandler(chkRoundScaling_CheckedChanged);
            chkRoundScaling.Checked = editItem.ROUND_SCALING;
            chkRoundScaling.CheckedChanged += new EventHandler(chkRoundScaling_CheckedChanged);

            if (editItem.CONDITION_METHOD == "ИЛИ") rbOr.Checked = true;
            else rbAnd.Checked = true;
        }

        /// <summary>
        /// The schema id is not read back: ucRoundSchema is disabled in the designer, so
        /// ID_PRICING_ROUND_SCHEMA keeps the value set in Initialize. Priority is cast to int; the
        /// box allows no decimals and at most three characters.
        /// </summary>
        private void Control2Object()
        {
            editItem.PRIORITY = (int)nbPriority.Value;
            editItem.CODE_PRICING_ROUND_METHOD = ((ERoundMethodDescription)cbMethod.SelectedItem).Code;
            editItem.CODE_PRICING_ROUND_PRECISION = ((ERoundPrecisionDescription)cbPrec.SelectedItem).Code;
            editItem.ROUND_SCALING = chkRoundScaling.Checked;
            editItem.CONDITION_METHOD = rbOr.Checked ? "ИЛИ" : "И";
        }
        
        /// <summary>
        /// Returns false only when validation fails. Insert and Copy modes insert, and other modes
        /// update.
        /// </summary>
        private bool Save()
        {
            if (!ValidateObject()) return false;

            if (editMode == EEditMode.Insert || editMode == EEditMode.Copy)
            {
                bl.Insert(editItem);
            }
            else
            {
                bl.Update(editItem);
            }
            return true;
        }

        /// <summary>
        /// Re-runs the checkbox handler just before saving. A checked box then forces the scaling
        /// precision and method again and copies them into editItem. No check can fail, so the
        /// method returns true.
        /// </summary>
        private bool ValidateObject()
        {
            chkRoundScaling_CheckedChanged(this.chkRoundScaling, EventArgs.Empty);
            return true;
        }

        /// <summary>
        /// DialogResult becomes OK only after Save succeeds, so the caller can tell a saved record
        /// from a cancelled one.
        /// </summary>
        private void ucButtonsPanel_ButtonOkClick(object sender, EventArgs e)
        {
            Control2Object();
            if (!Save()) return;

            this.DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Checking the box forces the precision and method to PRICING_ROUND_SCALE's scaling
        /// values, with the combo handlers detached so they do not clear the box again. Unchecking
        /// leaves both combos unchanged.
        /// </summary>
        private void chkRoundScaling_CheckedChanged(object sender, EventArgs e)
        {
            if (chkRoundScaling.Checked) {
                cbPrec.SelectedIndexChanged -= new EventHandler(cbPrec_SelectedIndexChanged);
                cbPrec.SelectedItem = new ERoundPrecisionDescription(PRICING_ROUND_SCALE.ScalingPrecision);
                cbPrec.SelectedIndexChanged += new EventHandler(cbPrec_SelectedIndexChanged);

                cbMethod.SelectedIndexChanged -= new EventHandler(cbMethod_SelectedIndexChanged);
                cbMethod.SelectedItem = new ERoundMethodDescription(PRICING_ROUND_SCALE.ScalingMethod);
                cbMethod.SelectedIndexChanged += new EventHandler(cbMethod_SelectedIndexChanged);
            }
            Control2Object();
        }

        /// <summary>
        /// When this branch runs, it clears the scaling checkbox with its handler detached, so the
        /// scaling values are not forced back over the chosen precision.
        /// </summary>
        private void cbPrec_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbPrec.SelectedItem != (object)new ERoundPrecisionDescription(PRICING_ROUND_SCALE.ScalingPrecision)) {
                chkRoundScaling.CheckedChanged -= new EventHandler(chkRoundScaling_CheckedChanged);
                chkRoundScaling.Checked = false;
                chkRoundScaling.CheckedChanged += new EventHandler(chkRoundScaling_CheckedChanged);
            }
            Control2Object();
        }

        /// <summary>
        /// Does the same as the precision handler, for the rounding method: the branch clears the
        /// checkbox without running its handler, then the values are copied into editItem.
        /// </summary>
        private void cbMethod_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbMethod.SelectedItem != (object)new ERoundMethodDescription(PRICING_ROUND_SCALE.ScalingMethod)) {
                chkRoundScaling.CheckedChanged -= new EventHandler(chkRoundScaling_CheckedChanged);
                chkRoundScaling.Checked = false;
                chkRoundScaling.CheckedChanged += new EventHandler(chkRoundScaling_CheckedChanged);
            }
            Control2Object();
        }

    }
}
