/*
 * An edit dialog for one goods row of a contract that works on a clone of the row it is given, so
 * the caller's object is never changed. The constructor copies the clone's fields into the
 * controls, then enables them by the parent form's CanModify flag and the row's completed
 * quantity. OK writes the editable controls back into the clone and closes with DialogResult.OK,
 * and the caller then reads the edited row from Goods. Picking a goods item refills producer and
 * MNN from the goods dictionary, and the picker's name filter is seeded with the typed text before
 * it opens.
 */
using System;
using System.Windows.Forms;
using ralraRex.Contracts.Client.GosContract.BusinessObject;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Client.Goods;
using ralraRex.Dictionary.Server;
using ralraRex.MetaData.Core;

namespace ralraRex.Contracts.Client.GosContract.Client
{
    public partial class GosContractGoodsForm : Form
    {
        public GosContractGoodsForm()
        {
            InitializeComponent();

            // One wrapper per enum value fills the control-type list that Object2Control selects
            // from and Control2Object reads back.
            foreach (var t in Enum.GetValues(typeof(GosContractGoodsContolType)))
                cbControlType.Items.Add(new GosContractGoodsContolTypeDescription((GosContractGoodsContolType)t));
        }


        private readonly GOS_CONTRACT_GOODS _goods;
        public GOS_CONTRACT_GOODS Goods
        {
            get { return _goods; }
        }

        private readonly GosContractForm _baseForm;

        public GosContractGoodsForm(GosContractForm baseForm, GOS_CONTRACT_GOODS goods)
            : this()
        {
            _baseForm = baseForm;
            // Because edits go to this copy, closing with Cancel leaves the caller's row exactly
            // as it was.
            _goods = (GOS_CONTRACT_GOODS)goods.Clone();
            Object2Control();
            // Must run after Object2Control, because it reads the checkbox states that
            // Object2Control sets.
            SetControlsState();
        }
        
        private void Object2Control()
        {
            tbSpecName.Text = _goods.SPEC_NAME;
            tbSpecProducer.Text = _goods.SPEC_PRODUCER;
            tbSpecUnit.Text = _goods.SPEC_UNIT;
            tbUnit.Text = _goods.DISPLAY_UNIT;
            nbPrice.Value = _goods.PRICE;
            nbQty.Value = _goods.QTY;
            chkOverSupply.Checked = _goods.OVER_SUPPLY;
            chkSupAgreement.Checked = _goods.SUP_AGREEMENT;
            nbSupAgreementQty.Value = _goods.SUP_AGREEMENT_QTY;
            tbComment.Text = _goods.COMMENT;
            tbLgota.Text = _goods.LGOTA;
            tbGoods.Text = _goods.GOODS;
            tbGoods.Id = _goods.ID_GOODS;
            tbProducer.Text = _goods.PRODUCER;
            tbMnn.Text = _goods.MNN;
            chkImportant.Checked = _goods.IMPORTANT;
            nbRegPrice.Value = _goods.REG_PRICE;
            dtpDateRegPrice.Value = _goods.REG_PRICE_DATE;
            nbAddQty.Value = _goods.ADD_QTY;
            // A new wrapper is built here, so an item is selected only if the list holds one that
            // compares equal to it.
            cbControlType.SelectedItem = new GosContractGoodsContolTypeDescription(_goods.ControlType);
        }

        private void SetControlsState()
        {
            // Registry price and its date are shown only for rows flagged important; that checkbox
            // is disabled, so only the loaded row sets it.
            lRegPrice.Visible = nbRegPrice.Visible = lDateRegPrice.Visible = dtpDateRegPrice.Visible = chkImportant.Checked;

            // Once any quantity is completed, for example ADD_QTY = 5, the goods item and price
            // are locked while quantity stays editable.
            tbGoods.Enabled = _baseForm.CanModify && _goods.ADD_QTY == 0;
            tbSpecName.Enabled = _baseForm.CanModify;
            tbUnit.Enabled = _baseForm.CanModify;
            nbPrice.Enabled = _baseForm.CanModify && _goods.ADD_QTY == 0;
            nbQty.Enabled = _baseForm.CanModify;
            chkOverSupply.Enabled = _baseForm.CanModify;
            chkSupAgreement.Enabled = _baseForm.CanModify;
            // Also called on every toggle of the agreement checkbox, so this field follows it
            // live.
            nbSupAgreementQty.Enabled = _baseForm.CanModify && chkSupAgreement.Checked;
            tbComment.Enabled = _baseForm.CanModify;
            cbControlType.Enabled = _baseForm.CanModify;
            bOK.Enabled = _baseForm.CanModify;
        }

        /// <summary>
        /// Benefit, important flag, registry price, its date and completed quantity are not written
        /// back; they stay as loaded.
        /// </summary>
        private void Control2Object()
        {
            _goods.GOODS = tbGoods.Text;
            _goods.ID_GOODS = tbGoods.Id;
            _goods.SPEC_NAME = tbSpecName.Text;
            _goods.SPEC_PRODUCER = tbSpecProducer.Text;
            _goods.SPEC_UNIT = tbSpecUnit.Text;
            _goods.DISPLAY_UNIT = tbUnit.Text;
            _goods.PRICE = nbPrice.Value;
            _goods.QTY = nbQty.Value;
            _goods.OVER_SUPPLY = chkOverSupply.Checked;
            _goods.SUP_AGREEMENT = chkSupAgreement.Checked;
            _goods.SUP_AGREEMENT_QTY = nbSupAgreementQty.Value;
            _goods.COMMENT = tbComment.Text;
            _goods.PRODUCER = tbProducer.Text;
            _goods.MNN = tbMnn.Text;
            _goods.ControlType = ((GosContractGoodsContolTypeDescription)cbControlType.SelectedItem).ControlType;
        }

        private void bOK_Click(object sender, EventArgs e)
        {
            Control2Object();
            DialogResult = DialogResult.OK;
            Close();
        }

        private void chkSupAgreement_CheckedChanged(object sender, EventArgs e)
        {
            SetControlsState();
        }

        private void GoodsSelector_ValueChanged(object sender, EventArgs e)
        {
            // A null or non-GOODS result from Load clears producer and MNN instead of keeping
            // stale text.
            var goods = new GOODS_BL().Load(tbGoods.Id) as GOODS;
            tbProducer.Text = goods == null ? string.Empty : goods.PRODUCER_NAME;
            tbMnn.Text = goods == null ? string.Empty : goods.SUBSTANCE_NAME;
        }

        private void GoodsSelector_BeforePluginShow(object sender, System.ComponentModel.CancelEventArgs e)
        {
            var filter = FindGoodsFilter();
            // Without a goods filter in the picker, it opens with no name filter and no centering
            // handler.
            if (filter == null)
                return;

            filter.FilterValues.Name = tbGoods.Text;

            tbGoods.PluginForm.Load += PluginForm_Load;
        }

        private void PluginForm_Load(object sender, EventArgs e)
        {
            tbGoods.PluginForm.CenterToScreen();
        }

        /// <summary>
        /// Returns the first GoodsFilter among the picker's components, or null if it has none.
        /// </summary>
        private GoodsFilter FindGoodsFilter()
        {
            foreach (IPluginComponent c in tbGoods.PluginForm.ComponentList)
            {
                if (c is GoodsFilter)
                    return (GoodsFilter)c;
            }

            return null;
        }
    }
}
