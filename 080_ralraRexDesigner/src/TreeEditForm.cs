using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.MetaData.Core;

namespace ralraRex.Designer
{
	/// <summary>
	/// Диалог правки списка объектов одного типа (действия грида плагина); OK возвращает список.
	/// </summary>
	public class TreeEditForm : Form
	{
		private readonly UCListEdit ucListItems = new UCListEdit();

		public TreeEditForm()
		{
			Text = "Действия";
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(640, 440);
			ucListItems.Dock = DockStyle.Fill;
			Controls.Add(ucListItems);
			UCButtonsPanel buttons = new UCButtonsPanel();
			buttons.Dock = DockStyle.Bottom;
			buttons.ButtonOkClick += delegate { DialogResult = DialogResult.OK; };
			Controls.Add(buttons);
		}

		/// <summary>Список элементов; его события (NewItem) доступны вызывающему.</summary>
		public UCListEdit UcListItems
		{
			get { return ucListItems; }
		}

		/// <summary>type - тип новых элементов; list - список для правки.</summary>
		public void Initialize(Type type, ArrayList list)
		{
			ucListItems.Initialize(new Type[] { type }, list);
		}

		public ArrayList GetEditValue()
		{
			return ucListItems.GetEditValue();
		}
	}
}
