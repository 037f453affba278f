/*
 * Edits one SupplierGoodsCode in a modal SupplierGoodsCodeForm. The constructor copies contractor,
 * code and goods into the form. When the form raises Save, the form values are written back into
 * the same model object, and then the controller's own Save event is raised.
 */
using System;
using System.Collections.Generic;

namespace ralraRex.Dictionary.Client
{
    public class SupplierGoodsCodeController
    {
        private readonly SupplierGoodsCode _model;
        private readonly SupplierGoodsCodeForm _view;

        public SupplierGoodsCodeController(SupplierGoodsCode model)
        {
            _model = model;

            _view = new SupplierGoodsCodeForm();
            _view.IdContractor = model.IdContractor;
            _view.Code = model.Code;
            // A goods id takes precedence; the goods text is passed only when no id is set, e.g.
            // IdGoods 0 with a non-empty Goods.
            if (model.IdGoods > 0)
            {
                _view.IdGoods = _model.IdGoods;
            }
            if (model.IdGoods == 0 && !string.IsNullOrEmpty(model.Goods))
            {
                _view.Goods = model.Goods;
            }
            _view.Save += OnSave;
        }

        /// <summary>
        /// The model is updated in place before listeners run, so they read the edited values from
        /// the object they supplied; the goods text is not copied back.
        /// </summary>
        private void OnSave(object sender, EventArgs e)
        {
            _model.IdContractor = _view.IdContractor;
            _model.IdGoods = _view.IdGoods;
            _model.Code = _view.Code;

            if (Save != null)
            {
                Save(this, e);
            }
        }

        public event EventHandler Save;

        public void Edit()
        {
            _view.ShowDialog();
        }
    }
}
