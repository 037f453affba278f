using System;
using System.Data;

using ralraRex.MetaData.Core;

namespace ralraRex.InternetOrder.InternetOrderStateComment.Client
{
	/// <summary>
	/// Копирование комментария из формы просмотра реестра.
	/// </summary>
	public class InternetOrderStateCommentCopy : IPluginGridAction
	{
		#region IPluginGridAction Members

		/// <summary>
		/// Действие при начале копирования комментария из формы просмотра реестра.
		/// </summary>
		/// <param name="gridController">Контроллер списка комментариев.</param>
		/// <param name="row">Строка в таблице.</param>
		public void Execute(IGridController gridController, DataRow row)
		{
			InternetOrderStateCommentController diagnosisController = new InternetOrderStateCommentController(gridController);
			// Copy mode makes Load ask the database for a copy of the row instead of the row
			// itself.
			diagnosisController.EditDialog(new MetaData.Client.DataRowItem(gridController, row), EEditMode.Copy);
		}

		/// <summary>
		/// Делает пункт неактивным в списке, если не выбрано никакой строки или строка удалена.
		/// </summary>
		/// <param name="gridController">Заглушка.</param>
		/// <param name="row">Заглушка.</param>
		/// <returns>true - если активен, false - если неактивен.</returns>
		public bool IsEnabled(IGridController gridController, DataRow row)
		{
			// A deleted comment cannot be copied; MinValue in DATE_DELETED marks a live row.
			return row != null && Utils.GetDate(row, "DATE_DELETED") == DateTime.MinValue;
		}

		#endregion
	}
}
