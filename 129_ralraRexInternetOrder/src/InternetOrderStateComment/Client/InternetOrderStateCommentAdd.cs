using System.Windows.Forms;
using System.Data;

using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;

namespace ralraRex.InternetOrder.InternetOrderStateComment.Client
{
	/// <summary>
	/// Добавление нового комментария из формы просмотра реестра.
	/// </summary>
	public class InternetOrderStateCommentAdd : IPluginGridAction
	{
		#region IPluginGridAction Members

		/// <summary>
		/// Действие при начале добавления комментария из формы просмотра реестра.
		/// </summary>
		/// <param name="gridController">Контроллер списка комментариев.</param>
		/// <param name="row">Строка в таблице.</param>
		public void Execute(IGridController gridController, DataRow row)
		{
			// The controller is given the grid so that a save can refresh the list.
			InternetOrderStateCommentController diagnosisController = new InternetOrderStateCommentController(gridController);
			BusinessObjects.InternetOrderStateComment item = 
				(BusinessObjects.InternetOrderStateComment)diagnosisController.Load(null, EEditMode.Insert);
			// A new comment starts with the text typed in the filter; the cast fails if the form
			// is not a PluginFormView or the filter component is not found.
			item.NAME =  ((InternetOrderStateCommentFilterComponent)((PluginFormView)gridController.PluginForm).FindControl(typeof(InternetOrderStateCommentFilterComponent))).FilterName;

			DataRowItem dataRowItem;
			// The resulting row is not used here.
			diagnosisController.ObjectEditDialog(item, EEditMode.Insert, out dataRowItem);
		}

		/// <summary>
		/// Делает пункт активным в списке.
		/// </summary>
		/// <param name="gridController">Заглушка.</param>
		/// <param name="row">Заглушка.</param>
		/// <returns>Всегда true.</returns>
		public bool IsEnabled(IGridController gridController, DataRow row)
		{
			return true;
		}

		#endregion
	}

}
