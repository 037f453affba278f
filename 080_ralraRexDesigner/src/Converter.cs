using System.Collections;
using System.Collections.Generic;

namespace ralraRex.Designer
{
	/// <summary>
	/// Переносит элементы метаданных между типизированным списком и ArrayList, с которым работают
	/// редакторы списков (UCListEdit, ListEditForm, TreeEditForm).
	/// </summary>
	public class Converter<T> where T : class
	{
		/// <summary>Копия списка для редактора.</summary>
		public ArrayList GetArrayList(List<T> list)
		{
			return list == null ? new ArrayList() : new ArrayList(list);
		}

		/// <summary>Заменяет содержимое списка элементами редактора (элементы не типа T пропускаются).</summary>
		public void FillList(List<T> list, ArrayList values)
		{
			list.Clear();
			if (values == null)
				return;
			foreach (object value in values)
			{
				T item = value as T;
				if (item != null)
					list.Add(item);
			}
		}
	}
}
