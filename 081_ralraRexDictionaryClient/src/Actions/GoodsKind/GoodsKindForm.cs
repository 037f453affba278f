/*
 * Edits the name of one goods-kind record in a DialogBase dialog, using GOODS_KIND_BL for both
 * load and save. InitForm has to be called first. It creates a new GOODS_KIND on Insert, otherwise
 * loads the parent list's current master id, and zeroes ID_GOODS_KIND on Copy so the copy is
 * stored as a new record. The save handler registered in the constructor validates and trims the
 * name, saves it, stores the returned id and updates the parent row.
 */
using System;
using System.Windows.Forms;
using ralraRex.Common;
using ralraRex.Controls.Windows;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Server;
using ralraRex.Interfaces;

namespace ralraRex.Dictionary.Client.Actions.GoodsKind
{
    /// <summary>
    /// Форма редактирования вида товара: наименование.
    /// </summary>
    public partial class GoodsKindForm : DialogBase
    {
        private GOODS_KIND editItem;
        private GOODS_KIND_BL bl = (GOODS_KIND_BL)BLProvider.Instance.GetBL(typeof(GOODS_KIND_BL));

        public GoodsKindForm()
        {
            InitializeComponent();
            this.CommandSave += new CommandDelegate(GoodsKindForm_CommandSave);
        }

        public override void InitForm(IDocumentsForm parentList, EEditMode editMode)
        {
            base.InitForm(parentList, editMode);
            if (editMode == EEditMode.Insert)
                editItem = new GOODS_KIND();
            else
                editItem = (GOODS_KIND)bl.Load(parentList.CurrentMasterId);
            // Копия сохраняется новой записью.
            if (editMode == EEditMode.Copy)
                editItem.ID_GOODS_KIND = 0;
            tbName.Text = editItem.NAME;
        }

        private bool GoodsKindForm_CommandSave(object sender)
        {
            // A name made only of spaces counts as empty, so "   " is refused with the same
            // message as "".
            if (string.IsNullOrWhiteSpace(tbName.Text))
            {
                MessageBox.Show("Необходимо указать наименование", "Ошибка при сохранении", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            editItem.NAME = tbName.Text.Trim();
            try
            {
                // Save's result overwrites ID_GOODS_KIND, so after an insert or copy the parent
                // list receives the stored id instead of 0.
                editItem.ID_GOODS_KIND = bl.Save(editItem);
                this.ParentList.MasterRowUpdate(editItem);
                return true;
            }
            catch (Exception ex)
            {
                // Errors from the save or the parent update are shown as a message, and control
                // falls through to return false.
                MessageBox.Show(ex.Message, "Ошибка при сохранении", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return false;
        }
    }
}
