/*
 * Edits a buyer return act in a WinForms form. Object2Control copies the act into the header
 * controls and binds its Items to a read-only grid, and Control2Object writes the header fields
 * back. A line is edited only in a modal ActReturnFromBuyerItemForm. That form receives
 * OnValidatingItem as its validation handler and CalculateItem as its price recalculation
 * callback, and its result replaces the original line in Act.Items. The pricing calculator is
 * created lazily from the act's pricing model and dropped whenever a new act is shown. SDS card
 * discount answers are cached per base document for the lifetime of the form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.ActReturnBuyerPlugin.Client.NEW.BusinessObject;
using ralraRex.ActReturnBuyerPlugin.Client.NEW.Server;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.CommonEx.Controls;
using ralraRex.MetaData.Core;
using ralraRex.Pricing.Compilation;

namespace ralraRex.ActReturnBuyerPlugin.Client.NEW.Client
{
    /// <summary>
    /// Акт возврата от покупателя (форма ActReturnFromBuyerController): номер, дата, склад,
    /// покупатель, комментарий и строки акта. Строка правится в ActReturnFromBuyerItemForm, цены
    /// строки пересчитывает модель ценообразования акта; строку можно удалить.
    /// </summary>
    public class ActReturnFromBuyerForm : BaseForm, IBaseFormMethods
    {
        /// <summary>
        /// Always used for the SDS discount query, and used for GTD suggestions when no controller
        /// is attached.
        /// </summary>
        private readonly ACT_RETURN_FROM_BUYER_BL _bl = new ACT_RETURN_FROM_BUYER_BL();
        /// <summary>
        /// Keyed by the base document's global id; it is never cleared, so answers survive across
        /// acts shown in the same form instance.
        /// </summary>
        private readonly Dictionary<Guid, bool> _sdsCardDiscount = new Dictionary<Guid, bool>();
        /// <summary>
        /// Created on first use by GetCalculator and set back to null in Object2Control, so each
        /// act gets a calculator for its own pricing model.
        /// </summary>
        private ActReturnFromBuyerItemCalculator _calculator;
        /// <summary>
        /// Assigned by Object2Control; until then Act falls back to EditObject.
        /// </summary>
        private ACT_RETURN_FROM_BUYER _act;

        private readonly TextBox tbNumber;
        private readonly DateTimePicker dtpDate;
        private readonly MetaPluginDictionarySelectControl mpStore;
        private readonly MetaPluginDictionarySelectControl mpBuyer;
        private readonly TextBox tbComment;
        internal readonly DataGridView gridItems;
        private readonly Button bEditItem;
        private readonly Button bDeleteItem;

        public ActReturnFromBuyerForm()
        {
            ClientSize = new Size(820, 520);
            tbNumber = new TextBox { Location = new Point(100, 10), Size = new Size(150, 20) };
            dtpDate = new DateTimePicker { Location = new Point(320, 10), Size = new Size(150, 20), Format = DateTimePickerFormat.Short };
            mpStore = new MetaPluginDictionarySelectControl { Location = new Point(100, 37), Size = new Size(370, 20), PluginMnemocode = "STORE" };
            mpBuyer = new MetaPluginDictionarySelectControl { Location = new Point(100, 64), Size = new Size(370, 20), PluginMnemocode = "CONTRACTOR" };
            tbComment = new TextBox { Location = new Point(100, 91), Size = new Size(710, 20), Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right };
            // The grid is read-only and has no add or delete rows, so every change goes through
            // EditCurrentItem or DeleteCurrentItem. With AutoGenerateColumns off, only the columns
            // added by AddColumn appear.
            gridItems = new DataGridView
            {
                Location = new Point(10, 120),
                Size = new Size(800, 330),
                Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right,
                ReadOnly = true,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                AutoGenerateColumns = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                MultiSelect = false
            };
            AddColumn("GOODS", "Товар", 300);
            AddColumn("QUANTITY", "Кол-во", 70);
            AddColumn("RETAIL_PRICE_VAT", "Цена розн. с НДС", 110);
            AddColumn("RETAIL_SUM_VAT", "Сумма розн. с НДС", 110);
            AddColumn("SUPPLIER_ADPRICE", "Надб. пост.", 80);
            bEditItem = new Button { Text = "Изменить", Location = new Point(10, 458), Size = new Size(90, 23), Anchor = AnchorStyles.Bottom | AnchorStyles.Left };
            bDeleteItem = new Button { Text = "Удалить", Location = new Point(106, 458), Size = new Size(90, 23), Anchor = AnchorStyles.Bottom | AnchorStyles.Left };
            bEditItem.Click += (s, e) => EditCurrentItem();
            bDeleteItem.Click += (s, e) => DeleteCurrentItem();
            // RowIndex is -1 for the header row, so a double-click on a header does not open an
            // editor.
            gridItems.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0) EditCurrentItem(); };

            Controls.Add(new Label { Text = "Номер:", AutoSize = true, Location = new Point(10, 13) });
            Controls.Add(new Label { Text = "Дата:", AutoSize = true, Location = new Point(270, 13) });
            Controls.Add(new Label { Text = "Склад:", AutoSize = true, Location = new Point(10, 40) });
            Controls.Add(new Label { Text = "Покупатель:", AutoSize = true, Location = new Point(10, 67) });
            Controls.Add(new Label { Text = "Комментарий:", AutoSize = true, Location = new Point(10, 94) });
            Controls.AddRange(new Control[] { tbNumber, dtpDate, mpStore, mpBuyer, tbComment, gridItems, bEditItem, bDeleteItem });
        }

        private void AddColumn(string property, string header, int width)
        {
            // DataPropertyName ties the column to the item property of that name.
            gridItems.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = property, HeaderText = header, Width = width });
        }

        private ActReturnFromBuyerController Controller
        {
            // _controller comes from the base form. This property is null when that is not an
            // ActReturnFromBuyerController; validation is then skipped and GTD suggestions fall
            // back to _bl.
            get { return _controller as ActReturnFromBuyerController; }
        }

        /// <summary>
        /// Акт, показанный формой (последний, переданный в Object2Control).
        /// </summary>
        private ACT_RETURN_FROM_BUYER Act
        {
            // Before Object2Control runs, EditObject is cast directly, which throws if it holds
            // another type.
            get { return _act ?? (ACT_RETURN_FROM_BUYER)EditObject; }
        }

        public string DocumentType
        {
            get { return "Акт возврата от покупателя"; }
        }

        public void Object2Control(IBusinessObject editObject)
        {
            var act = (ACT_RETURN_FROM_BUYER)editObject;
            _act = act;
            tbNumber.Text = act.MNEMOCODE;
            // DateTimePicker.Value throws below MinDate, so a DOC_DATE under that limit (for
            // example DateTime.MinValue) is shown as today.
            dtpDate.Value = act.DOC_DATE < dtpDate.MinDate ? DateTime.Today : act.DOC_DATE;
            mpStore.Id = act.ID_STORE;
            mpBuyer.Id = act.ID_BUYER;
            tbComment.Text = act.COMMENT;
            // Forces GetCalculator to rebuild for the new act's pricing model.
            _calculator = null;
            RefreshItems();
        }

        public void Control2Object(IBusinessObject editObject)
        {
            var act = (ACT_RETURN_FROM_BUYER)editObject;
            // The number is trimmed; the comment is stored exactly as typed.
            act.MNEMOCODE = tbNumber.Text.Trim();
            act.DOC_DATE = dtpDate.Value;
            act.ID_STORE = mpStore.Id;
            act.ID_BUYER = mpBuyer.Id;
            act.COMMENT = tbComment.Text;
        }

        public void SetControlsState(bool canModify)
        {
            tbNumber.ReadOnly = !canModify;
            dtpDate.Enabled = canModify;
            mpStore.Enabled = canModify;
            mpBuyer.Enabled = canModify;
            tbComment.ReadOnly = !canModify;
            // The edit button stays enabled in read-only mode so lines can still be opened;
            // EditCurrentItem discards the result when CanModify is false.
            bDeleteItem.Enabled = canModify;
        }

        public bool ValidateObject(IBusinessObject editObject)
        {
            // Without a controller, every act passes validation.
            return Controller == null || Controller.ValidateObject((ACT_RETURN_FROM_BUYER)editObject);
        }

        /// <summary>
        /// Скидка в документе-основании дана по карте СДС (тогда строки акта не правятся); ответ
        /// запоминается на документ.
        /// </summary>
        public bool HasSDSCardDiscount(Guid idDocumentBaseGlobal)
        {
            bool result;
            // Both true and false are cached, so _bl is asked at most once per base document.
            if (!_sdsCardDiscount.TryGetValue(idDocumentBaseGlobal, out result))
            {
                result = _bl.HasSDSCardDiscount(idDocumentBaseGlobal);
                _sdsCardDiscount[idDocumentBaseGlobal] = result;
            }
            return result;
        }

        /// <summary>
        /// Номера ГТД товара idGoods, начинающиеся с key (подсказка поля ГТД строки).
        /// </summary>
        public IEnumerable<string> SuggestGtd(string key, long idGoods)
        {
            return Controller != null ? Controller.SuggestGtd(key, idGoods) : _bl.SuggestGtd(key, idGoods);
        }

        private void RefreshItems()
        {
            gridItems.DataSource = null;
            // The BindingList wraps Act.Items itself. Direct replacements and removals in
            // Act.Items raise no list events, so every such change is followed by this rebind.
            gridItems.DataSource = new BindingList<ACT_RETURN_FROM_BUYER_ITEM>(Act.Items);
        }

        private ACT_RETURN_FROM_BUYER_ITEM CurrentItem
        {
            // Returns null when no row is current or the row is not bound to a line.
            get { return gridItems.CurrentRow == null ? null : gridItems.CurrentRow.DataBoundItem as ACT_RETURN_FROM_BUYER_ITEM; }
        }

        private void EditCurrentItem()
        {
            ACT_RETURN_FROM_BUYER_ITEM item = CurrentItem;
            if (item == null)
                return;
            using (var form = new ActReturnFromBuyerItemForm())
            {
                form.ValidatingItem += OnValidatingItem;
                // CalculateItem is passed as the callback that recalculates the line's prices.
                form.Init(item, null, EEditMode.Edit, CalculateItem, this);
                // On cancel, or when the act may not be modified, Act.Items and the grid stay
                // unchanged.
                if (form.ShowDialog(this) != DialogResult.OK || !CanModify)
                    return;
                // The line is replaced by position because form.Item may be a different object
                // from the original line.
                int index = Act.Items.IndexOf(item);
                Act.Items[index] = form.Item;
            }
            RefreshItems();
        }

        private void DeleteCurrentItem()
        {
            ACT_RETURN_FROM_BUYER_ITEM item = CurrentItem;
            // Deletion needs a selected line and modify rights; the confirmation names the line's
            // goods.
            if (item == null || !CanModify)
                return;
            if (MessageBox.Show(this, "Удалить строку \"" + item.GOODS + "\"?", DocumentType,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            // The line is removed by reference, then the grid is rebound to the shortened list.
            Act.Items.Remove(item);
            RefreshItems();
        }

        /// <summary>
        /// Строка проверяется как поле количества (ошибки количества, договора, данных поставщика),
        /// и лот строки не должен повторять лот другой строки акта.
        /// </summary>
        private void OnValidatingItem(object sender, CancelEventArgs e)
        {
            var form = (ActReturnFromBuyerItemForm)sender;
            ACT_RETURN_FROM_BUYER_ITEM dup;
            // A match that is the line being edited is not a duplicate; otherwise re-saving an
            // existing line would always be rejected.
            if (ActReturnFromBuyerItemUtils.IsDuplicateItem(Act, form.Item, out dup) && dup != form.OriginalItem)
            {
                MessageBox.Show(this, "Лот строки уже есть в акте: " + dup.GOODS, DocumentType, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                e.Cancel = true;
                return;
            }
            if (Controller == null)
                return;
            // The line is validated as if its QUANTITY field had changed, using the whole act as
            // context.
            var args = new ValidationArgs(form.Item, "QUANTITY");
            Controller.ValidateItem(Act, args, false);
            e.Cancel = !ValidationUtils.ContinueWithWarningsAndBreakOnErrors(args);
        }

        /// <summary>
        /// Пересчёт цен строки моделью ценообразования акта: от розничной наценки (hasAdprice), от
        /// розничной цены с НДС (useRetailPriceVat), иначе от наценки поставщика.
        /// </summary>
        private void CalculateItem(ACT_RETURN_FROM_BUYER_ITEM item, bool hasAdprice, bool useRetailPriceVat)
        {
            ActReturnFromBuyerItemCalculator calculator = GetCalculator();
            if (calculator == null)
                return;
            // Entry priority: "КВ" by default, "ПРНац" when hasAdprice, and "ЦРсНДС" when
            // useRetailPriceVat, which also wins when both flags are true.
            PricingEntry entry = calculator.Entries.Find("КВ");
            if (hasAdprice)
                entry = calculator.Entries.Find("ПРНац");
            if (useRetailPriceVat)
                entry = calculator.Entries.Find("ЦРсНДС");
            // If the model lacks the chosen entry, or there is no calculator, the line's prices
            // stay as they are.
            if (entry == null)
                return;
            // One calculator serves every line, so the target line must be set before each
            // calculation.
            calculator.PricingItem = item;
            calculator.CalcEntry(entry, entry.Value, hasAdprice, useRetailPriceVat);
        }

        private ActReturnFromBuyerItemCalculator GetCalculator()
        {
            // A model id of 0 leaves the calculator null and CalculateItem does nothing. Because
            // null is not cached, the check is repeated on every call.
            if (_calculator == null && Act.ID_PRICING_PRICING_MODEL != 0)
            {
                long modelId = Act.ID_PRICING_PRICING_MODEL;
                // Calculators for linked models are built on demand by this factory; each is
                // initialized with the same act and has no linked models of its own.
                _calculator = new ActReturnFromBuyerItemCalculator(modelId, new LinkedPricingModels(modelId, id =>
                {
                    var linked = new ActReturnFromBuyerItemCalculator(id, null);
                    linked.Init(Act);
                    return linked;
                }));
                _calculator.Init(Act);
            }
            return _calculator;
        }
    }
}
