using System;
using System.Data;

using ralraRex.MetaData.Core;

namespace ralraRex.InternetOrder.InternetOrderStateComment.Client
{
	/// <summary>
	/// Удаление нескольких комментариев из формы просмотра реестра.
	/// </summary>
	public class InternetOrderStateDelete : IPluginGridAction
	{
		#region IPluginGridAction Members

		/// <summary>
		/// Действие при старте удаления комментариев из формы просмотра реестра.
		/// </summary>
		/// <param name="gridController">Контроллер списка комментариев.</param>
		/// <param name="row">Строка в таблице.</param>
		public void Execute(IGridController gridController, DataRow row)
		{
			InternetOrderStateCommentController diagnosisController = new InternetOrderStateCommentController(gridController);
			// Each row is checked again, so deleted rows in a mixed selection are skipped rather
			// than deleted twice.
			foreach (DataRow selRow in gridController.SelectedRows())
			{
				if (IsEnabled(selRow))
				{
					diagnosisController.Delete(new ralraRex.MetaData.Client.DataRowItem(gridController, selRow));
				}
			}
		}
		private bool IsEnabled(DataRow row)
		{
			return row != null && Utils.GetDate(row, "DATE_DELETED") == DateTime.MinValue;
		}
		/// <summary>
		/// Делает пункт активным в списке, если выбрана хоть одна строка с неудаленным комментарием.
		/// </summary>
		/// <param name="gridController">Заглушка.</param>
		/// <param name="row">Заглушка.</param>
		/// <returns>true - если активен, false - если неактивен.</returns>
		public bool IsEnabled(IGridController gridController, DataRow row)
		{
			// The action is enabled when at least one selected row is live; an empty selection
			// disables it.
			foreach (DataRow selectedRow in gridController.SelectedRows())
			{
				if (IsEnabled(selectedRow))
				{
					return true;
				}
			}
			return false;
		}

		#endregion
	}

}
