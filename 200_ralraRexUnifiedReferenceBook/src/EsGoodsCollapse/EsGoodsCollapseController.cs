using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.MetaData.Client;
using ralraRex.UnifiedReferenceBook.BusinessLogics;
using ralraRex.UnifiedReferenceBook.BusinessObjects;
using ralraRex.UnifiedReferenceBook.EsGoodsCollapse.Models;
using ralraRex.UnifiedReferenceBook.EsGoodsCollapse.Views;
using ralraRex.UnifiedReferenceBook.Forms;

namespace ralraRex.UnifiedReferenceBook.EsGoodsCollapse
{
    /// <summary>
    /// Ручная свертка товаров с единым справочником: окно EsGoodsCollapseForm над моделью
    /// EsGoodsCollapseModel, данные и действия - COLLAPSE_BL. Для окна атрибутов обновления
    /// контроллер перебирает товары окна (IEsGoodsCollapseIterator).
    /// </summary>
    public class EsGoodsCollapseController : IEsGoodsCollapseIterator
    {
        private readonly COLLAPSE_BL _bl;
        private readonly EsGoodsCollapseModel _model = new EsGoodsCollapseModel();
        private EsGoodsCollapseForm _form;

        public EsGoodsCollapseController()
            : this(new COLLAPSE_BL())
        {
        }

        public EsGoodsCollapseController(COLLAPSE_BL bl)
        {
            _bl = bl;
        }

        public EsGoodsCollapseModel Model
        {
            get { return _model; }
        }

        public EsGoodsCollapseForm Form
        {
            get { return _form; }
        }

        /// <summary>
        /// Создает окно, связывает его с моделью и показывает окном главной формы.
        /// </summary>
        public void Run()
        {
            _form = CreateForm();
            AppManager.RegisterForm(_form);
            _form.Show();
        }

        public EsGoodsCollapseForm CreateForm()
        {
            _form = new EsGoodsCollapseForm();
            _form.SetDataSource(_model);
            _form.OnRefresh += LoadGoods;
            _form.OnCurrentRowChanged += CurrentRowChanged;
            _form.OnCollapse += Collapse;
            _form.OnConfirm += Confirm;
            _form.OnRemove += Remove;
            _form.OnAttributes += ShowAttributes;
            _form.OnSetStateCollapse += index => Item(index) != null;
            _form.OnSetStateConfirm += index => Item(index) != null && Item(index).STATE != "OK";
            _form.OnSetStateRemove += index => Item(index) != null;
            _form.OnSetStateAttributes += index => Item(index) != null;
            return _form;
        }

        /// <summary>
        /// Товары к свертке за период; all снимает ограничение числа строк top.
        /// </summary>
        public void LoadGoods(DateTime dateFrom, DateTime dateTo, bool all, int top)
        {
            _model.DateFrom = dateFrom;
            _model.DateTo = dateTo;
            _model.All = all;
            _model.TopN = top;
            if (_form != null)
                _form.StartWaiting();
            try
            {
                _model.Goods = _bl.GetDataForCollapse(dateFrom, dateTo, (int)_model.ChangeAttributes, all ? (int?)null : top,
                                                      _model.OnlyActive, _model.FilterXml());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                if (_form != null)
                    _form.StopWaiting();
            }
            CurrentRowChanged(_form != null ? _form.GetCurrentPosition() : -1);
        }

        /// <summary>
        /// Нижние списки показывают связки и объединения выбранного товара.
        /// </summary>
        public void CurrentRowChanged(int index)
        {
            ES_COLLAPSE_GOODS_NEW item = Item(index);
            _model.Binds = item != null ? item.Binds : null;
            _model.Unifies = item != null ? item.Unifies : null;
        }

        public void Collapse(int[] indexes)
        {
            var items = new List<ES_COLLAPSE_GOODS_NEW>();
            var goods = new List<Guid>();
            foreach (int index in indexes)
            {
                ES_COLLAPSE_GOODS_NEW item = Item(index);
                if (item == null)
                    continue;
                items.Add(item);
                goods.Add(item.ID_GOODS_GLOBAL);
            }
            if (items.Count == 0)
                return;
            _bl.CollapseGoods(items);
            COLLAPSE_BL.ShowResults(null, "Свертка товаров", goods.ToArray());
        }

        public void Confirm(int index)
        {
            ES_COLLAPSE_GOODS_NEW item = Item(index);
            if (item == null)
                return;
            _bl.ConfirmBind(item);
            item.STATE = "OK";
            Refresh();
        }

        /// <summary>
        /// Ошибочная связка отмечается только с комментарием пользователя.
        /// </summary>
        public void Remove(int index)
        {
            ES_COLLAPSE_GOODS_NEW item = Item(index);
            if (item == null)
                return;
            string comment = AskComment(item.COMMENT);
            if (comment == null || comment.Trim() == "")
                return;
            _bl.BadBind(item, comment);
            item.COMMENT = comment;
            item.STATE = "BAD";
            Refresh();
        }

        public void ShowAttributes(int index)
        {
            if (Item(index) == null)
                return;
            using (var form = new EsUpdateAttributesForm())
            {
                form.Initialize(this);
                form.ShowDialog();
            }
        }

        private ES_COLLAPSE_GOODS_NEW Item(int index)
        {
            List<ES_COLLAPSE_GOODS_NEW> goods = _model.Goods;
            return index >= 0 && index < goods.Count ? goods[index] : null;
        }

        private int Position
        {
            get { return _form != null ? _form.GetCurrentPosition() : -1; }
        }

        private static string AskComment(string comment)
        {
            using (var dialog = new Form())
            {
                var text = new TextBox { Multiline = true, Dock = DockStyle.Fill, Text = comment ?? string.Empty };
                var panel = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 32 };
                var cancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel };
                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
                panel.Controls.Add(cancel);
                panel.Controls.Add(ok);
                dialog.Text = "Комментарий к ошибочной связке";
                dialog.ClientSize = new Size(400, 150);
                dialog.StartPosition = FormStartPosition.CenterParent;
                dialog.AcceptButton = ok;
                dialog.CancelButton = cancel;
                dialog.Controls.Add(text);
                dialog.Controls.Add(panel);
                return dialog.ShowDialog() == DialogResult.OK ? text.Text : null;
            }
        }

        #region IEsGoodsCollapseIterator

        public ES_COLLAPSE_GOODS_NEW GetGoods()
        {
            return Item(Position);
        }

        /// <summary>
        /// Запись справочника текущего товара (USP_ES_ES_FOR_COLLAPSE) с его GUID_ES; без нее -
        /// пустая запись с этим GUID_ES.
        /// </summary>
        public ES_COLLAPSE_GOODS_NEW GetEs()
        {
            ES_COLLAPSE_GOODS_NEW goods = GetGoods();
            if (goods == null)
                return null;
            List<ES_COLLAPSE_GOODS_NEW> es = _bl.GetEs(goods.ID_GOODS_GLOBAL);
            ES_COLLAPSE_GOODS_NEW result = es.Find(x => x.GUID_ES == goods.GUID_ES);
            return result ?? new ES_COLLAPSE_GOODS_NEW { GUID_ES = goods.GUID_ES };
        }

        public bool CanMovePrior()
        {
            return _form != null && _form.CanMovePrior();
        }

        public bool CanMoveNext()
        {
            return _form != null && _form.CanMoveNext();
        }

        public void MovePrior()
        {
            _form.MovePrior();
        }

        public void MoveNext()
        {
            _form.MoveNext();
        }

        public void Refresh()
        {
            if (_form != null)
                _form.RefreshCurrentRow();
        }

        #endregion
    }
}
