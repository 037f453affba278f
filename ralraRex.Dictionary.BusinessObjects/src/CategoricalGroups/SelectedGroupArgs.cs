using System;

namespace ralraRex.Dictionary.BusinessObjects.CategoricalGroups
{
	/// <summary>
	/// Данные события выбора связанной категорийной группы.
	/// </summary>
	public class SelectedGroupArgs : EventArgs
	{
		private readonly CATEGORICAL_GROUP_LINK group;

		public SelectedGroupArgs(CATEGORICAL_GROUP_LINK group)
		{
			this.group = group;
		}

		/// <summary>
		/// Выбранная группа; null, если ничего не выбрано.
		/// </summary>
		public CATEGORICAL_GROUP_LINK Group
		{
			get { return group; }
		}
	}
}
