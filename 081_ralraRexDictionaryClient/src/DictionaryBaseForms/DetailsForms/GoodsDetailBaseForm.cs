/*
 * Base edit form for records owned by a goods item. It adds the goods picker seGoods, bound to the
 * GOODS2 plugin, and keeps EditedItem's ID_MASTER_ITEM and MASTER_ITEM_NAME in step with it in
 * both directions. InitForm registers seGoods as the master control before the base InitForm runs,
 * so the base can lock it once a link is set. Validation refuses a save while no goods is chosen.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.CommonEx.Controls;
using ralraRex.Controls.NewControls;
using ralraRex.Dictionary.Client.DictionaryBaseForms;
using ralraRex.Dictionary.Client.Tools;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Server;
using ralraRex.Interfaces;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core.Enums;
using System.ComponentModel;

namespace ralraRex.Dictionary.Client.DictionaryBaseForms.DetailsForms
{
    /// <summary>
    /// Базовая форма для зависимых справочников номенклатурных позиций.
    /// </summary>
    /// <typeparam name="T_BO">Бизнес-объект справочника.</typeparam>
    /// <typeparam name="T_BL">Бизнес-логика справочника.</typeparam>
    /// <typeparam name="T_EditAction">Класс для вызова формы редактирования справочника.</typeparam>
    public class GoodsDetailBaseForm<T_BO, T_BL, T_EditAction>
        : DictionaryBaseForm<T_BO, T_BL, T_EditAction, GOODS, GOODS_BL>
        where T_BO : DomainObject, IBusinessObjectMembers, IMasterItemMember, new()
        where T_BL : IBusinessLogicMembers
        where T_EditAction : PluginAction, new()
    {
        public GoodsDetailBaseForm()
        {
            InitializeComponent();
        }

        protected override void Item2Controls()
        {
            // The base call runs first because it creates EditedItem when it is still null.
            base.Item2Controls();
            this.seGoods.Id = EditedItem.ID_MASTER_ITEM;
        }

        protected override void Controls2Item()
        {
            base.Controls2Item();
            // Both id and displayed text are copied, so the name saved with the item matches the
            // picker.
            EditedItem.ID_MASTER_ITEM = seGoods.Id;
            EditedItem.MASTER_ITEM_NAME = seGoods.Text;
        }

        protected override bool ValidateControls(out string pMessage)
        {
            // Base validation runs first, and its message wins.
            if (!base.ValidateControls(out pMessage))
            {
                return false;
            }

            // проверка наличия связанной номенклатуры
            if (seGoods.Id == 0)
            {
                // Focus is moved only when possible, e.g. not when the picker was disabled as the
                // master control.
                if (seGoods.CanFocus) seGoods.Focus();
                pMessage = "Не выбрана номенклатура.";
                return false;
            }


            return true;

        }

        protected override void SetToolTips()
        {
            base.SetToolTips();
        }

        #region Обработчики событий.

        public override void InitForm(IDocumentsForm documentForm, EEditMode pEditMode)
        {
            // Must be set before base.InitForm, whose EnabledControls disables the master control
            // only when mMasterControl is non-null.
            this.mMasterControl = this.seGoods;

            base.InitForm(documentForm, pEditMode);
        }

        public override void SetMasterItem(GOODS pMasterItem)
        {
            base.SetMasterItem(pMasterItem);
            // The picker is updated from EditedItem after the base has copied the master's id into
            // it.
            this.seGoods.Id = EditedItem.ID_MASTER_ITEM;
        }

        private void seGoods_ValueChanged(object sender, EventArgs e)
        {
            // ValueChanged can fire before InitForm has created EditedItem, so it is skipped then.
            if (EditedItem == null) return;
            EditedItem.MASTER_ITEM_NAME = seGoods.Text;
            EditedItem.ID_MASTER_ITEM = seGoods.Id;

            // During InitForm the flag is false, so filling the picker from the item does not
            // count as a user change.
            if (mIsCanChangeSysFlags)
            {
                mHasChanges = true;
            }
        }



        #endregion

        #region Windows Form Designer generated code

        System.ComponentModel.IContainer components;


        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        protected ralraRexLabel lblGoods;
        protected MetaPluginDictionarySelectControl seGoods;
		/// <summary>
		/// toolTipMain and panelButtons belong to the base form, whose InitializeComponent has
		/// already run; the child indexes leave panelButtons in front.
		/// </summary>
		private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblGoods = new ralraRex.Controls.NewControls.ralraRexLabel(components);
            this.seGoods = new ralraRex.CommonEx.Controls.MetaPluginDictionarySelectControl(); 
            this.SuspendLayout(); 

            //lblGoods
            this.lblGoods.AutoSize = true;
            this.lblGoods.Location = new System.Drawing.Point(12, 9); 
            this.lblGoods.Name = "lblGoods";
            this.lblGoods.Size = new System.Drawing.Size(84, 13);
            this.lblGoods.TabIndex = 0;
            this.lblGoods.Text = "Номенклатура:";

            //seGoods
            this.seGoods.BackColor = SystemColors.Window;
            this.seGoods.Location = new System.Drawing.Point(102, 6);
            this.seGoods.Name = "seGoods";
            this.seGoods.PluginMnemocode = "GOODS2";
            this.toolTipMain.SetToolTip(this.seGoods, "Номенклатура (обязательно для заполнения)");
            this.seGoods.ValueChanged += new System.EventHandler(this.seGoods_ValueChanged);
            this.seGoods.Size = new System.Drawing.Size(353, 20);
            this.seGoods.TabIndex = 1;


            //Performing inicialization.
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F); 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font; 
            this.ClientSize = new System.Drawing.Size(469, 125); 
            this.Controls.Add(this.seGoods);
            this.Controls.Add(this.lblGoods);
            this.Name = "GoodsDetailBaseForm";
            this.Text = "Базовая шаблонная форма для зависимых справочников номенклатуры"; 
            this.Controls.SetChildIndex(this.lblGoods, 0);            this.Controls.SetChildIndex(this.seGoods, 0);            this.Controls.SetChildIndex(this.panelButtons, 0);             this.ResumeLayout(false);
            this.PerformLayout(); 
        }

        #endregion


    }
}
