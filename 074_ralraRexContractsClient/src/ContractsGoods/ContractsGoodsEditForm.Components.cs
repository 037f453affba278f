/*
 * Edits one contract goods row (CONTRACTS_GOODS) in a dialog. Object2Control copies the row into
 * the controls and asks the server whether its goods may change. SetControlsState then unlocks
 * controls from that answer and the user's rights, so it relies on Object2Control having run
 * first. Control2Object copies the controls back, and ValidateObject checks the row before saving.
 * Choosing goods loads the GOODS record to show its producer and to fill blank contract fields.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Controls;
using ralraRex.Common;
using ralraRex.Contracts.BusinessObjects;
using ralraRex.Contracts.Server;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Client.Goods;
using ralraRex.MetaData.Core;
using ralraRex.Dictionary.Server;
using Logger = ralraRex.MetaData.Core.Logger;

namespace ralraRex.Contracts.Client.ContractsGoods
{
	public partial class ContractsGoodsForm : BaseForm, IBaseFormMethods
	{
        /// <summary>
        /// Used here only to ask the server whether the row's goods may still be changed.
        /// </summary>
        private readonly CONTRACTS_BL _bl = new CONTRACTS_BL();
        /// <summary>
        /// Stays false until Object2Control sets it, which keeps the goods selector and price
        /// disabled.
        /// </summary>
        private bool _canChangeGoods;
        private GOODS_BL _goodsbl;
        private GOODS _goods;
        private Label label1;
        private Label label2;
        private Label label3;
        private MetaPluginDictionarySelectControl GoodsSelector;
        private ralraRexNumericBox NumericEditQuantity;
        private ralraRexNumericBox NumericEditPrice;
        private CheckBox chbIsTN;
        private Label label4;
        private Label lProducer;
        private Label label5;
        private TextBox textSpecName;
        private TextBox textSpecProducer;
        private TextBox textSpecUnit;
        private Label label6;
        private Label label7;
        private MetaPluginDictionarySelectControl mpContractor;
        private Label label8;


        /// <summary>
        /// Конструктор класса
        /// </summary>
        public ContractsGoodsForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Присваивает объект editObject контролам на форме
		/// </summary>
		/// <param name="editObject">Объект соответствующий данной форме</param>
		public void Object2Control(IBusinessObject editObject)
		{
            // Fetched before GoodsSelector.Id is set, because the ValueChanged handler loads goods
            // through this field and would fail while it is null.
            _goodsbl  =  (GOODS_BL)BLProvider.Instance.GetBL(typeof(GOODS_BL));

            CONTRACTS_GOODS contractsGoods = (CONTRACTS_GOODS) editObject;
	        // The contract texts are filled before the goods id, so if the ValueChanged handler
	        // runs, it finds them non-empty and keeps the saved values.
	        textSpecName.Text = contractsGoods.SPEC_NAME;
	        textSpecProducer.Text = contractsGoods.SPEC_PRODUCER;
	        textSpecUnit.Text = contractsGoods.SPEC_UNIT;

            GoodsSelector.Id = contractsGoods.ID_GOODS;
            NumericEditQuantity.Value = contractsGoods.QUANTITY;
            NumericEditPrice.Value = contractsGoods.PRICE;
            _canChangeGoods = _bl.CanChangeGoods(contractsGoods.ID_CONTRACTS_GOODS_GLOBAL);
            chbIsTN.Checked = contractsGoods.IS_TRADE_NAME;
            mpContractor.Id = contractsGoods.ID_CONTRACTOR;
        }

        /// <summary>
        /// Выполняет разблокирование/блокирование контролов для объекта в зависимости от прав пользователя
        /// </summary>
        /// <param name="canModify">Признак разрешения редактирования</param>
        /// <remarks>Если выполняется соединение с несколькими источниками данных то
        /// возможно, что объекту будет разрешены действия только в одном из них</remarks>
        public void SetControlsState(bool canModify)
        {
            // Goods and price need both edit rights and the server's permission, while quantity
            // and the other controls need rights only.
            GoodsSelector.Enabled = canModify && _canChangeGoods;
            NumericEditPrice.Enabled = canModify && _canChangeGoods;
            NumericEditQuantity.Enabled = canModify;
            chbIsTN.Enabled = canModify;
            bOK.Enabled = canModify;
            bSave.Enabled = canModify;
        }

        /// <summary>
        /// Присваивает параметрам объекта editObject соответствующие значения из контролов
        /// </summary>
        /// <param name="editObject">Объект соответствующий данной форме</param>
        public void Control2Object(IBusinessObject editObject)
		{
            CONTRACTS_GOODS contractsGoods = (CONTRACTS_GOODS) editObject;
            contractsGoods.ID_GOODS = GoodsSelector.Id;
            contractsGoods.QUANTITY = NumericEditQuantity.Value;
            contractsGoods.PRICE = NumericEditPrice.Value;
            contractsGoods.IS_TRADE_NAME = chbIsTN.Checked;
            contractsGoods.SPEC_NAME = textSpecName.Text;
            contractsGoods.SPEC_PRODUCER = textSpecProducer.Text;
            contractsGoods.SPEC_UNIT = textSpecUnit.Text;
            contractsGoods.ID_CONTRACTOR = mpContractor.Id;
        }

		/// <summary>
		/// Выполняет проверки объекта перед сохранением
		/// </summary>
		/// <param name="editObject">Объект соответствующий данной форме</param>
		/// <returns>false - в случае ошибки валидации</returns>
		public bool ValidateObject(IBusinessObject editObject)
		{
            CONTRACTS_GOODS contractsGoods = (CONTRACTS_GOODS)editObject;
            // An id of 0 means no goods were chosen.
            if (contractsGoods.ID_GOODS == 0)
            {
                Logger.ShowMessage("Необходимо выбрать товар.", 5000,
                    System.Windows.Forms.MessageBoxIcon.Hand);
                return false;
            }
            // A quantity below the amount already moved is rejected unless it is 0. For example,
            // quantity 5 with 8 moved fails, while quantity 0 or 8 with 8 moved passes.
            if (contractsGoods.QUANTITY < contractsGoods.QUANTITY_MOVE && contractsGoods.QUANTITY > 0)
            {
                Logger.ShowMessage("Указанное количество меньше чем выполнено", 5000, MessageBoxIcon.Hand);
                return false;
            }
            
            return true;
		}

		/// <summary>
		/// Имя документа, которым является данная форма (именительный падеж)
		/// </summary>
		public string DocumentType
		{
            get { return "Номенклатура Договора"; }
		}

	    /// <summary>
	    /// Reads the flag from EditObject, not from the checkbox, so callers must write the flag to
	    /// the object first.
	    /// </summary>
	    void SetPorducerEnabled()
	    {
	        CONTRACTS_GOODS contractsGoods = (CONTRACTS_GOODS) EditObject;
	        lProducer.Enabled = !contractsGoods.IS_TRADE_NAME;
	    }

	    private void GoodsSelector_ValueChanged(object sender, EventArgs e)
	    {
            // A failed load gives null, which leaves the producer label empty.
            _goods = (GOODS)_goodsbl.Load(GoodsSelector.Id);
            lProducer.Text = _goods == null ? string.Empty : _goods.PRODUCER_NAME;
            // A producer the user has already typed is kept. Only an empty field takes the goods
            // producer, and it stays empty if no goods were loaded.
            textSpecProducer.Text = string.IsNullOrEmpty(textSpecProducer.Text) ? lProducer.Text : textSpecProducer.Text;
            SetPorducerEnabled();
            // The contract name is filled from the goods only when it is blank or whitespace, so a
            // typed name survives a change of goods.
            if (textSpecName.Text == null || textSpecName.Text.Trim() == "")
	        {
                textSpecName.Text = _goods != null ? _goods.NAME : "";
	        }
        }

	    private void ChbIsTnCheckedChanged(object sender, EventArgs e)
	    {
	        CONTRACTS_GOODS contractsGoods = (CONTRACTS_GOODS) EditObject;
	        // Writes the flag into the edited object at once, ahead of Control2Object, so that
	        // SetPorducerEnabled sees the new value.
	        contractsGoods.IS_TRADE_NAME = chbIsTN.Checked;
            SetPorducerEnabled();
	    }

        void GoodsSelector_BeforePluginShow(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // If the picker has no goods filter, it opens without a preset name and without the
            // centering handler.
            GoodsFilter gf = FindGoodsFilter();
            if (gf == null)
                return;
            // The picker's name filter starts from the text typed into the selector.
            gf.FilterValues.Name = GoodsSelector.Text;
            GoodsSelector.PluginForm.Load += new EventHandler(PluginForm_Load);
        }

        private void PluginForm_Load(object sender, EventArgs e)
        {
            GoodsSelector.PluginForm.CenterToScreen();
        }

        private GoodsFilter FindGoodsFilter()
        {
            // Returns the first GoodsFilter among the picker's components, or null if there is
            // none.
            foreach (IPluginComponent comp in GoodsSelector.PluginForm.ComponentList)
            {
                if (comp is GoodsFilter)
                    return (GoodsFilter)comp;
            }
            return null;
        }
	}
}
