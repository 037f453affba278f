/*
 * Edits the operator, packer and printed flag of an existing ESHOP_ORDER, loaded by Init through
 * EShopOrderDataManager and written back by Save. Init must run before showing or saving, since
 * _editObject has no default. Empty lookups are stored as null.
 */
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.EShop.Data.Managers;
using ralraRex.EShop.Data.Models;

namespace ralraRex.EShop.Views
{
    public partial class OrderForm : BaseForm
    {
        private ESHOP_ORDER _editObject;
        private readonly EShopOrderDataManager _bl = new EShopOrderDataManager();

        public OrderForm()
        {
            InitializeComponent();
            DisableNextPrevButtons();
        }

        /// <summary>
        /// Инициализация формы
        /// </summary>
        public void Init(System.Guid idOrder)
        {
            _editObject = _bl.Load(idOrder);
            Object2Control();
        }


        /// <summary>
        /// Перенос данных из объекта на форму
        /// </summary>
        private void Object2Control()
        {
            this.Text = string.Format("Редактирование заказа №{0}", _editObject.EXTERNAL_ID);

            // A null ID_OPERATOR or ID_PACKER leaves the corresponding lookup at its current value
            // instead of assigning one.
            if (_editObject.ID_OPERATOR != null)
            {
                this.ucOperator.Guid = _editObject.ID_OPERATOR.Value;
            }
            if (_editObject.ID_PACKER != null)
            {
                this.ucPacker.Guid = _editObject.ID_PACKER.Value;
            }

            this.cbPrinted.Checked = _editObject.IS_PRINTED;
        }

        /// <summary>
        /// Перенос данных из формы в объект
        /// </summary>
        private void Control2Object()
        {
            _editObject.ID_OPERATOR = (ucOperator.Guid == System.Guid.Empty) ? null: (System.Guid?)ucOperator.Guid;
            _editObject.ID_PACKER = (ucPacker.Guid == System.Guid.Empty) ? null : (System.Guid?)ucPacker.Guid;
            _editObject.IS_PRINTED = this.cbPrinted.Checked;
        }

        protected override bool Save()
        {
            Control2Object();
            // Saves with null item and person lists and the two flags as given; no validation
            // happens here, and the result is always true.
            _bl.Save(_editObject, (System.Collections.Generic.IList<ESHOP_ORDER_ITEM>)null, (System.Collections.Generic.IList<ESHOP_PERSON>)null, false, true);
            return true;
        }

        protected override void bSave_Click(object sender, System.EventArgs e)
        {
            // The result is ignored and the controls are not reloaded after saving.
            Save();
        }
    }
}
