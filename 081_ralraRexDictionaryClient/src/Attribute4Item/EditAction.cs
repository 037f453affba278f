/*
 * Item-attribute version of edit: it opens the item-mode editor for the clicked row after the
 * ATTRIBUTE_4_ITEM window check. A row is required.
 */
using System.Data;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.Dictionary.Server;
using ralraRex.Dictionary.Server.Attribute;

namespace ralraRex.Dictionary.Client.Attribute4Item
{
	using Attribute;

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
			if (MdiChildValidator.Validate(gridController, "ATTRIBUTE_4_ITEM"))
            {
                // This business-logic type sets the ATTRIBUTE_4_ITEM lock code and marks the form
                // as being for items.
                AttributeController controller = new AttributeController(gridController, new ATTRIBUTE_4_ITEM_BL());

                // Edit mode loads the row's Guid without the copy flag.
                controller.EditDialog(new DataRowItem(gridController, row), EEditMode.Edit);
			}
		}

		/// <summary>
		/// Действие доступно для текущего датасета?
		/// </summary>
		public bool IsEnabled(IGridController gridController, DataRow row)
		{
			// A null row disables editing.
			return (row != null);
		}
	}
}
