using System.Windows.Forms;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client
{
	/// <summary>
	/// Режим формы группы товаров.
	/// </summary>
	public enum ShowMode
	{
		/// <summary>Правка группы (InitForm)</summary>
		Edit,
		/// <summary>Выбор группы, в которую добавляются товары (SelectedItem)</summary>
		Add,
		/// <summary>Выбор группы товаров для настройки (SelectedItem), как Add</summary>
		SelectDemoted
	}

	/// <summary>
	/// Режимы выбора группы (Add, SelectDemoted): видно только поле группы (выбор из дерева групп),
	/// OK отдаёт выбранную группу в SelectedItem; код 0 - общая группа.
	/// </summary>
	public partial class GoodsGroupForm
	{
		private readonly ShowMode showMode = ShowMode.Edit;

		public GoodsGroupForm(ShowMode showMode)
			: this()
		{
			this.showMode = showMode;
			if (showMode == ShowMode.Edit)
				return;
			// Дерево выбора строится для новой группы: видны все группы.
			this.goods_group = new GOODS_GROUP();
			this.Text = showMode == ShowMode.Add ? "Добавить товары в группу" : "Группа товаров";
			this.labelParent.Text = "Группа:";
			foreach (Control control in new Control[] { labelName, labelNameTag, textName, labelDescription, textDescription, labelRatingReverse, textRatingReverse, label1 })
				control.Visible = false;
		}

		/// <summary>
		/// Выбранная группа (режимы выбора); null - группа не выбрана.
		/// </summary>
		public CatalogItem SelectedItem { get; private set; }

		/// <summary>
		/// В режимах выбора закрывает форму с выбранной группой и возвращает true; в режиме правки -
		/// false (форма сохраняет группу как обычно).
		/// </summary>
		private bool CloseWithSelectedGroup()
		{
			if (showMode == ShowMode.Edit)
				return false;
			SelectedItem = string.IsNullOrEmpty(textParent.Value) ? null : new CatalogItem(textParent.ValueId, 0, textParent.Value);
			this.DialogResult = DialogResult.OK;
			Close();
			return true;
		}

		/// <summary>
		/// Группа товаров по коду (null, если не найдена).
		/// </summary>
		public GOODS_GROUP LoadById(long id)
		{
			return bl.Load(id);
		}
	}
}
