/*
 * Edits a storage condition's name in a DialogBase dialog. InitForm creates a new record for
 * Insert, or loads the parent list's current master row for Update and Copy, and shows its name.
 * CommandSave rejects an empty name, saves the trimmed name through STORAGE_CONDITION_BL, and
 * stores the returned key. It then refreshes the parent list row with MasterRowUpdate. Errors are
 * shown and false is returned.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.Common;
using ralraRex.Controls.Windows;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Server;
using ralraRex.Interfaces;

namespace ralraRex.Dictionary.Client.StorageCondition
{
	/// <summary>
	/// Форма редактирования условия хранения: наименование.
	/// </summary>
	public class StorageConditionForm : DialogBase
	{
		/// <summary>
		/// The business-logic instance is obtained from BLProvider by type.
		/// </summary>
		private readonly STORAGE_CONDITION_BL bl = (STORAGE_CONDITION_BL)BLProvider.Instance.GetBL(typeof(STORAGE_CONDITION_BL));
		private STORAGE_CONDITION editItem;
		private readonly TextBox tbName = new TextBox();

		public StorageConditionForm()
		{
			Text = "Условие хранения";
			ClientSize = new Size(420, 76);
			// The inherited button panel fills the last 36 pixels of the 76-pixel client area: 40
			// + 36 = 76.
			panelButtons.Location = new Point(0, 40);
			panelButtons.Size = new Size(420, 36);
			Controls.Add(new Label { Text = "Наименование:", AutoSize = true, Location = new Point(12, 12) });
			tbName.Location = new Point(110, 9);
			tbName.Size = new Size(295, 20);
			tbName.TabIndex = 1;
			Controls.Add(tbName);
			CommandSave += StorageConditionForm_CommandSave;
		}

		public override void InitForm(IDocumentsForm parentList, EEditMode editMode)
		{
			base.InitForm(parentList, editMode);
			// Update and Copy both load by the parent list's CurrentMasterId.
			if (editMode == EEditMode.Insert)
				editItem = new STORAGE_CONDITION();
			else
				editItem = (STORAGE_CONDITION)bl.Load(parentList.CurrentMasterId);
			// Копия сохраняется новой записью.
			if (editMode == EEditMode.Copy)
				editItem.ID_STORAGE_CONDITION = 0;
			tbName.Text = editItem.NAME;
		}

		private bool StorageConditionForm_CommandSave(object sender)
		{
			// An empty or whitespace-only name stops the save with editItem unchanged.
			if (string.IsNullOrWhiteSpace(tbName.Text))
			{
				MessageBox.Show("Необходимо указать наименование", "Ошибка при сохранении", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			editItem.NAME = tbName.Text.Trim();
			try
			{
				// The key from Save is assigned before MasterRowUpdate, so a new or copied record
				// reaches the list with its key.
				editItem.ID_STORAGE_CONDITION = bl.Save(editItem);
				ParentList.MasterRowUpdate(editItem);
				return true;
			}
			catch (Exception ex)
			{
				// The exception text is shown and false is returned.
				MessageBox.Show(ex.Message, "Ошибка при сохранении", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			return false;
		}
	}
}
