/*
 * Grid action that opens the attribute editor in add mode with no source row. It does so only
 * after MdiChildValidator passes, and it is enabled at all times.
 */
using System.Data;
using ralraRex.MetaData.Core;
using ralraRex.Dictionary.Server;
using ralraRex.Dictionary.Server.Attribute;

namespace ralraRex.Dictionary.Client.Attribute
{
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
			// Continues only if every open plugin window in the MDI parent belongs to the
			// ATTRIBUTE plugin.
			if (MdiChildValidator.Validate(gridController, "ATTRIBUTE"))
			{
				AttributeController controller = new AttributeController(gridController, new ATTRIBUTE_BL());

				controller.EditDialog(null, EEditMode.Add);
			}
		}

		/// <summary>
		/// Действие доступно для текущего датасета?
		/// </summary>
		public bool IsEnabled(IGridController gridController, DataRow row)
		{
			// Adding needs no row, so the action stays available even with nothing selected.
			return true;
		}
	}
}
