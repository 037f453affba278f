/*
 * Item-attribute version of restore: it undeletes through ATTRIBUTE_4_ITEM business logic under
 * its lock, then refreshes the row. It is enabled only for deleted rows.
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
	/// Восстановить.
	/// </summary>
	public class RestoreAction : IPluginGridAction
	{
		/// <summary>
		/// Выполнить действие.
		/// </summary>
		public void Execute(IGridController gridController, DataRow row)
		{
			if (MdiChildValidator.Validate(gridController, "ATTRIBUTE_4_ITEM"))
			{
                // This business-logic type decides the ATTRIBUTE_4_ITEM lock code used while
                // restoring.
                AttributeController controller = new AttributeController(gridController, new ATTRIBUTE_4_ITEM_BL());

                // The controller handles both the locked call and the grid row refresh.
                controller.Restore(new DataRowItem(gridController, row));
			}
		}

		/// <summary>
		/// Действие доступно для текущего датасета?
		/// </summary>
		public bool IsEnabled(IGridController gridController, DataRow row)
		{
			// Deleted means DATE_DELETED differs from MinValue, the opposite of DeleteAction's
			// test for the same row.
			return (row != null && Utils.GetDate(row, "DATE_DELETED") != System.DateTime.MinValue);
		}
	}
}
