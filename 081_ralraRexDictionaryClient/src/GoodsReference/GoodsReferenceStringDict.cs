/*
 * Extends the goods reference edit form with a contractor picker, a description box and a
 * multiline information box, loading them from EditedItem in Item2Controls and writing them back
 * in Controls2Item, where the content type is fixed to plain text. Edits to these controls set
 * mHasChanges, but only while mIsCanChangeSysFlags is set. When the sync box is ticked, the
 * description is locked and kept as a copy of the information text cut to 128 characters.
 * ValidateControls adds checks after the base ones, requiring a contractor, a description and
 * information.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using ralraRex.Common.Enumeration;
using ralraRex.Controls.NewControls;
using ralraRex.Dictionary.Client.DictionaryBaseForms.DetailsForms;
using ralraRex.Interfaces;
using ralraRex.MetaData.Core;
using Utils = ralraRex.Interfaces.Utils;
using ralraRex.Dictionary.Client.DictionaryBaseForms;

namespace ralraRex.Dictionary.Client.GoodsReference
{
    public partial class GoodsReferenceStringDict: GoodsReferenceBaseForm
    {
        /// <summary>
        /// Требуемая переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        public GoodsReferenceStringDict()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Очистить выбор контрагента
        /// </summary>
        private void seContractor_CloseButtonClick(object sender, EventArgs e)
        {
            try
            {
                // очищаем выбор, если есть
                if ((EditedItem != null) && (EditedItem.ID_CONTRACTOR != 0))
                {
                    EditedItem.CONTRACTOR_NAME = string.Empty;
                    EditedItem.ID_CONTRACTOR = 0;
                    this.seContractor.Value = string.Empty;
                    this.seContractor.ValueId = 0;
                    if (mIsCanChangeSysFlags) mHasChanges = true;

                }
            }
            catch(Exception ex)
            {
                Logger.Exception(ex);
            }
        }
        /// <summary>
        /// Выбрать контрагента
        /// </summary>
        private void seContractor_SelectButtonClick(object sender, EventArgs e)
        {
            try
            {
                using (ContractorSelectWrapper wrapper = new ContractorSelectWrapper())
                {
                    // Preselects the current contractor in the chooser; a cancelled dialog or a
                    // null result leaves everything unchanged.
                    wrapper.IdContractor = this.seContractor.ValueId;
                    if (wrapper.Show() == EChooseResult.OK)
                    {
                        BusinessObjects.CONTRACTOR Contractor = wrapper.Contractor;
                        if (Contractor != null)
                        {
                            // The change flag is raised only for a different contractor, so
                            // picking the same one again does not count as an edit.
                            if ((Contractor.ID_CONTRACTOR != EditedItem.ID_CONTRACTOR) && mIsCanChangeSysFlags) mHasChanges = true;
                            EditedItem.ID_CONTRACTOR = Contractor.ID_CONTRACTOR;
                            EditedItem.CONTRACTOR_NAME = Contractor.NAME;
                            this.seContractor.Value = Contractor.NAME;
                            this.seContractor.ValueId = Contractor.ID_CONTRACTOR;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }
        }
        /// <summary>
        /// Wired to the information box's TextChanged; with sync on, each change recopies the text
        /// into the description.
        /// </summary>
        private void teCode_TextChanged(object sender, EventArgs e)
        {
            try
            {
                if (mIsCanChangeSysFlags) mHasChanges = true;
                if (chkSynch.Checked) acSynch();
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }
        }
        /// <summary>
        /// Синхронизация описания с информацией.
        /// </summary>
        private void acSynch()
        {
            // Cuts to 128 characters, the description box's MaxLength: a 200-character information
            // text yields its first 128 characters, while a 50-character one is copied whole.
            if (this.teInformation.Value.Length <=128)  this.teDescription.Value = this.teInformation.Value;
            else this.teDescription.Value = this.teInformation.Value.Substring(0,128);

        }
        private void teDescription_TextChanged(object sender, EventArgs e)
        {
            try
            {
                if (mIsCanChangeSysFlags) mHasChanges = true;
              }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }
        }
        /// <summary>
        /// Runs the base checks first, then checks contractor, description and information in that
        /// order; the first failure moves focus to its control when that control can take focus,
        /// and returns its message.
        /// </summary>
        protected override bool ValidateControls(out string pMessage)
        {
            if (!base.ValidateControls(out pMessage))
                return false;
            if (this.seContractor.ValueId == 0)
            {
                if (this.seContractor.CanFocus)
                    this.seContractor.Focus();
                pMessage = "Не выбран контрагент.";
                return false;
            }

            if (string.IsNullOrEmpty(this.teDescription.Value))
            {
                if (this.teDescription.CanFocus)
                    this.teDescription.Focus();
                pMessage = "Не заполнено описание.";
                return false;
            }
            if (string.IsNullOrEmpty(this.teInformation.Value))
            {
                if (this.teInformation.CanFocus)
                    this.teInformation.Focus();
                pMessage = "Не заполнена информация.";
                return false;
            }
            return true;
        }
        protected override void SetToolTips()
        {
            base.SetToolTips();
            toolTipMain.SetToolTip(this.seContractor.SelectButton, "Выбрать контрагента");
            toolTipMain.SetToolTip(this.seContractor.CloseButton, "Удалить текущий выбор");
        }
        protected override void Item2Controls()
        {
            base.Item2Controls();
            this.seContractor.Value = EditedItem.CONTRACTOR_NAME;
            this.seContractor.ValueId = EditedItem.ID_CONTRACTOR;
            this.teDescription.Value = EditedItem.DESCRIPTION;
            //Из категории в строку
            this.teInformation.Value = EditedItem.INFORMATION.ObjectToString();
        }
        /// <summary>
        /// Reverse of Item2Controls: the information text is parsed back through ObjectFromString,
        /// and CONTENT_TYPE is always set to plain text whatever the item held before.
        /// </summary>
        protected override void Controls2Item()
        {
            base.Controls2Item();
            EditedItem.ID_CONTRACTOR = Utils.GetLong(this.seContractor.ValueId);
            EditedItem.CONTRACTOR_NAME = this.seContractor.Value;
            //Текст в категорию 
            EditedItem.INFORMATION.ObjectFromString(this.teInformation.Value);
            EditedItem.DESCRIPTION = (this.teDescription.Value);
            EditedItem.CONTENT_TYPE = EGoodsInformationContentType.PlainText;
        }

        private void GoodsReferenceStringDict_Load(object sender, EventArgs e)
        {

        }

        private void chkSynch_CheckedChanged(object sender, EventArgs e)
        {
            // Locks the description while sync is on and syncs at once, so the description matches
            // the information without waiting for the next edit; unticking re-enables manual
            // editing but keeps the copied text.
            this.teDescription.Enabled = !chkSynch.Checked;
            if (chkSynch.Checked) acSynch();
        }
    }
}
