using System.Data;

using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;

namespace ralraRex.InternetOrder.InternetOrderStateComment.Client
{
	/// <summary>
	/// Редактирование комментария из формы просмотра реестра.
	/// </summary>
	public class InternetOrderStateCommentEdit : IPluginGridAction
	{
		#region IPluginGridAction Members

		/// <summary>
		/// Действие при начале редактирования комментария из формы просмотра реестра.
		/// </summary>
		/// <param name="gridController">Контроллер списка комментариев.</param>
		/// <param name="row">Строка в таблице.</param>
		public void Execute(IGridController gridController, DataRow row)
		{
			InternetOrderStateCommentController diagnosisController = new InternetOrderStateCommentController(gridController);
			// Deleted rows can still open here, because the controller's CanModifyObject decides
			// whether they can be changed.
			diagnosisController.EditDialog(new DataRowItem(gridController, row), EEditMode.Edit);
		}

		/// <summary>
		/// Делает пункт неактивным в списке, если не выбрано никакой строки.
		/// </summary>
		/// <param name="gridController">Заглушка.</param>
		/// <param name="row">Заглушка.</param>
		/// <returns>true - если активен, false - если неактивен.</returns>
		public bool IsEnabled(IGridController gridController, DataRow row)
		{
			// Enabled for any selected row, deleted ones included.
			return row != null;
		}

		#endregion
	}
}
