/*
 * Lets the user pick a store and a priority for one price-list store row. The result is written
 * straight into the StoreProjection passed to Initialize, which must be called before the form is
 * shown. On OK, Save validates and copies the selector and priority into that same object. The
 * caller therefore reads the changes through its own reference after ShowDialog returns OK.
 */
#region

using System;
using System.Windows.Forms;
using ralraRex.MetaData.Core;
using ralraRex.PList.Data.Models;

#endregion

namespace ralraRex.PList.Views
{
    /// <summary>
    ///     Форма склада прайса
    /// </summary>
    public partial class PStoreForm : Form
    {
        private StoreProjection _entity;

        public PStoreForm()
        {
            InitializeComponent();

            ShowInTaskbar = false;
            ucButtonsPanel.ButtonOkClick += ButtonOkOnClick;
        }

        /// <summary>
        ///     Обработчик нажатия на кнопку 'Ок'
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="eventArgs"></param>
        private void ButtonOkOnClick(object sender, EventArgs eventArgs)
        {
            if (Save())
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        /// <summary>
        ///     Инициализация формы
        /// </summary>
        public void Initialize(StoreProjection entity, bool isNew)
        {
            if (entity == null)
                throw new ArgumentNullException(nameof(entity));

            _entity = entity;
            // For a new row nothing is loaded, so the store is empty and the priority is zero.
            // Validate rejects both until the user fills them in.
            if (isNew)
                return;

            storeSelector.Id = entity.IdStore;
            edtPriority.Value = entity.Priority;
        }

        /// <summary>
        ///     Проверка полей на заполненность
        /// </summary>
        private bool Validate(out string message, out Control control)
        {
            const string textMessage = "Не заполнено поле '{0}'";

            if (storeSelector.ValueIsEmpty)
            {
                message = string.Format(textMessage, lblStore.Text);
                control = storeSelector;
                return false;
            }

            // Zero is the default, so it counts as not filled; only positive priorities pass.
            if (edtPriority.Value <= 0)
            {
                message = string.Format(textMessage, lblPriority.Text);
                control = edtPriority;
                return false;
            }

            message = null;
            control = null;

            return true;
        }

        /// <summary>
        ///     Сохранение модели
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

            _entity.IdStore = storeSelector.Id;
            // The selector's text is kept as the name shown in the parent form's store list.
            _entity.StoreName = storeSelector.Text;
            // The box is set to zero decimal places, so the value is expected to be whole before
            // the cast to int.
            _entity.Priority = (int) edtPriority.Value;
            return true;
        }
    }
}
