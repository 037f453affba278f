/*
 * Adds a contractor picker to the generic dictionary form and keeps it in step with the edited
 * record's ID_MASTER_ITEM and MASTER_ITEM_NAME. Item2Controls and SetMasterItem copy the id into
 * the picker, while Controls2Item and the picker's ValueChanged handler copy id and text back.
 * ValidateControls blocks saving while no contractor is chosen.
 */
using System;
using System.Drawing;
using ralraRex.CommonEx.Controls;
using ralraRex.Controls.NewControls;
using ralraRex.Dictionary.Client.Tools;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Server;
using ralraRex.Interfaces;

namespace ralraRex.Dictionary.Client.DictionaryBaseForms.DetailsForms
{
    /// <summary>
    /// Базовая форма для зависимых справочников контрагентов (как GoodsDetailBaseForm для
    /// номенклатуры): выбор контрагента, к которому относится запись.
    /// </summary>
    /// <typeparam name="T_BO">Бизнес-объект справочника.</typeparam>
    /// <typeparam name="T_BL">Бизнес-логика справочника.</typeparam>
    /// <typeparam name="T_EditAction">Класс для вызова формы редактирования справочника.</typeparam>
    public class ContractorDetailBaseForm<T_BO, T_BL, T_EditAction>
        : DictionaryBaseForm<T_BO, T_BL, T_EditAction, CONTRACTOR, CONTRACTOR_BL>
        where T_BO : DomainObject, IBusinessObjectMembers, IMasterItemMember, new()
        where T_BL : IBusinessLogicMembers
        where T_EditAction : PluginAction, new()
    {
        public ContractorDetailBaseForm()
        {
            InitializeComponent();
        }

        protected override void Item2Controls()
        {
            base.Item2Controls();
            this.seContractor.Id = EditedItem.ID_MASTER_ITEM;
        }

        protected override void Controls2Item()
        {
            base.Controls2Item();
            EditedItem.ID_MASTER_ITEM = seContractor.Id;
            // The picker's display text is stored as the name, so the record carries both id and
            // name.
            EditedItem.MASTER_ITEM_NAME = seContractor.Text;
        }

        protected override bool ValidateControls(out string pMessage)
        {
            // Base checks run first, and their message is kept when they fail.
            if (!base.ValidateControls(out pMessage))
            {
                return false;
            }

            // проверка наличия связанного контрагента
            if (seContractor.Id == 0)
            {
                // Focus moves to the picker only when it can take focus, for example not while it
                // is hidden or disabled.
                if (seContractor.CanFocus) seContractor.Focus();
                pMessage = "Не выбран контрагент.";
                return false;
            }
            return true;
        }

        public override void InitForm(IDocumentsForm documentForm, EEditMode pEditMode)
        {
            // Set before the base call, so mMasterControl already points at the picker when the
            // base InitForm runs.
            this.mMasterControl = this.seContractor;
            base.InitForm(documentForm, pEditMode);
        }

        public override void SetMasterItem(CONTRACTOR pMasterItem)
        {
            base.SetMasterItem(pMasterItem);
            // After the base sets the master, the picker is refreshed from the item's id.
            this.seContractor.Id = EditedItem.ID_MASTER_ITEM;
        }

        private void seContractor_ValueChanged(object sender, EventArgs e)
        {
            // A change arriving while no item is being edited is ignored.
            if (EditedItem == null) return;
            EditedItem.MASTER_ITEM_NAME = seContractor.Text;
            EditedItem.ID_MASTER_ITEM = seContractor.Id;
            // The item is updated regardless; only the change flag depends on
            // mIsCanChangeSysFlags.
            if (mIsCanChangeSysFlags)
            {
                mHasChanges = true;
            }
        }

        System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        protected ralraRexLabel lblContractor;
        protected MetaPluginDictionarySelectControl seContractor;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblContractor = new ralraRex.Controls.NewControls.ralraRexLabel(components);
            this.seContractor = new ralraRex.CommonEx.Controls.MetaPluginDictionarySelectControl();
            this.SuspendLayout();
            this.lblContractor.AutoSize = true;
            this.lblContractor.Location = new System.Drawing.Point(12, 9);
            this.lblContractor.Name = "lblContractor";
            this.lblContractor.TabIndex = 0;
            this.lblContractor.Text = "Контрагент:";
            this.seContractor.BackColor = SystemColors.Window;
            this.seContractor.Location = new System.Drawing.Point(102, 6);
            this.seContractor.Name = "seContractor";
            this.seContractor.PluginMnemocode = "CONTRACTOR";
            this.seContractor.ValueChanged += new System.EventHandler(this.seContractor_ValueChanged);
            this.seContractor.Size = new System.Drawing.Size(353, 20);
            this.seContractor.TabIndex = 1;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(469, 125);
            this.Controls.Add(this.seContractor);
            this.Controls.Add(this.lblContractor);
            this.Name = "ContractorDetailBaseForm";
            this.Text = "Базовая шаблонная форма для зависимых справочников контрагентов";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
