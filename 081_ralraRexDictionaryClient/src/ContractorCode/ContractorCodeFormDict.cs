/*
 * Edits one contractor code record held in EditedItem: an external-system contractor, a code and a
 * code type. Item2Controls copies the record's fields into the controls, and Controls2Item copies
 * them back after the base form's own fields. The select and clear buttons write the new
 * contractor to EditedItem and to the control together, so both always match. Edits raise
 * mHasChanges only while mIsCanChangeSysFlags is set. ValidateControls runs the base checks first,
 * then requires a contractor and a code.
 */
using System;
using System.Windows.Forms;
using ralraRex.Controls.NewControls;
using ralraRex.Interfaces;
using ralraRex.MetaData.Core;
using Utils = ralraRex.Interfaces.Utils;

namespace ralraRex.Dictionary.Client.ContractorCode
{
    public partial class ContractorCodeFormDict : Client.DictionaryBaseForms.DetailsForms.ContractorCodeBaseForm
    {
        public ContractorCodeFormDict()
            : base()
        {
            InitializeComponent();
        }

        protected override void SetToolTips()
        {
            base.SetToolTips();

            toolTipMain.SetToolTip(seContractorOut.SelectButton, "Выбрать контрагента");
            toolTipMain.SetToolTip(seContractorOut.CloseButton, "Удалить текущий выбор");
        }

        protected override bool ValidateControls(out string pMessage)
        {
            // When the base checks fail, their message is returned unchanged and the checks below
            // are skipped.
            if (!base.ValidateControls(out pMessage))
            {
                return false;
            }

            // A ValueId of 0 means no contractor is chosen. The clear button resets the id to 0,
            // so clearing the selection makes validation fail here.
            if (seContractorOut.ValueId == 0)
            {
                // Focus is moved only when the control can take it, such as when it is visible and
                // enabled.
                if (seContractorOut.CanFocus)
                {
                    seContractorOut.Focus();
                }
                pMessage = "Не выбран контрагент (вн. система).";
                return false;
            }
            // Only null and empty text are rejected, so a code made only of spaces passes.
            if (teCode.Value == null || teCode.Value == string.Empty)
            {
                if (teCode.CanFocus)
                {
                    teCode.Focus();
                }
                pMessage = "Не указан код.";
                return false;
            }
            return true;
        }

        protected override void Item2Controls()
        {
            base.Item2Controls();

            seContractorOut.Value = EditedItem.CONTRACTOR_OUT_NAME;
            seContractorOut.ValueId = EditedItem.ID_CONTRACTOR_PROVIDER;
            teCode.Value = EditedItem.CODE;
            // teCodeType is hidden by the designer but still loaded and saved, so the stored code
            // type is kept unchanged through an edit.
            teCodeType.Value = EditedItem.CODE_TYPE;
        }

        protected override void Controls2Item()
        {
            base.Controls2Item();

            EditedItem.ID_CONTRACTOR_PROVIDER = Utils.GetLong(seContractorOut.ValueId);
            EditedItem.CONTRACTOR_OUT_NAME = seContractorOut.Value;
            EditedItem.CODE = teCode.Value;
            EditedItem.CODE_TYPE = teCodeType.Value;
        }
        private void seContractorOut_CloseButtonClick(object sender, EventArgs e)
        {
            try
            {
                // Nothing happens when no contractor is set, so clearing an already empty field
                // never marks the form as changed.
                if (EditedItem != null && EditedItem.ID_CONTRACTOR_PROVIDER != 0)
                {
                    EditedItem.CONTRACTOR_OUT_NAME = string.Empty;
                    EditedItem.ID_CONTRACTOR_PROVIDER = 0;
                    seContractorOut.Value = string.Empty;
                    seContractorOut.ValueId = 0;

                    if (mIsCanChangeSysFlags)
                    {
                        mHasChanges = true;
                    }
                }
            }
            catch (Exception ex)
            {
                ralraRex.MetaData.Core.Logger.Exception(ex);
            }

        }
        private void seContractorOut_SelectButtonClick(object sender, EventArgs e)
        {
            try
            {
                using (ContractorSelectWrapper frmContractor = new ContractorSelectWrapper())
                {
                    // The current id is passed in so the picker opens on the contractor that is
                    // already selected.
                    frmContractor.IdContractor = seContractorOut.ValueId;
                    if (frmContractor.Show() == EChooseResult.OK)
                    {
                        BusinessObjects.CONTRACTOR aContractor = frmContractor.Contractor;
                        if (aContractor != null)
                        {
                            // The change flag is raised only when a different contractor is
                            // picked. Picking the same one again still refreshes the displayed
                            // name.
                            if (aContractor.ID_CONTRACTOR != EditedItem.ID_CONTRACTOR_PROVIDER && mIsCanChangeSysFlags)
                            {
                                mHasChanges = true;
                            }

                            EditedItem.ID_CONTRACTOR_PROVIDER = aContractor.ID_CONTRACTOR;
                            EditedItem.CONTRACTOR_OUT_NAME = aContractor.NAME;
                            seContractorOut.Value = EditedItem.CONTRACTOR_OUT_NAME;
                            seContractorOut.ValueId = EditedItem.ID_CONTRACTOR_PROVIDER;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ralraRex.MetaData.Core.Logger.Exception(ex);
            }
        }

        private void teCode_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // Text changes count as edits only while mIsCanChangeSysFlags is set. Text
                // assigned while the flag is off leaves mHasChanges untouched.
                if (mIsCanChangeSysFlags)
                {
                    mHasChanges = true;
                }
            }
            catch (Exception ex)
            {
                ralraRex.MetaData.Core.Logger.Exception(ex);
            }
        }

        private void teCodeType_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // The hidden code type follows the same rule as the code field.
                if (mIsCanChangeSysFlags)
                {
                    mHasChanges = true;
                }
            }
            catch (Exception ex)
            {
                ralraRex.MetaData.Core.Logger.Exception(ex);
            }
        }

    }
}
