/*
 * Grid action that opens the attribute editor in edit mode for the clicked row, once the ATTRIBUTE
 * window check passes. It needs a row to be enabled.
 */
using System.Data;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.Dictionary.Server;
using ralraRex.Dictionary.Server.Attribute;

namespace ralraRex.Dictionary.Client.Attribute
{
	/// <summary>
	/// Редактировать.
	/// </summary>
	public class EditAction : IPluginGridAction
	{
		/// <summary>
		/// Выполнить действие.
		/// </summary>
		public void Execute(IGridController gridController, DataRow row)
		{
			if (MdiChildValidator.Validate(gridController, "ATTRIBUTE"))
			{
                AttributeController controller = new AttributeController(gridController, new ATTRIBUTE_BL());

                // Deleted rows still open here; the controller's CanModifyObject reports them as
                // not modifiable.
                controller.EditDialog(new DataRowItem(gridController, row), EEditMode.Edit);
			}
		}

		/// <summary>
		/// Действие доступно для текущего датасета?
		/// </summary>
		public bool IsEnabled(IGridController gridController, DataRow row)
		{
			// Editing needs a row, so a null row disables the action.
			return (row != null);
		}
	}
}
