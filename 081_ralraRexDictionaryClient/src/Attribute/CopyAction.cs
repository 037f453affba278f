/*
 * Grid action that opens the attribute editor in copy mode, seeded from the clicked row. It is
 * enabled only when a row exists and the ATTRIBUTE window check passes.
 */
using System.Data;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.Dictionary.Server;
using ralraRex.Dictionary.Server.Attribute;

namespace ralraRex.Dictionary.Client.Attribute
{
	/// <summary>
	/// Копировать.
	/// </summary>
	public class CopyAction : IPluginGridAction
	{
		/// <summary>
		/// Выполнить действие.
		/// </summary>
		public void Execute(IGridController gridController, DataRow row)
		{
			if (MdiChildValidator.Validate(gridController, "ATTRIBUTE"))
			{
				AttributeController controller = new AttributeController(gridController, new ATTRIBUTE_BL());

                // The row wrapper provides the Guid that Load reads, together with the copy flag.
                controller.EditDialog(new DataRowItem(gridController, row), EEditMode.Copy);
			}
		}

		/// <summary>
		/// Действие доступно для текущего датасета?
		/// </summary>
		public bool IsEnabled(IGridController gridController, DataRow row)
		{
			// Copying needs a source row, so a null row disables the action.
			return (row != null);
		}
	}
}
