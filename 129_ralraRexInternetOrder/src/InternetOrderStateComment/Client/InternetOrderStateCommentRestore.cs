using System;
using System.Data;

using ralraRex.MetaData.Core;

namespace ralraRex.InternetOrder.InternetOrderStateComment.Client
{
	/// <summary>
	/// Восстановление нескольких комментариев в форме просмотра реестра.
	/// </summary>
	public class InternetOrderStateCommentRestore : IPluginGridAction
	{
		#region IPluginGridAction Members

		/// <summary>
		/// Действие при старте восстановления комментариев из формы просмотра реестра.
		/// </summary>
		/// <param name="gridController">Контроллер списка комментариев.</param>
		/// <param name="row">Строка в таблице.</param>
		public void Execute(IGridController gridController, DataRow row)
		{
			InternetOrderStateCommentController diagnosisController = new InternetOrderStateCommentController(gridController);
			foreach (DataRow selRow in gridController.SelectedRows())
			{
				// Only rows already marked deleted are restored; live rows in the selection are
				// skipped.
				if (IsEnabled(selRow))
				{
					diagnosisController.Restore(new ralraRex.MetaData.Client.DataRowItem(gridController, selRow));
				}
			}
		}
		private bool IsEnabled(DataRow row)
		{
			return row != null && Utils.GetDate(row, "DATE_DELETED") != DateTime.MinValue;
		}
		/// <summary>
		/// Делает пункт активным в списке, если выбрана хоть одна строка с удаленным комментарием.
		/// </summary>
		/// <param name="gridController">Заглушка.</param>
		/// <param name="row">Заглушка.</param>
		/// <returns>true - если активен, false - если неактивен.</returns>
		public bool IsEnabled(IGridController gridController, DataRow row)
		{
			// The action is enabled when at least one selected row is deleted; an empty selection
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
