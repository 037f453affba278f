using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.Auction.BusinessObjects;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Controls;
using ralraRex.Controls.NewControls;
using ralraRex.MetaData.Client;

namespace ralraRex.Auction.Client
{
    /// <summary>
    /// Dialog for one specification line of a tender: the substance (МНН), its description and
    /// unit, the quantity, the plan and contract prices and the shelf life.
    /// </summary>
    public class AuctionSpecificationItemForm : BaseForm, IBaseFormMethods
    {
        private IContainer components = null;

        private MetaPluginDictionarySelectControl editSubstance;
        private TextBox editDescription;
        private TextBox editUnit;
        private ralraRexNumericEdit editQuantity;
        private ralraRexNumericEdit editPricePlan;
        private ralraRexNumericEdit editPriceContract;
        private ralraRexNumericEdit editShelfLife;

        public AuctionSpecificationItemForm()
        {
            InitializeComponent();
        }

        #region IBaseFormMethods Members

        public void Control2Object(IBusinessObject editObject)
        {
            var obj = (AUCTION_SPECIFICATION_ITEM)editObject;
            obj.ID_SUBSTANCE = editSubstance.Id;
            obj.SUBSTANCE_NAME = editSubstance.ValueIsEmpty ? null : editSubstance.Value.Text;
            obj.DESCRIPTION = editDescription.Text;
            obj.UNIT = editUnit.Text;
            obj.QUANTITY = (int)editQuantity.Value;
            obj.PRICE_PLAN = editPricePlan.Value;
            obj.PRICE_CONTRACT = editPriceContract.Value;
            obj.SHELF_LIFE = (int)editShelfLife.Value;
        }

        public string DocumentType
        {
            get { return "Позиция спецификации"; }
        }

        public void Object2Control(IBusinessObject editObject)
        {
            var obj = (AUCTION_SPECIFICATION_ITEM)editObject;
            // The line carries the substance's id and name, so it is shown without a lookup.
            editSubstance.Value = obj.ID_SUBSTANCE == 0
                ? null
                : new DataRowItem(obj.ID_SUBSTANCE, Guid.Empty, null, obj.SUBSTANCE_NAME);
            editDescription.Text = obj.DESCRIPTION;
            editUnit.Text = obj.UNIT;
            editQuantity.Value = obj.QUANTITY;
            editPricePlan.Value = obj.PRICE_PLAN;
            editPriceContract.Value = obj.PRICE_CONTRACT;
            editShelfLife.Value = obj.SHELF_LIFE;
        }

        /// <summary>
        /// A line opened read-only can't be changed: every editor is locked.
        /// </summary>
        public void SetControlsState(bool canModify)
        {
            editSubstance.Enabled = editDescription.Enabled = editUnit.Enabled = canModify;
            editQuantity.Enabled = editPricePlan.Enabled = editPriceContract.Enabled = editShelfLife.Enabled = canModify;
        }

        public bool ValidateObject(IBusinessObject editObject)
        {
            // Objects or controllers of other types pass validation.
            return !(_controller is AuctionSpecificationItemController) ||
                   !(editObject is AUCTION_SPECIFICATION_ITEM) ||
                   ((AuctionSpecificationItemController)_controller).ValidateObject(
                       (AUCTION_SPECIFICATION_ITEM)editObject);
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            editSubstance = new MetaPluginDictionarySelectControl();
            editSubstance.PluginMnemocode = "SUBSTANCE";
            editSubstance.UseEnterToOpenPlugin = true;
            editSubstance.UseSpaceToOpenPlugin = true;
            editDescription = new TextBox();
            editUnit = new TextBox();
            editQuantity = NewNumericEdit(0, 999999);
            editPricePlan = NewNumericEdit(2, 99999999);
            editPriceContract = NewNumericEdit(2, 99999999);
            editShelfLife = NewNumericEdit(0, 999);
            pBottom.SuspendLayout();
            SuspendLayout();

            int y = 12;
            AddRow("МНН:", editSubstance, ref y);
            AddRow("Описание:", editDescription, ref y);
            AddRow("Ед. изм.:", editUnit, ref y);
            AddRow("Количество:", editQuantity, ref y);
            AddRow("Цена план:", editPricePlan, ref y);
            AddRow("Цена контракт:", editPriceContract, ref y);
            AddRow("Срок годности:", editShelfLife, ref y);

            bOK.Location = new Point(326, 3);
            bCancel.Location = new Point(401, 3);
            bSave.Location = new Point(251, 3);
            bPrev.Location = new Point(83, 3);
            bNext.Location = new Point(167, 3);
            pBottom.Location = new Point(0, y + 8);
            pBottom.Size = new Size(479, 29);
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(479, y + 37);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "AuctionSpecificationItemForm";
            Text = "Позиция спецификации";
            Controls.SetChildIndex(pBottom, 0);
            pBottom.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }

        private ralraRexNumericEdit NewNumericEdit(int decimalPlaces, decimal maximum)
        {
            var edit = new ralraRexNumericEdit(components);
            edit.DecimalPlaces = decimalPlaces;
            edit.Maximum = maximum;
            return edit;
        }

        private void AddRow(string caption, Control edit, ref int y)
        {
            var label = new Label();
            label.AutoSize = true;
            label.Location = new Point(12, y + 3);
            label.Text = caption;
            edit.Location = new Point(110, y);
            edit.Size = new Size(346, 20);
            Controls.Add(label);
            Controls.Add(edit);
            y += 26;
        }
    }
}
