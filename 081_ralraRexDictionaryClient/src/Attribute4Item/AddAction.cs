/*
 * Item-attribute version of add: it uses the ATTRIBUTE_4_ITEM window check and business logic.
 * This gives the controller the ATTRIBUTE_4_ITEM lock code and puts the form in item mode.
 */
using System.Data;
using ralraRex.MetaData.Core;
using ralraRex.Dictionary.Server;
using ralraRex.Dictionary.Server.Attribute;

namespace ralraRex.Dictionary.Client.Attribute4Item
{
	using Attribute;

	/// <summary>
	/// Добавить.
	/// </summary>
	public class AddAction : IPluginGridAction
	{
		/// <summary>
		/// Выполнить действие.
		/// </summary>
		public void Execute(IGridController gridController, DataRow row)
		{
			if (MdiChildValidator.Validate(gridController, "ATTRIBUTE_4_ITEM"))
			{
				AttributeController controller = new AttributeController(gridController, new ATTRIBUTE_4_ITEM_BL());

				// With no row, the controller loads Guid.Empty for a new record.
				controller.EditDialog(null, EEditMode.Add);
			}
		}

		/// <summary>
		/// Действие доступно для текущего датасета?
		/// </summary>
		public bool IsEnabled(IGridController gridController, DataRow row)
		{
			// Adding needs no row, so the action is always enabled.
			return true;
		}
	}
}
