using System;
using System.Collections;
using ralraRex.MetaData.Core;

namespace ralraRex.Designer
{
	/// <summary>
	/// Диалог правки списка объектов одного типа (действия грида плагина); OK возвращает список.
	/// </summary>
	public class TreeEditForm : ListEditForm
	{
		public TreeEditForm()
		{
			Text = "Действия";
		}

		/// <summary>Список элементов; его события (NewItem) доступны вызывающему.</summary>
		public UCListEdit UcListItems
		{
			get { return ucListEdit; }
		}

		/// <summary>type - тип новых элементов; list - список для правки.</summary>
		public void Initialize(Type type, ArrayList list)
		{
			Initialize(new Type[] { type }, list);
		}
	}
}
