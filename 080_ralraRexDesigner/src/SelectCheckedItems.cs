using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;

namespace ralraRex.Designer
{
	/// <summary>
	/// Выбор элементов галочками: отмечены те, что уже есть; снятые - удаляются, отмеченные новые - добавляются.
	/// Колонки редактора таблиц сравниваются по свойству (PropertyName), прочие элементы - по тексту.
	/// </summary>
	public class SelectCheckedItems : Form
	{
		private readonly CheckedListBox listItems = new CheckedListBox();
		private readonly List<object> existing = new List<object>();
		private readonly List<object> shown = new List<object>();

		public SelectCheckedItems()
		{
			Text = "Выбор колонок";
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(400, 480);
			listItems.Dock = DockStyle.Fill;
			listItems.CheckOnClick = true;
			Controls.Add(listItems);
			UCButtonsPanel buttons = new UCButtonsPanel();
			buttons.Dock = DockStyle.Bottom;
			buttons.ButtonOkClick += delegate { DialogResult = DialogResult.OK; };
			Controls.Add(buttons);
		}

		private static string KeyOf(object item)
		{
			MetaGeColumn column = item as MetaGeColumn;
			return column != null ? column.PropertyName : item.ToString();
		}

		/// <summary>
		/// items - все, что можно выбрать; oldItems - уже выбранные (показываются отмеченными,
		/// в том числе те, которых нет среди items).
		/// </summary>
		public void InitForm(ArrayList items, ArrayList oldItems)
		{
			existing.Clear();
			shown.Clear();
			listItems.Items.Clear();
			Dictionary<string, object> oldByKey = new Dictionary<string, object>();
			foreach (object item in oldItems)
			{
				existing.Add(item);
				oldByKey[KeyOf(item)] = item;
			}
			foreach (object item in existing)
			{
				shown.Add(item);
				listItems.Items.Add(item, true);
			}
			foreach (object item in items)
			{
				if (oldByKey.ContainsKey(KeyOf(item)))
					continue;
				shown.Add(item);
				listItems.Items.Add(item, false);
			}
		}

		/// <summary>Бывшие элементы, с которых сняли галочку.</summary>
		public List<object> DeletedItems()
		{
			List<object> result = new List<object>();
			for (int i = 0; i < shown.Count; i++)
				if (existing.Contains(shown[i]) && !listItems.GetItemChecked(i))
					result.Add(shown[i]);
			return result;
		}

		/// <summary>Новые элементы, которые отметили.</summary>
		public List<object> NewItems()
		{
			List<object> result = new List<object>();
			for (int i = 0; i < shown.Count; i++)
				if (!existing.Contains(shown[i]) && listItems.GetItemChecked(i))
					result.Add(shown[i]);
			return result;
		}
	}
}
