/*
 * Loads or creates a MetaUserInterface, shows it in a property grid and saves it to the store
 * given to Initialize when OK is pressed. Initialize must run before OK, since the handler uses
 * metaStore.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.MetaData.Core;

namespace ralraRex.Designer
{
	/// <summary>
	/// Создание, правка и копирование интерфейса пользователя (меню, панель) в сетке свойств;
	/// OK записывает его в хранилище метаданных.
	/// </summary>
	public class UserInterfaceForm : Form
	{
		private readonly PropertyGrid propertyGrid = new PropertyGrid();
		private IMetaStore metaStore;
		private MetaUserInterface editValue;

		public UserInterfaceForm()
		{
			Text = "Интерфейс пользователя";
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(600, 560);
			propertyGrid.Dock = DockStyle.Fill;
			Controls.Add(propertyGrid);
			UCButtonsPanel buttons = new UCButtonsPanel();
			buttons.Dock = DockStyle.Bottom;
			buttons.ButtonOkClick += buttons_ButtonOkClick;
			Controls.Add(buttons);
		}

		/// <summary>Записанный интерфейс (после OK).</summary>
		public MetaUserInterface EditValue
		{
			get { return editValue; }
		}

		public void Initialize(string id, EEditMode editMode, IMetaStore store)
		{
			metaStore = store;
			// Add mode or an empty id starts a new object; every other mode loads from the store
			// by id.
			if (editMode == EEditMode.Add || string.IsNullOrEmpty(id))
			{
				editValue = new MetaUserInterface();
			}
			else
			{
				editValue = (MetaUserInterface)store.Load(id, typeof(MetaUserInterface));
				if (editMode == EEditMode.Copy)
				{
					// Copy clones the loaded object and gives it a new Guid id, so the saved clone
					// carries an id different from its source.
					editValue = (MetaUserInterface)editValue.Clone();
					editValue.Id = Guid.NewGuid().ToString();
				}
			}
			propertyGrid.SelectedObject = editValue;
		}

		private void buttons_ButtonOkClick(object sender, EventArgs e)
		{
			metaStore.Save(editValue);
			DialogResult = DialogResult.OK;
		}
	}
}
