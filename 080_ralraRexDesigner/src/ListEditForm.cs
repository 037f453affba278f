using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.MetaData.Core;

namespace ralraRex.Designer
{
	/// <summary>
	/// Диалог правки списка объектов метаданных (список и свойства выбранного); OK возвращает список.
	/// </summary>
	public class ListEditForm : Form
	{
		/// <summary>Список элементов с их свойствами.</summary>
		protected readonly UCListEdit ucListEdit = new UCListEdit();

		public ListEditForm()
		{
			Text = "Список";
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(640, 440);
			ucListEdit.Dock = DockStyle.Fill;
			Controls.Add(ucListEdit);
			UCButtonsPanel buttons = new UCButtonsPanel();
			buttons.Dock = DockStyle.Bottom;
			buttons.ButtonOkClick += delegate { DialogResult = DialogResult.OK; };
			Controls.Add(buttons);
		}

		/// <summary>types - типы новых элементов; list - список для правки.</summary>
		public void Initialize(Type[] types, ArrayList list)
		{
			ucListEdit.Initialize(types, list);
		}

		public ArrayList GetEditValue()
		{
			return ucListEdit.GetEditValue();
		}
	}
}
