/*
 * Edits one price list and its set of stores in a modal dialog. Initialize must run before the
 * form is shown. For a new list it builds an active entity with an empty store list; otherwise it
 * loads the entity and its stores through PListDataManager and keeps a clone for comparison. It
 * then fills the controls. Store rows are kept in _stores and only flagged as deleted, never
 * removed, while the list box shows a filtered copy. On OK, Save validates, copies the control
 * values back into _entity, asks for confirmation when pricing-relevant fields changed, and passes
 * the entity and every store row to the data manager.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ralraRex.MetaData.Core;
using ralraRex.PList.Data.Managers;
using ralraRex.PList.Data.Models;

#endregion

namespace ralraRex.PList.Views
{
    /// <summary>
    ///     Форма ПЛ аптечного склада
    /// </summary>
    public partial class PListForm : Form
    {
        /// <summary>
        /// Display member set in the designer, kept so UpdateListBox can reapply it after
        /// rebinding.
        /// </summary>
        private readonly string _displayMember;
        private P_LIST _entity;
        /// <summary>
        /// Snapshot taken only when an existing list is edited; it stays null for new lists, which
        /// makes IsNeedForUpdate return false for them.
        /// </summary>
        private P_LIST _originalEntity;
        /// <summary>
        /// Every store row of the list, including rows flagged IsDeleted; the list box shows only
        /// the others.
        /// </summary>
        private List<StoreProjection> _stores;

        public PListForm()
        {
            InitializeComponent();

            ShowInTaskbar = false;
            ucButtonsPanel.ButtonOkClick += ButtonOkOnClick;
            _displayMember = lbStores.DisplayMember;
        }

        /// <summary>
        ///     Обработчик нажатия на кнопку 'Ок'
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="eventArgs"></param>
        private void ButtonOkOnClick(object sender, EventArgs eventArgs)
        {
            // The dialog closes with OK only when Save succeeds; on a validation error or a
            // declined recalculation prompt it stays open.
            if (Save())
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        /// <summary>
        ///     Инициализация формы
        /// </summary>
        public void Initialize(Guid id, bool isNew)
        {
            if (isNew)
            {
                // A new list gets its key here, so store rows added before the first save can
                // already reference ID_P_LIST.
                _entity = new P_LIST
                          {
                              ID_P_LIST = Guid.NewGuid(),
                              IS_ACTIVE = true
                          };
                _stores = new List<StoreProjection>();
            }
            else
            {
                var dm = new PListDataManager();
                _entity = dm.GetById(id);
                _stores = dm.GetListStores(id);

                // Cloned before any control values are copied back, so the clone keeps the loaded
                // values for IsNeedForUpdate.
                _originalEntity = _entity.Clone();
            }

            edtName.Text = _entity.NAME;
            chbActive.Checked = _entity.IS_ACTIVE;
            chbDefault.Checked = _entity.IS_DEFAULT;

            modelSelector.Id = _entity.ID_PRICING_PRICING_MODEL;
            typeSelector.Guid = _entity.ID_P_LIST_TYPE;
            // The base list is optional; with no value the selector is left empty.
            if (_entity.ID_BASE_LIST != null)
            {
                baseListSelector.Guid = _entity.ID_BASE_LIST.Value;
            }

            edtComment.Text = _entity.DESCRIPTION;

            lbStores.DataSource = _stores.Where(x => !x.IsDeleted).ToList();
        }

        /// <summary>
        ///     Проверка полей на заполненность
        /// </summary>
        private bool Validate(out string message, out Control control)
        {
            const string textMessage = "Не заполнено поле '{0}'";

            if (string.IsNullOrEmpty(edtName.Text))
            {
                message = string.Format(textMessage, lblName.Text);
                control = edtName;
                return false;
            }

            if (modelSelector.ValueIsEmpty)
            {
                message = string.Format(textMessage, lblModel.Text);
                control = modelSelector;
                return false;
            }

            if (typeSelector.ValueIsEmpty)
            {
                message = string.Format(textMessage, lblType.Text);
                control = typeSelector;
                return false;
            }

            // A base list may be empty, but it must not be the list being edited.
            if (!baseListSelector.ValueIsEmpty
                && baseListSelector.Guid == _entity.ID_P_LIST)
            {
                message = "Нельзя выбрать самого себя как базовый прайс-лист";
                control = baseListSelector;
                return false;
            }

            message = null;
            control = null;

            return true;
        }

        /// <summary>
        ///     Сохранение модели в БД
        /// </summary>
        private bool Save()
        {
            string message;
            Control control;
            if (!Validate(out message, out control))
            {
                control.Focus();
                MessageBox.Show(message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            _entity.NAME = edtName.Text;
            // An empty selector maps to null, so clearing the selector removes the base list.
            _entity.ID_BASE_LIST = baseListSelector.ValueIsEmpty ? null : new Guid?(baseListSelector.Guid);
            _entity.ID_PRICING_PRICING_MODEL = modelSelector.Id;
            _entity.ID_P_LIST_TYPE = typeSelector.Guid;
            _entity.IS_ACTIVE = chbActive.Checked;
            _entity.IS_DEFAULT = chbDefault.Checked;
            _entity.DESCRIPTION = edtComment.Text;

            // Example: if an existing list's base list changes from none to some list, the user is
            // asked to confirm. Any answer but Yes aborts the save and leaves the form open, with
            // the edited values already copied into _entity.
            if (IsNeedForUpdate()
                && MessageBox.Show("Настройки прайса были изменены, потребуется пересчет прайса, продолжить?.",
                                   Text,
                                   MessageBoxButtons.YesNo,
                                   MessageBoxIcon.Warning) != DialogResult.Yes)
            {
                return false;
            }

            var dm = new PListDataManager();
            // Rows flagged as deleted are passed along with new and unchanged rows, carrying
            // IS_DELETED = true.
            dm.Save(_entity,
                    _stores.Select(p => new P_LIST_STORE
                                        {
                                            ID_PLIST = _entity.ID_P_LIST,
                                            ID_P_LIST_STORE = p.Id,
                                            ID_STORE = p.IdStore,
                                            PRIORITY = p.Priority,
                                            IS_DELETED = p.IsDeleted
                                        }).ToList());

            return true;
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            using (var pStoreForm = new PStoreForm())
            {
                // The row gets its own Id up front, so it can be selected in the list box after
                // rebinding.
                var store = new StoreProjection
                            {
                                Id = Guid.NewGuid()
                            };
                pStoreForm.Initialize(store, true);
                if (pStoreForm.ShowDialog(this) != DialogResult.OK)
                    return;

                // Rows are matched by store, not by row Id. Re-adding a store whose row was
                // flagged deleted revives that row with the new priority instead of adding a
                // second row. SingleOrDefault throws if two rows share a store.
                var foundStore = _stores.SingleOrDefault(p => p.IdStore == store.IdStore);
                if (foundStore == null)
                {
                    _stores.Add(store);
                }
                else
                {
                    var itemIndex = _stores.IndexOf(foundStore);
                    _stores[itemIndex].IsDeleted = false;
                    _stores[itemIndex].Priority = store.Priority;
                }

                UpdateListBox();
                lbStores.SelectedValue = store.Id;
            }
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            // The bound list is a filtered copy holding the same row objects as _stores, so
            // IndexOf locates the row to flag.
            var store = (StoreProjection) lbStores.SelectedItem;
            if (store == null)
                return;

            if (MessageBox.Show($"Вы действительно хотите удалить '{store.StoreName}'?",
                                Text,
                                MessageBoxButtons.YesNo,
                                MessageBoxIcon.Question) != DialogResult.Yes)
                return;

            var itemIndex = _stores.IndexOf(store);
            // The row is flagged rather than removed, so Save still sends it.
            _stores[itemIndex].IsDeleted = true;

            UpdateListBox();
        }

        private void UpdateListBox()
        {
            // Clearing the source first makes the list box rebind to the new filtered copy; the
            // display member is then restored from the value captured in the constructor.
            lbStores.DataSource = null;
            lbStores.DataSource = _stores.Where(x => !x.IsDeleted).ToList();
            lbStores.DisplayMember = _displayMember;
        }

        private void lbStores_SelectedValueChanged(object sender, EventArgs e)
        {
            // Delete is enabled only while a row is selected, which also covers an empty list.
            var isStoreSelected = lbStores.SelectedItem != null;

            btnDelete.Enabled = isStoreSelected;
        }

        private bool IsNeedForUpdate()
        {
            // Only changes to the base list or the pricing model count as needing a recalculation;
            // name, type, flags and comment do not.
            return _originalEntity != null
                   && (_originalEntity.ID_BASE_LIST != _entity.ID_BASE_LIST
                       || _originalEntity.ID_PRICING_PRICING_MODEL != _entity.ID_PRICING_PRICING_MODEL);
        }
    }
}
