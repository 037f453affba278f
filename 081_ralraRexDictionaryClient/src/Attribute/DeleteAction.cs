/*
 * Grid action that soft-deletes the clicked attribute through the controller under a lock. It is
 * offered only for rows that are not yet deleted.
 */
using System.Data;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.Dictionary.Server;
using ralraRex.Dictionary.Server.Attribute;

namespace ralraRex.Dictionary.Client.Attribute
{
	/// <summary>
	/// Удалить.
	/// </summary>
	public class DeleteAction : IPluginGridAction
	{
		/// <summary>
		/// Выполнить действие.
		/// </summary>
		public void Execute(IGridController gridController, DataRow row)
		{
			if (MdiChildValidator.Validate(gridController, "ATTRIBUTE"))
			{
				AttributeController controller = new AttributeController(gridController, new ATTRIBUTE_BL());

				// The controller refreshes the grid row itself after deleting.
				controller.Delete(new DataRowItem(gridController, row));
			}
		}

		/// <summary>
		/// Действие доступно для текущего датасета?
		/// </summary>
		public bool IsEnabled(IGridController gridController, DataRow row)
		{
			// A row counts as live when DATE_DELETED equals MinValue. RestoreAction tests the
			// opposite, so for any non-null row exactly one of the two is enabled.
			return (row != null && Utils.GetDate(row, "DATE_DELETED") == System.DateTime.MinValue);
		}
	}
}
